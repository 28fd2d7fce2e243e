/*
 * Start-menu dialog: the actor and item buttons open selection dialogs, the skill button only
 * shows a localized error, and the start button creates new game data before loading the story
 * scene.
 */
using UnityEngine.SceneManagement;
namespace Code.GUI.Dialogs.StartGame
{
    public class StartGameDialog : CEDialogBasic
    {
        public void OnClickChoiceActorBtn()
        {
            CEDialogManger.instance.PopDialog("ChoiceHeroDialog");
        }

        public void OnClickChoicItemBtn()
        {
            CEDialogManger.instance.PopDialog("ChoiceToolsDialog");
        }

        public void OnClickChoiceSkillBtn()
        {
            // The text comes from the localization table under the key Error_03 and is shown
            // through the common error-message notification.
            var desc = CopyEngineFacade.I18N.GetText("Error_03");
            CopyEngineFacade.NOTIFY.Broadcast("notify::UICommonShowErrorMsg", desc);
        }

        public void OnClickStartNewGameBtn()
        {
            // The data is created before the scene switch, so it exists when StoryScene loads.
            VoManger.instance.CreateNewGameData();
            SceneManager.LoadScene("StoryScene");
        }
    }
}
