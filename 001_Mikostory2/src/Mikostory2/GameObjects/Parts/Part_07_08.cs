using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 07-08: scene in the dormitory at night; plays script/07-08.s and moves on to Part_07_09.
	/// </summary>
	public class Part_07_08 : ScriptedPart
	{
		public Part_07_08(GameTask task) : base(task, StageType.Dormitory, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(Dormitory, Yuu);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/07-08.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_07_09));
		}
	}
}
