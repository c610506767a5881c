/*
 * SchoolArea entry options are Manual, both forests, and the left and right sides of three school
 * entrances, mirrored by the SchoolArea entrances in SchoolStartType.
 */
using Mirai.Common.Resources;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	// School area start type
	public enum SchoolAreaStartType
	{
		Manual,
		FromForestA,
		FromForestB,
		FromSchoolEntranceLeft,
		FromSchoolEntranceRight,
		FromSchoolSideEntranceLeft,
		FromSchoolSideEntranceRight,
		FromSchoolCafeteriaEntranceLeft,
		FromSchoolCafeteriaEntranceRight
	};
}
