using TMPro;
using UnityEngine;

public class DynamicTFWidth : MonoBehaviour  
{
    private TextMeshProUGUI mTF;

	// Use this for initialization
	void Start () {
	    // Logs the text bounds once at start; layout may not have run by then.
	    mTF = GetComponent<TextMeshProUGUI>();
	    Bounds tempBounds = mTF.textBounds;

        Debug.Log("Max: " + tempBounds.max);
        Debug.Log("Min: " + tempBounds.min);



	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
