/*
 * Runs script 11-17-02 in automatic mode at night in the school with TsukasaF and TsukasaM, then
 * picks the next part from the saved Flag3.
 */
using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;
using Mikostory2.GameObjects.Characters;
using Mikostory2.Data;

namespace Mikostory2.GameObjects.Parts
{
	// 11-17-02 - 復活を阻止せよ！(後)
	public class Part_11_17_02 : ScriptedPart
	{
		public Part_11_17_02(GameTask task) : base(task, StageType.School, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(
				School, TsukasaF, TsukasaM
			);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/11-17-02.s");
		}

		protected override void OnNextPart()
		{
			// Flag3 equal to A skips ahead to Part_11_22, and any other value goes to Part_11_18.
			if (SaveDataLibrary.CurrentData.Flag3 == SaveData.FlagValue.A)
			{
				ChangePart(typeof(Part_11_22));
			}
			else
			{
				ChangePart(typeof(Part_11_18));
			}
		}
	}
}
