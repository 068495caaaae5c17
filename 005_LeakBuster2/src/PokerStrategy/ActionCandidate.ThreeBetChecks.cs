/*
 * Static predicates classify a player's preflop three-bet and four-bet hands by their hole cards,
 * their actions and, for some, their position or effective stack. ChooseDecision hands two of
 * these predicates to CreateGroup, each time with the same stake, options, filter, date range and
 * limit. It then compares the two groups' expected values and returns one of them or null. The
 * hole-card sets are fetched by id from LocalText.StringTable on each call. Each method is marked
 * NoInlining, so calls to it stay as separate calls in compiled code.
 */
namespace PokerStrategy
{
    partial class ActionCandidate
    {
        /// <summary>
        /// Returns true only when all three checks hold: the hand's HoleCardString is one of the
        /// listed entries, DidFourBet is set, and StreetWentAllInAsInt is anything other than 1.
        /// The &amp;&amp; operators short-circuit, so the card array is built and searched first,
        /// and the flag checks run only on a match. For example, a matching four-bet hand with
        /// StreetWentAllInAsInt of 1 gives false, while the same hand with 0 or 2 gives true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsFourBetHand(LeakBuster.BL.IHM2PlayerHand hand)
        {
            // Each entry is looked up in the string table on every call, and the resulting array
            // is matched against the hand's card string by IsOneOf.
            return CollectionUtilities.ArrayMatching.IsOneOf(hand.HoleCardString, new string[]
            {
                LocalText.StringTable.GetString(778154), LocalText.StringTable.GetString(778162), LocalText.StringTable.GetString(778170), LocalText.StringTable.GetString(778178), LocalText.StringTable.GetString(778186),
                LocalText.StringTable.GetString(778194), LocalText.StringTable.GetString(778202), LocalText.StringTable.GetString(778210), LocalText.StringTable.GetString(778218), LocalText.StringTable.GetString(778228),
                LocalText.StringTable.GetString(778238), LocalText.StringTable.GetString(778248), LocalText.StringTable.GetString(778258), LocalText.StringTable.GetString(778268), LocalText.StringTable.GetString(778278),
                LocalText.StringTable.GetString(778288), LocalText.StringTable.GetString(778298), LocalText.StringTable.GetString(778308), LocalText.StringTable.GetString(778318), LocalText.StringTable.GetString(778328),
                LocalText.StringTable.GetString(778338), LocalText.StringTable.GetString(778348), LocalText.StringTable.GetString(778358), LocalText.StringTable.GetString(778368), LocalText.StringTable.GetString(778378),
                LocalText.StringTable.GetString(778388), LocalText.StringTable.GetString(778398), LocalText.StringTable.GetString(778408), LocalText.StringTable.GetString(778418), LocalText.StringTable.GetString(778428),
                LocalText.StringTable.GetString(778438), LocalText.StringTable.GetString(778448), LocalText.StringTable.GetString(778458), LocalText.StringTable.GetString(778468), LocalText.StringTable.GetString(778478),
                LocalText.StringTable.GetString(778488), LocalText.StringTable.GetString(778498), LocalText.StringTable.GetString(778508), LocalText.StringTable.GetString(778518), LocalText.StringTable.GetString(778528),
                LocalText.StringTable.GetString(778538), LocalText.StringTable.GetString(778548), LocalText.StringTable.GetString(778558), LocalText.StringTable.GetString(778568), LocalText.StringTable.GetString(778578),
                LocalText.StringTable.GetString(778588), LocalText.StringTable.GetString(778598), LocalText.StringTable.GetString(778608), LocalText.StringTable.GetString(778618), LocalText.StringTable.GetString(778628),
                LocalText.StringTable.GetString(778638), LocalText.StringTable.GetString(778648), LocalText.StringTable.GetString(778658), LocalText.StringTable.GetString(778668), LocalText.StringTable.GetString(778678),
                LocalText.StringTable.GetString(778688), LocalText.StringTable.GetString(778698), LocalText.StringTable.GetString(778708), LocalText.StringTable.GetString(778718), LocalText.StringTable.GetString(778728),
                LocalText.StringTable.GetString(778738), LocalText.StringTable.GetString(778748), LocalText.StringTable.GetString(778758), LocalText.StringTable.GetString(778768), LocalText.StringTable.GetString(778778),
                LocalText.StringTable.GetString(778788), LocalText.StringTable.GetString(778798), LocalText.StringTable.GetString(778808), LocalText.StringTable.GetString(778818), LocalText.StringTable.GetString(778828),
                LocalText.StringTable.GetString(778838), LocalText.StringTable.GetString(778848), LocalText.StringTable.GetString(778858), LocalText.StringTable.GetString(778868), LocalText.StringTable.GetString(778878),
                LocalText.StringTable.GetString(778888), LocalText.StringTable.GetString(778898), LocalText.StringTable.GetString(778908), LocalText.StringTable.GetString(778918), LocalText.StringTable.GetString(778928),
                LocalText.StringTable.GetString(778938), LocalText.StringTable.GetString(778948), LocalText.StringTable.GetString(778958), LocalText.StringTable.GetString(778968), LocalText.StringTable.GetString(778978),
                LocalText.StringTable.GetString(778988), LocalText.StringTable.GetString(778998), LocalText.StringTable.GetString(779008), LocalText.StringTable.GetString(779018), LocalText.StringTable.GetString(779028),
                LocalText.StringTable.GetString(779038), LocalText.StringTable.GetString(779048), LocalText.StringTable.GetString(779058), LocalText.StringTable.GetString(779068), LocalText.StringTable.GetString(779078),
                LocalText.StringTable.GetString(779088), LocalText.StringTable.GetString(779098), LocalText.StringTable.GetString(779108), LocalText.StringTable.GetString(779118), LocalText.StringTable.GetString(779128),
                LocalText.StringTable.GetString(779138), LocalText.StringTable.GetString(779148), LocalText.StringTable.GetString(779158), LocalText.StringTable.GetString(779168), LocalText.StringTable.GetString(779178),
                LocalText.StringTable.GetString(779188), LocalText.StringTable.GetString(779198), LocalText.StringTable.GetString(779208), LocalText.StringTable.GetString(779218), LocalText.StringTable.GetString(779228),
                LocalText.StringTable.GetString(779238), LocalText.StringTable.GetString(779248), LocalText.StringTable.GetString(779258), LocalText.StringTable.GetString(779268), LocalText.StringTable.GetString(779278),
                LocalText.StringTable.GetString(779288), LocalText.StringTable.GetString(779298), LocalText.StringTable.GetString(779308), LocalText.StringTable.GetString(779318), LocalText.StringTable.GetString(779328),
                LocalText.StringTable.GetString(779338), LocalText.StringTable.GetString(779348), LocalText.StringTable.GetString(779358), LocalText.StringTable.GetString(779368), LocalText.StringTable.GetString(779378),
                LocalText.StringTable.GetString(779388), LocalText.StringTable.GetString(779398), LocalText.StringTable.GetString(779408), LocalText.StringTable.GetString(779418), LocalText.StringTable.GetString(779428),
                LocalText.StringTable.GetString(779438), LocalText.StringTable.GetString(779448), LocalText.StringTable.GetString(779458), LocalText.StringTable.GetString(779468), LocalText.StringTable.GetString(779478),
                LocalText.StringTable.GetString(779488), LocalText.StringTable.GetString(779498), LocalText.StringTable.GetString(779508), LocalText.StringTable.GetString(779518), LocalText.StringTable.GetString(779528),
                LocalText.StringTable.GetString(779538), LocalText.StringTable.GetString(779548), LocalText.StringTable.GetString(779558), LocalText.StringTable.GetString(779568), LocalText.StringTable.GetString(779578),
                LocalText.StringTable.GetString(779588), LocalText.StringTable.GetString(779598), LocalText.StringTable.GetString(779608), LocalText.StringTable.GetString(779618), LocalText.StringTable.GetString(779628),
                LocalText.StringTable.GetString(779638), LocalText.StringTable.GetString(779648), LocalText.StringTable.GetString(779658), LocalText.StringTable.GetString(779668), LocalText.StringTable.GetString(779678),
                LocalText.StringTable.GetString(779688), LocalText.StringTable.GetString(779698), LocalText.StringTable.GetString(779708), LocalText.StringTable.GetString(779718), LocalText.StringTable.GetString(779728)
            }) && hand.DidFourBet && !(hand.StreetWentAllInAsInt == 1);
        }

