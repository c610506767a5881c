using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 07-06: scene in forest B in the afternoon; plays script/07-06.s and moves on to Part_07_08.
	/// </summary>
	public class Part_07_06 : ScriptedPart
	{
		public Part_07_06(GameTask task) : base(task, StageType.ForestB, StageTime.Afternoon)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(ForestB, Honoka);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/07-06.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_07_08));
		}
	}
}
