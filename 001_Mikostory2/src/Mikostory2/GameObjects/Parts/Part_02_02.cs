using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 02-02: scene in the dormitory area by day; plays script/02-02.s and moves on to Part_02_04.
	/// </summary>
	public class Part_02_02 : ScriptedPart
	{
		public Part_02_02(GameTask task) : base(task, StageType.DormitoryArea, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(DormitoryArea, TsukasaF, TsukasaM, Kiki);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/02-02.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_02_04));
		}
	}
}
