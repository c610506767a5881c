using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 03-02: scene in forest A by day; plays script/03-02.s and moves on to Part_03_03.
	/// </summary>
	public class Part_03_02 : ScriptedPart
	{
		public Part_03_02(GameTask task) : base(task, StageType.ForestA, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(ForestA, Kiki);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/03-02.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_03_03));
		}
	}
}
