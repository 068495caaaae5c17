/*
 * Sorts a made hand into numbered buckets grouped by category, with each category in its own block
 * of values so that a higher block is a stronger category. Most members carry a Description
 * attribute, read through System.ComponentModel, whose text joins category, subcategory and detail
 * with " - "; Unknown and Completed54 have none. Every value is set explicitly, so reordering
 * members does not change any number.
 */
using System.ComponentModel;

namespace LeakBuster.BL
{
    //Keep in same order as Step8_MadeHand in 4_Create_Step8_Tables.sql
    public enum MadeHandType
    {
        //General
        Unknown = -1,
        
        //High Card
        [Description("High Card - No Overcards")]
        NoOvercards = 0,
        /// <summary>
        /// High-card members use 0, 10 and 11, so this block is not contiguous; a range test for
        /// high card has to span 0 through 11.
        /// </summary>
        [Description("High Card - Two Overcards")]
        TwoOvercards = 10,
        [Description("High Card - One Overcard")]
        OneOvercard = 11,

        //One Pair
        [Description("One Pair - Pocket Pair - Overpair")]
        OverPair = 20,
        /// <summary>
        /// Inside a block the order runs from the higher holding to the lower one, for example
        /// overpair 20, second pair 21, low pair 22. This is the reverse of the order between
        /// blocks, so a larger value inside a block does not mean a stronger hand.
        /// </summary>
        [Description("One Pair - Pocket Pair - Second Pair")]
        SecondPocketPair = 21,
        [Description("One Pair - Pocket Pair - Low Pair")]
        LowPocketPair = 22,

        /// <summary>
        /// Top pair takes 23 to 25, split by kicker, after the pocket-pair members 20 to 22.
        /// </summary>
        [Description("One Pair - Top Pair - Top Kicker")]
        TopPairTopKicker = 23,
        [Description("One Pair - Top Pair - Good Kicker")]
        TopPairGoodKicker = 24,
        [Description("One Pair - Top Pair - Weak Kicker")]
        TopPairWeakKicker = 25,

        [Description("One Pair - Second Pair - Ace Kicker")]
        SecondPairAceKicker = 26,
        [Description("One Pair - Second Pair - Non Ace Kicker")]
        SecondPairNonAceKicker = 27,

        [Description("One Pair - Bottom Pair - Ace Kicker")]
        BottomPairAceKicker = 28,
        [Description("One Pair - Bottom Pair - Non Ace Kicker")]
        BottomPairNonAceKicker = 29,

        /// <summary>
        /// Paired-board hands take 30 to 32, which closes the one-pair block that began at 20.
        /// </summary>
        [Description("One Pair - Paired Board - Two Overcards")]
        PairedBoardTwoOvercards = 30,
        [Description("One Pair - Paired Board - One Overcard")]
        PairedBoardOneOvercard = 31,
        [Description("One Pair - Paired Board - No Overcards")]
        PairedBoardNoOvercards = 32,
        
        //Two Pair
        [Description("Two Pair - Both Cards Paired - Top Two Pair")]
        TopTwoPair = 40,
        /// <summary>
        /// Two pair takes 40 to 49, in three described subgroups: both cards paired (40 to 42),
        /// pair plus paired board (43 to 45) and pocket pair plus paired board (46 to 48).
        /// </summary>
        [Description("Two Pair - Both Cards Paired - Top Pair + Pair")]
        TopPairPlusPair = 41,
        [Description("Two Pair - Both Cards Paired - Middle + Bottom")]
        NonTopTwoPair = 42,
        [Description("Two Pair - Pair + Paired Board - Top Pair")]
        TopPairPlusPairedBoard = 43,
        [Description("Two Pair - Pair + Paired Board - Second Pair")]
        SecondPairPlusPairedBoard = 44,
        [Description("Two Pair - Pair + Paired Board - Bottom Pair")]
        LowPairPlusPairedBoard = 45,
        [Description("Two Pair - Pocket Pair + Paired Board - Overpair")]
        PocketPairOverPairPlusLowerPairedBoard = 46,
        [Description("Two Pair - Pocket Pair + Paired Board - < Pair on Board")]
        PocketPairPlusLowerPairedBoard = 47,
        [Description("Two Pair - Pocket Pair + Paired Board - > Pair on Board")]
        PocketPairPlusHigherPairedBoard = 48,
        /// <summary>
        /// This description has no " - " separator, unlike the rest of the block, so splitting it
        /// on the dash yields a single part.
        /// </summary>
        [Description("Two Pair on Board")]
        TwoPairsOnBoard = 49,

        /// <summary>
        /// Completed54 has no Description attribute, like Unknown, and its value 54 lies between
        /// the two-pair block (40 to 49) and the trips block (60 to 69).
        /// </summary>
        Completed54 = 54,
        
