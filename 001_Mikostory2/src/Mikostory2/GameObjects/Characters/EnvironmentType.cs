/*
 * Lists surface kinds; None is zero, so it is the default value.
 */
using System;

namespace Mikostory2.GameObjects.Characters
{
	// Environment type
	public enum EnvironmentType {
		None,
		Dirt,
		Tatami,
		Wood,
		Snow
	};
}
