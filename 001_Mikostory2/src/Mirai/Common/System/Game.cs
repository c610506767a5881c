/*
 * Runs a fixed 60-per-second logic loop over a list of tasks and the platform providers. Each
 * Update runs up to five catch-up steps. A step runs every task's UpdateFunction, drops tasks
 * whose function became null, starts queued tasks, and reloads resource requests when the task set
 * changed. Audio, graphics and resources then update once. Providers must be assigned before
 * Initialize, which starts the boot task and the clock.
 */
using System.Collections.Generic;
using Mirai.Common.Physics;
using System.Diagnostics;
using Mirai.Common.Resources;
using Mirai.Common.Graphics;
using Mirai.Common.Audio;
using Mirai.Common.Input;
using Mirai.Common.Settings;
using System.Threading;
using System.Globalization;
using Mikostory2.Data;

namespace Mirai.Common.System
{
	public class Game
	{
		public const float LogicFramerate = 60;

		private Stopwatch stopwatch;
		private long ticksPerFrame;
		private long nextUpdate;

		private List<BaseTask> currentTasks;
		private List<BaseTask> newTasks;
		private List<BaseTask> oldTasks;

		public GraphicsProvider GraphicsProvider { get; set; }
		public AudioProvider AudioProvider { get; set; }
		public InputProvider InputProvider { get; set; }
		public SettingsProvider SettingsProvider { get; set; }
		public ResourceProvider ResourceProvider { get; set; }

		public static Platform Platform { get; private set; }
		public bool ResourcesChanged { get; set; }

		public Game(Platform platform)
		{
			Platform = platform;
			currentTasks = new List<BaseTask>();
			newTasks = new List<BaseTask>();
			oldTasks = new List<BaseTask>();

			stopwatch = new Stopwatch();
			// Whole stopwatch ticks per logic frame; the remainder of the division is dropped.
			ticksPerFrame = Stopwatch.Frequency / (long)LogicFramerate;
			nextUpdate = 0;

			// Set true at start so the first step requests the boot task's resources.
			ResourcesChanged = true;
		}

		public void Initialize(BaseTask bootTask)
		{
			// Initialize Data Libraries.
			SaveDataLibrary.Initialize();

			ResourceProvider.Initialize(this);
			SettingsProvider.Initialize(this);
			GraphicsProvider.Initialize(this);
			AudioProvider.Initialize(this);
			InputProvider.Initialize(this);

			// Invariant culture keeps number and date formatting and parsing the same on every
			// locale.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;

			bootTask.Initialize(this);
			currentTasks.Add(bootTask);

			stopwatch.Start();
			// Counting from here means the first step runs only once some time has passed.
			nextUpdate = stopwatch.ElapsedTicks;
		}

		public bool Update()
		{
			bool needsUpdate = true;
			long now = stopwatch.ElapsedTicks;
			long elapsed = now - nextUpdate;

			int updateCount = 0;
			long framesBehind = elapsed / ticksPerFrame;
			// Being 3.5 frames behind gives 3 here, so quality drops and the loop below runs four
			// steps.
			if (framesBehind > 2)
			{
				GraphicsProvider.HighQuality = false;
			}
			else
			{
				GraphicsProvider.HighQuality = true;
			}

			// Update logic
			InputProvider.Update();
			// needsUpdate stays true only while some task still has an UpdateFunction or new tasks
			// were started, so a task set that has fully finished stops stepping.
			while (needsUpdate && now > nextUpdate && updateCount < 5)
			{
				updateCount++;

				needsUpdate = false;
				nextUpdate += ticksPerFrame;

				GraphicsProvider.Clear();

				if (ResourcesChanged) { RefreshResources(); }

				// Update tasks
				foreach (BaseTask task in currentTasks)
				{
					if (task.UpdateFunction != null)
					{
						task.UpdateFunction();
					}
					// Checked after the call, so a function cleared during it marks the task
					// finished in this same step.
					if (task.UpdateFunction != null)
					{
						needsUpdate = true;
					}
					else
					{
						// Removal waits until the loop ends because currentTasks is being
						// enumerated.
						oldTasks.Add(task);
					}
				}

				// Clean up finished tasks
				if (oldTasks.Count > 0)
				{
					ResourcesChanged = true;
					foreach (BaseTask oldTask in oldTasks)
					{
						currentTasks.Remove(oldTask);
					}
					oldTasks.Clear();
				}

				// Add new tasks
				if (newTasks.Count > 0)
				{
					ResourcesChanged = true;
					foreach (BaseTask newTask in newTasks)
					{
						newTask.Initialize(this);
						currentTasks.Add(newTask);
					}
					newTasks.Clear();
					needsUpdate = true;
				}
			}

			// Skip any frames that were not processed.
			while (now > nextUpdate)
			{
				nextUpdate += ticksPerFrame;
			}

			AudioProvider.Update();
			GraphicsProvider.Update();
			ResourceProvider.Update();

			// Returns true when no step was due, since needsUpdate starts true.
			return needsUpdate;
		}

		public void AddTask(BaseTask task)
		{
			// Queued so that tasks can be added from inside a task update; they start at the end
			// of the current step.
			newTasks.Add(task);
		}

		public void RemoveTasksRecursive(BaseTask parentTask)
		{
			// Look for any tasks that have been added but haven't been started yet.
			for (int i = 0; i < newTasks.Count; i++)
			{
				if (newTasks[i].ParentTask == parentTask)
				{
					newTasks.RemoveAt(i);
					// Steps back so the element shifted into slot i is checked too.
					i--;
				}
			}

			// Look for any tasks that have been started. We cant remove them know, but we can flag them to be removed at the end of the frame.
			foreach (BaseTask task in currentTasks)
			{
				if (task.ParentTask == parentTask)
				{
					task.End();
				}
			}
		}

		private void RefreshResources()
		{
			HashSet<string> names = new HashSet<string>();
			foreach (BaseTask task in currentTasks)
			{
				foreach (ResourceRequest request in task.RequestedResources)
				{
					names.Add(request.Name);
					ResourceProvider.AddRequest(request);
				}
			}
			// The names still requested by current tasks are passed on; the provider trims against
			// this set.
			ResourceProvider.TrimUnused(names);
			ResourcesChanged = false;
		}

		public void Pause()
		{
			// A stopped clock freezes ElapsedTicks, so no backlog builds up while paused.
			stopwatch.Stop();
			AudioProvider.PauseAll(true);
		}

		public void Resume()
		{
			stopwatch.Start();
			AudioProvider.PauseAll(false);
		}
	}
}
