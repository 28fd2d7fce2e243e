/*
 * Dialog class with no behaviour beyond what its base dialog provides.
 */
using UnityEngine;
namespace Code.GUI.Dialogs.ChoiceHero
{
	public class ChoiceHeroDialog : CEDialogBasic
	{
 
	}
}
