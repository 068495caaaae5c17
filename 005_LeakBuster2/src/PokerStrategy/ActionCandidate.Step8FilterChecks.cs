/*
 * Picks, for several flop situations, which group of a player's hands to report. It builds
 * ActionCandidate groups through CreateGroup, each with its own hand predicate and the same stake,
 * blind, limp, position, date-range and tournament arguments, then compares their ExpectedValue
 * and, in one selector, BlindsWonPercent. Each selector first logs its table label with RaiseLog
 * and tags every group it builds with that label and a message via AddMessage. It returns one of
 * those groups or null. The Has-named predicates read a named boolean out of the hand's
 * Step8Filters, treating a missing key as false. The two Is-named predicates test flop made-hand
 * codes, voluntary entry, preflop facing and action codes and, in one case, the hole cards.
 */
using System;
using System.Runtime.CompilerServices;

namespace PokerStrategy
{
    internal partial class ActionCandidate
    {
        /// <summary>
        /// Builds the first group and goes further only when its ExpectedValue is negative; a
        /// non-negative first group returns null before the other two groups are built. With a
        /// negative first group, the overpair-predicate group wins when both later groups are
        /// negative, the draw-predicate group wins when only it is negative, and otherwise the
        /// first group is returned. Example: EVs of -2, 1 and -4 return the first group, because
        /// the draw group is not negative.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ActionCandidate SelectRaiseOption(LeakBuster2._5.Stake nilOr0Or1, bool bb, bool limp, bool except, string posString, bool isIp, System.DateTime dateStart, System.DateTime dateEnd, int tournamentId)
        {
            // The label is fetched once and reused for the log entry and for the Label of every
            // group built here.
            string TableName = LocalText.StringTable.Get(788604);
            RaiseLog(TableName);
            string MadeHandstring = LocalText.StringTable.Get(788696);
            string DrawMadeHandstring = LocalText.StringTable.Get(788708);
            string OverPairString = LocalText.StringTable.Get(788720);
            // Every CreateGroup call in this method forwards the same nine filter arguments
            // unchanged; only the predicate differs, so the groups differ only in which hands that
            // predicate admits.
            ActionCandidate madeHandFiltersFound = CreateGroup(new ActionCandidate.HandPredicate(HasCheckFlag), nilOr0Or1, bb, limp, except, posString, isIp, dateStart, dateEnd, tournamentId);
            madeHandFiltersFound.Label = TableName;
            AddMessage(madeHandFiltersFound, MadeHandstring);
            // Both later groups are built only inside this branch, so their cost is paid only when
            // the first group is negative.
            if (madeHandFiltersFound.ExpectedValue < 0) {
                ActionCandidate drawMadeHandFiltersFound = CreateGroup(new ActionCandidate.HandPredicate(HasTurnFlag), nilOr0Or1, bb, limp, except, posString, isIp, dateStart, dateEnd, tournamentId);
                drawMadeHandFiltersFound.Label = TableName;
                AddMessage(drawMadeHandFiltersFound, DrawMadeHandstring);
                ActionCandidate overPairFiltersFound = CreateGroup(new ActionCandidate.HandPredicate(HasRaiseFlag), nilOr0Or1, bb, limp, except, posString, isIp, dateStart, dateEnd, tournamentId);
                overPairFiltersFound.Label = TableName;
                AddMessage(overPairFiltersFound, OverPairString);
                // Tested before the single-condition check below so that, when both groups are
                // negative, the overpair group is chosen over the draw group.
                if (drawMadeHandFiltersFound.ExpectedValue < 0 && overPairFiltersFound.ExpectedValue < 0) {
                    return overPairFiltersFound;
                }
                if (drawMadeHandFiltersFound.ExpectedValue < 0) {
                    return drawMadeHandFiltersFound;
                }
                // Reached when the draw group is non-negative, whatever the overpair group's
                // value, so the first group is reported.
                return madeHandFiltersFound;
            }
            return null;
        }

        /// <summary>
        /// Reads one named flag from the hand's Step8Filters. The ContainsKey guard returns false
        /// for hands that lack the key, so the indexer is only reached with a key that is present.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool HasStep8FilterFirst(LeakBuster.BL.IHM2PlayerHand hand)
        {
            string DefFlopMadeHandFilter = LocalText.StringTable.Get(788732);
            if (! hand.Step8Filters.ContainsKey(DefFlopMadeHandFilter)) {
                return false;
            }
            return hand.Step8Filters[DefFlopMadeHandFilter];
        }

