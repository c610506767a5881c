/*
 * ForestA entry options are Manual or arrival from DormitoryArea, ForestB, SchoolArea or Village;
 * Manual is zero.
 */
using Mirai.Common.Resources;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	// Forest A start type
	public enum ForestAStartType
	{
		Manual,
		FromDormitoryArea,
		FromForestB,
		FromSchoolArea,
		FromVillage,
	}
}
