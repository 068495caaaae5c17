/*
 * Builds an ActionCandidate for a stake and a set of settings by grouping hands through a
 * predicate and checking the group's expected value. BuildCandidate first groups hands accepted by
 * IsEligibleHand. Only when that group's expected value is negative does it build a second group
 * with IsFlopContinuationBetSpot, and it returns one of the two negative results. IsEligibleHand
 * is the predicate given to CreateGroup: it filters on the preflop facing code, seat position and
 * hole cards, then reports whether the player raised preflop.
 */
namespace PokerStrategy
{
    using LeakBuster.BL;
    using System;
    using LeakBuster2._5;
    internal partial class ActionCandidate
    {
        /// <summary>
        /// Returns null when the eligible-hand group's expected value is zero or above. The nine
        /// arguments go unchanged to both CreateGroup calls, so both groups are built under the
        /// same stake and settings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static ActionCandidate BuildCandidate(LeakBuster2._5.Stake e, bool h, bool i, bool m, string o, bool p, System.DateTime s, System.DateTime t, int x)
        {
            // The label is logged once before any group is built, and is later set on each group
            // that gets created.
            string label = LocalText.StringTable.GetString(784644);
            RaiseLog(label);
            string primaryQuery = LocalText.StringTable.GetString(784760);
            string fallbackQuery = LocalText.StringTable.GetString(784772);
            // CreateGroup decides which hands belong to the group by calling IsEligibleHand
            // through this HandPredicate delegate.
            ActionCandidate primary = CreateGroup(new HandPredicate(IsEligibleHand), e, h, i, m, o, p, s, t, x);
            primary.Label = label;
            AddMessage(primary, primaryQuery);
            // Only a strictly negative value goes on; exactly zero takes the null return, the same
            // as a positive value.
            if (primary.ExpectedValue < 0)
            {
                ActionCandidate fallback = CreateGroup(new HandPredicate(IsFlopContinuationBetSpot), e, h, i, m, o, p, s, t, x);
                fallback.Label = label;
                AddMessage(fallback, fallbackQuery);
                // Example: primary at -3 and fallback at -1 returns the fallback, while primary at
                // -3 and fallback at 0 returns the primary, so a negative group is returned either
                // way.
                if (fallback.ExpectedValue < 0)
                {
                    return fallback;
                }
                return primary;
            }
            return null;
        }
        /// <summary>
        /// A hand passes only when its preflop facing code is 1 or 2, the player is in the cutoff,
        /// button or small blind, the hole-card string is in the fixed list, and DidVPIP is set. It
        /// then yields DidPFR, so a passing hand without a preflop raise still returns false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsEligibleHand(LeakBuster.BL.IHM2PlayerHand e)
        {
            // The facing code is looked up once for each comparison, and any other code goes
            // straight to the false return.
            if (PokerHandFilters.HandStatistics2.GetPreflopFacingCode(e) == 1 || PokerHandFilters.HandStatistics2.GetPreflopFacingCode(e) == 2)
            {
                // Because the tests are joined with &&, the list of 110 hole-card strings is only
                // built when the position matches, and DidVPIP is read last.
                if (CollectionUtilities.ArrayMatching.IsOneOf(HandHistoryAnalysis.PlayerHandStats.GetPosition(e), new object[] {
PositionType.Cutoff,
PositionType.Button,
PositionType.SmallBlind
}
) && CollectionUtilities.ArrayMatching.IsOneOf(e.HoleCardString, new string[] {
LocalText.StringTable.GetString(784784),
LocalText.StringTable.GetString(784794),
LocalText.StringTable.GetString(784804),
LocalText.StringTable.GetString(784814),
LocalText.StringTable.GetString(784824),
LocalText.StringTable.GetString(784834),
LocalText.StringTable.GetString(784844),
LocalText.StringTable.GetString(784854),
LocalText.StringTable.GetString(784864),
LocalText.StringTable.GetString(784874),
LocalText.StringTable.GetString(784884),
LocalText.StringTable.GetString(784894),
LocalText.StringTable.GetString(784904),
LocalText.StringTable.GetString(784914),
LocalText.StringTable.GetString(784924),
LocalText.StringTable.GetString(784934),
LocalText.StringTable.GetString(784944),
LocalText.StringTable.GetString(784954),
LocalText.StringTable.GetString(784964),
LocalText.StringTable.GetString(784974),
LocalText.StringTable.GetString(784984),
LocalText.StringTable.GetString(784994),
LocalText.StringTable.GetString(785004),
LocalText.StringTable.GetString(785014),
LocalText.StringTable.GetString(785024),
LocalText.StringTable.GetString(785034),
LocalText.StringTable.GetString(785044),
LocalText.StringTable.GetString(785054),
LocalText.StringTable.GetString(785064),
LocalText.StringTable.GetString(785074),
LocalText.StringTable.GetString(785084),
LocalText.StringTable.GetString(785094),
LocalText.StringTable.GetString(785104),
LocalText.StringTable.GetString(785114),
LocalText.StringTable.GetString(785124),
LocalText.StringTable.GetString(785134),
LocalText.StringTable.GetString(785144),
LocalText.StringTable.GetString(785154),
LocalText.StringTable.GetString(785164),
LocalText.StringTable.GetString(785174),
LocalText.StringTable.GetString(785184),
LocalText.StringTable.GetString(785194),
LocalText.StringTable.GetString(785204),
LocalText.StringTable.GetString(785214),
LocalText.StringTable.GetString(785224),
LocalText.StringTable.GetString(785234),
LocalText.StringTable.GetString(785244),
LocalText.StringTable.GetString(785254),
LocalText.StringTable.GetString(785264),
LocalText.StringTable.GetString(785274),
LocalText.StringTable.GetString(785284),
LocalText.StringTable.GetString(785294),
LocalText.StringTable.GetString(785304),
LocalText.StringTable.GetString(785314),
LocalText.StringTable.GetString(785324),
LocalText.StringTable.GetString(785334),
LocalText.StringTable.GetString(785344),
LocalText.StringTable.GetString(785354),
LocalText.StringTable.GetString(785364),
LocalText.StringTable.GetString(785374),
LocalText.StringTable.GetString(785384),
LocalText.StringTable.GetString(785394),
LocalText.StringTable.GetString(785404),
LocalText.StringTable.GetString(785414),
LocalText.StringTable.GetString(785424),
LocalText.StringTable.GetString(785434),
LocalText.StringTable.GetString(785444),
LocalText.StringTable.GetString(785454),
LocalText.StringTable.GetString(785464),
LocalText.StringTable.GetString(785474),
LocalText.StringTable.GetString(785484),
LocalText.StringTable.GetString(785494),
LocalText.StringTable.GetString(785504),
LocalText.StringTable.GetString(785514),
LocalText.StringTable.GetString(785524),
LocalText.StringTable.GetString(785534),
LocalText.StringTable.GetString(785544),
LocalText.StringTable.GetString(785554),
LocalText.StringTable.GetString(785564),
LocalText.StringTable.GetString(785574),
LocalText.StringTable.GetString(785584),
LocalText.StringTable.GetString(785594),
LocalText.StringTable.GetString(785604),
LocalText.StringTable.GetString(785614),
LocalText.StringTable.GetString(785624),
LocalText.StringTable.GetString(785634),
LocalText.StringTable.GetString(785644),
LocalText.StringTable.GetString(785654),
LocalText.StringTable.GetString(785664),
LocalText.StringTable.GetString(785674),
LocalText.StringTable.GetString(785684),
LocalText.StringTable.GetString(785694),
LocalText.StringTable.GetString(785704),
LocalText.StringTable.GetString(785714),
LocalText.StringTable.GetString(785724),
LocalText.StringTable.GetString(785734),
LocalText.StringTable.GetString(785744),
LocalText.StringTable.GetString(785754),
LocalText.StringTable.GetString(785764),
LocalText.StringTable.GetString(785774),
LocalText.StringTable.GetString(785784),
LocalText.StringTable.GetString(785794),
LocalText.StringTable.GetString(785804),
LocalText.StringTable.GetString(785814),
LocalText.StringTable.GetString(785824),
LocalText.StringTable.GetString(785834),
LocalText.StringTable.GetString(785844),
LocalText.StringTable.GetString(785854),
LocalText.StringTable.GetString(785864),
LocalText.StringTable.GetString(785874)
}
) && e.DidVPIP)
    return e.DidPFR;
            }
                // Reached when the facing code, position, hole-card or DidVPIP test fails.
                return false;
        }
    }
}
