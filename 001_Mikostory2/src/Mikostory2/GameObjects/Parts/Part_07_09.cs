/*
 * Night scene in ForestB with TsukasaM and Kiki that runs script 07-09 automatically. It then
 * stores a branch in Flag5 of the current save data and picks the next part to match.
 */
using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Data;

namespace Mikostory2.GameObjects.Parts
{
	public class Part_07_09 : ScriptedPart
	{
		public Part_07_09(GameTask task) : base(task, StageType.ForestB, StageTime.Night)
		{
			// empty
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(ForestB, TsukasaM, Kiki);
		}

		protected override void BeginPart()
		{
			GameMode = GameObjects.GameMode.Automatic;

			RunScript("script/07-09.s", true);
		}

		protected override void OnNextPart ()
		{
			// Only Flag1 B together with Flag2 A sets Flag5 to A and leads to Part_08_01. Every
			// other combination sets Flag5 to B and goes to Part_08_07.
			if (SaveDataLibrary.CurrentData.Flag1 == SaveData.FlagValue.B && SaveDataLibrary.CurrentData.Flag2 == SaveData.FlagValue.A)
			{
				SaveDataLibrary.CurrentData.Flag5 = SaveData.FlagValue.A;
				ChangePart(typeof(Part_08_01));
			}
			else
			{
				SaveDataLibrary.CurrentData.Flag5 = SaveData.FlagValue.B;
				ChangePart(typeof(Part_08_07));
			}
		}
	}
}
