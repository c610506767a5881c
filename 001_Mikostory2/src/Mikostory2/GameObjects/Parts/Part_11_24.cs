using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 11-24: scene in the school at night; plays script/11-24.s and moves on to Part_11_25.
	/// </summary>
	public class Part_11_24 : ScriptedPart
	{
		public Part_11_24(GameTask task) : base(task, StageType.School, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			// empty
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/11-24.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_11_25));
		}
	}
}
