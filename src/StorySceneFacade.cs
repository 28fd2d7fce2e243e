/*
 * When the story finishes, makes a Tutorial building the current building and loads TutorialScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StorySceneFacade : MonoBehaviour
{
    public void OnStoryPlayComplete()
    {
        var storyBuildingVo = new BuildingVo();
        storyBuildingVo.metaBuildingType = "Tutorial";
        VoManger.instance.mapVo.currentEnterBuildVo = storyBuildingVo;
        SceneManager.LoadScene("TutorialScene");
    }
}
