using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 03-05: scene in the village at night; plays script/03-05.s and moves on to Part_03_06.
	/// </summary>
	public class Part_03_05 : ScriptedPart
	{
		public Part_03_05(GameTask task) : base(task, StageType.Village, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(Village, TsukasaF, TsukasaM, Kiki, Tama);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/03-05.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_03_06));
		}
	}
}
