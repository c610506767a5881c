/*
 * Lists containment results; Disjoint is zero, so it is the default.
 */
namespace Mirai.Common.Mathematics
{
	// Containment type 
	public enum ContainmentType
	{
		Disjoint,
		Contains,
		Intersects
	}
}
