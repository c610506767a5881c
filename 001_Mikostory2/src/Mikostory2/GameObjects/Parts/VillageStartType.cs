/*
 * Village entry options are Manual, or arrival from ForestA; Manual is zero.
 */
using Mirai.Common.Resources;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	// Village start type
	public enum VillageStartType
	{
		Manual,
		FromForestA,
	}
}
