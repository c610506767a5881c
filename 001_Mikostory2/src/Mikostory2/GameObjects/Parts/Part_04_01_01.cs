using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 04-01: scene in forest A by day; plays script/04-01-01.s and moves on to Part_04_02.
	/// </summary>
	public class Part_04_01_01 : ScriptedPart
	{
		public Part_04_01_01(GameTask task) : base(task, StageType.ForestA, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(ForestA, Sanae, Yuu, Honoka);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/04-01-01.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_04_02));
		}
	}
}
