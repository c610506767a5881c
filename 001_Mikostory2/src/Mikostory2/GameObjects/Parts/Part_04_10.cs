using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 04-10: scene in the village in the afternoon; plays script/04-10.s and moves on to
	/// Part_04_11.
	/// </summary>
	public class Part_04_10 : ScriptedPart
	{
		public Part_04_10(GameTask task) : base(task, StageType.Village, StageTime.Afternoon)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(Village, Sanae, Yuu, Honoka);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/04-10.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_04_11));
		}
	}
}
