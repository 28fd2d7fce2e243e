/*
 * Carries the scene-entry type and a three-slot tool choice with its selected index, which the
 * constructor sets to 0.
 */
namespace Code.Data.Vo.BlackBoard
{
	public class BlackBoardVo
	{
		public enum LOADING_ENTER_MAIN_SCENE
		{
			GAME_NORMAL,
			STREET
		}

		public LOADING_ENTER_MAIN_SCENE enterSceneType;
		public string[] choiceToolSelectMetaIDs;
		public int choiceToolSelectIndex;

		public BlackBoardVo ()
		{
			choiceToolSelectIndex = 0;
			choiceToolSelectMetaIDs = new string[3];
		}

	}
}
