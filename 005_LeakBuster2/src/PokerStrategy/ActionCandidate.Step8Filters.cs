/*
 * Builds leak candidates for two decision spots and supplies per-hand predicates used to filter
 * hands. Each Choose method logs its title through RaiseLog, then uses CreateGroup with a
 * HandPredicate to build two groups over the same stake, date, filter and column settings. It
 * picks one group by comparing their ExpectedValue and action counts, and returns null when
 * neither group loses. In ChooseLine the advice depends on an equity figure from GetEquity. The
 * Step8 predicates read a per-hand dictionary of flags and treat a missing key as a failed filter.
 */
using System;
using LeakBuster2._5;
using ArrayMatching = CollectionUtilities.ArrayMatching;
using HandStatistics2 = PokerHandFilters.HandStatistics2;
using Localizer = Localization.Localizer;

namespace PokerStrategy
{
    internal partial class ActionCandidate
    {
        /// <summary>
        /// Notifies changedHandler of progress, passing the message and a null second argument;
        /// with no handler attached the message is dropped.
        /// </summary>
        private static void RaiseLog(string message)
        {
            if (changedHandler != null)
            {
                changedHandler(message, null);
            }
        }

        #region Leak Definition Creation
        /// <summary>
        /// Returns the made-hand group when its ExpectedValue is negative, unless the premium group
        /// has at least as many actions, in which case the premium group wins even if its own
        /// ExpectedValue is not negative. When the made-hand group is not losing, it returns the
        /// premium group only if that group is losing, and otherwise null.
        /// </summary>
        internal static ActionCandidate ChooseLine(Stake stakes, bool completedTables, bool completedTournaments, bool includeVillains, string filter, bool heroOnly, DateTime start, DateTime end, int colId)
        {
            // The title is logged first and then used as the Label of both groups, so the returned
            // candidate carries it whichever group is chosen.
            var title = StringTable.Get(790778);
            RaiseLog(title);
            // All three advice texts are fetched up front, although only one of them is attached
            // to the returned group.
            var madeHandAdvice = Localizer.Translate(StringTable.Get(790924));
            var highEquityAdvice = Localizer.Translate(StringTable.Get(790936));
            var lowEquityAdvice = Localizer.Translate(StringTable.Get(790948));

            var madeHandGroup = CreateGroup(new HandPredicate(IsFlopMadeRaiseSpot), stakes, completedTables, completedTournaments, includeVillains, filter, heroOnly, start, end, colId);
            madeHandGroup.Label = title;

            var premiumGroup = CreateGroup(new HandPredicate(IsPremiumHoleCardSpot), stakes, completedTables, completedTournaments, includeVillains, filter, heroOnly, start, end, colId);
            premiumGroup.Label = title;

            if (madeHandGroup.ExpectedValue < 0d)
            {
                // Dividing by 1 leaves the count unchanged, so 12 premium actions against 12
                // made-hand actions picks the premium group, while 11 against 12 keeps the
                // made-hand group.
                if (premiumGroup.Actions.Count >= madeHandGroup.Actions.Count / 1)
                {
                    // The float equity is widened to double and rounded to two places before the
                    // test, so 5.996 becomes 6.00 and gets the high-equity advice, while 5.994
                    // becomes 5.99 and gets the low-equity advice.
                    double equity = Math.Round(GetEquity(stakes, completedTables, completedTournaments, includeVillains, filter, heroOnly, start, end), 2);
                    if (equity >= 6d)
                    {
                        // The rounded equity is formatted with the current culture's ToString and
                        // passed as the argument to the advice text.
                        AddMessageWithArgument(premiumGroup, highEquityAdvice, equity.ToString());
                    }
                    else
                    {
                        AddMessageWithArgument(premiumGroup, lowEquityAdvice, equity.ToString());
                    }
                    return premiumGroup;
                }
                // The made-hand advice is attached only here, so a made-hand group that is not
                // returned never carries a message.
                AddMessage(madeHandGroup, madeHandAdvice);
                return madeHandGroup;
            }

            // This branch repeats the equity-based advice so the premium group reads the same
            // whichever route selects it.
            if (premiumGroup.ExpectedValue < 0d)
            {
                double equity = Math.Round(GetEquity(stakes, completedTables, completedTournaments, includeVillains, filter, heroOnly, start, end), 2);
                if (equity >= 6d)
                {
                    AddMessageWithArgument(premiumGroup, highEquityAdvice, equity.ToString());
                }
                else
                {
                    AddMessageWithArgument(premiumGroup, lowEquityAdvice, equity.ToString());
                }
                return premiumGroup;
            }

            // A null result means neither group shows a loss.
            return null;
        }

