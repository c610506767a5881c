using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 08-12: scene in the dormitory at night; plays script/08-12.s and moves on to Part_08_13.
	/// </summary>
	public class Part_08_12 : ScriptedPart
	{
		public Part_08_12(GameTask task) : base(task, StageType.Dormitory, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(Dormitory, Sanae, Yuu);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/08-12.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_08_13));
		}
	}
}
