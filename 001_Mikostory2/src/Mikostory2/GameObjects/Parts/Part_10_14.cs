using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 10-14: scene in forest A by day; plays script/10-14.s and moves on to Part_10_15.
	/// </summary>
	public class Part_10_14 : ScriptedPart
	{
		public Part_10_14(GameTask task) : base(task, StageType.ForestA, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(ForestA, TsukasaF, TsukasaM, Kiki);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/10-14.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_10_15));
		}
	}
}
