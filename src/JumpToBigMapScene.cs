/*
 * Waits one second after Start, using a coroutine, and then loads the scene named MapScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement ;
public class JumpToBigMapScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		StartCoroutine ( WaitToJump ())  ;
		
	}
	
	
	System.Collections.IEnumerator WaitToJump()
	{
		yield return new WaitForSeconds ( 1 )  ;
		SceneManager.LoadScene ( "MapScene")  ; 
	} 
}
