using UnityEngine;

public class CameraFX : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Reparents to the main camera once, then removes only this component; the object stays
		// attached.
		this.transform.parent = Camera.main.transform;
		Destroy(this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
