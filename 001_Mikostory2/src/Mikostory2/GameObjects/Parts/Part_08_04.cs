using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 08-04: scene in forest A in the afternoon; plays script/08-04.s and moves on to
	/// Part_08_04_01.
	/// </summary>
	public class Part_08_04 : ScriptedPart
	{
		public Part_08_04(GameTask task) : base(task, StageType.ForestA, StageTime.Afternoon)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(ForestA, TsukasaF, TsukasaM);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/08-04.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_08_04_01));
		}
	}
}