        /// <summary>
        /// Same lookup pattern as HasStep8FilterFirst with a different key; the key string is
        /// fetched from the string table on every call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool HasStep8FilterSecond(LeakBuster.BL.IHM2PlayerHand hand)
        {
            string DefFlopDrawHandFilter = LocalText.StringTable.Get(788788);
            if (! hand.Step8Filters.ContainsKey(DefFlopDrawHandFilter)) {
                return false;
            }
            return hand.Step8Filters[DefFlopDrawHandFilter];
        }

        /// <summary>
        /// Unlike the other selectors, this one always builds both groups. When exactly one group
        /// has a negative ExpectedValue, that group is returned. When both are negative or both are
        /// non-negative, BlindsWonPercent decides: null if neither is negative, otherwise the lower
        /// of the two, with ties going to the second group. Example: EVs of -1 and -3 with
        /// BlindsWonPercent of -5 and -2 return the first group, since -5 &lt; -2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ActionCandidate ChooseCounterLine(LeakBuster2._5.Stake nilOr0Or1, bool bb, bool limp, bool except, string posString, bool isIp, System.DateTime dateStart, System.DateTime dateEnd, int tournamentId)
        {
            string TableName = LocalText.StringTable.Get(788844);
            RaiseLog(TableName);
            string MadeHandstring = LocalText.StringTable.Get(788920);
            string DrawMadeHandstring = LocalText.StringTable.Get(788932);
            ActionCandidate madeHandFiltersFound = CreateGroup(new ActionCandidate.HandPredicate(HasStep8FilterFirst), nilOr0Or1, bb, limp, except, posString, isIp, dateStart, dateEnd, tournamentId);
            madeHandFiltersFound.Label = TableName;
            AddMessage(madeHandFiltersFound, MadeHandstring);
            ActionCandidate drawMadeHandFiltersFound = CreateGroup(new ActionCandidate.HandPredicate(HasStep8FilterSecond), nilOr0Or1, bb, limp, except, posString, isIp, dateStart, dateEnd, tournamentId);
            drawMadeHandFiltersFound.Label = TableName;
            AddMessage(drawMadeHandFiltersFound, DrawMadeHandstring);
            // The paired >= 0 checks make these two tests mutually exclusive, so they fire only
            // when the two groups differ in sign.
            if (madeHandFiltersFound.ExpectedValue < 0 && drawMadeHandFiltersFound.ExpectedValue >= 0) {
                return madeHandFiltersFound;
            }
            if (drawMadeHandFiltersFound.ExpectedValue < 0 && madeHandFiltersFound.ExpectedValue >= 0) {
                return drawMadeHandFiltersFound;
            }
            // Reached only when both EVs share a sign; this returns null even if both EVs are
            // negative, as long as neither BlindsWonPercent is negative.
            if (madeHandFiltersFound.BlindsWonPercent >= 0 && drawMadeHandFiltersFound.BlindsWonPercent >= 0) {
                return null;
            }
            // Here at least one BlindsWonPercent is negative, and the smaller value is picked. For
            // example, 3 against -1 returns the second group.
            if (madeHandFiltersFound.BlindsWonPercent < drawMadeHandFiltersFound.BlindsWonPercent) {
                return madeHandFiltersFound;
            }
            return drawMadeHandFiltersFound;
        }

        /// <summary>
        /// Same guarded lookup as the other Step8 predicates, keyed by a third string-table entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool HasStep8FilterThird(LeakBuster.BL.IHM2PlayerHand hand)
        {
            string DefFlopOverpairHandFilter = LocalText.StringTable.Get(788944);
            if (! hand.Step8Filters.ContainsKey(DefFlopOverpairHandFilter)) {
                return false;
            }
            return hand.Step8Filters[DefFlopOverpairHandFilter];
        }

        /// <summary>
        /// Same guarded lookup, keyed by a fourth string-table entry; a hand without the key counts
        /// as false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool HasStep8FilterFourth(LeakBuster.BL.IHM2PlayerHand hand)
        {
            string DefFlop2pBoardPaired = LocalText.StringTable.Get(789000);
            if (! hand.Step8Filters.ContainsKey(DefFlop2pBoardPaired)) {
                return false;
            }
            return hand.Step8Filters[DefFlop2pBoardPaired];
        }

