/*
 * Walks the recorded actions of one hand in order, building an ItemRecord, an action label and a
 * chip delta for each action taken by the hero seat, and using every action to update a per-player
 * range map. The HandContext supplies the players, the ordered actions and the list that receives
 * the records. The builder's groupedIndices, rowIndices and stringGroups collect the labels and
 * deltas in slot 0. Decisions come from ComputeDecision before the first "bb" action and from
 * LKgrZg8lul after it; LKgrZg8lul also reads the range map and a running multiplier that earlier
 * actions have shaped, so the order of actions matters. The method returns the range map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ActionModels;
using CardTables;
using Game;
using HandCountResults;
using HandEquityResults;
using HandRecords;
using ItemClassification;
using PlayerModels;
using SwhgXoAbe4fFDBcub5V;
using Tables;

namespace App.StringTables
{

    internal partial class StringTableBuilder
    {
        /// <summary>
        /// Returns a Hashtable that maps each key of e.fg0kzhOs6j to a range value. A player keeps
        /// the boxed int 1 if none of their actions updated it; otherwise the value is a float or
        /// double taken from a decision's Stack, Pot and Bet, or 1.2 in the steal case. Side
        /// effects: the three list-of-lists fields are cleared and refilled, one ItemRecord is
        /// appended to e.HH3kQim340 per hero action, the sampleCount field moves, the hero's card
        /// string may be rewritten, and trace texts are passed to Initialize.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Hashtable aygrS9c1uW(HandContext e)
        {
            // This is the first text handed to Initialize in every call; the later Initialize
            // calls in this method pass per-branch trace texts carrying factors and labels.
            Initialize(StringTable.YRbBRh3si7(190914));
            // Each of the three collections is cleared and then given four empty lists, so slots 0
            // to 3 can be indexed afterwards; this method itself only appends to slot 0, once per
            // pass of the hero loop.
            this.groupedIndices.Clear();
            this.rowIndices.Clear();
            this.groupedIndices.Add(new List<int>());
            this.groupedIndices.Add(new List<int>());
            this.groupedIndices.Add(new List<int>());
            this.groupedIndices.Add(new List<int>());
            this.rowIndices.Add(new List<int>());
            this.rowIndices.Add(new List<int>());
            this.rowIndices.Add(new List<int>());
            this.rowIndices.Add(new List<int>());

            // stringGroups[0] receives the action label in the same order that groupedIndices[0]
            // and rowIndices[0] receive the delta, which keeps the three slot-0 lists
            // index-aligned.
            this.stringGroups.Clear();
            this.stringGroups.Add(new List<string>());
            this.stringGroups.Add(new List<string>());
            this.stringGroups.Add(new List<string>());
            this.stringGroups.Add(new List<string>());
            // The hero is the PlayerState stored under e.FGruwxwPfq; since it is a reference, the
            // card-string rewrite made through the same key inside the hero loop is seen through
            // this variable as well.
            PlayerState hero = e.fg0kzhOs6j[e.FGruwxwPfq] as PlayerState;
            // Each non-hero key for which WUCAhUimen returns true is passed to JREAW26r12 before
            // any action is examined, so that setup is already in place when the decision methods
            // run.
            foreach (string key in e.fg0kzhOs6j.Keys)
            {
                if (key != e.FGruwxwPfq && WUCAhUimen(e, key))
                {
                    JREAW26r12(e, key);
                }
            }

            Hashtable rangeCache = new Hashtable();
            foreach (string key in e.fg0kzhOs6j.Keys)
            {
                rangeCache.Add(key, 1);
            }

            // Running multiplier passed to LKgrZg8lul. Each "hj" action multiplies it down, and
            // any "co" or "bu" action resets it to 1.
            float rangeFactor = 1;

            // These counters advance at the bottom of the action loop. stageCount counts the "bb"
            // actions seen so far and picks ComputeDecision (at 0) or LKgrZg8lul (above 0).
            // earlyCount and lateCount count "co" actions before and after the first "bb", and
            // they steer several branches of the hero ladders.
            int earlyCount = 0, stageCount = 0, lateCount = 0;

            // Actions are visited in recorded order because each one reads the range map, the
            // multiplier, the counters and e.HH3kQim340 as the actions before it left them.
            for (int actionIndex = 0; actionIndex < e.qBwuum236J.Count; actionIndex++)
            {
                // sampleCount is a field that keeps its value across actions and calls. Only its
                // difference from this snapshot is recorded for the action, and several overrides
                // below reset it to the snapshot before adding a new amount.
                int startSampleCount = sampleCount;
                // The label stays empty when heroDecision.Cards matches none of Upper, Lower or
                // Mixed and no later override assigns it.
                string actionLabel = "";

                // This is computed for every action, but its Ties value is only read in the hero
                // branch: as an amount in many ladder outcomes and as the target for "raise.6".
                HandCountData countData = this.dMArgkRw1K(e, e.qBwuum236J[actionIndex]);
                // Actions at position "bb" get no decision and no range update; they only advance
                // stageCount at the bottom of the loop.
                if (!e.qBwuum236J[actionIndex].CBfso40htT.Equals("bb"))
                {
                    bool hisOtherOpen = false;
                    // Hero actions build a record and pick a label. All other actions only update
                    // the range map and the multiplier, in the else branch.
                    if (e.qBwuum236J[actionIndex].uCksSc56jk == e.FGruwxwPfq)
                    {
                        // One record is built per hero action. It is appended to e.HH3kQim340 only
                        // after the inner loop, so during the loop the list's last entry belongs
                        // to an earlier action. veouLwFIw8 takes this action's JdWs7TkjPs id,
                        // which the lookup further down compares against.
                        ItemRecord record = new ItemRecord();
                        record.veouLwFIw8 = e.qBwuum236J[actionIndex].JdWs7TkjPs;
                        // The inner loop runs passes 0 through myBestBBsCnt inclusive, so a value
                        // of 0 gives a single pass. Each pass appends one label and one delta to
                        // slot 0, and all passes share the one record.
                        int myBestBBsCnt = 0;
                        PlayerState my = e.fg0kzhOs6j[e.FGruwxwPfq] as PlayerState;
                        for (int factorInd = 0; factorInd <= myBestBBsCnt; factorInd++)
                        {

                            // For pass numbers above 0, the hero's card string is replaced by a
                            // generated hand. With n = factorInd - 1, the rank indices into
                            // RankTables.RrwljswZS8 are c1 = n / 13 and c2 = n % 13, so n runs
                            // over 13 by 13 rank pairs. Example: factorInd 15 gives n 14, c1 1 and
                            // c2 1, so the else branch writes rank 1 with "d" followed by rank 1
                            // with "s".
                            if (factorInd > 0)
                            {
                                int c1 = (factorInd - 1) / 13, c2 = (factorInd - 1) % 13;
                                // When c1 is greater than c2, the first card gets "s" and the
                                // second "d"; otherwise the suits are swapped. The resulting
                                // layout (rank, suit, rank, suit) is what the shape checks below
                                // index into.
                                if (c1 > c2)
                                {
                                    (e.fg0kzhOs6j[e.FGruwxwPfq] as PlayerState).vwFwcqnlq5 = RankTables.RrwljswZS8[c1] + "s" + RankTables.RrwljswZS8[c2] + "d";
                                }
                                else
                                {
                                    (e.fg0kzhOs6j[e.FGruwxwPfq] as PlayerState).vwFwcqnlq5 = RankTables.RrwljswZS8[c1] + "d" + RankTables.RrwljswZS8[c2] + "s";
                                }
                            }
                            // Hand shape flags read the card string as ranks at positions 0 and 2
                            // and suits at 1 and 3. hero and my refer to the same PlayerState, so
                            // the first check compares the two ranks of the same hand.
                            bool isPair = false;
                            bool isConnector = false;
                            bool isGapper = false;
                            if (hero.vwFwcqnlq5[0] == my.vwFwcqnlq5[2])
                            {
                                isPair = true;
                            }
                            else if (hero.vwFwcqnlq5[1] == hero.vwFwcqnlq5[3])
                            {
                                // This point is reached only when the ranks differ and the suits
                                // match. Ranks are looked up in RankTables.TR9l7wLTab: a distance
                                // of 1 marks a connector and a distance of 2 a gapper, while hands
                                // with differing suits get neither flag. Example: looked-up values
                                // 10 and 8 set isGapper.
                                int firstRank = (int)RankTables.TR9l7wLTab[hero.vwFwcqnlq5[0].ToString()];
                                int secondRank = (int)RankTables.TR9l7wLTab[hero.vwFwcqnlq5[2].ToString()];
                                if (firstRank == secondRank + 1 || secondRank == firstRank + 1)
                                {
                                    isConnector = true;
                                }
                                else if (firstRank == secondRank + 2 || secondRank == firstRank + 2)
                                {
                                    isGapper = true;
                                }
                            }

                            // Before the first "bb" the decision comes from ComputeDecision alone.
                            // Afterwards LKgrZg8lul also receives the range map and rangeFactor as
                            // shaped by all earlier actions.
                            HandRecord heroDecision;

                            if (stageCount == 0)
                            {
                                heroDecision = this.ComputeDecision(e, e.qBwuum236J[actionIndex]);
                            }
                            else
                            {
                                heroDecision = this.LKgrZg8lul(e, e.qBwuum236J[actionIndex], rangeCache, rangeFactor);
                            }

                            // Only while exactly one "bb" action has been seen, the decision is
                            // scaled by the formula that PlayerState.JdNGeG10NV returns for the
                            // first "hj" actor. hjPlayer stays null if no action has position
                            // "hj", and it is passed on as null.
                            if (stageCount == 1)
                            {
                                PlayerState hjPlayer = null;
                                foreach (ActionRecord player in e.qBwuum236J)
                                {
                                    if (player.CBfso40htT.Equals("hj"))
                                    {
                                        hjPlayer = e.fg0kzhOs6j[player.uCksSc56jk] as PlayerState;
                                        break;
                                    }
                                }
                                // The formula is lower-cased, so the branches below match it
                                // exactly against lower-case texts; a formula that matches none of
                                // them leaves the decision unscaled.
                                string formula = PlayerState.JdNGeG10NV(e.TX4u69Elv6, hjPlayer).ToLower();
                                // rankType comes from ValueTables.LabelTexts, indexed by the
                                // player count and the hero's qwlGzBX6Jq; the factors below
                                // compare it with "BB", "SB" and "UTG".
                                string rankType = ValueTables.LabelTexts[e.fg0kzhOs6j.Count, (e.fg0kzhOs6j[e.FGruwxwPfq] as PlayerState).qwlGzBX6Jq];

                                // Example: rankType "CO" is neither BB nor SB, so the factor is
                                // 1.45 and a Bet of 0.40 becomes 0.58. The trace text names
                                // "AllIn" because CO is neither UTG nor BB. Only Bet is scaled, so
                                // this can lift Bet above Pot and switch on the Width and Source
                                // fields below.
                                if (formula.Equals("call_to_steal_allin"))
                                {
                                    double factor = ((rankType.Equals("BB") || rankType.Equals("SB")) ? 1.4 : 1.45);
                                    heroDecision.Bet *= (float)factor;
                                    this.Initialize(StringTable.YRbBRh3si7(191262) + ((rankType.Equals("UTG") || rankType.Equals("BB")) ? "UTG" : "AllIn") + StringTable.YRbBRh3si7(191448) + factor);
                                    record.Tags.Add(StringTable.YRbBRh3si7(191512));
                                }
                                else if (formula.Equals("fold_to_steal_allin"))
                                {
                                    // Here UTG and BB get 1.45 and every other rank gets 1.55, so
                                    // the same Bet of 0.40 becomes 0.62 for CO. The record gets
                                    // its own tag.
                                    double factor = ((rankType.Equals("UTG") || rankType.Equals("BB")) ? 1.45 : 1.55);
                                    heroDecision.Bet *= (float)factor;
                                    this.Initialize(StringTable.YRbBRh3si7(192056) + ((rankType.Equals("UTG") || rankType.Equals("BB")) ? "UTG" : "AllIn") + StringTable.YRbBRh3si7(192244) + factor);
                                    record.Tags.Add(StringTable.YRbBRh3si7(192308));
                                }
                                else if (formula.Equals("play_shorts"))
                                {
                                    // Only ranks other than BB and SB get the 1.2 Bet boost; for
                                    // BB and SB this formula leaves the decision unchanged and
                                    // adds no tag.
                                    if (!rankType.Equals("BB") && !rankType.Equals("SB"))
                                    {
                                        heroDecision.Bet *= 1.2f;
                                        this.Initialize("\tShort_BB_SB[Mulby1.2]");
                                        record.Tags.Add("ShortAddFactorBBSB:1.2");
                                    }
                                }
                                else if (formula.Equals("welfare_1"))
                                {
                                    // welfare_1 and welfare_2 scale Bet, Stack and Pot together by
                                    // 0.8 and add no tag, only a trace text. The scaled Stack
                                    // feeds the range map if this action is at "co" or "bu".
                                    heroDecision.Bet *= .8f;
                                    heroDecision.Stack *= .8f;
                                    heroDecision.Pot *= .8f;
                                    this.Initialize("\thj_constraint_rate_Around_AA_True_positionvieldFactor,[0.8]*=vieldFactor");
                                }
                                else if (formula.Equals("welfare_2"))
                                {
                                    heroDecision.Bet *= .8f;
                                    heroDecision.Stack *= .8f;
                                    heroDecision.Pot *= .8f;
                                    this.Initialize("\tSinkSpecialWelfare,[0.8]*=vieldFactor");
                                }
                            }

                            // splitPot and splitPotValue are out values of H4BAR2sCCU; this method
                            // does not read them afterwards.
                            bool splitPot = false;
                            int splitPotValue = 0;
                            // When H4BAR2sCCU returns false, the actions before the hero's first
                            // action are scanned. The first "sb" action whose SOxsLFU6ha equals
                            // twice e.ljfkKD3TI5 adds 0.06 to Pot, once. Example: with
                            // e.ljfkKD3TI5 at 100, an sb amount of 200 qualifies and 199 does not.
                            // The scan stops at the hero's first action even when the current
                            // action is a later one.
                            if (!this.H4BAR2sCCU(e, e.qBwuum236J[actionIndex], out splitPot, out splitPotValue))
                            {
                                foreach (ActionRecord previous in e.qBwuum236J)
                                {
                                    if (previous.uCksSc56jk.Equals(e.FGruwxwPfq))
                                        break;
                                    if (previous.CBfso40htT.Equals("sb") && previous.SOxsLFU6ha == e.ljfkKD3TI5 * 2d)
                                    {
                                        heroDecision.Pot += 0.06f;
                                        this.Initialize("\tHJR_SplitPot[xUMyK4XCxg:0.06]");
                                        break;
                                    }
                                }
                            }

                            // Height and Notes show Pot as a percentage, and Depth shows the
                            // integer Seat in hundredths, so a Seat of 250 becomes 2.50.
                            record.Height = heroDecision.Pot * 100f;
                            record.Depth = heroDecision.Seat / 100f;
                            record.Notes = string.Format(StringTable.YRbBRh3si7(194864), WTZAZojBDk(heroDecision.Pot * 100f, 0, null), WTZAZojBDk(heroDecision.Seat / 100f, 2, null));
                            // Width and Source are filled only when Bet exceeds Pot; otherwise
                            // they keep the record's defaults.
                            if (heroDecision.Bet > heroDecision.Pot)
                            {
                                record.Width = heroDecision.Bet * 100f;
                                record.Source = string.Format(StringTable.YRbBRh3si7(195040), WTZAZojBDk(heroDecision.Bet * 100f, 0, null));
                            }

                            // Each flag below is true when its threshold is at or under the
                            // decision's Pot or Bet value. foldOverBet instead is true when the
                            // fold threshold exceeds 1.2 times Bet.
                            bool foldUnderPot = false;
                            bool foldUnderBet = false;
                            bool foldOverBet = false;
                            bool allInUnderPot = false;
                            bool callUnderPot = false;
                            bool callUnderBet = false;
                            bool averageUnderPot = false;
                            bool averageUnderBet = false;

                            // The three thresholds come from static HandContext tables, indexed by
                            // e.s6ZkYEtJQh applied to the hero's current card string. The average
                            // is the midpoint of the call and fold thresholds. Example: call 0.30
                            // and fold 0.50 give 0.40; with a Pot of 0.45, callUnderPot and
                            // averageUnderPot are true and foldUnderPot is false.
                            float allInThreshold = (float)HandContext.uP5urHFjLC[e.s6ZkYEtJQh(hero.vwFwcqnlq5)];
                            float callThreshold = (float)HandContext.WosuAZ3McQ[e.s6ZkYEtJQh(hero.vwFwcqnlq5)];
                            float foldThreshold = (float)HandContext.oXqukYfTpC[e.s6ZkYEtJQh(hero.vwFwcqnlq5)];
                            float averageThreshold = (callThreshold + foldThreshold) / 2f;

                            if (foldThreshold <= heroDecision.Pot)
                                foldUnderPot = true;
                            if (foldThreshold <= heroDecision.Bet)
                                foldUnderBet = true;
                            if (foldThreshold > 1.2 * heroDecision.Bet)
                                foldOverBet = true;
                            if (allInThreshold <= heroDecision.Pot)
                                allInUnderPot = true;
                            if (callThreshold <= heroDecision.Pot)
                                callUnderPot = true;
                            if (callThreshold <= heroDecision.Bet)
                                callUnderBet = true;
                            if (averageThreshold <= heroDecision.Pot)
                                averageUnderPot = true;
                            if (averageThreshold <= heroDecision.Bet)
                                averageUnderBet = true;

                            // hasDraw pairs each shape with one decision flag: a pair with
                            // IsFolded, a suited connector with IsAllIn, and a suited gapper with
                            // Yr1sK4Llco.
                            bool hasDraw = false;
                            if ((isPair && heroDecision.IsFolded) || ((isConnector && heroDecision.IsAllIn) || (isGapper && heroDecision.Yr1sK4Llco)))
                            {
                                hasDraw = true;
                            }
                            // The in-range flags apply only after the first "bb". Each threshold
                            // is divided by the acting player's range value before it is compared
                            // with Equity. Example: a fold threshold of 0.50 and a range value of
                            // 1.25 give 0.40, so an Equity of 0.42 sets foldInRange.
                            bool foldInRange = false, averageInRange = false, callInRange = false;
                            if (stageCount > 0)
                            {
                                if (foldThreshold / Convert.ToDouble(rangeCache[e.qBwuum236J[actionIndex].uCksSc56jk]) <= heroDecision.Equity)
                                    foldInRange = true;
                                if (averageThreshold / Convert.ToDouble(rangeCache[e.qBwuum236J[actionIndex].uCksSc56jk]) <= heroDecision.Equity)
                                    averageInRange = true;
                                if (callThreshold / Convert.ToDouble(rangeCache[e.qBwuum236J[actionIndex].uCksSc56jk]) <= heroDecision.Equity)
                                    callInRange = true;
                            }

                            // The equity data depends on the range map and InstanceCounter; its
                            // bounds are read only inside the Cards branches just below.
                            HandEquityData equityData = this.oAerERRC8G(e, e.qBwuum236J[actionIndex], rangeCache, this.InstanceCounter, 0);

                            // Upper, Lower and Mixed decide which threshold and which equity bound
                            // go into Price, Category, Weight and Title. Upper uses the fold
                            // threshold and UpperBound, Lower uses the call threshold and
                            // LowerBound, and Mixed uses the average threshold and the mean of
                            // both bounds. The Upper Category formats the raw percentage with F2
                            // instead of going through WTZAZojBDk.
                            if (heroDecision.Cards == ValueTables.Choice.Upper)
                            {
                                record.Price = foldThreshold * 100f;
                                record.Category = (string.Format("HvL, AllInPot[~{0:F2}]*", foldThreshold * 100f));
                                // A non-empty equityData.Label changes only the Title text; Weight
                                // gets the same value in both branches.
                                if (equityData.Label != "")
                                {
                                    record.Weight = equityData.UpperBound * 100f;
                                    record.Title = (string.Format("HvL, A1PairPercentgroup~{0:F2}Allpair:[{1}]*", WTZAZojBDk(equityData.UpperBound * 100f, 0, null), equityData.Label));
                                }
                                else
                                {
                                    record.Weight = equityData.UpperBound * 100f;
                                    record.Title = (string.Format("HvL, HvA1PairPercentgrou~{0:F2}", WTZAZojBDk(equityData.UpperBound * 100f, 0, null)));
                                }

                                // The count from LWMrYc9TcK is reduced by 1, and Rating and Label
                                // are set only when the result is above 1, that is when LWMrYc9TcK
                                // returns 3 or more.
                                int OverPairCnt = this.LWMrYc9TcK(e, e.qBwuum236J[actionIndex]) - 1;
                                if (OverPairCnt > 1)
                                {
                                    record.Rating = equityData.fads1Jb4We * 100f;
                                    record.Label = (string.Format("HvL, OvrPair~{0:F2}GrouPairPercent[{1}]*", WTZAZojBDk(equityData.fads1Jb4We * 100f, 0, null), OverPairCnt));
                                }
                            }
                            else if (heroDecision.Cards == ValueTables.Choice.Lower)
                            {
                                // Lower mirrors the Upper branch using the call threshold and
                                // LowerBound, and it takes Minimum for the Rating.
                                record.Price = callThreshold * 100f;
                                record.Category = (string.Format("HP, BestPair~{0:F2}”[", WTZAZojBDk(callThreshold * 100f, 0, null)));

                                if (equityData.Label != "")
                                {
                                    record.Weight = equityData.LowerBound * 100f;
                                    record.Title = (string.Format("HP~{0:F2}GPair[{1}]*", WTZAZojBDk(equityData.LowerBound * 100f, 0, null), equityData.Label));
                                }
                                else
                                {
                                    record.Weight = equityData.LowerBound * 100f;
                                    record.Title = (string.Format("HP~{0:F2}GPair", WTZAZojBDk(equityData.LowerBound * 100f, 0, null)));
                                }

                                int OverPairCnt = this.LWMrYc9TcK(e, e.qBwuum236J[actionIndex]) - 1;
                                if (OverPairCnt > 1)
                                {
                                    record.Rating = equityData.Minimum * 100f;
                                    record.Label = (string.Format("HP, OvrPair~{0:F2}GroupPai~{1}", WTZAZojBDk(equityData.Minimum * 100f, 0, null), OverPairCnt));
                                }
                            }
                            else if (heroDecision.Cards == ValueTables.Choice.Mixed)
                            {
                                // Mixed averages the Upper and Lower inputs: Price comes from the
                                // average threshold, Weight from (UpperBound + LowerBound) / 2,
                                // and Rating from (fads1Jb4We + Minimum) / 2. Example: bounds 0.6
                                // and 0.4 give a Weight of 50.
                                record.Price = averageThreshold * 100f;
                                record.Category = (string.Format("HP~{0:F2}~BestTwoPair", WTZAZojBDk(averageThreshold * 100f, 0, null)));

                                if (equityData.Label != "")
                                {
                                    record.Weight = (equityData.UpperBound + equityData.LowerBound) / 2f * 100f;
                                    record.Title = (string.Format("HP, P~{0:F2}GroupPair[{1}]*", WTZAZojBDk((equityData.UpperBound + equityData.LowerBound) / 2f * 100f, 0, null), equityData.Label));
                                }
                                else
                                {
                                    record.Weight = (equityData.UpperBound + equityData.LowerBound) / 2f * 100f;
                                    record.Title = (string.Format("HP~{0:F2}GroupPai", WTZAZojBDk((equityData.UpperBound + equityData.LowerBound) / 2f * 100f, 0, null)));
                                }

                                int OverPairCnt = this.LWMrYc9TcK(e, e.qBwuum236J[actionIndex]) - 1;
                                if (OverPairCnt > 1)
                                {
                                    record.Rating = (equityData.fads1Jb4We + equityData.Minimum) / 2f * 100f;
                                    record.Label = (string.Format("HP, OvrPair~{0:F2}GroupPai~{1}", WTZAZojBDk((equityData.fads1Jb4We + equityData.Minimum) / 2f * 100f, 0, null), OverPairCnt));
                                }
                            }

                            // Pre-"bb" ladder. Every outcome sets a label and a description and
                            // moves sampleCount in one of three ways: by Seat minus the hero's
                            // CQqsYm98PH entry minus SOxsLFU6ha, by countData.Ties minus
                            // SOxsLFU6ha, or by subtracting SOxsLFU6ha alone. Example: Seat 300,
                            // CQqsYm98PH 50 and SOxsLFU6ha 100 give +150. The first matching
                            // condition wins, so the order of the checks is the priority.
                            if (stageCount == 0)
                            {
                                if (heroDecision.Cards == ValueTables.Choice.Upper)
                                {
                                    // In the Upper branch, meeting the fold threshold with Pot is
                                    // checked first, so it wins even when countData.Ties is 0. The
                                    // description changes only with callUnderPot.
                                    if (foldUnderPot)
                                    {
                                        actionLabel = ("min_fold.");
                                        if (callUnderPot)
                                        {
                                            record.Description = (string.Format("fld As gapples{0:F2}", WTZAZojBDk(heroDecision.Seat / 100d, 2, e)));
                                        }
                                        else
                                        {
                                            record.Description = string.Format(StringTable.YRbBRh3si7(198656), WTZAZojBDk(heroDecision.Seat / 100d, 2, e));
                                        }
                                        sampleCount += heroDecision.Seat - (int)e.qBwuum236J[actionIndex].CQqsYm98PH[e.FGruwxwPfq] - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                    }
                                    else if (countData.Ties == 0)
                                    {
                                        // A Ties value of 0 gives the "fld.4" label with a
                                        // Ties-based delta, which comes to minus SOxsLFU6ha.
                                        actionLabel = ("fld.4");
                                        record.Description = StringTable.YRbBRh3si7(198930);
                                        sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                    }
                                    else if (foldUnderBet)
                                    {
                                        actionLabel = ("pln:min_call");
                                        if (callUnderPot)
                                        {
                                            record.Description = StringTable.YRbBRh3si7(199176);
                                        }
                                        else if (callUnderBet)
                                        {
                                            record.Description = StringTable.YRbBRh3si7(199392);
                                        }
                                        else
                                        {
                                            record.Description = StringTable.YRbBRh3si7(199466);
                                        }
                                        sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                    }
                                    else if (earlyCount > 0 & hasDraw)
                                    {
                                        // The draw exception applies only once a "co" action has
                                        // been seen before the first "bb" (earlyCount above 0),
                                        // and it uses the Ties-based delta.
                                        actionLabel = ("pln:min_call");
                                        record.Description = StringTable.YRbBRh3si7(199602);
                                        sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                    }
                                    else
                                    {
                                        // Fallback: the description is picked by whichever of
                                        // callUnderPot and callUnderBet holds, and an extra text
                                        // is appended after callUnderBet when earlyCount is above
                                        // 0. The delta only subtracts SOxsLFU6ha.
                                        actionLabel = ("fld.4");
                                        if (callUnderPot)
                                        {
                                            record.Description = StringTable.YRbBRh3si7(199886);
                                        }
                                        else if (callUnderBet)
                                        {
                                            record.Description = StringTable.YRbBRh3si7(200112);
                                            if (earlyCount > 0)
                                            {
                                                record.Description += StringTable.YRbBRh3si7(200264);
                                            }
                                        }
                                        else
                                        {
                                            record.Description = StringTable.YRbBRh3si7(200410);
                                        }
                                        sampleCount -= e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                    }
                                }
                                else if (heroDecision.Cards == ValueTables.Choice.Lower)
                                {
                                    // In the Lower branch, meeting both the call and fold
                                    // thresholds with Pot comes first, then call plus all-in, then
                                    // call alone. For call alone, the label depends on how many
                                    // "co" actions came before the first "bb": 2 or more, exactly
                                    // 1, or none.
                                    if (callUnderPot & foldUnderPot)
                                    {
                                        actionLabel = ("raise.91");
                                        record.Description = (string.Format("rsAsbigblid{0:F2}", WTZAZojBDk(heroDecision.Seat / 100d, 2, e)));
                                        sampleCount += heroDecision.Seat - (int)e.qBwuum236J[actionIndex].CQqsYm98PH[e.FGruwxwPfq] - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                    }
                                    else if (callUnderPot & allInUnderPot)
                                    {
                                        actionLabel = ("raise 0.85");
                                        record.Description = string.Format(StringTable.YRbBRh3si7(200868), WTZAZojBDk(heroDecision.Seat / 100d, 2, e));
                                        sampleCount += heroDecision.Seat - (int)e.qBwuum236J[actionIndex].CQqsYm98PH[e.FGruwxwPfq] - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                    }
                                    else if (callUnderPot)
                                    {
                                        if (earlyCount >= 2)
                                        {
                                            actionLabel = StringTable.YRbBRh3si7(201082);
                                            record.Description = StringTable.YRbBRh3si7(201196);
                                            sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                        else if (earlyCount == 1)
                                        {
                                            actionLabel = StringTable.YRbBRh3si7(201266);
                                            record.Description = StringTable.YRbBRh3si7(201380);
                                            sampleCount += heroDecision.Seat - (int)e.qBwuum236J[actionIndex].CQqsYm98PH[e.FGruwxwPfq] - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                        else
                                        {
                                            actionLabel = StringTable.YRbBRh3si7(201448);
                                            record.Description = StringTable.YRbBRh3si7(201526);
                                            sampleCount += heroDecision.Seat - (int)e.qBwuum236J[actionIndex].CQqsYm98PH[e.FGruwxwPfq] - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                    }
                                    else if (allInUnderPot)
                                    {
                                        // When only the all-in threshold is met, three or more
                                        // earlier "co" actions switch to the Ties-based delta;
                                        // fewer keep the Seat-based delta.
                                        if (earlyCount >= 3)
                                        {
                                            actionLabel = StringTable.YRbBRh3si7(201558);
                                            record.Description = StringTable.YRbBRh3si7(201668);
                                            sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                        else
                                        {
                                            actionLabel = StringTable.YRbBRh3si7(201734);
                                            record.Description = StringTable.YRbBRh3si7(201826);
                                            sampleCount += heroDecision.Seat - (int)e.qBwuum236J[actionIndex].CQqsYm98PH[e.FGruwxwPfq] - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                    }
                                    else if (callUnderBet)
                                    {
                                        // When the call threshold is met only by Bet, Ties 0 gives
                                        // a delta of minus SOxsLFU6ha. Otherwise the description
                                        // depends on which fold flag holds.
                                        if (countData.Ties == 0)
                                        {
                                            actionLabel = StringTable.YRbBRh3si7(201872);
                                            record.Description = StringTable.YRbBRh3si7(201932);
                                            sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                        else
                                        {
                                            actionLabel = StringTable.YRbBRh3si7(201946);
                                            if (foldUnderPot)
                                            {
                                                record.Description = StringTable.YRbBRh3si7(202152);
                                            }
                                            else if (foldUnderBet)
                                            {
                                                record.Description = StringTable.YRbBRh3si7(202336);
                                            }
                                            else
                                            {
                                                record.Description = StringTable.YRbBRh3si7(202410);
                                            }
                                            sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                    }
                                    else if (countData.Ties == 0)
                                    {
                                        actionLabel = ("fld.4");
                                        record.Description = StringTable.YRbBRh3si7(202500);
                                        sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                    }
                                    else if (earlyCount > 0 & hasDraw)
                                    {
                                        // Same draw exception as in the Upper ladder, with its own
                                        // label and the Ties-based delta.
                                        actionLabel = ("clблизл2");
                                        record.Description = StringTable.YRbBRh3si7(202620);
                                        sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                    }
                                    else
                                    {
                                        actionLabel = ("fld.4");
                                        if (foldUnderPot)
                                        {
                                            record.Description = StringTable.YRbBRh3si7(202906);
                                        }
                                        else if (foldUnderBet)
                                        {
                                            record.Description = StringTable.YRbBRh3si7(203252);
                                        }
                                        else
                                        {
                                            record.Description = StringTable.YRbBRh3si7(203414);
                                        }
                                        sampleCount -= e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                    }
                                }
                                else if (heroDecision.Cards == ValueTables.Choice.Mixed)
                                {
                                    // In the Mixed branch, both call and fold met by Pot come
                                    // first. Next comes the average threshold met by Pot: with
                                    // earlier "co" actions it uses the Ties-based delta, and with
                                    // none the Seat-based delta plus an appended text. Last comes
                                    // the average threshold met only by Bet.
                                    if (callUnderPot & foldUnderPot)
                                    {
                                        actionLabel = ("raise.91");
                                        record.Description = (string.Format("rsAsbigblid{0:F2}", WTZAZojBDk(heroDecision.Seat / 100d, 2, e)));
                                        sampleCount += heroDecision.Seat - (int)e.qBwuum236J[actionIndex].CQqsYm98PH[e.FGruwxwPfq] - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                    }
                                    else if (averageUnderPot)
                                    {
                                        if (earlyCount >= 1)
                                        {
                                            if (countData.Ties == 0)
                                            {
                                                actionLabel = StringTable.YRbBRh3si7(203596);
                                                record.Description = StringTable.YRbBRh3si7(203648);
                                                sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                            }
                                            else
                                            {
                                                actionLabel = StringTable.YRbBRh3si7(203662);
                                                if (callUnderPot)
                                                {
                                                    record.Description = StringTable.YRbBRh3si7(203764);
                                                }
                                                else
                                                {
                                                    record.Description = StringTable.YRbBRh3si7(203924);
                                                }
                                                sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                            }
                                        }
                                        else
                                        {
                                            actionLabel = StringTable.YRbBRh3si7(203994);
                                            record.Description = StringTable.YRbBRh3si7(204046);
                                            if (callUnderPot)
                                            {
                                                record.Description += StringTable.YRbBRh3si7(204186);
                                            }
                                            else
                                            {
                                                record.Description += StringTable.YRbBRh3si7(204424);
                                            }
                                            sampleCount += heroDecision.Seat - (int)e.qBwuum236J[actionIndex].CQqsYm98PH[e.FGruwxwPfq] - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                    }
                                    else if (averageUnderBet)
                                    {
                                        if (countData.Ties == 0)
                                        {
                                            actionLabel = StringTable.YRbBRh3si7(204536);
                                            record.Description = StringTable.YRbBRh3si7(204588);
                                            sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                        else
                                        {
                                            actionLabel = StringTable.YRbBRh3si7(204602);
                                            if (callUnderPot)
                                            {
                                                record.Description = StringTable.YRbBRh3si7(204798);
                                            }
                                            else if (foldUnderPot)
                                            {
                                                record.Description = StringTable.YRbBRh3si7(205130);
                                            }
                                            else if (callUnderBet & foldUnderBet)
                                            {
                                                record.Description = StringTable.YRbBRh3si7(205314);
                                            }
                                            else
                                            {
                                                record.Description = StringTable.YRbBRh3si7(205380);
                                            }
                                            sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                    }
                                    else if (countData.Ties == 0)
                                    {
                                        actionLabel = ("fld.4");
                                        record.Description = StringTable.YRbBRh3si7(205462);
                                        sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                    }
                                    else if (earlyCount > 0 & hasDraw)
                                    {
                                        actionLabel = ("pln:cri>_4");
                                        record.Description = StringTable.YRbBRh3si7(205574);
                                        sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                    }
                                    else
                                    {
                                        // The fallback descriptions check callUnderPot,
                                        // foldUnderPot, callUnderBet and foldUnderBet in that
                                        // order, and the first that holds decides the text.
                                        actionLabel = ("fld.4");
                                        if (callUnderPot)
                                        {
                                            record.Description = StringTable.YRbBRh3si7(205832);
                                        }
                                        else if (foldUnderPot)
                                        {
                                            record.Description = StringTable.YRbBRh3si7(206164);
                                        }
                                        else if (callUnderBet)
                                        {
                                            record.Description = StringTable.YRbBRh3si7(206366);
                                            if (earlyCount > 0)
                                            {
                                                record.Description += StringTable.YRbBRh3si7(206524);
                                            }
                                        }
                                        else if (foldUnderBet)
                                        {
                                            record.Description = StringTable.YRbBRh3si7(206694);
                                            if (earlyCount > 0)
                                            {
                                                record.Description += StringTable.YRbBRh3si7(206854);
                                            }
                                        }
                                        else
                                        {
                                            record.Description = StringTable.YRbBRh3si7(207008);
                                        }
                                        sampleCount -= e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                    }
                                }

                                // After the pre-"bb" ladder, the actor's range value is updated
                                // from the decision. "co" and "bu" store Stack and reset
                                // rangeFactor to 1; the "sb" or "bg" branch stores Pot plus Bet;
                                // "hj" shrinks rangeFactor.
                                if (e.qBwuum236J[actionIndex].CBfso40htT == "co" || e.qBwuum236J[actionIndex].CBfso40htT == "bu")
                                {
                                    rangeCache[e.qBwuum236J[actionIndex].uCksSc56jk] = heroDecision.Stack;
                                    rangeFactor = 1;
                                }
                                else if (e.qBwuum236J[actionIndex].CBfso40htT == "sb" || e.qBwuum236J[actionIndex].CBfso40htT == "bg")
                                {
                                    rangeCache[e.qBwuum236J[actionIndex].uCksSc56jk] = (heroDecision.Pot + heroDecision.Bet);
                                }
                                else if (e.qBwuum236J[actionIndex].CBfso40htT == "hj")
                                {
                                    // rangeFactor is multiplied by 1 minus the larger of Pot and
                                    // Bet divided by the range value stored for ks7sH3t1pe, with
                                    // that ratio capped at 1. Example: Pot 0.3, Bet 0.5 and a
                                    // stored 1.0 multiply rangeFactor by 0.5. A ratio of 1.6 is
                                    // capped to 1 and sets rangeFactor to 0 until the next "co" or
                                    // "bu" action.
                                    rangeFactor *= 1.0f - Math.Min(Math.Max(heroDecision.Pot, heroDecision.Bet) / (float)Convert.ToDouble(rangeCache[e.qBwuum236J[actionIndex].ks7sH3t1pe]), 1f);
                                }
                            }
                            else
                            {
                                // After the first "bb", the whole action list is scanned. Once a
                                // hero action at "co" has been seen, its total (SOxsLFU6ha plus
                                // its own CQqsYm98PH entry) is kept. Any later "sb" action whose
                                // total equals twice that minus e.ljfkKD3TI5 forces callUnderBet
                                // and foldUnderBet on. Example: a hero total of 300 and
                                // e.ljfkKD3TI5 of 100 make an sb total of 500 match.
                                bool heroIsCutoff = false;
                                double heroTotalBet = 0;

                                foreach (ActionRecord testPlayer in e.qBwuum236J)
                                {
                                    if (heroIsCutoff && testPlayer.CBfso40htT.Equals("sb"))
                                    {
                                        double sbAmt = testPlayer.SOxsLFU6ha + Convert.ToDouble(testPlayer.CQqsYm98PH[testPlayer.uCksSc56jk]);
                                        if (2 * heroTotalBet - e.ljfkKD3TI5 == sbAmt)
                                        {
                                            callUnderBet = foldUnderBet = true;
                                        }
                                    }
                                    if (testPlayer.uCksSc56jk.Equals(e.FGruwxwPfq) && testPlayer.CBfso40htT.Equals("co"))
                                    {
                                        heroIsCutoff = true;
                                        heroTotalBet = testPlayer.SOxsLFU6ha + Convert.ToDouble(testPlayer.CQqsYm98PH[testPlayer.uCksSc56jk]);
                                    }
                                }

                                // canDefend gates the raise-style outcomes of the three ladders
                                // below; the inner braces only group the ladders and the range
                                // update.
                                bool canDefend = this.L0lAdHSGOo(e, e.qBwuum236J[actionIndex]);
                                {
                                    // The post-"bb" Upper ladder differs from the earlier one: the
                                    // fold-by-Pot outcome also needs canDefend, there is no Ties 0
                                    // outcome, and foldInRange and hasDraw (without the earlyCount
                                    // condition) are checked before the fallback.
                                    if (heroDecision.Cards == ValueTables.Choice.Upper)
                                    {
                                        if (foldUnderPot & canDefend)
                                        {
                                            actionLabel = ("min_fold-o:");
                                            if (callUnderPot)
                                            {
                                                record.Description = (string.Format("fld As gapples{0:F2}", WTZAZojBDk(heroDecision.Seat / 100d, 2, e)));
                                            }
                                            else
                                            {
                                                record.Description = string.Format(StringTable.YRbBRh3si7(207548), WTZAZojBDk(heroDecision.Seat / 100d, 2, e));
                                            }
                                            sampleCount += heroDecision.Seat - (int)e.qBwuum236J[actionIndex].CQqsYm98PH[e.FGruwxwPfq] - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                        else if (foldUnderBet)
                                        {
                                            actionLabel = ("pln:min_c");
                                            if (callUnderPot)
                                            {
                                                record.Description = StringTable.YRbBRh3si7(207986);
                                            }
                                            else if (callUnderBet)
                                            {
                                                record.Description = StringTable.YRbBRh3si7(208196);
                                            }
                                            else
                                            {
                                                record.Description = StringTable.YRbBRh3si7(208262);
                                            }
                                            sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                        else if (foldInRange)
                                        {
                                            actionLabel = StringTable.YRbBRh3si7(208292);
                                            record.Description = StringTable.YRbBRh3si7(208394);
                                            sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                        else if (hasDraw)
                                        {
                                            actionLabel = ("pln:ay");
                                            record.Description = StringTable.YRbBRh3si7(208558);
                                            sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                        else
                                        {
                                            actionLabel = ("fld-o");
                                            if (callUnderPot)
                                            {
                                                record.Description = StringTable.YRbBRh3si7(208844);
                                            }
                                            else if (callUnderBet)
                                            {
                                                record.Description = StringTable.YRbBRh3si7(209186);
                                            }
                                            else
                                            {
                                                record.Description = StringTable.YRbBRh3si7(209352);
                                            }
                                            sampleCount -= e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                    }
                                    else if (heroDecision.Cards == ValueTables.Choice.Lower)
                                    {
                                        // In the post-"bb" Lower ladder, the raise-style outcomes
                                        // need canDefend and read lateCount in place of
                                        // earlyCount. The all-in outcome also needs lateCount
                                        // below 2, and callInRange and hasDraw are checked before
                                        // the fallback.
                                        if (canDefend & callUnderPot & foldUnderPot)
                                        {
                                            actionLabel = StringTable.YRbBRh3si7(209364);
                                            record.Description = string.Format(StringTable.YRbBRh3si7(209468), WTZAZojBDk(heroDecision.Seat / 100d, 2, e));
                                            sampleCount += heroDecision.Seat - (int)e.qBwuum236J[actionIndex].CQqsYm98PH[e.FGruwxwPfq] - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                        else if (canDefend & callUnderPot & allInUnderPot)
                                        {
                                            actionLabel = StringTable.YRbBRh3si7(209534);
                                            record.Description = string.Format(StringTable.YRbBRh3si7(209802), WTZAZojBDk(heroDecision.Seat / 100d, 2, e));
                                            sampleCount += heroDecision.Seat - (int)e.qBwuum236J[actionIndex].CQqsYm98PH[e.FGruwxwPfq] - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                        else if (canDefend & callUnderPot)
                                        {
                                            // lateCount of 2 or more gives the Ties-based delta; 1
                                            // or 0 gives the Seat-based delta with different
                                            // labels and descriptions.
                                            if (lateCount >= 2)
                                            {
                                                actionLabel = StringTable.YRbBRh3si7(210016);
                                                record.Description = StringTable.YRbBRh3si7(210122);
                                                sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                            }
                                            else if (lateCount == 1)
                                            {
                                                actionLabel = StringTable.YRbBRh3si7(210192);
                                                record.Description = string.Format(StringTable.YRbBRh3si7(210336), WTZAZojBDk(heroDecision.Seat / 100d, 2, e));
                                                sampleCount += heroDecision.Seat - (int)e.qBwuum236J[actionIndex].CQqsYm98PH[e.FGruwxwPfq] - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                            }
                                            else
                                            {
                                                actionLabel = StringTable.YRbBRh3si7(210442);
                                                record.Description = string.Format(StringTable.YRbBRh3si7(210544), WTZAZojBDk(heroDecision.Seat / 100d, 2, e));
                                                sampleCount += heroDecision.Seat - (int)e.qBwuum236J[actionIndex].CQqsYm98PH[e.FGruwxwPfq] - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                            }
                                        }
                                        else if (canDefend & allInUnderPot && lateCount < 2)
                                        {
                                            // The enclosing condition already requires lateCount
                                            // below 2, so this check only separates exactly 1 from
                                            // 0.
                                            if (lateCount >= 1)
                                            {
                                                actionLabel = StringTable.YRbBRh3si7(210608);
                                                record.Description = string.Format(StringTable.YRbBRh3si7(210728), WTZAZojBDk(heroDecision.Seat / 100d, 2, e));
                                                sampleCount += heroDecision.Seat - (int)e.qBwuum236J[actionIndex].CQqsYm98PH[e.FGruwxwPfq] - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                            }
                                            else
                                            {
                                                actionLabel = StringTable.YRbBRh3si7(210810);
                                                record.Description = string.Format(StringTable.YRbBRh3si7(210926), WTZAZojBDk(heroDecision.Seat / 100d, 2, e));
                                                sampleCount += heroDecision.Seat - (int)e.qBwuum236J[actionIndex].CQqsYm98PH[e.FGruwxwPfq] - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                            }
                                        }
                                        else if (callUnderBet)
                                        {
                                            actionLabel = StringTable.YRbBRh3si7(211004);
                                            if (foldUnderPot)
                                            {
                                                record.Description = StringTable.YRbBRh3si7(211202);
                                            }
                                            else if (foldUnderBet)
                                            {
                                                record.Description = StringTable.YRbBRh3si7(211386);
                                            }
                                            else
                                            {
                                                record.Description = StringTable.YRbBRh3si7(211452);
                                            }
                                            sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                        else if (callInRange)
                                        {
                                            actionLabel = StringTable.YRbBRh3si7(211482);
                                            record.Description = StringTable.YRbBRh3si7(211584);
                                            sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                        else if (hasDraw)
                                        {
                                            actionLabel = StringTable.YRbBRh3si7(211650);
                                            record.Description = StringTable.YRbBRh3si7(211748);
                                            sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                        else
                                        {
                                            actionLabel = StringTable.YRbBRh3si7(211810);
                                            if (foldUnderPot)
                                            {
                                                record.Description = StringTable.YRbBRh3si7(212034);
                                            }
                                            else if (foldUnderBet)
                                            {
                                                record.Description = StringTable.YRbBRh3si7(212372);
                                            }
                                            else
                                            {
                                                record.Description = StringTable.YRbBRh3si7(212534);
                                            }
                                            sampleCount -= e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                    }
                                    else if (heroDecision.Cards == ValueTables.Choice.Mixed)
                                    {
                                        // In the post-"bb" Mixed ladder, canDefend gates the first
                                        // two outcomes. Within the average-by-Pot outcome, any
                                        // "co" action after the first "bb" selects the Ties-based
                                        // delta, and none selects the Seat-based delta with an
                                        // appended text chosen by callUnderPot.
                                        if (canDefend & callUnderPot & foldUnderPot)
                                        {
                                            actionLabel = StringTable.YRbBRh3si7(212546);
                                            record.Description = string.Format(StringTable.YRbBRh3si7(212650), WTZAZojBDk(heroDecision.Seat / 100d, 2, e));
                                            sampleCount += heroDecision.Seat - (int)e.qBwuum236J[actionIndex].CQqsYm98PH[e.FGruwxwPfq] - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                        else if (canDefend & averageUnderPot)
                                        {
                                            if (lateCount > 0)
                                            {
                                                actionLabel = StringTable.YRbBRh3si7(212716);
                                                if (callUnderPot)
                                                {
                                                    record.Description = StringTable.YRbBRh3si7(212824);
                                                }
                                                else
                                                {
                                                    record.Description = StringTable.YRbBRh3si7(212990);
                                                }
                                                sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                            }
                                            else
                                            {
                                                actionLabel = StringTable.YRbBRh3si7(213060);
                                                record.Description = string.Format(StringTable.YRbBRh3si7(213144), WTZAZojBDk(heroDecision.Seat / 100d, 2, e));
                                                if (callUnderPot)
                                                {
                                                    record.Description += StringTable.YRbBRh3si7(213316);
                                                }
                                                else
                                                {
                                                    record.Description += StringTable.YRbBRh3si7(213554);
                                                }
                                                sampleCount += heroDecision.Seat - (int)e.qBwuum236J[actionIndex].CQqsYm98PH[e.FGruwxwPfq] - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                            }
                                        }
                                        else if (averageUnderBet)
                                        {
                                            actionLabel = StringTable.YRbBRh3si7(213666);
                                            if (callUnderPot)
                                            {
                                                record.Description = StringTable.YRbBRh3si7(213862);
                                            }
                                            else if (foldUnderPot)
                                            {
                                                record.Description = StringTable.YRbBRh3si7(214194);
                                            }
                                            else if (callUnderBet & foldUnderBet)
                                            {
                                                record.Description = StringTable.YRbBRh3si7(214378);
                                            }
                                            else
                                            {
                                                record.Description = StringTable.YRbBRh3si7(214444);
                                            }
                                            sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                        else if (averageInRange)
                                        {
                                            actionLabel = StringTable.YRbBRh3si7(214474);
                                            record.Description = StringTable.YRbBRh3si7(214576);
                                            sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                        else if (hasDraw)
                                        {
                                            actionLabel = StringTable.YRbBRh3si7(214642);
                                            record.Description = StringTable.YRbBRh3si7(214740);
                                            sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                        else
                                        {
                                            // The fallback has five description choices, checked
                                            // in the order callUnderPot, foldUnderPot,
                                            // callUnderBet, foldUnderBet, then the default.
                                            actionLabel = StringTable.YRbBRh3si7(214802);
                                            if (callUnderPot)
                                            {
                                                record.Description = StringTable.YRbBRh3si7(214984);
                                            }
                                            else if (foldUnderPot)
                                            {
                                                record.Description = StringTable.YRbBRh3si7(215288);
                                            }
                                            else if (callUnderBet)
                                            {
                                                record.Description = StringTable.YRbBRh3si7(215590);
                                            }
                                            else if (foldUnderBet)
                                            {
                                                record.Description = StringTable.YRbBRh3si7(215890);
                                            }
                                            else
                                            {
                                                record.Description = StringTable.YRbBRh3si7(216058);
                                            }
                                            sampleCount -= e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                        }
                                    }

                                    // The post-"bb" update clamps instead of replacing. "co" and
                                    // "bu" keep the smaller of the stored value and Stack. The
                                    // "sb" or "bg" branch adds Pot and Bet, each capped by the
                                    // stored value. Example: a stored 0.6 with Pot 0.5 and Bet 0.8
                                    // gives 0.5 + 0.6 = 1.1, which is above the stored value.
                                    if (e.qBwuum236J[actionIndex].CBfso40htT == "co" || e.qBwuum236J[actionIndex].CBfso40htT == "bu")
                                    {
                                        rangeCache[e.qBwuum236J[actionIndex].uCksSc56jk] = Math.Min(Convert.ToDouble(rangeCache[e.qBwuum236J[actionIndex].uCksSc56jk]), (double)heroDecision.Stack);
                                        rangeFactor = 1;
                                    }
                                    else if (e.qBwuum236J[actionIndex].CBfso40htT == "sb" || e.qBwuum236J[actionIndex].CBfso40htT == "bg")
                                    {
                                        rangeCache[e.qBwuum236J[actionIndex].uCksSc56jk] = (Math.Min((double)heroDecision.Pot, Convert.ToDouble(rangeCache[e.qBwuum236J[actionIndex].uCksSc56jk])) + Math.Min((double)heroDecision.Bet, Convert.ToDouble(rangeCache[e.qBwuum236J[actionIndex].uCksSc56jk])));
                                    }
                                    else if (e.qBwuum236J[actionIndex].CBfso40htT == "hj")
                                    {
                                        rangeFactor *= 1.0f - Math.Min(Math.Max(heroDecision.Pot, heroDecision.Bet) / (float)Convert.ToDouble(rangeCache[e.qBwuum236J[actionIndex].ks7sH3t1pe]), 1f);
                                    }
                                }
                            }

                            // A hero with ranks 'A' and 'K' at positions 0 and 2, in either order
                            // and with any suits, can be forced to "fld.4" after the ladder. This
                            // happens when the hero's o2SrJVffLT amount is at most 60 times
                            // e.ljfkKD3TI5, or when lrjrHRboFl returns exactly one player, or when
                            // none of several returned players is above that limit. Example: with
                            // e.ljfkKD3TI5 at 100 the limit is 6000.
                            bool forceFold = false;
                            string heroCards = (e.fg0kzhOs6j[e.FGruwxwPfq] as PlayerState).vwFwcqnlq5;
                            if ((heroCards[0].Equals('A') && heroCards[2].Equals('K')) || (heroCards[0].Equals('K') && heroCards[2].Equals('A')))
                            {
                                if (this.o2SrJVffLT(e, e.FGruwxwPfq, e.qBwuum236J[actionIndex]) <= 60d * e.ljfkKD3TI5)
                                {
                                    forceFold = true;
                                }
                                else
                                {
                                    List<PlayerState> others = this.lrjrHRboFl(e, e.qBwuum236J[actionIndex], false);
                                    if (others.Count == 1)
                                    {
                                        forceFold = true;
                                    }
                                    else
                                    {
                                        forceFold = true;
                                        foreach (PlayerState hero2 in others)
                                        {
                                            // Any returned player above the limit lifts the forced
                                            // fold, and the first such player ends the scan.
                                            if (this.o2SrJVffLT(e, hero2.g4wGf06sQm, e.qBwuum236J[actionIndex]) > 60d * e.ljfkKD3TI5)
                                            {
                                                forceFold = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            // The forced outcome discards the ladder's delta by returning to the
                            // snapshot and then adds the Seat-based amount. The label becomes
                            // "fld.4" while the delta follows the Seat formula.
                            if (forceFold)
                            {
                                this.Initialize("Performance restored to normal[NePlayAlreadyElsejHonorAbout4tA4.i2]");
                                sampleCount = startSampleCount;
                                actionLabel = ("fld.4");
                                record.Description = string.Format(StringTable.YRbBRh3si7(216474), WTZAZojBDk(heroDecision.Seat / 100d, 2, e));
                                sampleCount += heroDecision.Seat - (int)e.qBwuum236J[actionIndex].CQqsYm98PH[e.FGruwxwPfq] - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                            }

                            // This applies only to a "fld.4" label. When IBpAN6eFAG holds for the
                            // hero, H4BAR2sCCU returns true, and both the hero and the player from
                            // J6xAkMmkUe have amounts above 7 times e.ljfkKD3TI5, the description
                            // is replaced. The Ties-based amount is then added on top of the delta
                            // already applied, without a reset to the snapshot. A null result from
                            // J6xAkMmkUe skips this.
                            if (actionLabel.Equals("fld.4") && this.IBpAN6eFAG(e, hero, false) && this.H4BAR2sCCU(e, e.qBwuum236J[actionIndex], out splitPot, out splitPotValue) && this.o2SrJVffLT(e, e.FGruwxwPfq, e.qBwuum236J[actionIndex]) > 7d * e.ljfkKD3TI5)
                            {
                                PlayerState otherCheckHero = this.J6xAkMmkUe(e, e.qBwuum236J[actionIndex]);
                                if (otherCheckHero != null && this.o2SrJVffLT(e, otherCheckHero.g4wGf06sQm, e.qBwuum236J[actionIndex]) > 7d * e.ljfkKD3TI5)
                                {
                                    this.Initialize("Fld:sbBBLmt7");
                                    actionLabel = ("fld.4");
                                    record.Description = StringTable.YRbBRh3si7(216904);
                                    sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                }
                            }
                            // Amount and TypeName take Seat and the label as they stand at this
                            // point. The overrides below can still change actionLabel and
                            // sampleCount, but they do not write TypeName again.
                            record.Amount = heroDecision.Seat;
                            record.TypeName = actionLabel;
                            record.Code = e.qBwuum236J[actionIndex].CBfso40htT;
                            bool allBetter2Me = true;
                            bool othersFolded = false;
                            // targetAmount is countData.Ties for "raise.6", Seat for "raise.93"
                            // and "raise.94", and 0 for any other label. allBetter2Me stays true
                            // only if no other player flagged in sKssVnShuW has an o2SrJVffLT
                            // amount above targetAmount, so with no flagged players it stays true.
                            // The lookup expects a bool entry for every other player key.
                            int targetAmount = actionLabel.Equals("raise.6") ? countData.Ties :
                                (actionLabel.Equals("raise.93") ? heroDecision.Seat :
                                (actionLabel.Equals("raise.94") ? heroDecision.Seat : 0));

                            foreach (string SitoN in e.fg0kzhOs6j.Keys)
                            {
                                if (!SitoN.Equals(e.FGruwxwPfq) && (bool)e.qBwuum236J[actionIndex].sKssVnShuW[SitoN])
                                {
                                    int otherAmount = this.o2SrJVffLT(e, SitoN, e.qBwuum236J[actionIndex]);
                                    if (targetAmount < otherAmount)
                                    {
                                        allBetter2Me = false;
                                        break;
                                    }
                                }
                            }

                            int hamt = this.o2SrJVffLT(e, e.FGruwxwPfq, e.qBwuum236J[actionIndex]);
                            // For "raise.95" only, a failed comparison is overridden when this
                            // action's SOxsLFU6ha equals the hero's amount and is at most Seat.
                            if (allBetter2Me == false && actionLabel.Equals("raise.95"))
                            {
                                int callAmt = e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                if (callAmt == hamt && callAmt <= heroDecision.Seat)
                                {
                                    allBetter2Me = true;
                                }
                            }

                            // The result ends true only if at least one other player is flagged
                            // and every flagged player has an amount of 0. The first non-zero
                            // amount stops the scan with false.
                            bool othersDidFold = false;
                            foreach (string SitoN in e.fg0kzhOs6j.Keys)
                            {
                                if (!SitoN.Equals(e.FGruwxwPfq) && (bool)e.qBwuum236J[actionIndex].sKssVnShuW[SitoN])
                                {
                                    othersDidFold = this.o2SrJVffLT(e, SitoN, e.qBwuum236J[actionIndex]) == 0;
                                    if (!othersDidFold)
                                        break;
                                }
                            }

                            // othersFolded carries this result into the override below; the trace
                            // text is passed to Initialize before that override.
                            if (othersDidFold)
                            {
                                this.o2SrJVffLT(e, e.FGruwxwPfq, e.qBwuum236J[actionIndex]);

                                this.Initialize("oth_afsidefffff:Tstsoythnwostkwr");
                                othersFolded = true;
                            }

                            // Two overrides change the label to "clvn", and neither applies to
                            // "fld.4" or "raise.6". All flagged others at 0 takes precedence and
                            // resets to the Ties-based delta. Otherwise, when no flagged player
                            // exceeds targetAmount, the delta is reset and the Seat-based amount
                            // is added only if the hero's amount differs from SOxsLFU6ha; when
                            // they are equal, the delta becomes 0.
                            if (othersFolded && actionLabel.Equals("fld.4") == false && actionLabel.Equals("raise.6") == false)
                            {
                                actionLabel = ("clvn");
                                sampleCount = startSampleCount;
                                sampleCount += countData.Ties - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                record.Description = StringTable.YRbBRh3si7(217240);
                            }
                            else if (allBetter2Me && actionLabel.Equals("fld.4") == false && actionLabel.Equals("raise.6") == false)
                            {
                                // The trace text contains the label twice and targetAmount in
                                // hundredths, and it is built before the label is replaced.
                                this.Initialize(StringTable.YRbBRh3si7(217292) + actionLabel + StringTable.YRbBRh3si7(217320) + actionLabel + StringTable.YRbBRh3si7(217330) + targetAmount / 100d + StringTable.YRbBRh3si7(217350));
                                actionLabel = ("clvn");
                                sampleCount = startSampleCount;
                                if (hamt != e.qBwuum236J[actionIndex].SOxsLFU6ha)
                                {
                                    // Seat minus the hero's CQqsYm98PH entry is computed as a
                                    // double and truncated to int before SOxsLFU6ha is subtracted.
                                    sampleCount += (int)(heroDecision.Seat - Convert.ToDouble(e.qBwuum236J[actionIndex].CQqsYm98PH[e.FGruwxwPfq])) - e.qBwuum236J[actionIndex].SOxsLFU6ha;
                                }
                                record.Description = string.Format(StringTable.YRbBRh3si7(217480), WTZAZojBDk(heroDecision.Seat / 100d, 2, e));
                            }

                            // Ratio is 0 for every record built here.
                            record.Ratio = 0f;
                            ActionRecord hiplayer = e.qBwuum236J[actionIndex];
                            // This applies only when the last stored record carries this action's
                            // id. The loop finds the hero's latest action before this one. If that
                            // earlier action was at "bu" and the stored record's TypeName is
                            // "raise.1" or "raise.2", the delta is reset to that record's
                            // dySupgr7oI minus this action's SOxsLFU6ha, or to 0 when that
                            // difference is not positive.
                            if (e.HH3kQim340.Count > 0 && e.HH3kQim340[e.HH3kQim340.Count - 1].veouLwFIw8 == hiplayer.JdWs7TkjPs)
                            {
                                ActionRecord preplayer = null;
                                foreach (ActionRecord player in e.qBwuum236J)
                                {
                                    if (player.Equals(hiplayer))
                                        break;
                                    else if (player.uCksSc56jk.Equals(e.FGruwxwPfq))
                                        preplayer = player;
                                }
                                if (preplayer != null)
                                {
                                    if ((e.HH3kQim340[e.HH3kQim340.Count - 1].TypeName.Equals("raise.1")) || (e.HH3kQim340[e.HH3kQim340.Count - 1].TypeName.Equals("raise.2")))
                                    {
                                        if (preplayer.CBfso40htT.Equals("bu"))
                                        {
                                            sampleCount = startSampleCount;
                                            // dySupgr7oI is cast to int before SOxsLFU6ha is
                                            // subtracted. Example: 600 and 200 give 400, while 150
                                            // and 200 give -50, which is skipped and leaves the
                                            // delta at 0.
                                            int additionBet = (int)e.HH3kQim340[e.HH3kQim340.Count - 1].dySupgr7oI - hiplayer.SOxsLFU6ha;
                                            if (additionBet > 0)
                                                sampleCount += additionBet;
                                        }
                                    }
                                }
                            }

                            // A negative delta is raised back using the other flagged players.
                            // Because && binds before ||, only a first amount below SOxsLFU6ha can
                            // seed minHeroBet, and after that any smaller amount replaces it.
                            // Example: SOxsLFU6ha 200 with flagged amounts 150 and then 100 gives
                            // minHeroBet 100 and adds 100. If nothing qualifies, minHeroBet stays
                            // -1 and nothing is added.
                            int minHeroBet = -1;
                            int sampleDelta = sampleCount - startSampleCount;
                            if (sampleDelta < 0)
                            {
                                foreach (String sitN in e.fg0kzhOs6j.Keys)
                                {
                                    if (!sitN.Equals(e.FGruwxwPfq) && (bool)e.qBwuum236J[actionIndex].sKssVnShuW[sitN])
                                    {
                                        double otherBet = this.o2SrJVffLT(e, sitN, e.qBwuum236J[actionIndex]);
                                        if (e.qBwuum236J[actionIndex].SOxsLFU6ha > otherBet && minHeroBet == -1 || otherBet < minHeroBet)
                                        {
                                            minHeroBet = (int)otherBet;
                                        }
                                    }
                                }

                                if (minHeroBet != -1)
                                {
                                    sampleCount += e.qBwuum236J[actionIndex].SOxsLFU6ha - minHeroBet;
                                }
                            }

                            // For "raise.6" at "bb" or "raise.93" at "co", the delta is reset to 0
                            // when every action after this one is by the hero or has position
                            // "fld". lastIsFlag turns on at this action, so only the actions after
                            // it are tested.
                            if ((actionLabel.Equals("raise.6") && e.qBwuum236J[actionIndex].CBfso40htT.Equals("bb")) ||
                                (actionLabel.Equals("raise.93") && e.qBwuum236J[actionIndex].CBfso40htT.Equals("co")))
                            {
                                bool allPlayerBetterThanLast = true;
                                bool lastIsFlag = false;
                                foreach (ActionRecord player in e.qBwuum236J)
                                {
                                    if (lastIsFlag && player.uCksSc56jk.Equals(e.FGruwxwPfq) == false && player.CBfso40htT.Equals("fld") == false)
                                    {
                                        allPlayerBetterThanLast = false;
                                        break;
                                    }
                                    if (player == e.qBwuum236J[actionIndex])
                                    {
                                        lastIsFlag = true;
                                    }
                                }
                                if (allPlayerBetterThanLast)
                                {
                                    sampleCount = startSampleCount;
                                }
                            }

                            // A "loose_test" label before the first "bb" with Seat between 3 and 4
                            // times e.ljfkKD3TI5, both ends included, also resets the delta to 0.
                            // Example: with e.ljfkKD3TI5 at 100 this covers Seat 300 through 400.
                            if (actionLabel.Equals("loose_test") && stageCount == 0 && heroDecision.Seat >= e.ljfkKD3TI5 * 3d && heroDecision.Seat <= e.ljfkKD3TI5 * 4d)
                            {
                                this.Initialize("特殊情况,修正raise mt");
                                sampleCount = startSampleCount;
                            }

                            // The label and the final delta are appended to slot 0 of all three
                            // collections together, one entry per pass, so the three lists stay
                            // aligned.
                            record.Code = e.qBwuum236J[actionIndex].CBfso40htT;
                            stringGroups[0].Add(actionLabel);
                            groupedIndices[0].Add(sampleCount - startSampleCount);
                            rowIndices[0].Add(sampleCount - startSampleCount);
                        }
                        // Appending here makes the record visible to the id check of later
                        // actions, which compares against the last entry of e.HH3kQim340.
                        e.HH3kQim340.Add(record);
                    }
                    else
                    {
                        // Actions by other players produce no record, label or delta; they only
                        // update the range map and rangeFactor.
                        String SBAction = PlayerState.JdNGeG10NV(e.TX4u69Elv6, e.fg0kzhOs6j[e.HMOudmynaV] as PlayerState).ToLower();
                        String BBAction = PlayerState.JdNGeG10NV(e.TX4u69Elv6, e.fg0kzhOs6j[e.dBgu8towBl] as PlayerState).ToLower();
                        // isStealSpot needs hisOtherOpen together with one of the listed formulas
                        // for the players under e.HMOudmynaV and e.dBgu8towBl. When it is set, the
                        // actor's range value is overwritten with 1.2.
                        bool isStealSpot = hisOtherOpen &&
                        (SBAction.Equals("raise.6") || SBAction.Equals("raise.1") ||
                        (BBAction.Equals("call_to_steal_allin") || BBAction.Equals("fold_to_steal_allin")));

                        // Before the first "bb": "co" and "bu" store Stack, pass the decision's
                        // PlayerName to Initialize and reset rangeFactor. "sb" and "bb" store Pot
                        // plus Bet unless the steal case sets 1.2. "hj" shrinks rangeFactor as in
                        // the hero branch.
                        if (stageCount == 0)
                        {
                            HandRecord otherDecision = this.ComputeDecision(e, e.qBwuum236J[actionIndex]);

                            if (e.qBwuum236J[actionIndex].CBfso40htT == "co" || e.qBwuum236J[actionIndex].CBfso40htT == "bu")
                            {
                                rangeCache[e.qBwuum236J[actionIndex].uCksSc56jk] = otherDecision.Stack;
                                this.Initialize(otherDecision.PlayerName);
                                rangeFactor = 1;
                            }
                            else if (e.qBwuum236J[actionIndex].CBfso40htT == "sb" || e.qBwuum236J[actionIndex].CBfso40htT == "bb")
                            {
                                rangeCache[e.qBwuum236J[actionIndex].uCksSc56jk] = (otherDecision.Pot + otherDecision.Bet);
                                if (isStealSpot)
                                {
                                    rangeCache[e.qBwuum236J[actionIndex].uCksSc56jk] = 1.2;
                                }
                            }
                            else if (e.qBwuum236J[actionIndex].CBfso40htT == "hj")
                            {
                                rangeFactor *= 1.0f - Math.Min(Math.Max(otherDecision.Pot, otherDecision.Bet) / (float)Convert.ToDouble(rangeCache[e.qBwuum236J[actionIndex].ks7sH3t1pe]), 1f);
                            }
                        }
                        else
                        {
                            // After the first "bb", the stored values are clamped by the existing
                            // ones as in the hero branch. The steal case's 1.2 is written after
                            // the clamp, so it replaces the clamped value.
                            HandRecord otherDecision = this.LKgrZg8lul(e, e.qBwuum236J[actionIndex], rangeCache, rangeFactor);
                            if (e.qBwuum236J[actionIndex].CBfso40htT == "co" || e.qBwuum236J[actionIndex].CBfso40htT == "bu")
                            {
                                rangeCache[e.qBwuum236J[actionIndex].uCksSc56jk] = Math.Min(Convert.ToDouble(rangeCache[e.qBwuum236J[actionIndex].uCksSc56jk]), (double)otherDecision.Stack);
                                rangeFactor = 1;
                                if (isStealSpot)
                                {
                                    rangeCache[e.qBwuum236J[actionIndex].uCksSc56jk] = 1.2;
                                }
                                this.Initialize(otherDecision.PlayerName);
                            }
                            else if (e.qBwuum236J[actionIndex].CBfso40htT == "sb" || e.qBwuum236J[actionIndex].CBfso40htT == "bb")
                            {
                                rangeCache[e.qBwuum236J[actionIndex].uCksSc56jk] = (Math.Min((double)otherDecision.Pot, Convert.ToDouble(rangeCache[e.qBwuum236J[actionIndex].uCksSc56jk])) + Math.Min((double)otherDecision.Bet, Convert.ToDouble(rangeCache[e.qBwuum236J[actionIndex].uCksSc56jk])));
                                if (isStealSpot)
                                {
                                    rangeCache[e.qBwuum236J[actionIndex].uCksSc56jk] = 1.2;
                                }
                            }
                            else if (e.qBwuum236J[actionIndex].CBfso40htT == "hj")
                            {
                                rangeFactor *= 1.0f - Math.Min(Math.Max(otherDecision.Pot, otherDecision.Bet) / (float)Convert.ToDouble(rangeCache[e.qBwuum236J[actionIndex].ks7sH3t1pe]), 1f);
                            }
                        }
                    }
                }

                // The counters advance after the action is handled, so a "co" action's own ladder
                // sees earlyCount or lateCount without that action counted.
                if (e.qBwuum236J[actionIndex].CBfso40htT == "bb")
                {
                    stageCount++;
                }
                else if (e.qBwuum236J[actionIndex].CBfso40htT == "co")
                {
                    if (stageCount == 0)
                    {
                        earlyCount++;
                    }
                    else
                    {
                        lateCount++;
                    }
                }
            }

            return rangeCache;
        }
    }
}
