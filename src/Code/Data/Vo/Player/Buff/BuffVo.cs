/*
 * A buff record holding its ID and two time values, both defaulting to -1.
 */
namespace Code.Data.Vo.Player.Buff
{
	public class BuffVo
	{
		public string buffID;
		public int finishTime = -1;
		public int durationTime = -1;

		public BuffVo ()
		{
		}
	}
}
