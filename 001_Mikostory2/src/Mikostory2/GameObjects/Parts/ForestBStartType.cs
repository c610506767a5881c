/*
 * ForestB entry options are Manual, or arrival from ForestA or SchoolArea; Manual is zero.
 */
using Mirai.Common.Resources;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	// Forest B start type
	public enum ForestBStartType
	{
		Manual,
		FromForestA,
		FromSchoolArea,
	}
}
