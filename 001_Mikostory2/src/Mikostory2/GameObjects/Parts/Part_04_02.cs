using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 04-02: scene in the school area by day; plays script/04-02.s and moves on to Part_04_04.
	/// </summary>
	public class Part_04_02 : ScriptedPart
	{
		public Part_04_02(GameTask task) : base(task, StageType.SchoolArea, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(SchoolArea, Sanae, Yuu, Tama);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/04-02.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_04_04));
		}
	}
}
