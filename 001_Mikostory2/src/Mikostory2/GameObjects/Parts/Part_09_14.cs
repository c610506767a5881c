using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 09-14: scene in forest B by day; plays script/09-14.s and moves on to Part_09_15.
	/// </summary>
	public class Part_09_14 : ScriptedPart
	{
		public Part_09_14(GameTask task) : base(task, StageType.ForestB, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(ForestB, TsukasaF, TsukasaM);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/09-14.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_09_15));
		}
	}
}
