/*
 * Waits 0.3 seconds of scaled time after this object's Start, then loads the Demo_1 scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FakeUILoadMainGame : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	    StartCoroutine(StartLoadMainGame());
	}

    private IEnumerator StartLoadMainGame()
    {
        yield return new WaitForSeconds(.3f);
        SceneManager.LoadScene("Demo_1");
    }

	
}
