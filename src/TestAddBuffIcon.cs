using UnityEngine;
using Code.Data.Vo.Player.Buff ; 
public class TestAddBuffIcon : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClickAddBuff()
	{
		var newBuff = new BuffVo()  ;
		newBuff.buffID = "Buff001" ;
		newBuff.durationTime = 3000  ;
		// The finish time is stored in game seconds: current clock plus the duration, e.g. 1058400
		// + 3000 = 1061400.
		newBuff.finishTime = (int)(VoManger.instance.gameVo.date.secondFromStart + newBuff.durationTime ) ; 
		
		VoManger.instance.playerVo.AddBuffVo ( newBuff)  ;
		
		Debug.Log("Add Buff") ; 
	}
	
}