        /// <summary>
        /// Same guarded lookup, keyed by a fifth string-table entry; a hand without the key counts
        /// as false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool HasStep8FilterFifth(LeakBuster.BL.IHM2PlayerHand hand)
        {
            string DefFlop3pBoardPaired = LocalText.StringTable.Get(789056);
            if (! hand.Step8Filters.ContainsKey(DefFlop3pBoardPaired)) {
                return false;
            }
            return hand.Step8Filters[DefFlop3pBoardPaired];
        }

        /// <summary>
        /// Follows the same shape as SelectRaiseOption, with an overpair group first and two
        /// board-paired groups second, but the fallback differs. When only the three-paired group
        /// is negative, no condition matches and null is returned instead of the first group.
        /// Examples: EVs of -1, 2, -3 for overpair, two-paired and three-paired give null; EVs of
        /// -1, 2, 4 give the overpair group.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ActionCandidate SelectPairedBoardOption(LeakBuster2._5.Stake nilOr0Or1, bool bb, bool limp, bool except, string posString, bool isIp, System.DateTime dateStart, System.DateTime dateEnd, int tournamentId)
        {
            string TableName = LocalText.StringTable.Get(789112);
            RaiseLog(TableName);
            string OverPairString = LocalText.StringTable.Get(789194);
            string BoardTwoPairedString = LocalText.StringTable.Get(789206);
            string BoardThreePairedString = LocalText.StringTable.Get(789218);
            ActionCandidate overPairFiltersFound = CreateGroup(new ActionCandidate.HandPredicate(HasStep8FilterThird), nilOr0Or1, bb, limp, except, posString, isIp, dateStart, dateEnd, tournamentId);
            overPairFiltersFound.Label = TableName;
            AddMessage(overPairFiltersFound, OverPairString);
            // A non-negative overpair group skips the board groups entirely and falls through to
            // null.
            if (overPairFiltersFound.ExpectedValue < 0) {
                ActionCandidate boardTwoPairedFiltersFound = CreateGroup(new ActionCandidate.HandPredicate(HasStep8FilterFourth), nilOr0Or1, bb, limp, except, posString, isIp, dateStart, dateEnd, tournamentId);
                boardTwoPairedFiltersFound.Label = TableName;
                AddMessage(boardTwoPairedFiltersFound, BoardTwoPairedString);
                ActionCandidate boardThreePairedFiltersFound = CreateGroup(new ActionCandidate.HandPredicate(HasStep8FilterFifth), nilOr0Or1, bb, limp, except, posString, isIp, dateStart, dateEnd, tournamentId);
                boardThreePairedFiltersFound.Label = TableName;
                AddMessage(boardThreePairedFiltersFound, BoardThreePairedString);
                // Tested first so that the three-paired group is preferred when both board groups
                // are negative.
                if (boardTwoPairedFiltersFound.ExpectedValue < 0 && boardThreePairedFiltersFound.ExpectedValue < 0) {
                    return boardThreePairedFiltersFound;
                }
                if (boardTwoPairedFiltersFound.ExpectedValue < 0) {
                    return boardTwoPairedFiltersFound;
                }
                // Only when both board groups are non-negative is the negative overpair group
                // itself reported.
                if (boardTwoPairedFiltersFound.ExpectedValue >= 0 && boardThreePairedFiltersFound.ExpectedValue >= 0) {
                    return overPairFiltersFound;
                }
            }
            return null;
        }

