using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 11-19: scene in the school area at night; plays script/11-19.s and moves on to Part_11_20.
	/// </summary>
	public class Part_11_19 : ScriptedPart
	{
		public Part_11_19(GameTask task) : base(task, StageType.SchoolArea, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(SchoolArea, Sanae, Yuu, Tama);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/11-19.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_11_20));
		}
	}
}
