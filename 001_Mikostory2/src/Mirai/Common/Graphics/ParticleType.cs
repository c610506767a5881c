namespace Mirai.Common.Graphics
{
	// Particle rendering types
	public enum ParticleType
	{
		/// <summary>
		/// Snow is value 0 and is what an unset particle type reads as.
		/// </summary>
		Snow,
		Light,
		Steam
	};
}