        /// <summary>
        /// Requires, in order, that the flop made-hand value be one of six codes, that the player
        /// entered the pot voluntarily, that the preflop facing code be 3 or 4, and that the
        /// preflop action string start with a string-table prefix. The result is then whether the
        /// street-1 action code equals 11; any earlier failed condition falls through to false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsFlopMadeRaiseSpot(LeakBuster.BL.IHM2PlayerHand hand)
        {
            // The && short-circuits, so DidVPIP is read only after the made-hand value matches one
            // of the six codes.
            if (CollectionUtilities.ArrayMatching.IsOneOf(hand.FlopMadeHandValueInt, new object[] { 26, 27, 28, 29, 44, 45 }) && hand.DidVPIP) {
                // GetPreflopFacingCode is called a second time when the first comparison with 3
                // fails.
                if (PokerHandFilters.HandStatistics2.GetPreflopFacingCode(hand) == 3 || PokerHandFilters.HandStatistics2.GetPreflopFacingCode(hand) == 4) {
                    if (hand.PreflopActionsString.StartsWith(LocalText.StringTable.Get(789230))) {
                        // Street index 1 is passed to GetStreetActionCode, and only a code of
                        // exactly 11 makes the predicate true.
                        return PokerHandFilters.HandStatistics2.GetStreetActionCode(hand, 1) == 11;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Applies the same tests as IsFlopMadeRaiseSpot, with a different action-string prefix
        /// entry. It adds a first requirement that the hand's hole-card string appear in a fixed
        /// list of string-table entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsPremiumHoleCardSpot(LeakBuster.BL.IHM2PlayerHand hand)
        {
            // The list is rebuilt on every call with one string-table lookup per entry, before any
            // condition is checked, so hands that would fail the cheaper tests still pay for
            // building the whole array.
            string[] holeCards = new string[] {
                LocalText.StringTable.Get(789236), LocalText.StringTable.Get(789244), LocalText.StringTable.Get(789252), LocalText.StringTable.Get(789260),
                LocalText.StringTable.Get(789268), LocalText.StringTable.Get(789276), LocalText.StringTable.Get(789284), LocalText.StringTable.Get(789292),
                LocalText.StringTable.Get(789302), LocalText.StringTable.Get(789312), LocalText.StringTable.Get(789322), LocalText.StringTable.Get(789332), LocalText.StringTable.Get(789342),
                LocalText.StringTable.Get(789352), LocalText.StringTable.Get(789362), LocalText.StringTable.Get(789372), LocalText.StringTable.Get(789382), LocalText.StringTable.Get(789392),
                LocalText.StringTable.Get(789402), LocalText.StringTable.Get(789412), LocalText.StringTable.Get(789422), LocalText.StringTable.Get(789432), LocalText.StringTable.Get(789442),
                LocalText.StringTable.Get(789452), LocalText.StringTable.Get(789462), LocalText.StringTable.Get(789472), LocalText.StringTable.Get(789482), LocalText.StringTable.Get(789492),
                LocalText.StringTable.Get(789502), LocalText.StringTable.Get(789512), LocalText.StringTable.Get(789522), LocalText.StringTable.Get(789532), LocalText.StringTable.Get(789542),
                LocalText.StringTable.Get(789552), LocalText.StringTable.Get(789562), LocalText.StringTable.Get(789572), LocalText.StringTable.Get(789582), LocalText.StringTable.Get(789592),
                LocalText.StringTable.Get(789602), LocalText.StringTable.Get(789612), LocalText.StringTable.Get(789622), LocalText.StringTable.Get(789632), LocalText.StringTable.Get(789642),
                LocalText.StringTable.Get(789652), LocalText.StringTable.Get(789662), LocalText.StringTable.Get(789672), LocalText.StringTable.Get(789682), LocalText.StringTable.Get(789692),
                LocalText.StringTable.Get(789702), LocalText.StringTable.Get(789712), LocalText.StringTable.Get(789722), LocalText.StringTable.Get(789732), LocalText.StringTable.Get(789742),
                LocalText.StringTable.Get(789752), LocalText.StringTable.Get(789762), LocalText.StringTable.Get(789772), LocalText.StringTable.Get(789782), LocalText.StringTable.Get(789792),
                LocalText.StringTable.Get(789802), LocalText.StringTable.Get(789812), LocalText.StringTable.Get(789822), LocalText.StringTable.Get(789832), LocalText.StringTable.Get(789842),
                LocalText.StringTable.Get(789852), LocalText.StringTable.Get(789862), LocalText.StringTable.Get(789872), LocalText.StringTable.Get(789882), LocalText.StringTable.Get(789892),
                LocalText.StringTable.Get(789902), LocalText.StringTable.Get(789912), LocalText.StringTable.Get(789922), LocalText.StringTable.Get(789932), LocalText.StringTable.Get(789942),
                LocalText.StringTable.Get(789952), LocalText.StringTable.Get(789962), LocalText.StringTable.Get(789972), LocalText.StringTable.Get(789982), LocalText.StringTable.Get(789992),
                LocalText.StringTable.Get(790002), LocalText.StringTable.Get(790012), LocalText.StringTable.Get(790022), LocalText.StringTable.Get(790032), LocalText.StringTable.Get(790042),
                LocalText.StringTable.Get(790052), LocalText.StringTable.Get(790062), LocalText.StringTable.Get(790072), LocalText.StringTable.Get(790082), LocalText.StringTable.Get(790092),
                LocalText.StringTable.Get(790102), LocalText.StringTable.Get(790112), LocalText.StringTable.Get(790122), LocalText.StringTable.Get(790132), LocalText.StringTable.Get(790142),
                LocalText.StringTable.Get(790152), LocalText.StringTable.Get(790162), LocalText.StringTable.Get(790172), LocalText.StringTable.Get(790182), LocalText.StringTable.Get(790192),
                LocalText.StringTable.Get(790202), LocalText.StringTable.Get(790212), LocalText.StringTable.Get(790222), LocalText.StringTable.Get(790232), LocalText.StringTable.Get(790242),
                LocalText.StringTable.Get(790252), LocalText.StringTable.Get(790262), LocalText.StringTable.Get(790272), LocalText.StringTable.Get(790282), LocalText.StringTable.Get(790292),
                LocalText.StringTable.Get(790302), LocalText.StringTable.Get(790312), LocalText.StringTable.Get(790322), LocalText.StringTable.Get(790332), LocalText.StringTable.Get(790342),
                LocalText.StringTable.Get(790352), LocalText.StringTable.Get(790362), LocalText.StringTable.Get(790372), LocalText.StringTable.Get(790382), LocalText.StringTable.Get(790392),
                LocalText.StringTable.Get(790402), LocalText.StringTable.Get(790412), LocalText.StringTable.Get(790422), LocalText.StringTable.Get(790432), LocalText.StringTable.Get(790442),
                LocalText.StringTable.Get(790452), LocalText.StringTable.Get(790462), LocalText.StringTable.Get(790472), LocalText.StringTable.Get(790482), LocalText.StringTable.Get(790492),
                LocalText.StringTable.Get(790502), LocalText.StringTable.Get(790512), LocalText.StringTable.Get(790522), LocalText.StringTable.Get(790532), LocalText.StringTable.Get(790542),
                LocalText.StringTable.Get(790552), LocalText.StringTable.Get(790562), LocalText.StringTable.Get(790572), LocalText.StringTable.Get(790582), LocalText.StringTable.Get(790592),
                LocalText.StringTable.Get(790602), LocalText.StringTable.Get(790612), LocalText.StringTable.Get(790622), LocalText.StringTable.Get(790632), LocalText.StringTable.Get(790642),
                LocalText.StringTable.Get(790652), LocalText.StringTable.Get(790662), LocalText.StringTable.Get(790672), LocalText.StringTable.Get(790682), LocalText.StringTable.Get(790692),
                LocalText.StringTable.Get(790702), LocalText.StringTable.Get(790712), LocalText.StringTable.Get(790722), LocalText.StringTable.Get(790732), LocalText.StringTable.Get(790742),
                LocalText.StringTable.Get(790752), LocalText.StringTable.Get(790762)
            };
            // Hole-card membership is tested first; the made-hand codes and DidVPIP are checked
            // only when it matches.
            if (CollectionUtilities.ArrayMatching.IsOneOf(hand.HoleCardString, holeCards) && CollectionUtilities.ArrayMatching.IsOneOf(hand.FlopMadeHandValueInt, new object[] { 26, 27, 28, 29, 44, 45 }) && hand.DidVPIP) {
                // As in IsFlopMadeRaiseSpot, the facing code must be 3 or 4, and it may be
                // computed twice.
                if (PokerHandFilters.HandStatistics2.GetPreflopFacingCode(hand) == 3 || PokerHandFilters.HandStatistics2.GetPreflopFacingCode(hand) == 4) {
                    // The prefix comes from a different string-table entry than the one used in
                    // IsFlopMadeRaiseSpot, so the two predicates can accept different preflop
                    // lines.
                    if (hand.PreflopActionsString.StartsWith(LocalText.StringTable.Get(790772))) {
                        return PokerHandFilters.HandStatistics2.GetStreetActionCode(hand, 1) == 11;
                    }
                }
            }
            return false;
        }
    }
}
