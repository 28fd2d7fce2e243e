using UnityEngine;
public class TestChangeTabbar : MonoBehaviour {

	public CEToggleGroup tabar ; 
	// Use this for initialization
	void Start () {

		tabar.AddOnToggleChangeListener ( OnTabbarChange) ; 

	}

	// Update is called once per frame
	void Update () {
	
	}

	public void OnClickChangeTabbar()
	{
		// The argument is matched against a toggle name; the listener logs the toggle that becomes
		// active.
		tabar.ChangeTab ( "EquipBtn" )  ; 
	}
	
	private void OnTabbarChange( UnityEngine.UI.Toggle _newTab)
	{
		Debug.Log("On tab change , new tab is : " + _newTab.name) ; 
	}
}
