/*
 * The ten named characters take 0 to 9, followed by Null at 10 and Max at 11.
 */
namespace Mikostory2.GameObjects.Characters
{
	// Character types
	public enum CharacterType
	{
		Kaede,
		Sanae,
		Yuu,
		TsukasaF,
		TsukasaM,
		Honoka,
		Tama,
		Kiki,
		Yuka,
		Ami,
		Null,
		Max
	};
}
