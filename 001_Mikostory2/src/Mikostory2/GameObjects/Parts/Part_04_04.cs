using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 04-04: scene in the school area by day; plays script/04-04.s and moves on to Part_04_05.
	/// </summary>
	public class Part_04_04 : ScriptedPart
	{
		public Part_04_04(GameTask task) : base(task, StageType.SchoolArea, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(SchoolArea, Sanae, Yuu, TsukasaF, TsukasaM);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/04-04.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_04_05));
		}
	}
}
