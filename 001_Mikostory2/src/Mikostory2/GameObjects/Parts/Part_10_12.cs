using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 10-12: scene in the school area by day; plays script/10-12.s and moves on to Part_10_14.
	/// </summary>
	public class Part_10_12 : ScriptedPart
	{
		public Part_10_12(GameTask task) : base(task, StageType.SchoolArea, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(SchoolArea, TsukasaF, TsukasaM, Kiki);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/10-12.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_10_14));
		}
	}
}
