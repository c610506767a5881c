using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 11-05: scene in the school by day; plays script/11-05.s and moves on to Part_11_07.
	/// </summary>
	public class Part_11_05 : ScriptedPart
	{
		public Part_11_05(GameTask task) : base(task, StageType.School, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(School, Sanae, Yuu, Kiki, Tama);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/11-05.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_11_07));
		}
	}
}