        /// <summary>
        /// Returns the Equity of the hands selected by HandStatistics2.GetFilteredHands, or 0 when
        /// that call yields null, which sends ChooseLine to the low-equity advice.
        /// </summary>
        private static float GetEquity(Stake stakes, bool completedTables, bool completedTournaments, bool includeVillains, string filter, bool heroOnly, DateTime start, DateTime end)
        {
            var statistics = HandStatistics2.GetFilteredHands(completedTournaments, includeVillains, true, start, end, filter, -1, stakes);

            if (statistics != null)
            {
                return statistics.Equity;
            }
            return (float)0.0;
        }

        /// <summary>
        /// A hand matches only if its flop made-hand value is one of the listed codes, it
        /// voluntarily put money in, it called a preflop three-bet, and its street-1 action code
        /// equals 11; all four conditions must hold.
        /// </summary>
        public static bool IsThreeBetMadeHand(LeakBuster.BL.IHM2PlayerHand handHistory)
        {
            return ArrayMatching.IsOneOf(handHistory.FlopMadeHandValueInt, new object[] { 26, 27, 28, 29, 44, 45 }) && handHistory.DidVPIP && handHistory.CalledPreflopThreeBet && HandStatistics2.GetStreetActionCode(handHistory, 1) == 11;
        }

        /// <summary>
        /// Repeats every condition of IsThreeBetMadeHand and also requires the hole-card string to
        /// match one of the table entries, so each hand it accepts is also accepted by
        /// IsThreeBetMadeHand.
        /// </summary>
        public static bool HasStrongHoleCards(LeakBuster.BL.IHM2PlayerHand handHistory)
        {
            return ArrayMatching.IsOneOf(handHistory.HoleCardString, new string[]
                    {
                        StringTable.Get(790960), StringTable.Get(790968), StringTable.Get(790976), StringTable.Get(790984), StringTable.Get(790992), StringTable.Get(791000), StringTable.Get(791008), StringTable.Get(791016),
                        StringTable.Get(791026), StringTable.Get(791036), StringTable.Get(791046), StringTable.Get(791056), StringTable.Get(791066), StringTable.Get(791076), StringTable.Get(791086), StringTable.Get(791096),
                        StringTable.Get(791106), StringTable.Get(791116), StringTable.Get(791126), StringTable.Get(791136), StringTable.Get(791146), StringTable.Get(791156), StringTable.Get(791166), StringTable.Get(791176), StringTable.Get(791186), StringTable.Get(791196),
                        StringTable.Get(791206), StringTable.Get(791216), StringTable.Get(791226), StringTable.Get(791236), StringTable.Get(791246), StringTable.Get(791256), StringTable.Get(791266), StringTable.Get(791276), StringTable.Get(791286), StringTable.Get(791296),
                        StringTable.Get(791306), StringTable.Get(791316), StringTable.Get(791326), StringTable.Get(791336), StringTable.Get(791346), StringTable.Get(791356), StringTable.Get(791366), StringTable.Get(791376), StringTable.Get(791386), StringTable.Get(791396),
                        StringTable.Get(791406), StringTable.Get(791416), StringTable.Get(791426), StringTable.Get(791436), StringTable.Get(791446), StringTable.Get(791456), StringTable.Get(791466), StringTable.Get(791476), StringTable.Get(791486), StringTable.Get(791496),
                        StringTable.Get(791506), StringTable.Get(791516), StringTable.Get(791526), StringTable.Get(791536), StringTable.Get(791546), StringTable.Get(791556), StringTable.Get(791566), StringTable.Get(791576), StringTable.Get(791586), StringTable.Get(791596),
                        StringTable.Get(791606), StringTable.Get(791616), StringTable.Get(791626), StringTable.Get(791636), StringTable.Get(791646), StringTable.Get(791656), StringTable.Get(791666), StringTable.Get(791676), StringTable.Get(791686), StringTable.Get(791696),
                        StringTable.Get(791706), StringTable.Get(791716), StringTable.Get(791726), StringTable.Get(791736), StringTable.Get(791746), StringTable.Get(791756), StringTable.Get(791766), StringTable.Get(791776), StringTable.Get(791786), StringTable.Get(791796),
                        StringTable.Get(791806), StringTable.Get(791816), StringTable.Get(791826), StringTable.Get(791836), StringTable.Get(791846), StringTable.Get(791856), StringTable.Get(791866), StringTable.Get(791876), StringTable.Get(791886), StringTable.Get(791896),
                        StringTable.Get(791906), StringTable.Get(791916), StringTable.Get(791926), StringTable.Get(791936), StringTable.Get(791946), StringTable.Get(791956), StringTable.Get(791966), StringTable.Get(791976), StringTable.Get(791986), StringTable.Get(791996),
                        StringTable.Get(792006), StringTable.Get(792016), StringTable.Get(792026), StringTable.Get(792036), StringTable.Get(792046), StringTable.Get(792056), StringTable.Get(792066), StringTable.Get(792076), StringTable.Get(792086), StringTable.Get(792096),
                        StringTable.Get(792106), StringTable.Get(792116), StringTable.Get(792126), StringTable.Get(792136), StringTable.Get(792146), StringTable.Get(792156), StringTable.Get(792166), StringTable.Get(792176), StringTable.Get(792186), StringTable.Get(792196),
                        StringTable.Get(792206), StringTable.Get(792216), StringTable.Get(792226), StringTable.Get(792236), StringTable.Get(792246), StringTable.Get(792256), StringTable.Get(792266), StringTable.Get(792276), StringTable.Get(792286), StringTable.Get(792296),
                        StringTable.Get(792306), StringTable.Get(792316), StringTable.Get(792326), StringTable.Get(792336), StringTable.Get(792346), StringTable.Get(792356), StringTable.Get(792366), StringTable.Get(792376), StringTable.Get(792386), StringTable.Get(792396),
                        StringTable.Get(792406), StringTable.Get(792416), StringTable.Get(792426), StringTable.Get(792436), StringTable.Get(792446), StringTable.Get(792456), StringTable.Get(792466), StringTable.Get(792476), StringTable.Get(792486)
                    })
                && ArrayMatching.IsOneOf(handHistory.FlopMadeHandValueInt, new object[] { 26, 27, 28, 29, 44, 45 })
                && handHistory.DidVPIP && handHistory.CalledPreflopThreeBet && HandStatistics2.GetStreetActionCode(handHistory, 1) == 11;
        }