        /// <summary>
        /// Builds two candidate groups from the same inputs, one per predicate, and gives both the
        /// same label and category. Only a losing primary group leads to a result, so callers must
        /// handle null. Traced: primary EV -0.5 and four-bet EV 1.2 returns the four-bet group;
        /// primary -0.5 and four-bet 0 returns primary; primary 0 or above returns null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static ActionCandidate ChooseDecision(LeakBuster2._5.Stake stake, bool firstOption, bool secondOption, bool thirdOption, string filter, bool fourthOption, System.DateTime startDate, System.DateTime endDate, int limit)
        {
            Logger.LogAdvanced(LocalText.StringTable.GetString(779738));

            // The label and category are read once here and copied onto both groups, so the two
            // results always carry matching values.
            string label = LocalText.StringTable.GetString(779840);
            string category = LocalText.StringTable.GetString(779892);

            Logger.LogAdvanced(LocalText.StringTable.GetString(780040));
            // The label is raised before either group is built, so listeners see it even when the
            // method later returns null.
            RaiseLog(label);

            // Each group gets its own message key, which AddMessage attaches after the label and
            // category are set.
            string primaryKey = LocalText.StringTable.GetString(780064);
            string fourBetKey = LocalText.StringTable.GetString(780076);

            Logger.LogAdvanced(LocalText.StringTable.GetString(780088));
            // Apart from the predicate, both CreateGroup calls pass identical arguments, so the
            // two groups differ only in which hands they admit.
            ActionCandidate primary = CreateGroup(new ActionCandidate.HandPredicate(IsFourBetCandidate), stake, firstOption, secondOption, thirdOption, filter, fourthOption, startDate, endDate, limit);
            primary.Label = label;
            primary.Category = category;
            AddMessage(primary, primaryKey);

            Logger.LogAdvanced(LocalText.StringTable.GetString(780118));
            ActionCandidate fourBet = CreateGroup(new ActionCandidate.HandPredicate(IsFourBetHand), stake, firstOption, secondOption, thirdOption, filter, fourthOption, startDate, endDate, limit);
            fourBet.Label = label;
            fourBet.Category = category;
            AddMessage(fourBet, fourBetKey);

            Logger.Log(LocalText.StringTable.GetString(780148));

            // The test is strict, so a primary EV of exactly 0 counts as not losing and falls
            // through to null. A NaN EV also fails the comparison and ends at null.
            if (primary.ExpectedValue < 0d)
            {
                // The four-bet group is chosen only when its EV is strictly positive; an EV of 0
                // or less returns the losing primary group instead.
                if (fourBet.ExpectedValue > 0d)
                {
                    return fourBet;
                }

                return primary;
            }

            // Reached whenever the primary group's EV is zero, positive or NaN, and neither group
            // is returned.
            Logger.LogAdvanced(LocalText.StringTable.GetString(780188));
            return null;
        }

