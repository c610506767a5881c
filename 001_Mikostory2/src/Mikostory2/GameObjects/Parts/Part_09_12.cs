using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 09-12: scene in the dormitory at night; plays script/09-12.s and moves on to Part_09_12_01.
	/// </summary>
	public class Part_09_12 : ScriptedPart
	{
		public Part_09_12(GameTask task) : base(task, StageType.Dormitory, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(Dormitory, TsukasaF, TsukasaM, Kiki);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/09-12.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_09_12_01));
		}
	}
}
