using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 11-09: scene in the school area at night; plays script/11-09-honoka.s, then
	/// script/11-09-tama.s, and moves on to Part_11_11.
	/// </summary>
	public class Part_11_09 : ScriptedPart
	{
		private bool first;

		public Part_11_09(GameTask task) : base(task, StageType.SchoolArea, StageTime.Night)
		{
			first = true;
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(SchoolArea, Honoka, Tama);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/11-09-honoka.s", false);
		}

		protected override void OnNextPart()
		{
			if (first)
			{
				first = false;
				RunScript("script/11-09-tama.s", true);
				return;
			}
			ChangePart(typeof(Part_11_11));
		}
	}
}