        /// <summary>
        /// True when the hole cards are among the six listed entries, the player called a preflop
        /// three-bet, and PlayerHandStats reports the hand as not in position on the flop. The
        /// cheaper flag check runs only after a card match, and the position call runs last.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsCalledThreeBetHand(LeakBuster.BL.IHM2PlayerHand hand)
        {
            return CollectionUtilities.ArrayMatching.IsOneOf(hand.HoleCardString, new string[]
            {
                LocalText.StringTable.GetString(780214), LocalText.StringTable.GetString(780222), LocalText.StringTable.GetString(780230),
                LocalText.StringTable.GetString(780238), LocalText.StringTable.GetString(780246), LocalText.StringTable.GetString(780254)
            }) && hand.CalledPreflopThreeBet && !HandHistoryAnalysis.PlayerHandStats.IsInPositionOnFlop(hand);
        }

        /// <summary>
        /// Reads one named flag from the hand's Step8Filters map, using the key fetched from the
        /// string table.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool PassesStep8Filter(LeakBuster.BL.IHM2PlayerHand hand)
        {
            string filterKey = LocalText.StringTable.GetString(780262);
            // Checking for the key first means a hand without this entry returns false and never
            // reaches the indexer.
            if (!hand.Step8Filters.ContainsKey(filterKey))
            {
                return false;
            }

            // When the key is present, the stored value is returned as is, so an entry set to
            // false also yields false.
            return hand.Step8Filters[filterKey];
        }

