/*
 * Lists angle unit kinds; Revolution is zero, so it is the default.
 */
namespace Mirai.Common.Mathematics
{
	// Angle types
	public enum AngleType
	{
		Revolution,
		Degree,
		Radian,
		Gradian
	}
}
