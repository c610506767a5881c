/*
 * Lists ways to enter the dormitory area: Manual, or from Dormitory or ForestA.
 */
using Mirai.Common.Resources;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	// Dormitory area start type
	public enum DormitoryAreaStartType
	{
		Manual,
		FromDormitory,
		FromForestA,
	}
}
