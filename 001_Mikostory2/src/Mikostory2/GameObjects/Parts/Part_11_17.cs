using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 11-17: scene in forest A at night; plays script/11-17.s and moves on to Part_11_17_01.
	/// </summary>
	public class Part_11_17 : ScriptedPart
	{
		public Part_11_17(GameTask task) : base(task, StageType.ForestA, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(ForestA, TsukasaF, TsukasaM);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/11-17.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_11_17_01));
		}
	}
}
