/*
 * Filters a player's hand histories down to the set used for reports. A cached filtered array wins
 * outright. Otherwise a chosen stake picks hands by its own test and date range. Failing that,
 * each hand goes through table size, date, player count, position, game type and license checks,
 * and the result can be limited to the newest N hands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LeakBuster.BL;
using System.Collections.Concurrent;
using LeakBuster2._5;
using HandHistoryAnalysis;

namespace HandSelection
{
    class HandSelector
    {
        static internal IHM2PlayerHand[] SelectHands(bool loadAllTables, bool just6Max, bool just9Max, bool allTime, DateTime dtFrom, DateTime dtTo, string gameTypes, Stake stakeSelected, int selctAs, IHM2PlayerHand[] allhands)
        {
            // Forwards with position type 0, the enum's default value.
            return SelectHandsFiltered(loadAllTables, just6Max, just9Max, allTime, dtFrom, dtTo, gameTypes, stakeSelected, selctAs, 0, allhands);
        }

        static internal IHM2PlayerHand[] SelectHandsFiltered(bool loadAllTables, bool just6Max, bool just9Max, bool allTime, DateTime dtFrom, DateTime dtTo, string gameTypes, Stake stakeSelected, int selctAs, PositionType positionType, IHM2PlayerHand[] allhands)
        {
            // Any cached selection is returned as it is, ignoring every argument.
            if (LeakBusterModule.PTData.FilteredSelectedHands != null)
                return LeakBusterModule.PTData.FilteredSelectedHands;

            List<IHM2PlayerHand> lstHands = new List<IHM2PlayerHand>(allhands);

            if (allTime)
            {
                // All-time spans from the earliest possible date up to the moment of the call.
                dtFrom = DateTime.MinValue;
                
                dtTo = DateTime.Now;
            }

            // Sorting newest first only when a cap is set makes the cap keep the most recent
            // hands; for example, selctAs = 100 keeps the latest 100 matches.
            if (selctAs > 0)
            {
                HandTimestampComparer handComparer = new HandTimestampComparer(HandTimestampComparer.SortType.Descending);
                lstHands.Sort(handComparer);
            }

            BlockingCollection<IHM2PlayerHand> lstSortedHands = new BlockingCollection<IHM2PlayerHand>();

            // The stake path reads stakeSelected.AllHands rather than the sorted list and uses
            // exclusive date bounds. It skips the table size, position and game type checks and
            // the cap.
            if (stakeSelected != null)
            {
                foreach (IHM2PlayerHand hand in stakeSelected.AllHands.Where(a => stakeSelected.IsStakeSutisfied(a) && a.HandTimestamp > dtFrom && a.HandTimestamp < dtTo))
                {
                    if (HandProFilter.IsSutisfiedForProOrTrial(hand))
                    lstSortedHands.Add(hand);
                }
                return lstSortedHands.ToArray();
            }

            // Each label is matched exactly in English or Chinese. An unknown label leaves the
            // list empty, and the loop below then accepts no hand.
            List<GameType> lstGameType = new List<GameType>();
            if (gameTypes.Equals("1 Table NLHE") || gameTypes.Equals("爆牌整理 1 桌无限注德州扑克"))
                lstGameType.Add(GameType.HoldemNL);
            if (gameTypes.Equals("1 Table PLO") || gameTypes.Equals("1桌底池有限牌局"))
                lstGameType.Add(GameType.OmahaPL);
            if (gameTypes.Equals("1 Table LHE") || gameTypes.Equals("1桌限注德州扑克"))
                lstGameType.Add(GameType.HoldemPL);
            if (gameTypes.Equals("1 Table 2-7 Trip") || gameTypes.Equals("1桌 2-7 三注"))
                lstGameType.Add(GameType.SevenCardTripleDraw_PL);
            if (gameTypes.Equals("1 Table Stud") || gameTypes.Equals("1桌抽牌扑克"))
                lstGameType.Add(GameType.Seven_Card_Stud_PL);

            int handCount = 0;

            foreach (IHM2PlayerHand pokerHand in lstHands)
            {
                // With loadAllTables true, this check and the next together admit only 5- or
                // 6-player hands, whatever just6Max says; with it false, both checks pass.
                if (!(loadAllTables && just6Max) || (pokerHand.NumberOfPlayers >= 5 && pokerHand.NumberOfPlayers <= 6))//Six Max
                {
                    if (!loadAllTables || just6Max || (pokerHand.NumberOfPlayers >= 5 && pokerHand.NumberOfPlayers <= 6))//Just SixMax
                    {
                        // just9Max keeps 7 to 10 players, so combining it with the 5-6 rule above
                        // rejects every hand.
                        if (!just9Max || (pokerHand.NumberOfPlayers >= 7 && pokerHand.NumberOfPlayers <= 10))//Just Nine Manx
                        {
                            // Main-path date bounds are inclusive, unlike the stake path.
                            if (!(pokerHand.HandTimestamp < dtFrom))
                            {
                                if (!(pokerHand.HandTimestamp > dtTo))
                                {
                                    // Hands with fewer than 5 or more than 10 players are always
                                    // dropped.
                                    if (pokerHand.NumberOfPlayers >= 5)
                                    {
                                        if (pokerHand.NumberOfPlayers <= 10)
                                        {
                                            if (positionType == PositionType.NoPositionType || PlayerHandStats.GetPosition(pokerHand) == positionType)
                                            {
                                                if (!pokerHand.IsTourney && lstGameType.Contains(pokerHand.HandPokerGame) && HandProFilter.IsSutisfiedForProOrTrial(pokerHand))
                                                {
                                                    lstSortedHands.Add(pokerHand);
                                                    handCount++;

                                                    // handCount is at least 1 here, so a selctAs of 0 or
                                                    // below never ends the loop and all matches are
                                                    // kept.
                                                    if (handCount == selctAs)
                                                        break;
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }

            return lstSortedHands.ToArray();
        }

        /// <summary>
        /// Orders hands by HandTimestamp. Descending just flips the sign of the ascending result,
        /// and equal timestamps compare as 0.
        /// </summary>
        private class HandTimestampComparer : IComparer<IHM2PlayerHand>
        {
            public enum SortType
            {
                Ascending,
                Descending
            }

            private SortType sortType;

            public HandTimestampComparer(SortType sortType)
            {
                this.sortType = sortType;
            }

            public HandTimestampComparer()
            {
                sortType = SortType.Ascending;
            }

            public int Compare(IHM2PlayerHand x, IHM2PlayerHand y)
            {
                if (sortType == SortType.Ascending)
                {
                    if (x.HandTimestamp > y.HandTimestamp)
                        return 1;
                    if (x.HandTimestamp < y.HandTimestamp)
                        return -1;
                    return 0;
                }

                if (x.HandTimestamp < y.HandTimestamp)
                    return 1;
                if (x.HandTimestamp > y.HandTimestamp)
                    return -1;
                return 0;
            }
        }
    }
}
