namespace Mirai.Common.Mathematics
{
	// Plane intersection type
	public enum PlaneIntersectionType
	{
		/// <summary>
		/// Back is value 0 and is what an unset result reads as.
		/// </summary>
		Back,
		Front,
		Intersecting
	}
}
