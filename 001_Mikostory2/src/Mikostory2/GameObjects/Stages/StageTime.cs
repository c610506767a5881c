namespace Mikostory2.GameObjects.Stages
{
	// Stage time type
	public enum StageTime
	{
		/// <summary>
		/// Day is value 0 and is what an unset field of this type reads as.
		/// </summary>
		Day,
		Afternoon,
		Night
	};
}
