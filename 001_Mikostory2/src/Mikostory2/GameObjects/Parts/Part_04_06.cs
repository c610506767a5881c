using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 04-06: a walk with no script in Files.Script. The player takes Kaede through the forest A by
	/// day, and the way to the village leads on to Part_04_08.
	/// </summary>
	public class Part_04_06 : ManualPart
	{
		public Part_04_06(GameTask task) : base(task, StageType.ForestA, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			// empty
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Manual;
			Kaede.PlaceAt(-15, -1.5f, 0);
			Kaede.WalkTo(-14, -1.5f, 0.5f);
		}

		protected override void OnEnterForestA()
		{
			ForestA.OnMoveToVillage = () =>
				{
					ForestA.OnMoveToVillage = null;
					Kaede.MovementLocked = true;
					BGMFadeOut(1.0f);
					Fader.FadeOut(() => ChangePart(typeof(Part_04_08)));
				};
		}
	}
}
