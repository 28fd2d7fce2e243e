/*
 * A Behavior Designer action that throws one skill bullet from the child anchor "SkillBulletPH",
 * spawns a zombie wave and succeeds in a single update. OnStart must find the anchor before
 * OnUpdate reads its position. The prefab needs a Rigidbody2D and an IThrowableObject component.
 */
using BehaviorDesigner.Runtime.Tasks;
using Code.InGame.GamePlay.Actor.Task.Special.Chief;
using UnityEngine;

public  class ChiefAttackTargetBD:Action
{
	public GameObject SkillBulletPrefab;
	
	private  Transform mSkillBulletPH;
	
	public override  void OnStart() 
	{
		mSkillBulletPH = transform.Find("SkillBulletPH");
	}

	public override TaskStatus OnUpdate()
	{
		//真接释放技能，放到视角对方方向

		GameObject go = GameObject.Instantiate(SkillBulletPrefab);
		go.transform.position = mSkillBulletPH.position;
		Rigidbody2D rig = go.GetComponent<Rigidbody2D>();
		IThrowableObject bullet = go.GetComponent<IThrowableObject>();
		bullet.thrower = gameObject;
		// A positive localScale.x throws at 30°; otherwise the throw goes at 150°, mirrored about
		// the vertical.
		Vector3 dirV3 = GeneralUtils.GetDirectionWithAngle2D(transform.localScale.x > 0 ? 30 : 150);
		rig.AddForce(dirV3 * bullet.throwStrength, ForceMode2D.Impulse);

		if (bullet.torqueStrength > 0)
		{
			// The torque sign is flipped with facing so the spin matches the throw direction.
			rig.AddTorque(transform.localScale.x > 0 ? -bullet.torqueStrength : bullet.torqueStrength);
		}

		GameLogicUtils.CreateZombieWaveOnScene();

		return TaskStatus.Success;
	}
}
