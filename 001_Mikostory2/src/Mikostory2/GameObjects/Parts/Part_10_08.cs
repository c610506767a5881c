using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 10-08: scene in the dormitory in the afternoon; plays script/10-08.s and moves on to
	/// Part_10_09.
	/// </summary>
	public class Part_10_08 : ScriptedPart
	{
		public Part_10_08(GameTask task) : base(task, StageType.Dormitory, StageTime.Afternoon)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(Dormitory, Sanae, Yuu);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/10-08.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_10_09));
		}
	}
}
