/*
 * Registers one integer listener for each of two notification names. It then sends the values 0 to
 * 4 through Broadcast and LaterBroadcast, and repeats this 0.1 seconds later in a coroutine, so
 * the log order of the two broadcast styles can be compared across two rounds.
 */
using UnityEngine;
using System.Collections; 
public class TestNotifyLogic : MonoBehaviour {


	// Use this for initialization
	void Start () {

		CopyEngineFacade.NOTIFY.AddListener<int>("NormalNotify" , (x) => {
			Debug.Log("Receive Normal Notify: " + x ); 
		}) ; 
		CopyEngineFacade.NOTIFY.AddListener<int>("LaterNotify" , (x) => {
			Debug.Log("Receive LaterNotify Notify: " + x ); 
		}) ; 
		
		for (int i = 0 ;i < 5 ; i++ )
		{
			CopyEngineFacade.NOTIFY.Broadcast <int>( "NormalNotify" , i )  ;
			CopyEngineFacade.NOTIFY.LaterBroadcast <int>( "LaterNotify" , i ) ; 
			
		}
		
		StartCoroutine ( NextRound() ) ; 
	}

	IEnumerator NextRound()
	{
		yield return new WaitForSeconds ( 0.1f ) ; 
		// This marker separates the first round's log lines from the second round's.
		Debug.Log("===== NEXT ROUND =====")  ; 


		for (int i = 0 ;i < 5 ; i++ )
		{
			CopyEngineFacade.NOTIFY.Broadcast <int>( "NormalNotify" , i )  ;
			CopyEngineFacade.NOTIFY.LaterBroadcast <int>( "LaterNotify" , i ) ; 
			
		}


	}

	
	// Update is called once per frame
	void Update () {
	
	}
	 

	void OnReceiveLayerNotify()
	{
	} 
} 
