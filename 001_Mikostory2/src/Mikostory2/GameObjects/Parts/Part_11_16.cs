using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 11-16: scene in forest B at night; plays script/11-16.s and moves on to Part_11_17.
	/// </summary>
	public class Part_11_16 : ScriptedPart
	{
		public Part_11_16(GameTask task) : base(task, StageType.ForestB, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(ForestB, Honoka);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/11-16.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_11_17));
		}
	}
}
