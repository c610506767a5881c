/*
 * Holds Manual plus six SchoolArea entrance arrivals at values 1 to 6; the matching names in
 * SchoolAreaStartType sit at 3 to 8, not the same ints.
 */
using Mirai.Common.Resources;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	// School start type
	public enum SchoolStartType
	{
		Manual,
		FromSchoolAreaEntranceLeft,
		FromSchoolAreaEntranceRight,
		FromSchoolAreaSideEntranceLeft,
		FromSchoolAreaSideEntranceRight,
		FromSchoolAreaCafeteriaEntranceLeft,
		FromSchoolAreaCafeteriaEntranceRight
	};
}
