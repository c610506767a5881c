using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 11-07: scene in the dormitory area by day; plays script/11-07-01.s and moves on to
	/// Part_11_07_02.
	/// </summary>
	public class Part_11_07_01 : ScriptedPart
	{
		public Part_11_07_01(GameTask task) : base(task, StageType.DormitoryArea, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(DormitoryArea, TsukasaF, TsukasaM);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/11-07-01.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_11_07_02));
		}
	}
}
