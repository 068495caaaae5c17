/*
 * Selects groups of a player's hands by passing per-hand predicates to CreateGroup, then decides
 * whether each group is worth returning. Most predicates look up a named boolean in the hand's
 * Step8Filters and treat a missing key as false. The others test made-hand codes, position, hole
 * cards and street action codes. Every Find method follows the same sequence: log a label, build
 * the group with the caller's filter arguments, set Label, attach a message by filter name, then
 * return the group or null. Two of them build a second group only when the first has negative
 * ExpectedValue, and choose between the two.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using LeakBuster.BL;

namespace PokerStrategy
{
    partial class ActionCandidate
    {
		/// <summary>
		/// Every condition must hold before the recorded continuation bet is consulted. The preflop
		/// facing code must be 1 or 2, the position must be in the list, the hole-card string must
		/// appear in the list, and the flop made-hand code must be listed. The hand must also have
		/// both DidVPIP and DidPFR set.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsFlopContinuationBetSpot(IHM2PlayerHand hand)
        {
            // GetPreflopFacingCode is evaluated separately for each comparison. A hole-card string
            // missing from the list, such as "T4" or "32", fails even when every other test
            // passes.
            if ((PokerHandFilters.HandStatistics2.GetPreflopFacingCode(hand) == 1 || PokerHandFilters.HandStatistics2.GetPreflopFacingCode(hand) == 2)
                    && CollectionUtilities.ArrayMatching.IsOneOf(HandHistoryAnalysis.PlayerHandStats.GetPosition(hand), new object[] { PositionType.MiddlePosition, PositionType.MiddlePosition, PositionType.Cutoff })
                    && CollectionUtilities.ArrayMatching.IsOneOf(hand.HoleCardString, new string[] { "AA", "KK", "QQ", "JJ", "TT", "99", "88", "77", "66", "55",
                        "AK", "AQ", "AJ", "AT", "A9", "A8", "A7", "A6", "A5", "A4", "A3", "A2",
                        "KQ", "KJ", "KT", "K9", "K8", "K7", "K6", "K5", "K4", "K3", "K2",
                        "QJ", "QT", "Q9", "Q8", "Q7", "Q6", "Q5", "Q4", "Q3", "Q2",
                        "JT", "J9", "J8", "J7", "J6", "J5", "J4",
                        "T9", "T8", "T7", "T6", "T5",
                        "98", "97", "96", "95",
                        "87", "86", "85",
                        "76", "75",
                        "65", "64",
                        "54" })
                    && CollectionUtilities.ArrayMatching.IsOneOf(hand.FlopMadeHandValueInt, new object[] { 10, 11, 0, 30, 31, 32 })
                    && hand.DidVPIP
                    && hand.DidPFR)
            {
                // This is reached only inside the spot, so a continuation bet made outside these
                // conditions still yields false.
                return hand.FlopContinuationBetMade;
            }

            return false;
        }

        /// <summary>
        /// Step8Filters holds flags computed elsewhere. Checking ContainsKey first avoids indexing
        /// a missing key and makes an absent flag behave like false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private static bool HasFlopBetFlag(IHM2PlayerHand hand)
        {
			string cbet_low = "cbet_low";
			if (!hand.Step8Filters.ContainsKey(cbet_low))	return false;
            return hand.Step8Filters[cbet_low];
        }

		/// <summary>
		/// Groups hands carrying the "cbet_low" flag. The result is null when no hand matched, so
		/// callers must handle null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		internal static ActionCandidate FindFlopBetHands(LeakBuster2._5.Stake stake, bool option1, bool option2, bool option3, string playerName, bool useDates, DateTime fromDate, DateTime toDate, int limit)
        {
			string label = "a_cbet_low";
			RaiseLog(label);
			string filterName = "cbet_low";
			// The stake, options, player, date range and limit are forwarded unchanged. Only the
			// predicate differs between the Find methods.
			ActionCandidate candidate = CreateGroup(new ActionCandidate.HandPredicate(HasFlopBetFlag), stake, option1, option2, option3, playerName, useDates, fromDate, toDate, limit);
			candidate.Label = label;
			AddMessage(candidate, filterName);

            // This path keeps the group whenever it is non-empty, whatever its ExpectedValue.
            if (candidate.Actions.Count > 0)
            {
                return candidate;
            }
            
            return null;
        }

		/// <summary>
		/// Uses the same lookup pattern as HasFlopBetFlag, keyed on "cbet_med".
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private static bool HasFlopCallFlag(IHM2PlayerHand hand)
        {
			string cbet_med = "cbet_med";
			if (!hand.Step8Filters.ContainsKey(cbet_med))	return false;
            return hand.Step8Filters[cbet_med];
        }

		/// <summary>
		/// Mirrors FindFlopBetHands for the "cbet_med" flag, and returns null when the group has no
		/// actions.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		internal static ActionCandidate FindFlopCallHands(LeakBuster2._5.Stake stake, bool option1, bool option2, bool option3, string playerName, bool useDates, DateTime fromDate, DateTime toDate, int limit)
		{
			string label = "a_cbet_med";
			RaiseLog(label);
			string filterName = "cbet_med";
			ActionCandidate candidate = CreateGroup(new ActionCandidate.HandPredicate(HasFlopCallFlag), stake, option1, option2, option3, playerName, useDates, fromDate, toDate, limit);
			candidate.Label = label;
			AddMessage(candidate, filterName);

            if (candidate.Actions.Count > 0)
            {
                return candidate;
            }
            
            return null;
        }

		/// <summary>
		/// Passes only if the river made-hand code is one of the listed values and
		/// GetStreetActionCode returns 11 for streets 1, 2 and 3. For example, code 22 with 11 on
		/// all three streets passes, while code 23 fails regardless of the actions.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsRiverMonsterHand(IHM2PlayerHand hand)
        {
            if (CollectionUtilities.ArrayMatching.IsOneOf(hand.RiverMadeHandValueInt, new object[] { 10, 11, 0, 21, 22, 24, 25, 26, 27 })
                && PokerHandFilters.HandStatistics2.GetStreetActionCode(hand, 1) == 11
                && PokerHandFilters.HandStatistics2.GetStreetActionCode(hand, 2) == 11
                && PokerHandFilters.HandStatistics2.GetStreetActionCode(hand, 3) == 11)
                return true;
            return false;
        }

		/// <summary>
		/// Combines flop made-hand code lists with the same requirement that action code 11 appears
		/// on streets 1 through 3.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsFlopTurnMonsterHand(IHM2PlayerHand hand)
        {
            if (CollectionUtilities.ArrayMatching.IsOneOf(hand.FlopMadeHandValueInt, new object[] { 20, 23, 24, 25 })
                && CollectionUtilities.ArrayMatching.IsOneOf(hand.FlopMadeHandValueInt, new object[] { 21, 22, 24, 25, 26, 27 })
                && PokerHandFilters.HandStatistics2.GetStreetActionCode(hand, 1) == 11
                && PokerHandFilters.HandStatistics2.GetStreetActionCode(hand, 2) == 11
                && PokerHandFilters.HandStatistics2.GetStreetActionCode(hand, 3) == 11)
                return true;
            return false;
        }

		/// <summary>
		/// Builds the first group from IsRiverMonsterHand. It returns null unless that group's
		/// ExpectedValue is negative. In that case it builds a second group from
		/// IsFlopTurnMonsterHand. The second group is preferred when its own ExpectedValue is also
		/// negative; otherwise the first group is returned.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		internal static ActionCandidate FindRiverCheckRaiseHands(LeakBuster2._5.Stake stake, bool option1, bool option2, bool option3, string playerName, bool useDates, DateTime fromDate, DateTime toDate, int limit)
        {
            string label = "a_cbet_low_WTSD_trend";
            RaiseLog(label);
            string filterName = "cbet_low_WTSD_trend";
            string secondFilterName = "WTSD_trend";
			ActionCandidate candidate = CreateGroup(new ActionCandidate.HandPredicate(IsRiverMonsterHand), stake, option1, option2, option3, playerName, useDates, fromDate, toDate, limit);
			candidate.Label = label;
			AddMessage(candidate, filterName);

            // An ExpectedValue of exactly zero counts as not negative and yields null.
            if (candidate.ExpectedValue < 0)
            {
				ActionCandidate secondCandidate = CreateGroup(new ActionCandidate.HandPredicate(IsFlopTurnMonsterHand), stake, option1, option2, option3, playerName, useDates, fromDate, toDate, limit);
				secondCandidate.Label = label;

				// Category is assigned only on this branch, and both groups share it whichever one
				// is returned.
				candidate.Category = "Cbet_low_WTSD_trend";
				secondCandidate.Category = candidate.Category;

				// The second group's message uses "WTSD_trend", while the first group's message
				// uses the longer filter name.
				AddMessage(secondCandidate, secondFilterName);
                if (secondCandidate.ExpectedValue < 0)
                {
                    return secondCandidate;
                }

                return candidate;
            }

            return null;
        }

		/// <summary>
		/// Uses the same lookup pattern, keyed on "cbet_low_trend".
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static bool HasNegativeScoreFlag(IHM2PlayerHand hand)
        {
			string cbet_low_trend = "cbet_low_trend";
			if (!hand.Step8Filters.ContainsKey(cbet_low_trend))	return false;
            return hand.Step8Filters[cbet_low_trend];
        }

		/// <summary>
		/// Unlike the count-based Find methods, this keeps the group only when its ExpectedValue is
		/// below zero. A group can therefore have actions and still produce null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		internal static ActionCandidate FindNegativeScoreHands(LeakBuster2._5.Stake stake, bool option1, bool option2, bool option3, string playerName, bool useDates, DateTime fromDate, DateTime toDate, int limit)
        {
            string label = "a_cbet_low_trend";
            RaiseLog(label);
            string filterName = "cbet_low_trend";
			ActionCandidate candidate = CreateGroup(new ActionCandidate.HandPredicate(HasNegativeScoreFlag), stake, option1, option2, option3, playerName, useDates, fromDate, toDate, limit);
			candidate.Label = label;
			AddMessage(candidate, filterName);

            if (candidate.ExpectedValue < 0)
            {
                return candidate;
            }

            return null;
        }

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static bool HasDrawFlag(IHM2PlayerHand hand)
        {
			string cbet_med_WTSD_trend = "cbet_med_WTSD_trend";
			if (!hand.Step8Filters.ContainsKey(cbet_med_WTSD_trend))	return false;
            return hand.Step8Filters[cbet_med_WTSD_trend];
        }

		/// <summary>
		/// Groups hands flagged "cbet_med_WTSD_trend" and keeps the group whenever it has at least
		/// one action.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		internal static ActionCandidate FindDrawHands(LeakBuster2._5.Stake stake, bool option1, bool option2, bool option3, string playerName, bool useDates, DateTime fromDate, DateTime toDate, int limit)
        {
            string label = "a_cbet_med_WTSD_trend";
            RaiseLog(label);
            string filterName = "cbet_med_WTSD_trend";
			ActionCandidate candidate = CreateGroup(new ActionCandidate.HandPredicate(HasDrawFlag), stake, option1, option2, option3, playerName, useDates, fromDate, toDate, limit);
			candidate.Label = label;

			AddMessage(candidate, filterName);

            if (candidate.Actions.Count > 0)
            {
                return candidate;
            }

            return null;
        }

		/// <summary>
		/// Uses the same lookup pattern, keyed on "cbet_low_facing_split".
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static bool HasRiverFlag(IHM2PlayerHand hand)
        {
			string cbet_low_facing_split = "cbet_low_facing_split";
			if (!hand.Step8Filters.ContainsKey(cbet_low_facing_split))	return false;
            return hand.Step8Filters[cbet_low_facing_split];
        }

		/// <summary>
		/// Uses the same lookup pattern, keyed on "cbet_med_facing_split".
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static bool HasReplacementFlag(IHM2PlayerHand hand)
        {
			string cbet_med_facing_split = "cbet_med_facing_split";
			if (!hand.Step8Filters.ContainsKey(cbet_med_facing_split))	return false;
            return hand.Step8Filters[cbet_med_facing_split];
        }

		/// <summary>
		/// Starts from the low facing-split group and returns null unless its ExpectedValue is
		/// negative. It then builds the medium facing-split group and prefers it when that group is
		/// small relative to the first.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		internal static ActionCandidate FindFilteredReplacementHands(LeakBuster2._5.Stake stake, bool option1, bool option2, bool option3, string playerName, bool useDates, DateTime fromDate, DateTime toDate, int limit)
        {
            string label = "a_CBet_LM";
            RaiseLog(label);
            string filterName = "CBet_low_facing_split";
            string secondFilterName = "CBet_med_facing_split";
			ActionCandidate candidate = CreateGroup(new ActionCandidate.HandPredicate(HasRiverFlag), stake, option1, option2, option3, playerName, useDates, fromDate, toDate, limit);
			candidate.Label = label;
			AddMessage(candidate, filterName);

            if (candidate.ExpectedValue < 0)
            {
				ActionCandidate secondCandidate = CreateGroup(new ActionCandidate.HandPredicate(HasReplacementFlag), stake, option1, option2, option3, playerName, useDates, fromDate, toDate, limit);
				secondCandidate.Label = label;
				AddMessage(secondCandidate, secondFilterName);                
                // The second group wins when its action count is at most a fifth of the first
                // group's. For example, with 50 actions in the first group the threshold is 10, so
                // 10 second-group actions returns the second group and 11 returns the first. If
                // the first group has no actions, only an empty second group is returned.
                if (secondCandidate.Actions.Count <= 0.2 * candidate.Actions.Count)
                {
                    return secondCandidate;
                }

                return candidate;
            }

            return null;
        }

		/// <summary>
		/// Uses the same lookup pattern, keyed on "cbet_low_early_split".
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static bool HasTurnFlag(IHM2PlayerHand hand)
        {
			string cbet_low_early_split = "cbet_low_early_split";
			if (!hand.Step8Filters.ContainsKey(cbet_low_early_split))	return false;
            return hand.Step8Filters[cbet_low_early_split];
        }

		/// <summary>
		/// Uses the same lookup pattern, keyed on "cbet_med_early_split".
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static bool HasCheckFlag(IHM2PlayerHand hand)
        {
			string cbet_med_early_split = "cbet_med_early_split";
			if (!hand.Step8Filters.ContainsKey(cbet_med_early_split))	return false;
            return hand.Step8Filters[cbet_med_early_split];
        }

		/// <summary>
		/// Uses the same lookup pattern, keyed on "cbet_hi_early_split".
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static bool HasRaiseFlag(IHM2PlayerHand hand)
        {
			string cbet_hi_early_split = "cbet_hi_early_split";
			if (!hand.Step8Filters.ContainsKey(cbet_hi_early_split))	return false;
            return hand.Step8Filters[cbet_hi_early_split];
        }
    }
}
