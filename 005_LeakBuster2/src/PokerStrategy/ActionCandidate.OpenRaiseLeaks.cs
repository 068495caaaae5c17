/*
 * Finds a player's preflop and flop leaks and returns them as ActionCandidate results. Each finder
 * method logs its label, then passes a hand predicate and the same stake, flag, filter, date-range
 * and number arguments to CreateGroup, so only the predicate differs between the groups it builds.
 * It gives each group the shared label and category, attaches a message, and returns a group whose
 * ExpectedValue is below zero, or null. The predicates test a hand's stack depth in big blinds,
 * its hole cards against lists looked up in LocalText.StringTable, its preflop action flags, and
 * its position.
 */
using System;
using System.Runtime.CompilerServices;
using LeakBuster.BL;
using LeakBuster2._5;
namespace PokerStrategy
{
    internal partial class ActionCandidate
    {
        /// <summary>
        /// NoInlining keeps the JIT from inlining this method. A zero big blind gives an infinite
        /// or NaN stack depth after the double division, and either value fails one of the two
        /// stack checks, so such hands return false. Because &amp;&amp; short-circuits, the
        /// hole-card array and its string-table lookups are built only for hands that pass both
        /// stack checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsThreeBetSpot(IHM2PlayerHand hand)
        {
            // Passes only when the effective stack is at least 0.01 and under 85 big blinds, the
            // hole cards are in the listed set, the player called a preflop three-bet, and the
            // player is out of position on the flop. The stack in cents is taken to the big blind's
            // unit first; for example 5000 cents against a big blind of 1 gives 50.
            return (hand.EffectiveStackSizeInCents / 100d / (double)hand.HandBigBlindSize >= 0.01 && hand.EffectiveStackSizeInCents / 100d / (double)hand.HandBigBlindSize < 85 && CollectionUtilities.ArrayMatching.IsOneOf(hand.HoleCardString, new string[]{
                LocalText.StringTable.Get(782160), LocalText.StringTable.Get(782168), LocalText.StringTable.Get(782176), LocalText.StringTable.Get(782184),
                LocalText.StringTable.Get(782192), LocalText.StringTable.Get(782200), LocalText.StringTable.Get(782208), LocalText.StringTable.Get(782216),
                LocalText.StringTable.Get(782226), LocalText.StringTable.Get(782236), LocalText.StringTable.Get(782246), LocalText.StringTable.Get(782256),
                LocalText.StringTable.Get(782266), LocalText.StringTable.Get(782276), LocalText.StringTable.Get(782286), LocalText.StringTable.Get(782296),
                LocalText.StringTable.Get(782306), LocalText.StringTable.Get(782316), LocalText.StringTable.Get(782326), LocalText.StringTable.Get(782336), LocalText.StringTable.Get(782346),
                LocalText.StringTable.Get(782356), LocalText.StringTable.Get(782366), LocalText.StringTable.Get(782376), LocalText.StringTable.Get(782386), LocalText.StringTable.Get(782396),
                LocalText.StringTable.Get(782406), LocalText.StringTable.Get(782416), LocalText.StringTable.Get(782426), LocalText.StringTable.Get(782436), LocalText.StringTable.Get(782446),
                LocalText.StringTable.Get(782456), LocalText.StringTable.Get(782466), LocalText.StringTable.Get(782476), LocalText.StringTable.Get(782486), LocalText.StringTable.Get(782496),
                LocalText.StringTable.Get(782506), LocalText.StringTable.Get(782516), LocalText.StringTable.Get(782526), LocalText.StringTable.Get(782536), LocalText.StringTable.Get(782546),
                LocalText.StringTable.Get(782556), LocalText.StringTable.Get(782566), LocalText.StringTable.Get(782576), LocalText.StringTable.Get(782586), LocalText.StringTable.Get(782596),
                LocalText.StringTable.Get(782606), LocalText.StringTable.Get(782616), LocalText.StringTable.Get(782626), LocalText.StringTable.Get(782636), LocalText.StringTable.Get(782646),
                LocalText.StringTable.Get(782656), LocalText.StringTable.Get(782666), LocalText.StringTable.Get(782676), LocalText.StringTable.Get(782686), LocalText.StringTable.Get(782696),
                LocalText.StringTable.Get(782706), LocalText.StringTable.Get(782716), LocalText.StringTable.Get(782726), LocalText.StringTable.Get(782736), LocalText.StringTable.Get(782746),
                LocalText.StringTable.Get(782756), LocalText.StringTable.Get(782766), LocalText.StringTable.Get(782776), LocalText.StringTable.Get(782786), LocalText.StringTable.Get(782796),
                LocalText.StringTable.Get(782806), LocalText.StringTable.Get(782816), LocalText.StringTable.Get(782826), LocalText.StringTable.Get(782836), LocalText.StringTable.Get(782846),
                LocalText.StringTable.Get(782856), LocalText.StringTable.Get(782866), LocalText.StringTable.Get(782876), LocalText.StringTable.Get(782886), LocalText.StringTable.Get(782896),
                LocalText.StringTable.Get(782906), LocalText.StringTable.Get(782916), LocalText.StringTable.Get(782926), LocalText.StringTable.Get(782936), LocalText.StringTable.Get(782946),
                LocalText.StringTable.Get(782956), LocalText.StringTable.Get(782966), LocalText.StringTable.Get(782976), LocalText.StringTable.Get(782986), LocalText.StringTable.Get(782996),
                LocalText.StringTable.Get(783006), LocalText.StringTable.Get(783016), LocalText.StringTable.Get(783026), LocalText.StringTable.Get(783036), LocalText.StringTable.Get(783046),
                LocalText.StringTable.Get(783056), LocalText.StringTable.Get(783066), LocalText.StringTable.Get(783076), LocalText.StringTable.Get(783086), LocalText.StringTable.Get(783096),
                LocalText.StringTable.Get(783106), LocalText.StringTable.Get(783116), LocalText.StringTable.Get(783126), LocalText.StringTable.Get(783136), LocalText.StringTable.Get(783146),
                LocalText.StringTable.Get(783156), LocalText.StringTable.Get(783166), LocalText.StringTable.Get(783176), LocalText.StringTable.Get(783186), LocalText.StringTable.Get(783196),
                LocalText.StringTable.Get(783206), LocalText.StringTable.Get(783216), LocalText.StringTable.Get(783226), LocalText.StringTable.Get(783236), LocalText.StringTable.Get(783246),
                LocalText.StringTable.Get(783256), LocalText.StringTable.Get(783266), LocalText.StringTable.Get(783276), LocalText.StringTable.Get(783286), LocalText.StringTable.Get(783296),
                LocalText.StringTable.Get(783306), LocalText.StringTable.Get(783316), LocalText.StringTable.Get(783326), LocalText.StringTable.Get(783336), LocalText.StringTable.Get(783346),
                LocalText.StringTable.Get(783356), LocalText.StringTable.Get(783366), LocalText.StringTable.Get(783376), LocalText.StringTable.Get(783386), LocalText.StringTable.Get(783396),
                LocalText.StringTable.Get(783406), LocalText.StringTable.Get(783416), LocalText.StringTable.Get(783426), LocalText.StringTable.Get(783436), LocalText.StringTable.Get(783446),
                LocalText.StringTable.Get(783456), LocalText.StringTable.Get(783466), LocalText.StringTable.Get(783476), LocalText.StringTable.Get(783486), LocalText.StringTable.Get(783496),
                LocalText.StringTable.Get(783506), LocalText.StringTable.Get(783516), LocalText.StringTable.Get(783526), LocalText.StringTable.Get(783536), LocalText.StringTable.Get(783546),
                LocalText.StringTable.Get(783556), LocalText.StringTable.Get(783566), LocalText.StringTable.Get(783576), LocalText.StringTable.Get(783586), LocalText.StringTable.Get(783596),
                LocalText.StringTable.Get(783606), LocalText.StringTable.Get(783616), LocalText.StringTable.Get(783626), LocalText.StringTable.Get(783636), LocalText.StringTable.Get(783646),
                LocalText.StringTable.Get(783656), LocalText.StringTable.Get(783666), LocalText.StringTable.Get(783676), LocalText.StringTable.Get(783686), LocalText.StringTable.Get(783696)}) && hand.CalledPreflopThreeBet && !HandHistoryAnalysis.PlayerHandStats.IsInPositionOnFlop(hand));
        }
        /// <summary>
        /// Builds two candidate groups: the first with IsPremiumHoleCards, the second with
        /// IsThreeBetSpot. Both groups are always built, unlike in FindOpenRaiseLeak, where the
        /// second group is conditional.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ActionCandidate EvaluateThreeBetLeak(Stake stake, bool flag1, bool flag2, bool flag3, string filter, bool flag4, DateTime fromDate, DateTime toDate, int number)
        {
            // The label and category are fetched once and shared by both groups, so whichever
            // group is returned carries the same text.
            var label = LocalText.StringTable.Get(783706);
            var category = LocalText.StringTable.Get(783810);
            // The label is logged before either group is built.
            RaiseLog(label);
            // Each group gets its own message key: firstKey for the IsPremiumHoleCards group and
            // secondKey for the IsThreeBetSpot group.
            var firstKey = LocalText.StringTable.Get(783994);
            var secondKey = LocalText.StringTable.Get(784006);
            // The stake, flags, filter, dates and number are passed through unchanged.
            ActionCandidate item1 = CreateGroup(new HandPredicate(IsPremiumHoleCards), stake, flag1, flag2, flag3, filter, flag4, fromDate, toDate, number);
            item1.Label = label;
            item1.Category = category;
            AddMessage(item1, firstKey);
            ActionCandidate item2 = CreateGroup(new HandPredicate(IsThreeBetSpot), stake, flag1, flag2, flag3, filter, flag4, fromDate, toDate, number);
            item2.Label = label;
            item2.Category = category;
            AddMessage(item2, secondKey);
            // The second group takes precedence whenever its ExpectedValue is negative. The first
            // group is returned only when it is negative and the second is not. Examples: EVs of
            // -3 and 2 return item1; EVs of 2 and -1 return item2; EVs of -3 and -1 return item2;
            // EVs of 0 and 0 return null, because zero is not below zero.
            if (item1.ExpectedValue < 0)
            {
                return item2.ExpectedValue < 0 ? item2 : item1;
            }
            else
            {
                // Here the first group is not negative, so a non-negative second group means no
                // leak is reported.
                return item2.ExpectedValue < 0 ? item2 : null;
            }
        }
        /// <summary>
        /// Matches hands where GetPreflopFacingCode returns 0, the player is in the Cutoff, the
        /// hole cards are in a 16-entry list, and both DidVPIP and DidPFR are set. The conditions
        /// short-circuit left to right, so the card array is built only after the facing code and
        /// position checks pass.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsOpenRaiseSpot(IHM2PlayerHand hand)
        {
            return (PokerHandFilters.HandStatistics2.GetPreflopFacingCode(hand) == 0 && HandHistoryAnalysis.PlayerHandStats.GetPosition(hand) == PositionType.Cutoff && CollectionUtilities.ArrayMatching.IsOneOf(hand.HoleCardString, new string[]{
                LocalText.StringTable.Get(784018), LocalText.StringTable.Get(784028), LocalText.StringTable.Get(784038), LocalText.StringTable.Get(784048),
                LocalText.StringTable.Get(784058), LocalText.StringTable.Get(784068), LocalText.StringTable.Get(784078), LocalText.StringTable.Get(784088),
                LocalText.StringTable.Get(784098), LocalText.StringTable.Get(784108), LocalText.StringTable.Get(784118), LocalText.StringTable.Get(784128),
                LocalText.StringTable.Get(784138), LocalText.StringTable.Get(784148), LocalText.StringTable.Get(784158), LocalText.StringTable.Get(784168)}) && hand.DidVPIP && hand.DidPFR);
        }
        /// <summary>
        /// Applies the same facing-code, Cutoff and 16-entry hole-card tests as IsOpenRaiseSpot,
        /// but with its own list of keys. It also requires the flop made-hand value to be one of
        /// six listed integers, and requires VPIP, PFR and a flop continuation bet all to be set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsFlopCBetSpot(IHM2PlayerHand hand)
        {
            // The integers are passed in an object[], so they are boxed, and the comparison with
            // FlopMadeHandValueInt is left to IsOneOf.
            return (PokerHandFilters.HandStatistics2.GetPreflopFacingCode(hand) == 0 && HandHistoryAnalysis.PlayerHandStats.GetPosition(hand) == PositionType.Cutoff && CollectionUtilities.ArrayMatching.IsOneOf(hand.HoleCardString, new string[]{
                LocalText.StringTable.Get(784178), LocalText.StringTable.Get(784188), LocalText.StringTable.Get(784198), LocalText.StringTable.Get(784208),
                LocalText.StringTable.Get(784218), LocalText.StringTable.Get(784228), LocalText.StringTable.Get(784238), LocalText.StringTable.Get(784248),
                LocalText.StringTable.Get(784258), LocalText.StringTable.Get(784268), LocalText.StringTable.Get(784278), LocalText.StringTable.Get(784288),
                LocalText.StringTable.Get(784298), LocalText.StringTable.Get(784308), LocalText.StringTable.Get(784318), LocalText.StringTable.Get(784328)}) && CollectionUtilities.ArrayMatching.IsOneOf(hand.FlopMadeHandValueInt, new object[]{10, 11, 0, 30, 31, 32}) && (hand.DidVPIP && hand.DidPFR && hand.FlopContinuationBetMade));
        }
        /// <summary>
        /// Checks the open-raise group first and checks the continuation-bet group only when the
        /// open-raise group shows a negative ExpectedValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ActionCandidate FindOpenRaiseLeak(Stake stake, bool flag1, bool flag2, bool flag3, string filter, bool flag4, DateTime fromDate, DateTime toDate, int number)
        {
            // The label and category are shared by both groups, as in EvaluateThreeBetLeak, with
            // their own string-table keys.
            var label = LocalText.StringTable.Get(784338);
            var category = LocalText.StringTable.Get(784432);
            RaiseLog(label);
            var firstKey = LocalText.StringTable.Get(784620);
            var secondKey = LocalText.StringTable.Get(784632);
            // CreateGroup receives the same filter arguments the caller passed in.
            ActionCandidate item1 = CreateGroup(new HandPredicate(IsOpenRaiseSpot), stake, flag1, flag2, flag3, filter, flag4, fromDate, toDate, number);
            item1.Label = label;
            item1.Category = category;
            AddMessage(item1, firstKey);
            // This is the gate: a non-negative open-raise ExpectedValue ends the search with null,
            // so IsFlopCBetSpot is never evaluated in that case.
            if(item1.ExpectedValue < 0)
            {
                // The second group is created only on this branch, so its CreateGroup work and
                // message are skipped for non-negative open-raise results.
                ActionCandidate item2 = CreateGroup(new HandPredicate(IsFlopCBetSpot), stake, flag1, flag2, flag3, filter, flag4, fromDate, toDate, number);
                item2.Label = label;
                item2.Category = category;
                AddMessage(item2, secondKey);
                // A negative continuation-bet group replaces the open-raise group. Otherwise the
                // already-negative open-raise group is returned. Examples: EVs of -2 and -5 return
                // item2; EVs of -2 and 1 return item1.
                return item2.ExpectedValue < 0 ? item2 : item1;
            }
            else
            {
                // Null means no open-raise leak; callers must handle it, as they must for
                // EvaluateThreeBetLeak.
                return null;
            }
        }
    }
}
