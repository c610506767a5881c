using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 11-08: scene in the dormitory at night; plays script/11-08-01.s and moves on to Part_11_09.
	/// </summary>
	public class Part_11_08_01 : ScriptedPart
	{
		public Part_11_08_01(GameTask task) : base(task, StageType.Dormitory, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(Dormitory, Sanae, Yuu, TsukasaF, TsukasaM);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/11-08-01.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_11_09));
		}
	}
}
