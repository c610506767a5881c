using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 11-07: scene in the dormitory in the afternoon; plays script/11-07-02.s and moves on to
	/// Part_11_08.
	/// </summary>
	public class Part_11_07_02 : ScriptedPart
	{
		public Part_11_07_02(GameTask task) : base(task, StageType.Dormitory, StageTime.Afternoon)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(Dormitory, TsukasaF, TsukasaM);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/11-07-02.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_11_08));
		}
	}
}
