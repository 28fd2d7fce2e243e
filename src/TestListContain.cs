using UnityEngine;
using System.Collections.Generic ; 
public class TestListContain : MonoBehaviour {

	// Use this for initialization
	void Start () {

		var tempList = new List< CEIntVector2 >() ; 
		tempList.Add ( new CEIntVector2(1 , 1)) ; 
		tempList.Add ( new CEIntVector2(1 , 2)) ; 
		tempList.Add ( new CEIntVector2(1 ,3 )) ; 

		// Contains uses Equals, so this logs true only if CEIntVector2 compares by value rather
		// than by reference.
		Debug.Log("List is contain (1,2): " + tempList.Contains ( new CEIntVector2 ( 1 , 2)))  ;


	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