        //Three of a Kind
        [Description("Three of a Kind - Set - High Set")]
        HighSet = 60,
        /// <summary>
        /// Sets take 60 to 62, ordered high, second and low.
        /// </summary>
        [Description("Three of a Kind - Set - Second Set")]
        SecondSet = 61,
        [Description("Three of a Kind - Set - Low Set")]
        LowSet = 62,
        /// <summary>
        /// Trips take 63 to 68, in high-kicker and low-kicker pairs for high, second and low trips;
        /// TripsOnBoard ends the block at 69.
        /// </summary>
        [Description("Three of a Kind - Trips - High Trips High Kicker")]
        HighTripsHighKicker = 63,
        [Description("Three of a Kind - Trips - High Trips Low Kicker")]
        HighTripsLowKicker = 64,
        [Description("Three of a Kind - Trips - Second Trips High Kicker")]
        SecondTripsHighKicker = 65,
        [Description("Three of a Kind - Trips - Second Trips Low Kicker")]
        SecondTripsLowKicker = 66,
        [Description("Three of a Kind - Trips - Low Trips High Kicker")]
        LowTripsHighKicker = 67,
        [Description("Three of a Kind - Trips - Low Trips Low Kicker")]
        LowTripsLowKicker = 68,
        [Description("Trips on Board")]
        TripsOnBoard = 69,

        //Straight
        [Description("Straight - Two Card Nut Straight")]
        TwoCardNutStraight = 80,
        /// <summary>
        /// Straights take 80 to 84, with nut straights listed before the plain two-card and
        /// one-card straights.
        /// </summary>
        [Description("Straight - One Card Nut Straight")]
        OneCardNutStraight = 81,
        [Description("Straight - Two Card Straight")]
        TwoCardStraight = 82,
        [Description("Straight - One Card Straight")]
        OneCardStraight = 83,
        [Description("Straight - Straight On Board")]
        StraightOnBoard = 84,

        //Flush
        [Description("Flush - 3 Flush Cards - Nut Flush")]
        ThreeFlushBoardNutFlush = 100,
        /// <summary>
        /// Flushes take 100 to 108 in three triples, by whether three cards, four cards or the
        /// whole board share the suit; each triple runs nut, high, low.
        /// </summary>
        [Description("Flush - 3 Flush Cards - High Flush")]
        ThreeFlushBoardHighFlush = 101,
        [Description("Flush - 3 Flush Cards - Low Flush")]
        ThreeFlushBoardLowFlush = 102,

        [Description("Flush - 4 Flush Cards - Nut Flush")]
        FourFlushBoardNutFlush = 103,
        [Description("Flush - 4 Flush Cards - High Flush")]
        FourFlushBoardHighFlush = 104,
        [Description("Flush - 4 Flush Cards - Low Flush")]
        FourFlushBoardLowFlush = 105,

        /// <summary>
        /// The first segment here is "Flush on Board" rather than "Flush", so grouping by the first
        /// segment separates these three members from 100 to 105.
        /// </summary>
        [Description("Flush on Board - Nut Flush")]
        FlushBoardNutFlush = 106,
        [Description("Flush on Board - High Flush")]
        FlushBoardHighFlush = 107,
        [Description("Flush on Board - Low Flush")]
        FlushBoardLowFlush = 108,
        
        //Full House
        [Description("Full House - 2 Cards - Pocket Pair no Trips on Board")]
        FullHouseWithPocketPairNoTripsOnBoard = 120,
        /// <summary>
        /// Full houses take 120 to 126: hands using two hole cards at 120 to 122, hands using fewer
        /// than two at 123 to 125, and FullHouseOnBoard at 126.
        /// </summary>
        [Description("Full House - 2 Cards - Pocket Pair + Trips on Board")]
        FullHouseWithPocketPairTripsOnBoard = 121,

        [Description("Full House - 2 Cards - No Pockets no Trips on Board")]
        TwoCardFullHouseWithoutPocketPair = 122,
        [Description("Full House - < 2 Cards - Trips on Board")]
        OneCardFullHouseTripsOnBoard = 123,
        [Description("Full House - < 2 Cards - Fill Top Pair no Trips")]
        OneCardFullHouseTopPair = 124,
        [Description("Full House - < 2 Cards - Fill Bottom Pair no Trips")]
        OneCardFullHouseBottomPair = 125,

        [Description("Full House on Board")]
        FullHouseOnBoard = 126,
        
        //Four of a Kind
        [Description("Four of a Kind - With Pocket Pair")]
        FourOfAKindWithPocketPair = 140,
        /// <summary>
        /// Four of a kind takes 140 to 142.
        /// </summary>
        [Description("Four of a Kind - Without Pocket Pair")]
        FourOfAKindWithoutPocketPair = 141,
        [Description("Four of a Kind on Board")]
        FourOfAKindOnBoard = 142,

        //Straight Flush
        [Description("Two card straight flush")]
        TwoCardStraightFlush = 160,
        /// <summary>
        /// The straight-flush descriptions are lower case and have no " - " separator, unlike most
        /// other members.
        /// </summary>
        [Description("One card straight flush")]
        OneCardStraightFlush = 161,
        [Description("Straight flush on board")]
        StraightFlushOnBoard = 162
    }
}
