/*
 * Runs queued actions on a fixed pool of background threads. BeginLoad puts an action on a shared
 * queue under a one-slot semaphore, then signals a counting semaphore. Each worker waits on that
 * count, dequeues one action under the same lock and runs it outside the lock. Actions queued
 * before Initialize stay queued until workers start.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Mirai.Common.Resources
{
	public class AsyncResourceLoader
	{
		Queue<Action> pendingActions;
		Semaphore workerSemaphore, actionsSemaphore;
		Thread[] workerThreads;
		int workerThreadCount;

		public AsyncResourceLoader(int workerThreadCount)
		{
			this.workerThreadCount = workerThreadCount;
			pendingActions = new Queue<Action>();
			workerThreads = null;
			workerSemaphore = new Semaphore(0, Int32.MaxValue);
			actionsSemaphore = new Semaphore(1, 1);
			workerThreads =new Thread[workerThreadCount];
		}

		public void Initialize()
		{
			for (int i = 0; i < workerThreadCount; i++)
			{
				workerThreads[i] = new Thread(WorkerThread);
				workerThreads[i].IsBackground = true;
				workerThreads[i].Start();
			}
		}

		private void WorkerThread()
		{
			Action action = null;
			while (true)
			{
				workerSemaphore.WaitOne();
				actionsSemaphore.WaitOne();
				action = pendingActions.Dequeue();
				actionsSemaphore.Release();
				action();
			}
		}

		public void BeginLoad(Action callback)
		{
			actionsSemaphore.WaitOne();
			pendingActions.Enqueue(callback);
			actionsSemaphore.Release();
			workerSemaphore.Release();
		}
	}
}
