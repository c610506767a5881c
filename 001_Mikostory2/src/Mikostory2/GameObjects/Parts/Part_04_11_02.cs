using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 04-11: scene in the dormitory at night; plays script/04-11-02.s and moves on to Part_04_12.
	/// </summary>
	public class Part_04_11_02 : ScriptedPart
	{
		public Part_04_11_02(GameTask task) : base(task, StageType.Dormitory, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(Dormitory, Sanae, Yuu);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/04-11-02.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_04_12));
		}
	}
}
