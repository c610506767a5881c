using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 09-17: scene in the dormitory in the afternoon; plays script/09-17-01.s and moves on to
	/// Part_09_17_02.
	/// </summary>
	public class Part_09_17_01 : ScriptedPart
	{
		public Part_09_17_01(GameTask task) : base(task, StageType.Dormitory, StageTime.Afternoon)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(Dormitory, TsukasaF, TsukasaM, Tama);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/09-17-01.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_09_17_02));
		}
	}
}