        /// <summary>
        /// Returns the hole-card group when both groups are losing and the hole-card group has at
        /// least half as many actions as the made-hand group. It returns the made-hand group when
        /// only that group is losing, the hole-card group when only it is losing, and null when
        /// neither is.
        /// </summary>
        internal static ActionCandidate ChooseThreeBetLine(Stake stakes, bool completedTables, bool completedTournaments, bool includeVillains, string filter, bool heroOnly, DateTime start, DateTime end, int colId)
        {
            var title = StringTable.Get(792496);
            RaiseLog(title);
            var madeHandAdvice = StringTable.Get(792642);
            var holeCardAdvice = StringTable.Get(792654);

            var madeHandGroup = CreateGroup(new HandPredicate(IsThreeBetMadeHand), stakes, completedTables, completedTournaments, includeVillains, filter, heroOnly, start, end, colId);
            // Unlike ChooseLine, the advice is attached to both groups before either is chosen, so
            // the returned group always carries its message.
            AddMessage(madeHandGroup, madeHandAdvice);
            madeHandGroup.Label = title;

            var holeCardGroup = CreateGroup(new HandPredicate(HasStrongHoleCards), stakes, completedTables, completedTournaments, includeVillains, filter, heroOnly, start, end, colId);
            AddMessage(holeCardGroup, holeCardAdvice);
            holeCardGroup.Label = title;

            if (madeHandGroup.ExpectedValue < 0d)
            {
                // Integer division rounds the half down, so 10 or 11 made-hand actions need at
                // least 5 hole-card actions, and an empty made-hand group needs none.
                if (holeCardGroup.ExpectedValue < 0d && holeCardGroup.Actions.Count >= madeHandGroup.Actions.Count / 2)
                {
                    return holeCardGroup;
                }
                return madeHandGroup;
            }

            if (holeCardGroup.ExpectedValue < 0d)
            {
                return holeCardGroup;
            }

            return null;
        }
        #endregion

        #region Step8 Filters
        /// <summary>
        /// Looks up the key from the string table in the hand's Step8Filters and returns the stored
        /// flag, or false when the key is absent.
        /// </summary>
        internal static bool PassesStep8Filter1(LeakBuster.BL.IHM2PlayerHand handHistory)
        {
            var h = StringTable.Get(792666);
            if (!handHistory.Step8Filters.ContainsKey(h)) return false;

            return handHistory.Step8Filters[h];
        }
        /// <summary>
        /// Works like PassesStep8Filter1 but uses a different string-table key.
        /// </summary>
        internal static bool PassesStep8Filter2(LeakBuster.BL.IHM2PlayerHand handHistory)
        {
            var h = StringTable.Get(792722);
            if (!handHistory.Step8Filters.ContainsKey(h)) return false;

            return handHistory.Step8Filters[h];
        }
        /// <summary>
        /// Works like PassesStep8Filter1 with its own key, and a hand lacking that key fails the
        /// filter.
        /// </summary>
        internal static bool PassesStep8Filter3(LeakBuster.BL.IHM2PlayerHand handHistory)
        {
            var h = StringTable.Get(792778);
            if (!handHistory.Step8Filters.ContainsKey(h)) return false;

            return handHistory.Step8Filters[h];
        }
        /// <summary>
        /// Works like PassesStep8Filter1 with its own key, returning the stored flag as is.
        /// </summary>
        internal static bool PassesStep8Filter4(LeakBuster.BL.IHM2PlayerHand handHistory)
        {
            var h = StringTable.Get(792834);
            if (!handHistory.Step8Filters.ContainsKey(h)) return false;

            return handHistory.Step8Filters[h];
        }
        #endregion
    }
}
