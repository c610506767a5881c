/*
 * Stage of type None with no content. It asks for no resources, does nothing on reset, update,
 * state reset or exit, reports itself as indoors, has no default music or background effects, and
 * finds no Syouji or node by name. Given to StageTask.SetCurrentStage, its type makes the loading
 * task finish without making it current or creating any objects.
 */
using System.Collections.Generic;

using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Characters;
using Mirai.Common.Graphics;

namespace Mikostory2.GameObjects.Stages
{
	public class NullStage : Stage
	{
		public NullStage(GameTask task) : base(task, StageType.None) { }

		public override List<string> GetRequiredResources()
		{
			// The list is new and empty, so StageTask.SetCurrentStage unloads every resource of
			// the previous stage and loads none for this one.
			var resources = new List<string>();

			// Nothing

			return resources;
		}

		public override void ResetObjects()
		{
			// Nothing
		}

		public override void UpdateManual()
		{
			// Nothing
		}

		public override bool IsIndoors { get { return true; } }

		public override string DefaultBGMFileDay { get { return null; } }
		public override string DefaultBGMFileAfternoon { get { return null; } }
		public override string DefaultBGMFileNight { get { return null; } }

		public override string DefaultBGFXFileDay { get { return null; } }
		public override string DefaultBGFXFileAfternoon { get { return null; } }
		public override string DefaultBGFXFileNight { get { return null; } }

		public override Syouji GetSyoujiByName(string name)
		{
			return null;
		}

		public override Mirai.Common.Graphics.StaticRenderingEntry GetNodeByName(string name)
		{
			return null;
		}

		public override void ResetState()
		{
			// nothing
		}

		public override void ExitArea()
		{
			// nothing
		}
	}
}
