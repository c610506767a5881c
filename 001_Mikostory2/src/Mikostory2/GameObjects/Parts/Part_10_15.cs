using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 10-15: scene in forest B in the afternoon; plays script/10-15.s and moves on to Part_10_16.
	/// </summary>
	public class Part_10_15 : ScriptedPart
	{
		public Part_10_15(GameTask task) : base(task, StageType.ForestB, StageTime.Afternoon)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(ForestB, TsukasaF, TsukasaM, Kiki);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/10-15.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_10_16));
		}
	}
}
