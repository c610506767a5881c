using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 05-10: scene in the dormitory at night; plays script/05-10.s and moves on to Part_06_01.
	/// </summary>
	public class Part_05_10 : ScriptedPart
	{
		public Part_05_10(GameTask task) : base(task, StageType.Dormitory, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(Dormitory, Sanae, Yuu);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/05-10.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_06_01));
		}
	}
}
