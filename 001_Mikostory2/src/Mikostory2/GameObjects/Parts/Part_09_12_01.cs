using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 09-12: scene in forest B at night; plays script/09-12-01.s and moves on to Part_10_01.
	/// </summary>
	public class Part_09_12_01 : ScriptedPart
	{
		public Part_09_12_01(GameTask task) : base(task, StageType.ForestB, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(ForestB, TsukasaF, TsukasaM, Kiki);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/09-12-01.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_10_01));
		}
	}
}
