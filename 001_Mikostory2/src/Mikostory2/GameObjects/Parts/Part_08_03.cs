using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 08-03: scene in the school area by day; plays script/08-03.s and moves on to Part_08_04.
	/// </summary>
	public class Part_08_03 : ScriptedPart
	{
		public Part_08_03(GameTask task) : base(task, StageType.SchoolArea, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(SchoolArea, Sanae, Yuu, TsukasaF, TsukasaM);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/08-03.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_08_04));
		}
	}
}
