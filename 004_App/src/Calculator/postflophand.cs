/*
 * Names post-flop hand categories, numbered so lower values mean stronger hands.
 */
namespace Calculator
{
	public enum postflophand
	{
		kStraightFlush = 0,
		k4ofKind = 1,
		kFullHouse = 2,
		kFlush = 3,
		kStraight = 4,
		k3ofKind = 5,
		k2Pair = 6,
		kPair = 7,
		kNoPair = 8
	}
}
