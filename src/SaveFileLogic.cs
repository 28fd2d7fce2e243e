/*
 * Holds an empty MonoBehaviour and several serializable test data classes that mix plain fields
 * with obscured anti-cheat fields. TestSaveFile and TestSaveSubFile override ToString to give a
 * readable dump of their contents.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes ; 
using System.Collections.Generic; 


public class SaveFileLogic : MonoBehaviour {
	 
 
}


[System.Serializable]
public class SaveVoTestA
{
	public List< ObscuredString> ids ; 
}
 
[System.Serializable]
public class SaveVoTestB
{ 
	public int	age  ;
	 

}
 
 

[System.Serializable]
public class TestSaveFile
{
	
	public int	index;
	public int  v1 ;
	public string v2 ; 
	public ObscuredInt v3 ; 
	public ObscuredFloat v4 ;
	public ObscuredString v5 ; 
	
	public List<TestSaveSubFile> subFileList ;
	public override string ToString ()
	{
		// The obscured fields are formatted through their own ToString, together with the plain
		// ones.
		var s = string.Format(
			"TestSaveSubFile-> index: {0} v1 {1}\nv2 {2}\nv3 {3}\nv4 {4}\nv5 {5}" ,
			this.index , 
			this.v1 , 
			this.v2 , 
			this.v3 , 
			this.v4 , 
			this.v5
		) ; 
		s += "\nsubFileList -->\n" ; 
		// Every sub file's text is appended in list order, so subFileList must not be null here.
		this.subFileList.ForEach ( item => s += item.ToString()  ) ; 
		return s ; 
	}
}

[System.Serializable]
public class TestSaveSubFile
{
	public int index ; 
	public string value1 ; 
	public override string ToString ()
	{
		// Each entry ends with a newline, so the sub files in the parent dump appear one per line.
		return string.Format("TestSaveSubFile-> index: {0} value1 {1} \n" , this.index , this.value1 ) ; 
	}
	
} 
