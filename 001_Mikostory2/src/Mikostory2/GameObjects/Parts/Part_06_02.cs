using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 06-02: scene in forest A by day; plays script/06-02.s and moves on to Part_06_04.
	/// </summary>
	public class Part_06_02 : ScriptedPart
	{
		public Part_06_02(GameTask task) : base(task, StageType.ForestA, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(ForestA, Honoka);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/06-02.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_06_04));
		}
	}
}
