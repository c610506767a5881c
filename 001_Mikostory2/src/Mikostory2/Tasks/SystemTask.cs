using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using SharpDX.Direct3D11;
using Mirai.Common;
using Mirai.Common.Audio;
using Mirai.Common.Input;
using Mirai.Common.Resources;
using Mirai.Common.System;
using Mirai.Common.Util;
using Mikostory2.Tasks.System;
using Mikostory2.Tasks.Test;
using Mikostory2.Tasks.Game;
using Mikostory2.Tasks;
using Mikostory2.GameObjects.Parts;

namespace Mikostory2.Tasks
{
	/// <summary>
	/// Root task of the game: a state machine that swaps UpdateFunction from boot through logo,
	/// title, game and ending, and back to the title.
	/// </summary>
	public class SystemTask : BaseTask
	{
		//! Task for loading the initial resources for the game.
		LoadingTask loadingTask;
		//! Task for loading the menu atlases.
		AtlasLoadTask atlasLoadTask;
		//! Task for fading in and out.
		FaderTask faderTask;
		//! Task for the game tasks.
		GameTask gameTask;
		//! Task for the title task.
		TitleTask titleTask;
		//! Task for the company logo task that shows at boot.
		LogoTask logoTask;
		//! Task for the achievements.
		AchievementsTask achievementsTask;
		//! Task for the end/bad ending task.
		EndTask endTask;
		public SystemTask()
			: base(null)
		{
			// Voice lengths are set up before any task that plays voices is created.
			VoiceLengths.Initialize();
			// Nothing else is started here; the atlas load runs on the first update.
			UpdateFunction = Preload;
		}

		//! Preloads necessary components from the game and waits for the task to finish.
		private void Preload()
		{
			atlasLoadTask = new AtlasLoadTask();
			AddTask(atlasLoadTask);
			UpdateFunction = delegate
			{
				// A child task signals that it has finished by clearing its own UpdateFunction;
				// this state polls for that.
				if (atlasLoadTask.UpdateFunction == null)
				{
					UpdateFunction = LoadBaseTasks;
				}
			};
		}

		//! Initializes base tasks and waits before booting the game.
		private void LoadBaseTasks()
		{
			loadingTask = new LoadingTask();
			AddTask(loadingTask);
			faderTask = new FaderTask();
			AddTask(faderTask);
			achievementsTask = new AchievementsTask();
			AddTask(achievementsTask);
			titleTask = new TitleTask();
			// The title is created and added now, but it is only started after the logo finishes.
			titleTask.Fader = faderTask;
			titleTask.AchievementsTask = achievementsTask;
			AddTask(titleTask);
			UpdateFunction = delegate
			{
				// Booting waits until the loading task reports Ready, so the logo never shows
				// before the initial resources exist.
				if (loadingTask.Ready)
				{
					BootGame();
				}
			};
		}

		//! For testing only: boots the part selection menu.
		private void StartPartSelect()
		{
			var task = new PartSelectTask();
			AddTask(task);
			UpdateFunction = delegate
			{
				if (task.SelectedPart != null)
					StartGame(task.SelectedPart);
			};
		}

		//! Boots the game by forcibly fading in and running the company logo task.
		private void BootGame()
		{
			// Opacity is set to 1 so the logo starts from a fully faded screen instead of flashing
			// in.
			faderTask.Opacity = 1f;
			logoTask = new LogoTask();
			logoTask.Fader = faderTask;
			AddTask(logoTask);
			UpdateFunction = WaitForLogoEnd;
		}

		//! Callback task for the title loop.
		private void BootCallback()
		{
			var result = titleTask.Result;
			switch (result)
			{
				// Only TitleResult.Start is handled; any other result leaves this state running,
				// so it is checked again on the next update.
				case TitleTask.TitleResult.Start: StartGame(titleTask.SelectedPart); break;
			}
		}

		//! Starts a game with the given part.
		//! @param part The part to start the game on.
		private void StartGame(Type part)
		{
			// The title is put on standby rather than removed, so the same instance is restarted
			// after the game ends.
			titleTask.Standby();
			// The loading task is pointed at the fader before the game task gets both of them.
			loadingTask.SetTasks(faderTask);
			gameTask = new GameTask(part);
			gameTask.SetTasks(loadingTask, faderTask);
			AddTask(gameTask);
			UpdateFunction = WaitForGameEnd;
		}

		//! Loop that waits until the company logo task has finished.
		private void WaitForLogoEnd()
		{
			if (logoTask.UpdateFunction == null)
			{
				// The reference is dropped once the logo is done; WaitForLogoEnd is not entered
				// again after this.
				logoTask = null;
				titleTask.Start(true);
				UpdateFunction = BootCallback;
			}
		}

		//! The loop that waits until the game has ended and then boots the menu again.
		//! If the game ends via bad ending, use the bad ending loop instead.
		private void WaitForGameEnd()
		{
			if (gameTask.UpdateFunction == null)
			{
				// Quitting from the in-game menu (Abort) goes straight back to the title without an
				// ending screen; every ending shows EndTask first.
				if (gameTask.EndType == GameTask.EndTypeEnum.Abort)
				{
					// Start(false) here, where the boot and bad-ending paths pass true.
					titleTask.Start(false);
					UpdateFunction = BootCallback;
					return;
				}
				endTask = new EndTask();
				endTask.EndType = gameTask.EndType;
				endTask.Fader = faderTask;
				AddTask(endTask);
				UpdateFunction = WaitForEnding;
			}
		}

		//! The task loop for ending games by a bad ending.
		//! Waits until the bad ending task has ended and then boots the game menu again.
		private void WaitForEnding()
		{
			if (endTask.UpdateFunction == null)
			{
				endTask = null;
				titleTask.Start(true);
				UpdateFunction = BootCallback;
			}
		}
	}
}
