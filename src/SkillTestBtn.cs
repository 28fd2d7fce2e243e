/*
 * Drops 5 to 7 zombies, each picked at random from three IDs, at a point 10 units to a random side
 * of the player. It tries the opposite side when the first point fails and gives up when both
 * fail. A point is valid when a downward ray of length 10 hits the static block layer within 0.5
 * of the player's height, and when a ray toward the player hits nothing on that layer except
 * colliders tagged Wall. A hit effect is spawned under its root once the zombies are placed.
 */
using UnityEngine;
public class SkillTestBtn : MonoBehaviour {

	private const float DROP_ADD_ABS_POS_X = 10f;
	public GameObject hitGo ;
	public Transform hitGoRootTrans ;

	public void OnClickSillTestBtn()
	{
		// The integer overload of Random.Range excludes its upper bound, so the count is 5, 6 or
		// 7.
		var zombieNum = Random.Range (5,8);
		var allZombieIDArray = new string[]{ "Z007" , "Z008" , "Z009" } ;

		int add_pos_x_sign  = (Random.value>0.5f?1:-1)  ;
		var myPos = PlayerObjectHolder.self.transform.position;
		var dropPos = myPos;
		dropPos.x = myPos.x +add_pos_x_sign * DROP_ADD_ABS_POS_X ;
		if (!isDropPosAvailable(myPos, dropPos))
		{
			Debug.Log("Can't drop zombie at pos: " +  dropPos);
			// The second try mirrors the offset to the other side of the player, and the check
			// that follows decides whether anything spawns.
			dropPos.x = myPos.x  - add_pos_x_sign * DROP_ADD_ABS_POS_X ;
		}

		if( !isDropPosAvailable(myPos, dropPos) )
		{
			return ; 
		}
		
		for(int i = 0 ;i < zombieNum ;i++ )
		{
			var zombie_id   = GeneralUtils.GetRandomElementInArray ( allZombieIDArray) ;
			var prefab = CopyEngineFacade.RES.GetRes<GameObject>( MetaPrefabPath.instance.GetPath( zombie_id)    )  ;
			var newZombie = Object.Instantiate<GameObject>( prefab)   ;
			
			newZombie.transform.position = dropPos ; 
		}

		Object.Instantiate<GameObject>(hitGo , hitGoRootTrans); 
	} 
	
	private bool isDropPosAvailable(Vector3 _playerPosV3 ,Vector3 _posV3)
	{
		int attribute = 0 ;
		
		CEAttribute.SetAttribute ( ref attribute , LayerMask.NameToLayer ( "PhysicStaicBlock"));
		// The mask here is built through CEAttribute, while the later ray builds the same layer
		// mask by shifting bits directly.
		var hit = Physics2D.Raycast (  new Vector2 ( _posV3.x ,  _posV3.y)  , Vector2.down , DROP_ADD_ABS_POS_X , attribute) ; 
		if (hit.collider == null)
		{
			return false ; 
		}

		// A ground point lower than the player by more than 0.5 fails the check; for example,
		// player y 2.0 and hit y 1.3 differ by 0.7.
		if ( Mathf.Abs (  _playerPosV3.y - hit.point.y)  > 0.5f)
		{
			// 竖直方向上相差大于0.5 则认为不可扔 
			return false ; 
		}

		// The ray points back toward the player, to look for a block between the drop point and
		// the player.
		var dir = (_playerPosV3.x - _posV3.x) > 0 ?Vector2.right : Vector2.left   ; 
		int cellLayer = (1 <<  LayerMask.NameToLayer ( "PhysicStaicBlock"))   ;
		var hitCell = Physics2D.Raycast ( _posV3 ,  dir , DROP_ADD_ABS_POS_X  , cellLayer) ; 
		if (hitCell && hitCell.collider != null   && hitCell.collider.tag  != "Wall")
		{
			return false ; 
		}

		return true ; 
	} 
} 
