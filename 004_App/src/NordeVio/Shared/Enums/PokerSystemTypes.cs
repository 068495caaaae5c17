/*
 * Lists poker system kinds; None is zero, the enum's default.
 */
namespace NordeVio.Shared.Enums
{
	public enum PokerSystemTypes
	{
		None = 0,
		Hm = 1,
		Hm2 = 2,
		Pt3 = 3		
	}
}
