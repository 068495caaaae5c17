/*
 * Scores one player's pending action and suggests bet sizes, returning both in a HandDetail.
 * BuildAdvice first walks the street's bets to find the pot p, the amount to call q, the chips
 * left behind, the lowest opponent equity m, and the counts i and j of live opponents split by
 * IsInPosition. It feeds these into pot-share formulas of the form p / (p + x) that yield Margin,
 * Ratio, Confidence, Rate, Threshold, Score, BetSize and Position. For the hero's action,
 * street-specific rules choose sizing fractions, titles and extra advice, and multiply the scores;
 * these rules draw on the hole-card percentile, the board texture and the opponents' player types.
 * Last, every score except Score is capped at 1 and, unless TuningParams.DisableCalibration is
 * set, reshaped by a power and a logistic slope.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using HandEvaluationResults;
using ActionModels;
using Calculator;
using CardTables;
using Game;
using HandDetails;
using HandEvaluation;
using PlayerModels;
using PokerHandStatistics;
using PokerSolverOptions;
using Ranges;
using SwhgXoAbe4fFDBcub5V;
using Tables;
using Tuning;

namespace Grids
{
    internal partial class PathScorer
    {
        /// <summary>
        /// Builds the advice for action o within hand e. equities maps each player name to an
        /// EquityRecord. When by is positive, it divides Ratio's distance from 1. advancedAdvices
        /// receives extra advice strings. The method writes back into shared records:
        /// o.AmountToCall can shrink, and one earlier ActionRecord by the aggressor can have its
        /// ActionName replaced.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private HandDetail BuildAdvice(HandContext e, ActionRecord o, Hashtable equities, float by, List<string> advancedAdvices)
        {
            // Note starts empty and gains one formatted equity entry per live opponent. Ratio
            // stays 0 unless the closing-player branch sets it.
            HandDetail yn = new HandDetail();
            yn.Note = "";
            yn.Ratio = 0f;

            // Accumulators for the street walk below. m is the lowest opponent equity plus 0.0008.
            // i and j count opponents by the IsInPosition result. l is the largest opponent stack,
            // p the pot, and q the largest opponent street bet, which later becomes the amount to
            // call.
            float m = 0f;
            int i = 0;
            int j = 0;
            int l = 0;
            int p = 0;
            int q = 0;

            foreach (string str in o.StreetBets.Keys)
            {
                // Each contribution (chips committed before plus this street's bet) is capped at
                // the acting player's stack, not the contributor's. For example, 100 committed
                // plus a 300 bet against an acting stack of 250 adds 250. Every key of StreetBets
                // is counted, including the acting player and players no longer in hand.
                p += (int)Math.Min(Convert.ToDouble(o.CommittedBefore[str]) + Convert.ToDouble(o.StreetBets[str]), ((PlayerState)e.Players[o.PlayerName]).Stack);
                // Dead money is added once for each key where IsDeadBlindPlayer holds, and is not
                // capped.
                if (IsDeadBlindPlayer(e, str))
                {
                    p += (int)e.DeadMoney;
                }

                // Only opponents still marked InHand feed the note, the position counts, and the
                // stack, bet and equity extremes. The acting player is skipped.
                if ((bool)o.InHand[str] && str != o.PlayerName)
                {
                    string temp = String.Format(StringTable.Get(155608), str, FormatNumber((equities[str] as EquityRecord).Equity, 2, null));
                    yn.Note += temp;

                    // i counts opponents for which IsInPosition(e, player, opponent) is true; j
                    // counts the rest. The later weightings divide by i + j.
                    if (IsInPosition(e, o.PlayerName, str))
                    {
                        i++;
                    }
                    else
                    {
                        j++;
                    }

                    // l ends as the deepest live opponent stack, starting from 0.
                    if (((PlayerState)e.Players[str]).Stack > l)
                    {
                        l = ((PlayerState)e.Players[str]).Stack;
                    }

                    // The largest opponent bet this street, truncated to int.
                    if (Convert.ToDouble(o.StreetBets[str]) > q)
                    {
                        q = (int)Convert.ToDouble(o.StreetBets[str]);
                    }

                    // m keeps the smallest opponent equity after adding 0.0008; the m == 0 test
                    // lets the first opponent set the start value. Opponents at 0.30 and 0.45
                    // leave m = 0.3008.
                    if (m == 0 || (equities[str] as EquityRecord).Equity + 0.0008f < m)
                    {
                        m = (equities[str] as EquityRecord).Equity + 0.0008f;
                    }
                }
            }

            // Capping at the acting player's stack makes l the effective stack: the deepest stack
            // the player can actually be matched against.
            l = Math.Min(l, ((PlayerState)e.Players[o.PlayerName]).Stack);
            // q becomes the amount to call: the largest opponent bet minus the player's own street
            // bet. An opponent bet of 60 against an own bet of 20 gives q = 40. q is zero or
            // negative when the player already leads the betting.
            q -= (int)Convert.ToDouble(o.StreetBets[o.PlayerName]);

            ActionRecord temp3 = null;
            // Runs only for the hero on street 1 with a named aggressor. temp3 ends as the last
            // action in GetStreetActions made by the aggressor whose name matches the looked-up
            // string.
            if (o.Street == 1 && o.PlayerName == e.HeroName && o.AggressorName != null && o.AggressorName != "")
            {
                foreach (ActionRecord action in GetStreetActions(e, o))
                {
                    if (action.ActionName.Equals(StringTable.Get(155640)) && action.PlayerName.Equals(o.AggressorName))
                    {
                        temp3 = action;
                    }
                }

                // A matching action no larger than 24 percent of the pot gets a new ActionName,
                // which later lookups see. With p = 200 the limit is 48, so a 45-chip action
                // qualifies and a 50-chip one does not. The same test runs again at the end of the
                // method.
                if (temp3 != null && temp3.Amount <= 0.24 * p)
                {
                    Trace(StringTable.Get(155652));
                    temp3.ActionName = StringTable.Get(155980);
                }
            }

            // temp5 is the stack left after calling: effective stack minus the call minus
            // everything the player has already put in. With l = 500, q = 40, 100 committed and a
            // street bet of 20, temp5 is 340.
            int temp5 = (int)(l - q - Convert.ToDouble(o.CommittedBefore[o.PlayerName]) - Convert.ToDouble(o.StreetBets[o.PlayerName]));

            // A negative remainder means the call exceeds what is left. q and o.AmountToCall both
            // shrink by the shortfall, and temp5 becomes 0. With l = 150 and the other numbers
            // above, temp5 is -10, so q drops from 40 to 30.
            if (temp5 < 0)
            {
                q += temp5;
                o.AmountToCall += temp5;
                temp5 = 0;
            }

            // m * (1 - 1 / (p/q + 1)) simplifies to m * p / (p + q). With p = 200, q = 40 and m =
            // 0.3008, Margin is 0.3008 * 200/240 ≈ 0.251. With nothing to call, Margin starts at
            // 1.
            if (q > 0)
            {
                yn.Margin = m * (1f - 1f / ((float)p / (float)q + 1f));
            }
            else
            {
                yn.Margin = 1;
            }

            // The discounts below apply only while chips remain behind, and not when the player
            // closes the action on street 3.
            if (temp5 > 0)
            {
                if (!(o.Street == 3 && o.ClosingPlayer == o.PlayerName))
                {
                    if (q > 0)
                    {
                        // 2 * (sqrt(2) - 1) ≈ 0.828, so facing a bet cuts Margin by about 17
                        // percent.
                        yn.Margin *= (float)(2 * (Math.Sqrt(2) - 1));
                    }

                    // When temp5 - q is at least sqrt(2) times p + q, Margin is scaled by
                    // sqrt(2)^((i - j)/(i + j)). This gives 1.414 for i = 2, j = 0; 1 for i = j =
                    // 1; and 0.707 for i = 0, j = 1.
                    if (temp5 - q >= Math.Sqrt(2) * (p + q) && q > 0)
                    {
                        yn.Margin *= (float)Math.Pow(Math.Pow(Math.Sqrt(2), i) / Math.Pow(Math.Sqrt(2), j), 1 / (double)(i + j));
                    }
                }
            }

            // Positional scaling can lift Margin above 1, so it is capped here and capped again
            // after the hero adjustments.
            if (yn.Margin > 1)
            {
                yn.Margin = 1f;
            }

            // Ratio is computed only when the acting player is the ClosingPlayer. Otherwise it
            // stays 0, which every later multiplier leaves unchanged.
            if (o.ClosingPlayer == o.PlayerName)
            {
                // temp7 is an extra amount of up to (sqrt(2) - 1) * q, limited by the chips behind
                // and weighted by the share j / (i + j). With q = 40 and temp5 = 340: min(56.6,
                // 380) - 40 = 16.6, which becomes 8.3 with i = j = 1.
                float temp7 = (float)Math.Min(Math.Sqrt(2) * q, temp5 + (double)q) - q;
                temp7 *= (float)j / (i + j);

                // On street 3, or with nothing behind, the extra is dropped. The street deductions
                // below can still make temp7 negative.
                if (o.Street == 3 || temp5 == 0)
                {
                    temp7 = 0;
                }

                // AmountToCall is discounted by a street-dependent share. With nothing behind it
                // is 14 percent on street 1 and 7 percent on street 2; with chips behind it is 10
                // and 5 percent. Street 3 gets no deduction. A call of 40 on street 1 with chips
                // behind subtracts 4, leaving temp7 at 8.3 - 4 = 4.3.
                if (temp5 == 0)
                {
                    if (o.Street == 1)
                    {
                        temp7 -= o.AmountToCall * 0.14f;
                    }
                    else if (o.Street == 2)
                    {
                        temp7 -= o.AmountToCall * 0.07f;
                    }
                }
                else
                {
                    if (o.Street == 1)
                    {
                        temp7 -= o.AmountToCall * 0.10f;
                    }
                    else if (o.Street == 2)
                    {
                        temp7 -= o.AmountToCall * 0.05f;
                    }
                }

                // The aggressor's Adjustments entry is scaled by 0.8, 0.9 or 0.95 by street. It
                // adds to the cost only when AmountToCall equals the aggressor's own street bet.
                float temp4 = o.AggressorName != null ? (float)Convert.ToDouble(o.Adjustments[o.AggressorName]) : 0f;

                if (o.Street == 1)
                {
                    temp4 *= 0.8f;
                }
                else if (o.Street == 2)
                {
                    temp4 *= 0.9f;
                }
                else if (o.Street == 3)
                {
                    temp4 *= 0.95f;
                }

                if (o.AggressorName != null && o.AmountToCall == (int)Convert.ToDouble(o.StreetBets[o.AggressorName]))
                {
                    // Ratio is one minus the cost's share of the enlarged pot. With a call of 40,
                    // temp7 of 4.3, no aggressor term and p = 200, Ratio is 1 - 44.3/204.3 ≈
                    // 0.783.
                    yn.Ratio = 1 - (o.AmountToCall + temp7 + temp4) / (p + temp7);
                }
                else
                {
                    yn.Ratio = 1 - (o.AmountToCall + temp7) / (p + temp7);
                }

                // A positive by divides the distance to 1, floored at 0. With by = 2, 0.783
                // becomes 1 - 0.217/2 ≈ 0.892.
                if (by > 0)
                {
                    yn.Ratio = Math.Max(1 - (1 - yn.Ratio) / by, 0);
                }
            }

            // temp6 is the base sizing fraction: 1 - 0.2 times the log base (i + j + 2) of
            // pot-plus-call over (i + j + 1) antes plus blinds, floored at sqrt(2) - 1 ≈ 0.414.
            // With i + j = 1, no ante, blinds of 30 and p + q = 240, log3(8) ≈ 1.89, so temp6 ≈
            // 0.621.
            float temp6 = 1;
            float temp2 = (float)(Math.Log((p + q) / (float)((i + j + 1) * e.Ante + e.Blinds)) / Math.Log(i + j + 2f));
            temp6 -= 0.2f * temp2;
            if (temp6 < (float)(Math.Sqrt(2) - 1))
            {
                temp6 = (float)(Math.Sqrt(2) - 1);
            }

            // Facing a bet, the fraction rises by 0.2 * j / (i + j), at most 0.2; with i = j = 1
            // it becomes 0.721. On street 3 the fraction is floored at 0.6.
            if (q > 0)
            {
                temp6 += 0.2f * j / (i + j);
                if (o.Street == 3 && temp6 < 0.6f)
                {
                    temp6 = 0.6f;
                }
            }
            else
            {
                // With nothing to call, temp8 records who made the last matching action in the
                // previous round: 1 for the acting player, 2 for someone else, 0 if nobody did.
                // Street 1 reads PreflopActions; later streets read StreetActions[street - 1].
                int temp8 = 0;

                if (o.Street == 1)
                {
                    for (int k = 0; k < e.PreflopActions.Count; k++)
                    {
                        if (e.PreflopActions[k].ActionName == StringTable.Get(155996) || e.PreflopActions[k].ActionName == StringTable.Get(156008))
                        {
                            if (e.PreflopActions[k].PlayerName == o.PlayerName)
                            {
                                temp8 = 1;
                            }
                            else
                            {
                                temp8 = 2;
                            }
                        }
                    }
                }
                else
                {
                    for (int k = 0; k < e.StreetActions[o.Street - 1].Count; k++)
                    {
                        if (e.StreetActions[o.Street - 1][k].ActionName == StringTable.Get(156024) || e.StreetActions[o.Street - 1][k].ActionName == StringTable.Get(156036))
                        {
                            if (e.StreetActions[o.Street - 1][k].PlayerName == o.PlayerName)
                            {
                                temp8 = 1;
                            }
                            else
                            {
                                temp8 = 2;
                            }
                        }
                    }
                }

                // found stays true only while the acting player has no action on this street
                // before o. The loop stops at o itself, matched with Equals.
                bool found = true;
                for (int k = 0; k < e.StreetActions[o.Street].Count; k++)
                {
                    if (e.StreetActions[o.Street][k].Equals(o))
                    {
                        break;
                    }
                    if (e.StreetActions[o.Street][k].PlayerName == o.PlayerName)
                    {
                        found = false;
                    }
                }

                // Only a first action on the street gets the bonus. It is 0.2 * i/(i + j) after
                // the player's own matching action and 0.2 * j/(i + j) after another player's.
                if (found)
                {
                    if (temp8 == 1)
                    {
                        temp6 += 0.2f * i / (i + j);
                    }
                    else if (temp8 == 2)
                    {
                        temp6 += 0.2f * j / (i + j);
                    }
                }
            }

            // n2 is the formula bet: the call plus temp6 times the pot after calling. With q = 40,
            // p = 200 and temp6 = 0.721, n2 = 40 + 240 * 0.721 ≈ 213.
            int n2 = (int)Math.Round((double)(q + (p + q) * temp6));

            // For the hero on street 3 with exactly two actions recorded, the opponent is
            // whichever of those two actions is not the hero's.
            if (o.Street == 3 && e.StreetActions[3].Count == 2 && o.PlayerName == e.HeroName)
            {
                string oppo = e.StreetActions[3][0].PlayerName.Equals(e.HeroName) ? e.StreetActions[3][1].PlayerName : e.StreetActions[3][0].PlayerName;
                HandStatistics oppoRanges = (e.Players[oppo] as PlayerState).Statistics;

                double multiplier = 0;

                // With Verbose off, the rounded opponent Statistics.Equity picks an extra pot
                // multiplier: 0.6 for 36–44, 2/3 for 45–60, 0.75 for 61 or more, and 0 otherwise.
                // n2 is then recomputed with p scaled by 1 + multiplier. With 0.6 and the numbers
                // above, n2 = 40 + 360 * 0.721 ≈ 300.
                if (!SolverOptions.Flags.Verbose)
                {
                    if (Math.Round(oppoRanges.Equity) >= 36 && Math.Round(oppoRanges.Equity) <= 44)
                    {
                        multiplier = 0.6;
                    }
                    else if (Math.Round(oppoRanges.Equity) >= 45 && Math.Round(oppoRanges.Equity) <= 60)
                    {
                        multiplier = 2.0 / 3;
                    }
                    else if (Math.Round(oppoRanges.Equity) >= 61)
                    {
                        multiplier = 0.75;
                    }

                    n2 = (int)Math.Round(q + (p * (1 + multiplier) + q) * temp6);
                }
            }

            float temp9 = 0;
            float temp10 = 0;
            float temp13 = 0;
            float temp14 = 0;
            // temp11 is the acting player's own Adjustments entry, scaled by street in the same
            // way as the aggressor's. It later enters temp10 and temp14 when the player has no
            // street bet.
            float temp11 = (float)Convert.ToDouble(o.Adjustments[o.PlayerName]);

            if (o.Street == 1)
            {
                temp11 *= 0.8f;
            }
            else if (o.Street == 2)
            {
                temp11 *= 0.9f;
            }
            else if (o.Street == 3)
            {
                temp11 *= 0.95f;
            }

            // temp12 is a board-texture weight from 0 to 1, built only for streets 1 and 2; on
            // street 3 it stays 0. It blends or softens the equity terms below.
            float temp12 = 0;

            if (o.Street == 1)
            {
                // temp20 compares characters 1, 3 and 5 of the BoardCards[1] string: 3 when all
                // three are equal, 2 when any two are, 0 otherwise.
                int temp20 = 0;
                if (e.BoardCards[1][1] == e.BoardCards[1][3] && e.BoardCards[1][3] == e.BoardCards[1][5])
                {
                    temp20 = 3;
                }
                else if (e.BoardCards[1][1] == e.BoardCards[1][3] || e.BoardCards[1][1] == e.BoardCards[1][5] || e.BoardCards[1][3] == e.BoardCards[1][5])
                {
                    temp20 = 2;
                }

                // Characters 0, 2 and 4 are looked up in RankTables.RankValues. If any two differ
                // by exactly 1, temp20 values 3, 2 and 0 give 0.75, 1 and 0.25. Otherwise they
                // give 0.5, 0.75 and 0.
                if (Math.Abs((int)RankTables.RankValues[e.BoardCards[1][0].ToString()] - (int)RankTables.RankValues[e.BoardCards[1][2].ToString()]) == 1 || Math.Abs((int)RankTables.RankValues[e.BoardCards[1][0].ToString()] - (int)RankTables.RankValues[e.BoardCards[1][4].ToString()]) == 1 || Math.Abs((int)RankTables.RankValues[e.BoardCards[1][2].ToString()] - (int)RankTables.RankValues[e.BoardCards[1][4].ToString()]) == 1)
                {
                    if (temp20 == 3)
                    {
                        temp12 = 0.75f;
                    }
                    else if (temp20 == 2)
                    {
                        temp12 = 1;
                    }
                    else
                    {
                        temp12 = 0.25f;
                    }
                }
                else
                {
                    if (temp20 == 3)
                    {
                        temp12 = 0.5f;
                    }
                    else if (temp20 == 2)
                    {
                        temp12 = 0.75f;
                    }
                    else
                    {
                        temp12 = 0;
                    }
                }
            }
            else if (o.Street == 2)
            {
                int temp20 = 0;
                // On street 2, character 1 of BoardCards[2] must also match for a 4. The 3 and 2
                // cases still look only at the BoardCards[1] characters.
                if (e.BoardCards[1][1] == e.BoardCards[1][3] && e.BoardCards[1][3] == e.BoardCards[1][5] && e.BoardCards[1][5] == e.BoardCards[2][1])
                {
                    temp20 = 4;
                }
                else if (e.BoardCards[1][1] == e.BoardCards[1][3] && e.BoardCards[1][3] == e.BoardCards[1][5])
                {
                    temp20 = 3;
                }
                else if (e.BoardCards[1][1] == e.BoardCards[1][3] || e.BoardCards[1][1] == e.BoardCards[1][5] || e.BoardCards[1][3] == e.BoardCards[1][5])
                {
                    temp20 = 2;
                }

                // Rank character 0 of BoardCards[2] joins the check, covering all six pairs among
                // four cards. If any pair is adjacent, temp20 values 4, 3, 2 and 0 give 0.25, 0.5,
                // 0.75 and 0.25. Otherwise they give 0, 0.25, 0.5 and 0.
                if (Math.Abs((int)RankTables.RankValues[e.BoardCards[1][0].ToString()] - (int)RankTables.RankValues[e.BoardCards[1][2].ToString()]) == 1 || Math.Abs((int)RankTables.RankValues[e.BoardCards[1][0].ToString()] - (int)RankTables.RankValues[e.BoardCards[1][4].ToString()]) == 1 || Math.Abs((int)RankTables.RankValues[e.BoardCards[1][0].ToString()] - (int)RankTables.RankValues[e.BoardCards[2][0].ToString()]) == 1 || Math.Abs((int)RankTables.RankValues[e.BoardCards[1][2].ToString()] - (int)RankTables.RankValues[e.BoardCards[1][4].ToString()]) == 1 || Math.Abs((int)RankTables.RankValues[e.BoardCards[1][2].ToString()] - (int)RankTables.RankValues[e.BoardCards[2][0].ToString()]) == 1 || Math.Abs((int)RankTables.RankValues[e.BoardCards[1][4].ToString()] - (int)RankTables.RankValues[e.BoardCards[2][0].ToString()]) == 1)
                {
                    if (temp20 == 4)
                    {
                        temp12 = 0.25f;
                    }
                    else if (temp20 == 3)
                    {
                        temp12 = 0.5f;
                    }
                    else if (temp20 == 2)
                    {
                        temp12 = 0.75f;
                    }
                    else
                    {
                        temp12 = 0.25f;
                    }
                }
                else
                {
                    if (temp20 == 4)
                    {
                        temp12 = 0f;
                    }
                    else if (temp20 == 3)
                    {
                        temp12 = 0.25f;
                    }
                    else if (temp20 == 2)
                    {
                        temp12 = 0.5f;
                    }
                    else
                    {
                        temp12 = 0f;
                    }
                }
            }

            // doNotContinue stays true unless the shallowest case below runs. In that case BetSize
            // is later replaced with three quarters of the pot.
            bool doNotContinue = true;

            // Three cases compare temp5 - q with p + q: below sqrt(2) times it, below (3 * sqrt(2)
            // + 1) ≈ 5.24 times it, or above. With p + q = 240 the boundaries fall at about 339
            // and 1258 chips.
            if (temp5 - q < (Math.Sqrt(2) * 3 + 1) * (p + q))
            {
                if (temp5 - q < Math.Sqrt(2) * (p + q))
                {
                    // All-in terms have the form p / (p + x), where x = q + temp5 is the whole
                    // remaining commitment. With p = 200, q = 40 and temp5 = 100, temp9 is m times
                    // 200/340 ≈ 0.588.
                    temp9 = m * (1f - 1f / ((float)p / (float)(q + temp5) + 1));
                    temp13 = temp9;
                    // temp16 is half the ratio of the lowest opponent equity to the player's own
                    // equity, each plus 0.0008. With m = 0.3008 and own equity 0.6: 0.5 *
                    // 0.3016/0.6008 ≈ 0.251.
                    float temp16 = 0.5f * (m + 0.0008f) / ((equities[o.PlayerName] as EquityRecord).Equity + 0.0008f);
                    if (Convert.ToDouble(o.StreetBets[o.PlayerName]) == 0)
                    {
                        // With no street bet yet, the expression equals (p - temp11) / (p + q +
                        // temp5). With p = 200, temp11 = 10 and q + temp5 = 140, it gives 190/340
                        // ≈ 0.559 before temp16 is applied.
                        temp10 = temp16 * (1f - 1f / ((p - temp11) / (float)(q + temp5 + temp11) + 1));
                    }
                    else
                    {
                        temp10 = temp16 * (1f - 1f / ((float)p / (float)(q + temp5) + 1));
                    }
                    temp14 = temp10;
                    // BetSize is the all-in total: existing street bet plus call plus everything
                    // behind. Clearing doNotContinue keeps this size.
                    yn.BetSize = (int)Convert.ToDouble(o.StreetBets[o.PlayerName]) + q + temp5;
                    doNotContinue = false;
                }
                else
                {
                    // In the middle case, temp9 blends the all-in term and the n2 term by board
                    // weight: temp12 = 0 uses only the all-in term, 1 only the n2 term. temp13 and
                    // temp14 use o.Amount, the size of the action actually taken.
                    temp9 = (1 - temp12) * m * (1f - 1f / ((float)p / (float)(q + temp5) + 1)) + temp12 * m * (1f - 1f / ((float)p / (float)n2 + 1));
                    temp13 = m * (1f - 1f / ((float)p / (float)o.Amount + 1));
                    float temp16 = 0.5f * (m + 0.0008f) / ((equities[o.PlayerName] as EquityRecord).Equity + 0.0008f);
                    if (Convert.ToDouble(o.StreetBets[o.PlayerName]) == 0)
                    {
                        temp10 = temp16 * (1f - 1f / ((p - temp11) / (float)(q + temp5 + temp11) + 1));
                        temp14 = temp16 * (1f - 1f / ((p - temp11) / (float)(o.Amount + temp11) + 1));
                    }
                    else
                    {
                        temp10 = temp16 * (1f - 1f / ((float)p / (float)(q + temp5) + 1));
                        temp14 = temp16 * (1f - 1f / ((float)p / (float)o.Amount + 1));
                    }

                    // For the hero with HasStackDepth(e, 200, street, true) and a percentile of 5
                    // or less, n2 grows by 15 percent, for example from 213 to 245. The larger n2
                    // also feeds Threshold.
                    if (o.PlayerName == e.HeroName && HasStackDepth(e, 200, o.Street, true) && Math.Round(Convert.ToDouble(e.HandPercentiles[(e.Players[e.HeroName] as PlayerState).HoleCards]) * 100) <= 5)
                    {
                        Trace(StringTable.Get(156052));

                        n2 = (int)Math.Round(n2 + n2 * 0.15);
                    }

                    // This size is copied to Position below and then replaced in BetSize by the
                    // three-quarter-pot size, because doNotContinue remains true here.
                    yn.BetSize = (int)Convert.ToDouble(o.StreetBets[o.PlayerName]) + n2;
                }
            }
            else
            {
                // With deep stacks, the n2 terms are scaled by 0.828^(1 - temp12). A temp12 of 1
                // removes the discount and 0 applies it fully. Before street 3 they are also
                // scaled by sqrt(2)^((i - j)/(i + j)).
                temp9 = m * (1 - 1f / ((float)p / (float)n2 + 1f));
                temp9 *= (float)Math.Pow(2 * (Math.Sqrt(2) - 1), 1 - temp12);

                if (o.Street < 3)
                {
                    temp9 *= (float)Math.Pow(Math.Pow(Math.Sqrt(2), i) / Math.Pow(Math.Sqrt(2), j), 1 / (double)(i + j));
                }

                temp13 = m * (1f - 1f / ((float)p / (float)o.Amount + 1f));
                temp13 *= (float)Math.Pow(2 * (Math.Sqrt(2) - 1), 1 - temp12);

                if (o.Street < 3)
                {
                    temp13 *= (float)Math.Pow(Math.Pow(Math.Sqrt(2), i) / Math.Pow(Math.Sqrt(2), j), 1 / (double)(i + j));
                }

                // The factor on the equity ratio is sqrt(2) - 1 ≈ 0.414 here instead of 0.5.
                float temp16 = (float)(Math.Sqrt(2) - 1) * (m + 0.0008f) / ((equities[o.PlayerName] as EquityRecord).Equity + 0.0008f);
                if (Convert.ToDouble(o.StreetBets[o.PlayerName]) == 0)
                {
                    temp10 = temp16 * (1f - 1f / ((p - temp11) / (float)(n2 + temp11) + 1));
                    temp14 = temp16 * (1f - 1f / ((p - temp11) / (float)(o.Amount + temp11) + 1));
                }
                else
                {
                    temp10 = temp16 * (1f - 1f / ((float)p / (float)n2 + 1));
                    temp14 = temp16 * (1f - 1f / ((float)p / (float)o.Amount + 1));
                }
                yn.BetSize = (int)Convert.ToDouble(o.StreetBets[o.PlayerName]) + n2;
            }

            // temp9 is weighted by i and temp10 by j, then divided by i + j. With i = j = 1, temp9
            // = 0.25 and temp10 = 0.15, Confidence is 0.20. Rate does the same with the
            // o.Amount-based terms.
            yn.Confidence = (i * temp9 + j * temp10) / (i + j);
            yn.Rate = (i * temp13 + j * temp14) / (i + j);
            PlayerState temp17 = e.Players[e.HeroName] as PlayerState;
            // Evaluate runs once with true and once with false for this street. The two rankings,
            // held as outOfPosition and position, drive the rank checks below.
            HandRanking outOfPosition = HandEvaluator.Evaluate(e, o.Street, true);
            HandRanking position = HandEvaluator.Evaluate(e, o.Street, false);
            if (o.PlayerName == e.HeroName)
            {
                Trace(o.Street == 1 ? StringTable.Get(156386) : o.Street == 2 ? StringTable.Get(156372) : StringTable.Get(156356));
            }

            // Position keeps the size chosen above. Street rules below may replace it, and BetSize
            // may take the fallback next.
            yn.Position = yn.BetSize;

            if (doNotContinue)
            {
                // With p + q = 240, BetSize becomes 180.
                yn.BetSize = (int)Math.Round(0.75 * (p + q));
            }

            bool hasmt = false;

            // temp21 is the hero's hole-card percentile times 100, rounded to a whole number, so
            // 0.034 becomes 3. It is always the hero's, even for another player's action. Lower
            // values select larger fractions and multipliers below.
            double temp21 = Math.Round(Convert.ToDouble(e.HandPercentiles[(e.Players[e.HeroName] as PlayerState).HoleCards]) * 100);

            if (o.Street == 1 || o.Street == 2)
            {
                if (o.PlayerName == e.HeroName)
                {
                    HasStackDepth(e, 200, o.Street, false);
                    if (temp21 <= 6)
                    {
                        HasStackDepth(e, 200, o.Street, false);
                    }
                }
            }

            // Street 1 hero rules choose temp22, a pot fraction for Position, and may set Title.
            // When several title checks fire, the last one wins. Several later checks run only
            // while hasmt is still false.
            if (o.Street == 1 && o.PlayerName == e.HeroName)
            {
                double temp22 = 0;

                string temp19;

                if (HasPairedHand(e, e.Players[e.HeroName] as PlayerState, true) && IsDryBoard(e) && IsUnopened(e, o))
                {
                    bool inmethand = false;
                    // Compares characters 0 and 2 of the hole-card string. inmethand is then true
                    // only if that character also sits at position 0, 2 or 4 of BoardCards[1].
                    inmethand = ((temp17.HoleCards[0].Equals(temp17.HoleCards[2])));

                    if (inmethand)
                    {
                        inmethand = temp17.HoleCards[0].Equals(e.BoardCards[1][0]) || temp17.HoleCards[0].Equals(e.BoardCards[1][2]) || temp17.HoleCards[0].Equals(e.BoardCards[1][4]);
                    }

                    // Inside the HasPairedHand, IsDryBoard and IsUnopened gate, a title is set
                    // when CheckAggression returns false and either outOfPosition has no pair or
                    // the hole characters match each other but no board character.
                    if ((outOfPosition.Rank == Calculator.postflophand.kNoPair) || (((temp17.HoleCards[0].Equals(temp17.HoleCards[2]))) && !inmethand))
                    {
                        bool j2pu;

                        if (!CheckAggression(e, out j2pu))
                        {
                            Trace(StringTable.Get(156400));
                            temp19 = StringTable.Get(156618);
                            yn.Title = temp19;
                        }
                    }
                }

                // With an aggressor and an unopened spot, a pair or better in the position ranking
                // gives a 0.6 fraction and a title.
                if ((FindAggressor(e, o) != null) && IsUnopened(e, o))
                {
                    if ((position.Rank == Calculator.postflophand.kPair) || (position.Rank == Calculator.postflophand.k2Pair) || (position.Rank == Calculator.postflophand.k3ofKind) || (position.Rank == Calculator.postflophand.k4ofKind))
                    {
                        temp22 = 0.6;
                        Trace(StringTable.Get(156628));
                        hasmt = true;
                        yn.Title = StringTable.Get(156948);
                    }
                }

                // LabelTexts is indexed by player count and the hero's seat. The flush, straight
                // and kNoDraw check runs only when the label is neither of two looked-up strings.
                // It titles on any opponent action with the matching name whose amount is no more
                // than p.
                string test = ValueTables.LabelTexts[e.Players.Count, (e.Players[e.HeroName] as PlayerState).Seat];

                if (!test.Equals(StringTable.Get(156958)) && !test.Equals(StringTable.Get(156966)))
                {
                    if (outOfPosition.Rank == Calculator.postflophand.kFlush || outOfPosition.Rank == Calculator.postflophand.kNoDraw || outOfPosition.Rank == Calculator.postflophand.kStraight)
                    {
                        foreach (ActionRecord tr in GetStreetActions(e, o))
                        {
                            if (!tr.PlayerName.Equals(e.HeroName) && tr.ActionName.Equals(StringTable.Get(156974)))
                            {
                                if (tr.Amount <= p)
                                {
                                    Trace(StringTable.Get(156986));
                                    string temp24 = StringTable.Get(157286);
                                    yn.Title = temp24;
                                }
                            }
                        }
                    }
                }

                bool f;
                f = false;

                // f reflects only the hero's last preflop action, since each hero action
                // overwrites it.
                foreach (ActionRecord tr in e.PreflopActions)
                {
                    if (tr.PlayerName == e.HeroName)
                    {
                        f = tr.ActionName.Equals(StringTable.Get(157298));
                    }
                }

                if (!hasmt)
                {
                    // Without an earlier fraction, a pair or better in position gives 2/3. The
                    // title also needs f and an unopened spot.
                    if (position.Rank == Calculator.postflophand.kPair || position.Rank == Calculator.postflophand.k2Pair || position.Rank == Calculator.postflophand.k3ofKind || position.Rank == Calculator.postflophand.k4ofKind)
                    {
                        temp22 = 2.0 / 3;
                        hasmt = true;

                        if (f && IsUnopened(e, o))
                        {
                            Trace(StringTable.Get(157314));
                            string temp24 = StringTable.Get(157470);
                            yn.Title = temp24;
                        }
                    }
                }

                if (!hasmt)
                {
                    if (f)
                    {
                        int i3of = 0;

                        Boolean good;

                        // Counts J, Q, K or A among the rank characters of BoardCards[1]. The
                        // title needs three distinct ranks, exactly one such card, no pair or
                        // better out of position, and an unopened spot. It sets no fraction.
                        for (int ii = 0; ii <= 4; ii += 2) { if (e.BoardCards[1][ii].Equals('J') || e.BoardCards[1][ii].Equals('Q') || e.BoardCards[1][ii].Equals('K') || e.BoardCards[1][ii].Equals('A')) { i3of++; } }
                        good = false;
                        if ((outOfPosition.Rank == Calculator.postflophand.kPair) || (outOfPosition.Rank == Calculator.postflophand.k2Pair) || (outOfPosition.Rank == Calculator.postflophand.k3ofKind) || (outOfPosition.Rank == Calculator.postflophand.k4ofKind))
                        {
                            good = true;
                        }

                        if (!e.BoardCards[1][0].Equals(e.BoardCards[1][2]) && !e.BoardCards[1][0].Equals(e.BoardCards[1][4]) && !e.BoardCards[1][2].Equals(e.BoardCards[1][4]) && i3of == 1 && !good && IsUnopened(e, o))
                        {
                            Trace(StringTable.Get(157480));
                            string temp24 = StringTable.Get(157824);
                            yn.Title = temp24;
                        }
                    }
                }

                if (!hasmt)
                {
                    // Percentile tiers: 3 or less gives 0.7, and 4 or 5 gives 0.66. These rise to
                    // 0.8 and 0.75 when HasStackDepth(e, 200, street, true) holds.
                    if (!HasStackDepth(e, 200, o.Street, true))
                    {
                        if (temp21 <= 3)
                        {
                            temp22 = 0.7;
                            hasmt = true;
                        }
                        else if (temp21 == 4 || temp21 == 5)
                        {
                            temp22 = 0.66;
                            hasmt = true;
                        }
                    }
                    else
                    {
                        if (temp21 <= 3)
                        {
                            temp22 = 0.8;
                            hasmt = true;
                        }
                        else if (temp21 == 4 || temp21 == 5)
                        {
                            temp22 = 0.75;
                            hasmt = true;
                        }
                    }
                }

                if (!hasmt)
                {
                    // With the HasPairedHand(true) result, at most two other active players, and
                    // either a flush-type rank or a draw, an advice is added and the fraction is
                    // set to 2/3.
                    if (HasPairedHand(e, e.Players[e.HeroName] as PlayerState, true) && CountActivePlayers(e, o) - 1 <= 2)
                    {
                        if (outOfPosition.Rank == Calculator.postflophand.kFlush || outOfPosition.Rank == Calculator.postflophand.kNoDraw || HasDraw(e, e.HeroName, o.Street))
                        {
                            advancedAdvices.Add(StringTable.Get(157834));
                            hasmt = true;
                            temp22 = 2.0 / 3;
                        }
                    }
                }

                if (IsUnopened(e, o) && HasPairedHand(e, temp17, false) && CountActivePlayers(e, o) == 2)
                {
                    if (outOfPosition.HasStraightDraw || HasDraw(e, e.HeroName, o.Street))
                    {
                        Trace(StringTable.Get(158292));
                        string temp24 = StringTable.Get(158506);
                        yn.Title = temp24;
                    }
                }

                // Applies in a single-raised pot with an A among the flop rank characters and no
                // pair in position. The title is set only if no opponent from GetOpponents(e, o,
                // false) has Statistics.CallAmount above 2.4; its text depends on IsUnopened.
                if (IsSingleRaisedPot(e, o, true))
                {
                    if ((e.BoardCards[1][0].Equals('A') || e.BoardCards[1][2].Equals('A') || e.BoardCards[1][4].Equals('A')) && position.Rank == Calculator.postflophand.kNoPair)
                    {
                        List<PlayerState> doubleEvalCheck = GetOpponents(e, o, false);

                        bool ame = true;
                        foreach (PlayerState hc in doubleEvalCheck)
                        {
                            if (hc.Statistics.CallAmount > 2.4)
                            {
                                ame = false;
                                break;
                            }
                        }

                        if (ame)
                        {
                            Trace(StringTable.Get(158516));
                            yn.Title = IsUnopened(e, o) ? StringTable.Get(158730) : StringTable.Get(158718);
                        }
                    }
                }

                if (hasmt)
                {
                    // Position = street bet + round(2q + p * temp22). With street bet 0, q = 0, p
                    // = 200 and temp22 = 2/3, Position is 133.
                    yn.Position = (int)Convert.ToDouble(o.StreetBets[o.PlayerName]) + (int)Math.Round(q + (p * temp22 + q));
                }
            }

            // Street 3 hero tiers by temp21: up to 2 starts at 0.80, up to 6 at 0.72, 10 at 0.66,
            // 16 at 0.6, 22 at 0.52 and 28 at 0.42; above 28 there is no fraction. Only the first
            // matching MatchesHandClass adjustment in a tier applies. temp21 = 8 with the first
            // class matched gives 0.74, so p = 200 and q = 0 yield a Position of 148.
            if (o.Street == 3 && o.PlayerName == e.HeroName)
            {
                double temp22 = 0;

                hasmt = true;
                if (temp21 <= 2)
                {
                    temp22 = 0.80;
                    if (MatchesHandClass(e, o, new string[] { StringTable.Get(158744), StringTable.Get(158762) }))
                    {
                        temp22 += 0.15;
                    }
                    else if (MatchesHandClass(e, o, new string[] { StringTable.Get(158776) }))
                    {
                        temp22 += 0.08;
                    }
                }
                else if (temp21 <= 6)
                {
                    temp22 = 0.72;
                    if (MatchesHandClass(e, o, new string[] { StringTable.Get(158788), StringTable.Get(158806) }))
                    {
                        temp22 += 0.1;
                    }
                    else if (MatchesHandClass(e, o, new string[] { StringTable.Get(158820) }))
                    {
                        temp22 += 0.05;
                    }
                    else if (MatchesHandClass(e, o, new string[] { StringTable.Get(158832) }))
                    {
                        temp22 -= 0.05;
                    }
                }
                else if (temp21 <= 10)
                {
                    temp22 = 0.66;
                    if (MatchesHandClass(e, o, new string[] { StringTable.Get(158842), StringTable.Get(158860) }))
                    {
                        temp22 += 0.08;
                    }
                    else if (MatchesHandClass(e, o, new string[] { StringTable.Get(158874) }))
                    {
                        temp22 += 0.04;
                    }
                    else if (MatchesHandClass(e, o, new string[] { StringTable.Get(158886) }))
                    {
                        temp22 -= 0.06;
                    }
                    else if (MatchesHandClass(e, o, new string[] { StringTable.Get(158896) }))
                    {
                        temp22 -= 0.04;
                    }
                }
                else if (temp21 <= 16)
                {
                    temp22 = 0.6;
                    if (MatchesHandClass(e, o, new string[] { StringTable.Get(158918) }))
                    {
                        temp22 += 0.04;
                    }
                    else if (MatchesHandClass(e, o, new string[] { StringTable.Get(158932) }))
                    {
                        temp22 -= 0.06;
                    }
                    else if (MatchesHandClass(e, o, new string[] { StringTable.Get(158942) }))
                    {
                        temp22 -= 0.02;
                    }
                }
                else if (temp21 <= 22)
                {
                    temp22 = 0.52;
                    if (MatchesHandClass(e, o, new string[] { StringTable.Get(158964) }))
                    {
                        temp22 -= 0.08;
                    }
                    else if (MatchesHandClass(e, o, new string[] { StringTable.Get(158974) }))
                    {
                        temp22 -= 0.02;
                    }
                }
                else if (temp21 <= 28)
                {
                    temp22 = 0.42;
                    if (MatchesHandClass(e, o, new string[] { StringTable.Get(158996) }))
                    {
                        temp22 -= 0.06;
                    }
                    else if (MatchesHandClass(e, o, new string[] { StringTable.Get(159006) }))
                    {
                        temp22 -= 0.02;
                    }
                }
                else
                {
                    hasmt = false;
                }

                if (hasmt)
                {
                    Trace(StringTable.Get(159028) + temp22 + StringTable.Get(159072));
                    yn.Position = (int)Convert.ToDouble(o.StreetBets[o.PlayerName]) + (int)Math.Round(q + (p * temp22 + q));
                }
            }

            if (o.Street == 2 && o.PlayerName == e.HeroName)
            {
                string temp25;
                double temp22 = 0;

                // Writes Position directly with a 0.63 fraction. A later hasmt fraction on this
                // street overwrites it.
                if (FindPreflopRaiser(e, o) != null && IsFirstToAct(e) && IsTurnBlank(e) && IsUnopened(e, o))
                {
                    yn.Position = (int)Convert.ToDouble(o.StreetBets[o.PlayerName]) + (int)Math.Round(q + p * 0.63 + q);
                    temp25 = StringTable.Get(159100);
                    yn.Title = temp25;

                    Trace(StringTable.Get(159110));

                    advancedAdvices.Add(StringTable.Get(159468));
                }

                // sba is true when any preflop action has the looked-up name.
                bool sba = false;
                foreach (ActionRecord tr in e.PreflopActions)
                {
                    if (tr.ActionName.Equals(StringTable.Get(159804)))
                    {
                        sba = true;
                        break;
                    }
                }

                if (sba && HasDraw(e, e.HeroName, o.Street))
                {
                    bool j4f = false;

                    // j4f ends as whether the last opponent action before o on this street has the
                    // matching name. Hero actions leave it unchanged.
                    foreach (ActionRecord tr in e.StreetActions[o.Street])
                    {
                        if (tr.Equals(o))
                        {
                            break;
                        }

                        if (!tr.PlayerName.Equals(e.HeroName))
                        {
                            j4f = tr.ActionName.Equals(StringTable.Get(159820));
                        }
                    }

                    j4f = j4f && IsUnopened(e, o);

                    if (j4f)
                    {
                        Trace(StringTable.Get(159836));
                        temp25 = StringTable.Get(160126);
                        yn.Title = temp25;
                    }
                }

                // A true ShouldProbe sets a 0.6 fraction, so the following block is skipped.
                if (ShouldProbe(o, e, equities))
                {
                    Trace(StringTable.Get(160136));
                    temp22 = 0.6;
                    hasmt = true;
                }

                if (!hasmt)
                {
                    // ppl counts non-hero players marked InHand on the first action of street 1.
                    int ppl = 0;
                    foreach (string temp26 in e.Players.Keys)
                    {
                        if ((bool)e.StreetActions[1][0].InHand[temp26] && !temp26.Equals(e.HeroName))
                        {
                            ppl++;
                        }
                    }

                    // This advice needs one opponent, a draw on street 2, at most one preflop
                    // action with the matching name, every street 1 action matching another name,
                    // and an unopened spot.
                    if (ppl == 1 && HasDraw(e, e.HeroName, 2))
                    {
                        int possa = 0;
                        foreach (ActionRecord tr in e.PreflopActions)
                        {
                            if (tr.ActionName.Equals(StringTable.Get(160838)))
                            {
                                possa++;
                            }
                        }

                        if (possa <= 1)
                        {
                            bool allok = true;
                            foreach (ActionRecord tr in e.StreetActions[1])
                            {
                                if (!tr.ActionName.Equals(StringTable.Get(160854)))
                                {
                                    allok = false;
                                    break;
                                }
                            }

                            if (allok && IsUnopened(e, o))
                            {
                                yn.Title = StringTable.Get(160870);
                                temp22 = 2.0 / 3;
                                hasmt = true;
                                advancedAdvices.Add(StringTable.Get(160880));

                                Trace(StringTable.Get(161196));
                            }
                        }
                    }

                    // Runs whenever no fraction existed before this block, and can overwrite the
                    // title set just above.
                    if (IsUnopened(e, o))
                    {
                        if (outOfPosition.HasStraightDraw || HasDraw(e, e.HeroName, 2))
                        {
                            Trace(StringTable.Get(161750));
                            yn.Title = StringTable.Get(161872);
                        }
                    }
                }

                // These percentile tiers override any fraction chosen earlier on street 2.
                if (temp21 <= 3)
                {
                    Trace(StringTable.Get(161882));
                    temp22 = 0.7;
                    hasmt = true;
                }
                else if (temp21 == 4 || temp21 == 5)
                {
                    Trace(StringTable.Get(161964));
                    temp22 = 0.66;
                    hasmt = true;
                }

                bool unraised = true;

                // unraised stays true when no action before o on this street has the matching
                // name.
                foreach (ActionRecord tr in e.StreetActions[o.Street])
                {
                    if (tr.Equals(o))
                    {
                        break;
                    }

                    if (tr.ActionName.Equals(StringTable.Get(162054)))
                    {
                        unraised = false;
                        break;
                    }
                }

                if (unraised)
                {
                    PlayerState oppo = null;
                    List<string> oo = new List<string>();
                    // oo collects distinct player names across every action on this street,
                    // including those after o. oppo is the last distinct non-hero player seen.
                    foreach (ActionRecord tr in e.StreetActions[o.Street])
                    {
                        if (!oo.Contains(tr.PlayerName))
                        {
                            oo.Add(tr.PlayerName);
                            if (tr.PlayerName != e.HeroName)
                            {
                                oppo = e.Players[tr.PlayerName] as PlayerState;
                            }
                        }
                    }

                    // With two players on this street and Verbose off, the opponent's type and the
                    // percentile band override the fraction. Without HasStackDepth(e, 100, ...),
                    // bands 18–24, 12–17, 6–11 and 5 or less give 0.5, 0.6, 0.66 and 0.76. With
                    // it, two types get 0.8 and all others get 2/3.
                    if (oo.Count == 2)
                    {
                        string temp27 = PlayerState.GetPlayerType(e.PlayerTypeSettings, oppo).ToLower();

                        if (!SolverOptions.Flags.Verbose)
                        {
                            if (!HasStackDepth(e, 100, o.Street, true))
                            {
                                if ((temp27.Equals(StringTable.Get(162066)) || temp27.Equals(StringTable.Get(162084)) || temp27.Equals(StringTable.Get(162096))) && temp21 >= 18 && temp21 <= 24)
                                {
                                    Trace(StringTable.Get(162110));
                                    temp22 = 0.5;
                                    hasmt = true;
                                }
                                else if ((temp27.Equals(StringTable.Get(162502)) || temp27.Equals(StringTable.Get(162520)) || temp27.Equals(StringTable.Get(162532))) && temp21 >= 12 && temp21 <= 17)
                                {
                                    Trace(StringTable.Get(162546));
                                    temp22 = 0.6;
                                    hasmt = true;
                                }
                                else if ((temp27.Equals(StringTable.Get(162936)) || temp27.Equals(StringTable.Get(162954)) || temp27.Equals(StringTable.Get(162966))) && temp21 >= 6 && temp21 <= 11)
                                {
                                    Trace(StringTable.Get(162980));
                                    temp22 = 0.66;
                                    hasmt = true;
                                }
                                else if ((temp27.Equals(StringTable.Get(163370)) || temp27.Equals(StringTable.Get(163388)) || temp27.Equals(StringTable.Get(163400))) && temp21 <= 5)
                                {
                                    Trace(StringTable.Get(163414));
                                    temp22 = 0.76;
                                    hasmt = true;
                                }
                            }
                            else
                            {
                                if (temp27.Equals(StringTable.Get(163768)) || temp27.Equals(StringTable.Get(163780)))
                                {
                                    Trace(StringTable.Get(163794));
                                    temp22 = 0.8;
                                    hasmt = true;
                                }
                                else
                                {
                                    Trace(StringTable.Get(164094));
                                    temp22 = 2.0 / 3;
                                    hasmt = true;
                                }
                            }
                        }
                    }
                }

                if (hasmt)
                {
                    yn.Position = (int)Convert.ToDouble(o.StreetBets[o.PlayerName]) + (int)Math.Round(q + (p * temp22 + q));
                }
            }

            // Both sizes are capped at GetMaxBet, for the hero only.
            if (o.PlayerName == e.HeroName)
            {
                int temp23;
                temp23 = GetMaxBet(e, o.PlayerName, o);

                yn.BetSize = yn.BetSize > temp23 ? temp23 : yn.BetSize;
                yn.Position = yn.Position > temp23 ? temp23 : yn.Position;
            }

            // Threshold and Score scale Confidence and Rate by the raise share: the amount over
            // the call, divided by that amount plus the pot after the bet. Threshold uses n2 even
            // if BetSize or Position changed. With n2 = 213, q = 40 and p = 200: 173 / (173 + 413)
            // ≈ 0.295.
            yn.Threshold = yn.Confidence * (n2 - q) / (n2 - q + (p + n2));
            yn.Score = yn.Rate * (o.Amount - q) / (o.Amount - q + (p + o.Amount));

            // Hero adjustments below multiply the scores in sequence, so their factors compound.
            // The first group runs only on street 3.
            if (o.PlayerName.Equals(e.HeroName))
            {
                if (o.Street == 3)
                {
                    PlayerState firstc = FindFirstCaller(e, o);
                    if (firstc != null)
                    {
                        string fc = PlayerState.GetPlayerType(e.PlayerTypeSettings, firstc).ToLower();
                        // Ratio alone is cut to 60 percent when the first caller has either of two
                        // types and the board is a flush or straight board.
                        if (fc.Equals(StringTable.Get(164402)) || fc.Equals(StringTable.Get(164414)))
                        {
                            if (IsFlushBoard(e, o.Street, false) || IsStraightBoard(e, o.Street, false))
                            {
                                Trace(StringTable.Get(164428));
                                yn.Ratio *= 0.6f;
                            }
                        }
                    }

                    // Without a nut advantage on a straight or flush board, and without such a
                    // made rank, the title changes only for percentiles of 16 or more.
                    if (!HasNutAdvantage(e, o.Street))
                    {
                        if (IsStraightBoard(e, 3, false) || IsFlushBoard(e, 3, false))
                        {
                            if (outOfPosition.Rank != Calculator.postflophand.kFlush && outOfPosition.Rank != Calculator.postflophand.kStraight && outOfPosition.Rank != Calculator.postflophand.kNoDraw)
                            {
                                Trace(StringTable.Get(164650));
                                if (temp21 >= 16)
                                {
                                    yn.Title = StringTable.Get(165086);
                                }
                            }
                        }
                    }

                    if (o.AggressorName != null)
                    {
                        PlayerState oppo = e.Players[o.AggressorName] as PlayerState;

                        // One aggressor type scales the five scores by 0.8. Score is not changed
                        // here or by any later multiplier.
                        if (PlayerState.GetPlayerType(e.PlayerTypeSettings, oppo).ToLower().Equals(StringTable.Get(165100)))
                        {
                            double mult = 0.8;

                            yn.Confidence *= (float)mult;
                            yn.Rate *= (float)mult;
                            yn.Margin *= (float)mult;
                            yn.Threshold *= (float)mult;
                            yn.Ratio *= (float)mult;

                            Trace(StringTable.Get(165110));
                        }
                    }

                    PlayerState anotherBBEDef = null;
                    Hashtable checkedPlayers = new Hashtable();
                    // Finds the first opponent who, before o, made an action with one name and
                    // later one with another. Hashtable.Add throws ArgumentException if the same
                    // player has two actions with the first name before o.
                    foreach (ActionRecord tr in e.StreetActions[o.Street])
                    {
                        if (tr.Equals(o))
                        {
                            break;
                        }

                        if (!tr.PlayerName.Equals(e.HeroName))
                        {
                            if (tr.ActionName.Equals(StringTable.Get(165254)))
                            {
                                checkedPlayers.Add(tr.PlayerName, null);
                            }
                            else if (tr.ActionName.Equals(StringTable.Get(165270)))
                            {
                                if (checkedPlayers.ContainsKey(tr.PlayerName))
                                {
                                    anotherBBEDef = e.Players[tr.PlayerName] as PlayerState;
                                    break;
                                }
                            }
                        }
                    }

                    if (anotherBBEDef != null)
                    {
                        Trace(StringTable.Get(165286));
                        // The multiplier is 0.2, 0.3 or 0.35 for three pairs of types, and 1
                        // otherwise. IsActive is set whatever the type, and Ratio is left alone.
                        float mult = 1;

                        string orgle = PlayerState.GetPlayerType(e.PlayerTypeSettings, anotherBBEDef).ToLower();

                        if (orgle.Equals(StringTable.Get(165410)) || orgle.Equals(StringTable.Get(165432)))
                        {
                            mult = 0.2f;
                        }
                        else if (orgle.Equals(StringTable.Get(165442)) || orgle.Equals(StringTable.Get(165454)))
                        {
                            mult = 0.3f;
                        }
                        else if (orgle.Equals(StringTable.Get(165468)) || orgle.Equals(StringTable.Get(165478)))
                        {
                            mult = 0.35f;
                        }
                        yn.IsActive = true;

                        yn.Confidence *= (float)mult;
                        yn.Rate *= (float)mult;
                        yn.Margin *= (float)mult;
                        yn.Threshold *= (float)mult;
                    }

                    PlayerState operfg = null;
                    // operfg ends as the last opponent in GetStreetActions with the matching
                    // action name and one of two types.
                    foreach (ActionRecord tr in GetStreetActions(e, o))
                    {
                        if (!tr.PlayerName.Equals(e.HeroName) && tr.ActionName.Equals(StringTable.Get(165496)))
                        {
                            PlayerState heroh = e.Players[tr.PlayerName] as PlayerState;

                            string eh = PlayerState.GetPlayerType(e.PlayerTypeSettings, heroh).ToLower();

                            if (eh.Equals(StringTable.Get(165508)) || eh.Equals(StringTable.Get(165520)))
                            {
                                operfg = heroh;
                            }
                        }
                    }

                    if (operfg != null)
                    {
                        if (!IsUnopened(e, o))
                        {
                            double mult = 0.7;

                            yn.Confidence *= (float)mult;
                            yn.Rate *= (float)mult;
                            yn.Margin *= (float)mult;
                            yn.Threshold *= (float)mult;

                            Trace(StringTable.Get(165534));

                            // A reliable opponent with TieRate at most 2.5 cuts Margin by a
                            // further 20 percent, to 0.7 * 0.8 = 0.56 overall, and adds an advice.
                            if (operfg.IsReliable() && operfg.Statistics.TieRate <= 2.5)
                            {
                                yn.Margin *= 0.8f;
                                advancedAdvices.Add(StringTable.Get(165708));
                                Trace(StringTable.Get(166348));
                            }
                        }
                    }

                    // k4s stays true when every other player marked InHand in o has one of two
                    // types, including when there are none.
                    bool k4s = true;
                    foreach (string temp26 in e.Players.Keys)
                    {
                        if (!temp26.Equals(e.HeroName))
                        {
                            if ((bool)o.InHand[temp26])
                            {
                                string vf = PlayerState.GetPlayerType(e.PlayerTypeSettings, e.Players[temp26] as PlayerState).ToLower();

                                if (!vf.Equals(StringTable.Get(166546)) && !vf.Equals(StringTable.Get(166558)))
                                {
                                    k4s = false;
                                    break;
                                }
                            }
                        }
                    }

                    if (k4s)
                    {
                        if (IsUnopened(e, o))
                        {
                            double oMult = 1;

                            // Percentiles above 6 raise the scores: up to 10 by 1.4, 16 by 1.3, 22
                            // by 1.2 and 28 by 1.1. Percentiles of 6 or less, and above 28, keep
                            // 1.
                            if (temp21 > 6)
                            {
                                if (temp21 <= 10)
                                {
                                    Trace(StringTable.Get(166572));
                                    oMult = 1.4;
                                }
                                else if (temp21 <= 16)
                                {
                                    Trace(StringTable.Get(166710));
                                    oMult = 1.3;
                                }
                                else if (temp21 <= 22)
                                {
                                    Trace(StringTable.Get(166848));
                                    oMult = 1.2;
                                }
                                else if (temp21 <= 28)
                                {
                                    Trace(StringTable.Get(166986));
                                    oMult = 1.1;
                                }
                            }

                            yn.Confidence *= (float)oMult;
                            yn.Rate *= (float)oMult;
                            yn.Margin *= (float)oMult;
                            yn.Threshold *= (float)oMult;
                            yn.Ratio *= (float)oMult;
                        }
                    }
                }

                bool lt2;

                // & evaluates both operands left to right, so CheckAggression sets lt2 before it
                // is read. The 0.75 cut skips street 3.
                if (CheckAggression(e, out lt2) & lt2 && o.Street != 3)
                {
                    float mult = 0.75f;

                    Trace(StringTable.Get(167124) + (lt2 ? StringTable.Get(167176) : "") + StringTable.Get(167204) + mult);

                    yn.Confidence *= mult;
                    yn.Rate *= mult;
                    yn.Margin *= mult;
                    yn.Threshold *= mult;
                    yn.Ratio *= mult;
                }
                else if (CheckAggression(e, out lt2) && temp21 < 10.65)
                {
                    // CheckAggression is called again. temp21 is whole-numbered, so below 10.65
                    // means 10 or less. note carries the tier bound into the trace text.
                    int note = -1;
                    float mult = 1;
                    if (temp21 <= 3)
                    {
                        mult = 0.92f;
                        note = 3;
                    }
                    else if (temp21 <= 5)
                    {
                        mult = 0.85f;
                        note = 5;
                    }
                    else if (temp21 <= 7)
                    {
                        mult = 0.76f;
                        note = 7;
                    }
                    else if (temp21 <= 10)
                    {
                        mult = 0.75f;
                        note = 10;
                    }
                    else
                    {
                        mult = 0.68f;
                    }
                    Trace(StringTable.Get(167250) + (note != -1 ? StringTable.Get(167290) + note.ToString() : StringTable.Get(167280)) + StringTable.Get(167300) + mult.ToString());

                    yn.Confidence *= mult;
                    yn.Rate *= mult;
                    yn.Margin *= mult;
                    yn.Threshold *= mult;
                    yn.Ratio *= mult;
                }
                else if (GetOpponents(e, o, true).Count > 2)
                {
                    // With more than two opponents from GetOpponents(e, o, true) and a percentile
                    // above 6, a TuningParams multiplier is chosen by whether temp21 is 12 or less
                    // and by IsInLatePosition.
                    bool ly = IsInLatePosition(e, o);

                    if (temp21 > 6 && TuningParams.UseMultiwayScaling)
                    {
                        float mult = temp21 <= 12 ? (ly ? (float)TuningParams.MultiwayLowLate : (float)TuningParams.MultiwayLow) : (ly ? (float)TuningParams.MultiwayHighLate : (float)TuningParams.MultiwayHigh);

                        Trace(StringTable.Get(167340) + mult.ToString());

                        yn.Confidence *= mult;
                        yn.Rate *= mult;
                        yn.Margin *= mult;
                        yn.Threshold *= mult;
                        yn.Ratio *= mult;
                    }
                    bool hs = false;
                    // hs reflects only the last earlier action with either name, and is evaluated
                    // only with Verbose off. A match on the type raises the scores by 25 percent.
                    foreach (ActionRecord tr in e.StreetActions[o.Street])
                    {
                        if (tr.Equals(o))
                        {
                            break;
                        }

                        if (tr.ActionName.Equals(StringTable.Get(167426)) || tr.ActionName.Equals(StringTable.Get(167442)))
                        {
                            if (!SolverOptions.Flags.Verbose)
                            {
                                hs = PlayerState.GetPlayerType(e.PlayerTypeSettings, e.Players[tr.PlayerName] as PlayerState).ToLower().Equals(StringTable.Get(167454));
                            }
                        }
                    }

                    if (hs)
                    {
                        float mult = 1.25f;

                        Trace(StringTable.Get(167468) + mult.ToString());

                        yn.Confidence *= mult;
                        yn.Rate *= mult;
                        yn.Margin *= mult;
                        yn.Threshold *= mult;
                        yn.Ratio *= mult;
                    }
                }

                if (o.Street == 1)
                {
                    string heroCards = (e.Players[e.HeroName] as PlayerState).HoleCards;

                    // A pocket pair whose rank character is on BoardCards[1], in a single-raised
                    // pot, gets fixed low values. Threshold and Ratio keep their earlier values.
                    if (heroCards[0].Equals(heroCards[2]))
                    {
                        if (heroCards[0].Equals(e.BoardCards[1][0]) || heroCards[0].Equals(e.BoardCards[1][2]) || heroCards[0].Equals(e.BoardCards[1][4]))
                        {
                            if (IsSingleRaisedPot(e, o, false))
                            {
                                Trace(StringTable.Get(167576));

                                yn.Confidence = 0.03f;
                                yn.Rate = 0.03f;
                                yn.Margin = 0.06f;
                            }
                        }
                    }

                    // Trips out of position without a pocket pair doubles the five scores. This
                    // rule and the one above cannot both fire, since one needs equal hole
                    // characters and the other unequal.
                    if (outOfPosition.Rank == Calculator.postflophand.k3ofKind)
                    {
                        if (!heroCards[0].Equals(heroCards[2]))
                        {
                            Trace(StringTable.Get(167892));
                            yn.Confidence *= 2f;
                            yn.Rate *= 2f;
                            yn.Margin *= 2f;
                            yn.Threshold *= 2f;
                            yn.Ratio *= 2f;
                        }
                    }

                    bool drowsy = HasPairedHand(e, e.Players[e.HeroName] as PlayerState, false);
                    if (!drowsy)
                    {
                        HasOvercards(e, e.HeroName, o.Street);
                    }
                }
                else if (o.Street == 2)
                {
                    // A turn bettor of the matching type adds advice and scales the scores by 0.7,
                    // or by 0.5 above percentile 22.
                    PlayerState x_x = FindTurnBettor(e, o);
                    if (x_x != null)
                    {
                        if (PlayerState.GetPlayerType(e.PlayerTypeSettings, x_x).ToLower().Equals(StringTable.Get(168194)))
                        {
                            advancedAdvices.Add(StringTable.Get(168204));

                            float mult = 0.7f;
                            if (temp21 > 22)
                            {
                                mult = 0.5f;
                                Trace(StringTable.Get(168532));
                            }
                            else
                            {
                                Trace(StringTable.Get(168696));
                            }

                            yn.Confidence *= mult;
                            yn.Rate *= mult;
                            yn.Margin *= mult;
                            yn.Threshold *= mult;
                            yn.Ratio *= mult;
                        }
                    }
                }
            }

            // Only an upper cap of 1 applies; nothing is floored, and Score is not capped.
            if (yn.Confidence > 1)
            {
                yn.Confidence = 1;
            }

            if (yn.Rate > 1)
            {
                yn.Rate = 1;
            }

            if (yn.Margin > 1)
            {
                yn.Margin = 1;
            }

            if (yn.Threshold > 1)
            {
                yn.Threshold = 1;
            }

            if (yn.Ratio > 1)
            {
                yn.Ratio = 1;
            }

            // t is the hero or villain exponent from TuningParams.
            double t = o.PlayerName.Equals(e.HeroName) ? TuningParams.HeroExponent : TuningParams.VillainExponent;

            if (!TuningParams.DisableCalibration)
            {
                // Each score is raised to 1 + (i + j - 1) * t. One opponent leaves it unchanged;
                // more opponents shrink values below 1. With i + j = 3 and t = 0.25, the exponent
                // is 1.5 and 0.5 becomes about 0.354.
                yn.Confidence = (float)Math.Pow(yn.Confidence, 1 + (i + j - 1) * t);
                yn.Rate = (float)Math.Pow(yn.Rate, 1 + (i + j - 1) * t);
                yn.Margin = (float)Math.Pow(yn.Margin, 1 + (i + j - 1) * t);
                yn.Ratio = (float)Math.Pow(yn.Ratio, 1 + (i + j - 1) * t);
                yn.Threshold = (float)Math.Pow(yn.Threshold, 1 + (i + j - 1) * t);
            }

            if (!TuningParams.DisableCalibration)
            {
                // Logistic recalibration: the logit is multiplied by the hero or villain slope and
                // mapped back with exp(z)/(exp(z)+1). With x = 0.354 and slope 1.2:
                // ln(0.354/0.646) ≈ -0.601, times 1.2 is -0.722, giving about 0.327. Values of
                // exactly 0 or 1 are skipped, where the log would be infinite. Only Confidence,
                // Rate and Margin get this step.
                if (yn.Confidence > 0 && yn.Confidence < 1)
                {
                    double temp20 = (o.PlayerName.Equals(e.HeroName) ? TuningParams.HeroSlope : TuningParams.VillainSlope) * Math.Log(yn.Confidence / (1 - yn.Confidence));
                    yn.Confidence = (float)(Math.Exp(temp20) / (Math.Exp(temp20) + 1));
                }

                if (yn.Rate > 0 && yn.Rate < 1)
                {
                    double temp20 = (o.PlayerName.Equals(e.HeroName) ? TuningParams.HeroSlope : TuningParams.VillainSlope) * Math.Log(yn.Rate / (1 - yn.Rate));
                    yn.Rate = (float)(Math.Exp(temp20) / (Math.Exp(temp20) + 1));
                }

                if (yn.Margin > 0 && yn.Margin < 1 && !TuningParams.DisableCalibration)
                {
                    double temp20 = (o.PlayerName.Equals(e.HeroName) ? TuningParams.HeroSlope : TuningParams.VillainSlope) * Math.Log(yn.Margin / (1 - yn.Margin));
                    yn.Margin = (float)(Math.Exp(temp20) / (Math.Exp(temp20) + 1));
                }
            }

            // Same test as the street 1 lookup, with the same p. The matched action gets a second
            // ActionName, and one specific Title is swapped for another.
            if (temp3 != null && temp3.Amount <= 0.24 * p)
            {
                temp3.ActionName = StringTable.Get(168826);

                if (yn.Title != null && yn.Title.Equals(StringTable.Get(168838)))
                {
                    yn.Title = StringTable.Get(168848);
                }
            }

            return yn;
        }
    }
}
