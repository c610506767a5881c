/*
 * Half-cosine easing: x of 0, 0.5 and 1 gives 0, 0.5 and 1.
 */
using System;
using Mirai.Common.Mathematics;

namespace Mikostory2.Util {
	public static class Functions {
		#region Methods

		public static float SmoothInOut(float x) {
			return (float)(1 - Math.Cos(x * 3.1415927f)) / 2f;
		}

		#endregion
	}
}
