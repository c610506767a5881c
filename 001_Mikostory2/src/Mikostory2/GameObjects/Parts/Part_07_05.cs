using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 07-05: a walk with no script in Files.Script. The player takes Kaede through the forest A in
	/// the afternoon, and the way to forest B leads on to Part_07_06.
	/// </summary>
	public class Part_07_05 : ManualPart
	{
		public Part_07_05(GameTask task) : base(task, StageType.ForestA, StageTime.Afternoon)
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
			ForestA.OnMoveToForestB = () =>
				{
					ForestA.OnMoveToForestB = null;
					Kaede.MovementLocked = true;
					BGMFadeOut(1.0f);
					Fader.FadeOut(() => ChangePart(typeof(Part_07_06)));
				};
		}
	}
}