        /// <summary>
        /// The stack test runs first, so hands at or below 130 big blinds skip the card lookup and
        /// the position call. The comparison is strict, so exactly 130 fails. The remaining checks
        /// require a called preflop three-bet, hole cards in the six listed entries, and being out
        /// of position on the flop.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsDeepStackThreeBetCall(LeakBuster.BL.IHM2PlayerHand hand)
        {
            // The stack in cents is taken to the big blind's unit before dividing, so the 130
            // threshold is in big blinds. For example, a 20000-cent stack with a big blind of 1
            // gives 200, above 130; a 10000-cent stack gives 100.
            return (decimal)hand.EffectiveStackSizeInCents / 100m / hand.HandBigBlindSize > 130m && hand.CalledPreflopThreeBet && CollectionUtilities.ArrayMatching.IsOneOf(hand.HoleCardString, new string[]
            {
                LocalText.StringTable.GetString(780384), LocalText.StringTable.GetString(780392), LocalText.StringTable.GetString(780400),
                LocalText.StringTable.GetString(780408), LocalText.StringTable.GetString(780416), LocalText.StringTable.GetString(780424)
            }) && !HandHistoryAnalysis.PlayerHandStats.IsInPositionOnFlop(hand);
        }

        /// <summary>
        /// True only when all five checks pass. The first three-bettor must sit in the Cutoff,
        /// Button, SmallBlind or BigBlind. The hole cards must be one of the six listed entries.
        /// The player must have faced a preflop three-bet, made the preflop raise (DidPFR), and
        /// then folded to the three-bet.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsFoldedToThreeBetHand(LeakBuster.BL.IHM2PlayerHand hand)
        {
            // The position test uses the object overload of IsOneOf, so the four enum values are
            // boxed into an object array before FirstThreebetPositionType is matched against them.
            return CollectionUtilities.ArrayMatching.IsOneOf(hand.FirstThreebetPositionType, new object[]
            {
                LeakBuster.BL.PositionType.Cutoff, LeakBuster.BL.PositionType.Button, LeakBuster.BL.PositionType.SmallBlind, LeakBuster.BL.PositionType.BigBlind
            }) && CollectionUtilities.ArrayMatching.IsOneOf(hand.HoleCardString, new string[]
            {
                LocalText.StringTable.GetString(780432), LocalText.StringTable.GetString(780440), LocalText.StringTable.GetString(780448),
                LocalText.StringTable.GetString(780456), LocalText.StringTable.GetString(780464), LocalText.StringTable.GetString(780472)
            }) && hand.FacingPreflopThreeBet && hand.DidPFR && hand.FoldedToPreflopThreeBet;
        }
    }
}
