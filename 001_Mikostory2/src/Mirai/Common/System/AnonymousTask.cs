/*
 * Wraps a Func<bool> as a task update that repeats while it returns true and ends by clearing
 * UpdateFunction at the first false.
 */
using System;

namespace Mirai.Common.System
{
	public sealed class AnonymousTask : BaseTask
	{
		public AnonymousTask(Func<bool> task, BaseTask parentTask)
			: base(parentTask)
		{
			ChangeTask(task);
		}

		public void ChangeTask(Func<bool> task)
		{
			UpdateFunction = delegate
			{
				if (!task())
				{
					UpdateFunction = null;
				}
			};
		}
	}
}
