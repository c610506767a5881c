using System;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Stages;
using System.Collections.Generic;
using System.Linq;

namespace Mikostory2.Tasks.Game
{
	public class StageTask : Mirai.Common.System.BaseTask
	{
		public Stage CurrentStage { get; private set; }
		public bool Ready { get; private set; }

		List<string> currentStageResources;
		List<string> currentCharacterResources;
		List<Character> currentCharacters;


		public StageTask()
			: base(null)
		{
			CurrentStage = null;

			currentStageResources = new List<string>();
			currentCharacterResources = new List<string>();

			currentCharacters = new List<Character>();

			Ready = true;
			UpdateFunction = () => { };
		}

		/// <summary>
		/// Sets the current stage. The stage resources and the character resources of the given characters
		/// will be loaded in the background. When everything is loaded, the stage and the characters
		/// will be activated.
		/// </summary>
		/// <param name="stage">The stage to set as current.</param>
		/// <param name="time">The time of day for the stage.</param>
		/// <param name="characters">The characters which should be spawned at the stage.</param>
		/// <param name="callback">A function to call after everything has been loaded and the new stage is ready.</param>
		public void SetCurrentStage(Stage stage, StageTime time, IEnumerable<Character> characters, Action callback)
		{
			stage.Time = time;

			var newStageList = stage.GetRequiredResources();
			var newCharacterList = characters.SelectMany(c => c.GetRequiredResources()).ToList();

			// The old stage's objects are deleted before loading starts, so CurrentStage still
			// refers to a stage without objects until the loading task swaps it.
			if (CurrentStage != null)
				CurrentStage.DeleteObjects();

			// Characters that also appear in the new list keep their objects; only those leaving
			// the scene are deleted.
			foreach (var c in currentCharacters.Except(characters))
				c.DeleteObjects();
			currentCharacters = currentCharacters.Intersect(characters).ToList();

			// Unloading runs before loading, and only resources missing from the new list are
			// unloaded, so anything shared between the old and new stage stays loaded.
			foreach (var s in currentStageResources.Except(newStageList))
				UnloadResource(s);

			foreach (var s in currentCharacterResources.Except(newCharacterList))
				UnloadResource(s);

			foreach (var s in newStageList.Except(currentStageResources))
				LoadResource(s, null);

			foreach (var s in newCharacterList.Except(currentCharacterResources))
				LoadResource(s, null);

			// The lists are replaced here, before loading finishes, so the next call compares
			// against what was requested rather than what has finished loading.
			currentCharacterResources = newCharacterList;
			currentStageResources = newStageList;

			// While Ready is false the scene is still being loaded; the task below sets it back
			// only after a valid stage has been set up.
			Ready = false;

			// The task runs repeatedly: returning true keeps it waiting, returning false removes
			// it.
			AddTask(() =>
			{
				// Make sure all resources are loaded
				if (!Resources.Ready)
					return true; // -> Keep waiting

				// Skip the rest, if the stage isn't valid
				if (stage.Type == StageType.None)
					return false; // -> no valid stage, finish

				// Set the current stage
				CurrentStage = stage;
				// Only characters that were not already active get new objects, matching the
				// deletion step above.
				CurrentStage.CreateObjects();

				// Set the characters as valid
				foreach (var c in characters.Except(currentCharacters))
					c.CreateObjects();

				// The full new character list is recorded only after a valid stage, so a None stage
				// keeps only the characters that still have objects.
				currentCharacters = characters.ToList();

				// Reset them
				CurrentStage.ResetObjects();
				foreach (var c in currentCharacters)
					c.ResetObjects();

				// Invoke the callback
				callback();

				Ready = true; // [*]
				return false; // -> Task finished!
			});
			// [*] After the task runs once we start updating the rendering entries again
		}

		public void UpdateCommon()
		{
			// Requires a current stage; CurrentStage is null until the first load has completed.
			CurrentStage.UpdateCommon();
		}

		public void UpdateManual()
		{
			CurrentStage.UpdateManual();
		}
	}
}
