/*
 * Removes its own game object half a second after the scene starts.
 */
using UnityEngine;

public class InitPhysicBlocker : MonoBehaviour 
{
	public InitPhysicBlocker()
	{
	}
	
	void Start () 
	{
		Destroy(this.gameObject, 0.5f);
	}
}
