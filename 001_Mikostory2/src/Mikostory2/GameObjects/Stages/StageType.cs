/*
 * Lists stage identifiers; None is zero and is followed by seven stages.
 */
namespace Mikostory2.GameObjects.Stages
{
	// Stage type
	public enum StageType
	{
		None,
		Dormitory,
		DormitoryArea,
		ForestA,
		ForestB,
		School,
		SchoolArea,
		Village
	};
}
