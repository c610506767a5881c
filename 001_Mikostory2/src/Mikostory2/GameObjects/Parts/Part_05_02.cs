using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Data;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 05-02: scene in forest A by day; plays script/05-02.s, or script/05-02-b.s when Flag3 (set
	/// in Part_05_01) is not A, and moves on to Part_05_04.
	/// </summary>
	public class Part_05_02 : ScriptedPart
	{
		public Part_05_02(GameTask task) : base(task, StageType.ForestA, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(ForestA, Honoka);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			if (SaveDataLibrary.CurrentData.Flag3 == SaveData.FlagValue.A)
			{
				RunScript("script/05-02.s", true);
			}
			else
			{
				RunScript("script/05-02-b.s", true);
			}
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_05_04));
		}
	}
}
