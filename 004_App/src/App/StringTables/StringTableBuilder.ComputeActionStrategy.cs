/*
 * Scores one action record in a poker hand and returns a HandDetail holding its Margin, Ratio,
 * Confidence, Rate, Threshold, Score, BetSize, Position, Title and Note. The pot, the amount to
 * call, the effective stack behind and how many live opponents sit in or out of position are first
 * derived from the record's bet tables. Those numbers drive pot-odds formulas, a bet-size factor
 * and a board-texture weight. Street-specific sizing rules and opponent-type multipliers then
 * apply only when the record belongs to the hero. Last, five of the values are capped at 1, raised
 * to a power and partly logit-rescaled from TuningParams. The action record, one earlier bet
 * record and the caller's advancedAdvices list can be changed along the way.
 */
namespace App.StringTables {
    using HandEvaluationResults;
    using ActionModels;
    using CardTables;
    using Game;
    using HandDetails;
    using HandEvaluation;
    using PlayerModels;
    using PokerHandStatistics;
    using PokerSolverOptions;
    using Ranges;
    using Strings;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Tables;
    using Tuning;

    internal partial class StringTableBuilder {
        /// <summary>
        /// The equities table is keyed by player name and holds an EquityRecord for every in-hand
        /// opponent and for action.PlayerName. StreetBets, PriorBets, InHand and PostedBlinds on
        /// the action need entries for every name that is looked up. A positive foldScale rescales
        /// Ratio, and anything else leaves Ratio unscaled. advancedAdvices only ever gains table
        /// strings, which are appended to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private HandDetail ComputeActionStrategy(
            HandContext context,
            ActionRecord action,
            Hashtable equities,
            float foldScale,
            List<string> advancedAdvices) {
            // Note starts empty and gains one formatted entry per live opponent. Ratio starts at 0
            // and is only computed when the acting player is this record's player.
            HandDetail returnls = default(HandDetail);
            returnls.Note = string.Empty;
            returnls.Ratio = 0f;
            // Zero acts as a "not yet set" marker. Every stored value carries a +0.0008 offset, so
            // an opponent with equity 0 still stores 0.0008 and doesn't reset the marker.
            float minEquity = 0f;
            // These two counts split the live opponents by position, and their sum is the opponent
            // count. That sum is used as a divisor and as an exponent root throughout the method.
            int inPositionCount = 0;
            int outOfPositionCount = 0;
            // Holds the largest live opponent stack, which is later capped at the player's own
            // stack to give the effective stack.
            int maxOpponentStack = 0;
            int pot = 0;
            int toCall = 0;
            // Each seat's prior plus street bet is clamped to the stack of the record's player
            // before it is added. For example, 100 prior plus 300 on the street against a 250
            // stack adds 250. One ante is added per seat for which HasPostedAnte is true.
            foreach (string key in action.StreetBets.Keys) {
                pot += (int)Math.Min(Convert.ToDouble(action.PriorBets[key]) + Convert.ToDouble(action.StreetBets[key]), (double)(context.Players[action.PlayerName] as PlayerState).Stack);
                if (HasPostedAnte(context, key)) {
                    pot += (int)context.Ante;
                }
                // Only seats still in the hand, other than the player, count as opponents. Each of
                // them adds a Note entry built from a table format string with the name and the
                // equity from FormatNumber.
                if ((bool)action.InHand[key] && key != action.PlayerName) {
                    string str = string.Format(StringTable.Get(223934), key, FormatNumber((equities[key] as EquityRecord).Equity, 2, (IFormatProvider)null));
                    returnls.Note += str;
                    if (IsInPositionAgainst(context, action.PlayerName, key)) {
                        inPositionCount++;
                    } else {
                        outOfPositionCount++;
                    }
                    if ((context.Players[key] as PlayerState).Stack > maxOpponentStack) {
                        maxOpponentStack = (context.Players[key] as PlayerState).Stack;
                    }
                    // toCall first holds the largest opponent street bet. With opponents at 40 and
                    // 120 it is 120, and once the player's own street bet of 40 is taken off it
                    // becomes 80.
                    if (Convert.ToDouble(action.StreetBets[key]) > toCall) {
                        toCall = (int)Convert.ToDouble(action.StreetBets[key]);
                    }
                    // Keeps the smallest opponent equity, offset by 0.0008. With opponents at 0.30
                    // and 0.25 this ends at 0.2508.
                    if (minEquity == 0f || (equities[key] as EquityRecord).Equity + 0.0008f < minEquity) {
                        minEquity = (equities[key] as EquityRecord).Equity + 0.0008f;
                    }
                }
            }
            // The effective stack: nobody can win or lose more than the smaller of the player's
            // stack and the deepest opponent's stack.
            maxOpponentStack = Math.Min(maxOpponentStack, (context.Players[action.PlayerName] as PlayerState).Stack);
            toCall -= (int)Convert.ToDouble(action.StreetBets[action.PlayerName]);
            ActionRecord pendingBet = null;
            // Only on street 1 for the hero facing a named aggressor. The loop keeps overwriting,
            // so pendingBet ends as the last prior action by the aggressor that matches the table
            // string.
            if (action.Street == 1 && action.PlayerName == context.HeroName && (action.Aggressor != null && action.Aggressor != "")) {
                foreach (ActionRecord priorAction in GetPriorActions(context, action)) {
                    if (priorAction.Action.Equals(StringTable.Get(223966)) && priorAction.PlayerName.Equals(action.Aggressor)) {
                        pendingBet = priorAction;
                    }
                }
                // A bet no larger than 24% of the pot (at most 120 into 500) gets its Action
                // relabelled here. The same test at the end of the method sets its label again;
                // pot doesn't change in between, so both tests pick the same case.
                if (pendingBet != null && pendingBet.Amount <= 0.24 * pot) {
                    Initialize(StringTable.Get(223978));
                    pendingBet.Action = StringTable.Get(224306);
                }
            }
            // The chips the player still has behind after calling. With an effective stack of
            // 1000, toCall 80, 50 prior and 40 on this street, that is 830.
            int remainingStack = (int)(maxOpponentStack - toCall - Convert.ToDouble(action.PriorBets[action.PlayerName]) - Convert.ToDouble(action.StreetBets[action.PlayerName]));
            // A negative value means the player can't cover the whole call. The shortfall is taken
            // off both the local toCall and the shared action.ToCall. For example, -30 turns a
            // call of 80 into 50 and leaves nothing behind.
            if (remainingStack < 0) {
                toCall += remainingStack;
                action.ToCall += remainingStack;
                remainingStack = 0;
            }
            // minEquity * (1 - 1/(pot/toCall + 1)) simplifies to minEquity * pot / (pot + toCall).
            // With pot 300, toCall 100 and minEquity 0.4 this gives 0.4 * 0.75 = 0.3. With nothing
            // to call, the division is avoided and Margin starts at 1.
            if (toCall > 0) {
                returnls.Margin = minEquity * (1f - 1f / ((float)pot / (float)toCall + 1f));
            } else {
                returnls.Margin = 1f;
            }
            // Applies while chips remain behind, except on street 3 when the acting player is this
            // player. Facing a bet, Margin shrinks by 2(sqrt2 - 1), about 0.828.
            if (remainingStack > 0 && (action.Street != 3 || !(action.ActingPlayer == action.PlayerName))) {
                if (toCall > 0) {
                    returnls.Margin *= (float)(2.0 * (Math.Sqrt(2.0) - 1.0));
                }
                // Only when the stack left after calling is at least sqrt2 times the pot after
                // calling. The factor works out to sqrt2^((ip - oop)/n), with n = ip + oop. Two
                // opponents both in position give about 1.414, and one of each gives 1.
                if (remainingStack - toCall >= Math.Sqrt(2.0) * (pot + toCall) && toCall > 0) {
                    returnls.Margin *= (float)Math.Pow(Math.Pow(Math.Sqrt(2.0), (double)inPositionCount) / Math.Pow(Math.Sqrt(2.0), (double)outOfPositionCount), (double)(1f / (inPositionCount + outOfPositionCount)));
                }
            }
            // Margin is capped here so that the position bonus can't push it above 1 before the
            // later adjustments.
            if (returnls.Margin > 1f) {
                returnls.Margin = 1f;
            }
            if (action.ActingPlayer == action.PlayerName) {
                // A raise on top of the call: up to sqrt2 times toCall, limited to what is behind.
                // With toCall 100 and 500 behind this is 141 - 100 = 41. It is then scaled by the
                // share of opponents out of position, so with one of two that becomes about 20.7.
                float extraBet = (float)Math.Min(Math.Sqrt(2.0) * toCall, (double)((float)remainingStack + (float)toCall)) - toCall;
                extraBet *= (float)outOfPositionCount / (float)(inPositionCount + outOfPositionCount);
                // There is no extra raise on street 3 or once all-in. The per-street deductions
                // below then make extraBet a negative share of action.ToCall on streets 1 and 2:
                // 14% or 7% when all-in, otherwise 10% or 5%.
                if (action.Street == 3 || remainingStack == 0) {
                    extraBet = 0f;
                }
                if (remainingStack == 0) {
                    if (action.Street == 1) {
                        extraBet -= action.ToCall * 0.14f;
                    } else if (action.Street == 2) {
                        extraBet -= action.ToCall * 0.07f;
                    }
                } else if (action.Street == 1) {
                    extraBet -= action.ToCall * 0.1f;
                } else if (action.Street == 2) {
                    extraBet -= action.ToCall * 0.05f;
                }
                // The aggressor's posted blind is discounted by street: 0.8 on the flop, 0.9 on
                // the turn, 0.95 on the river. A named action.Aggressor must be a key of
                // PostedBlinds here. With no aggressor it is 0.
                float aggressorPosted = action.Aggressor != null ? (float)Convert.ToDouble(action.PostedBlinds[action.Aggressor]) : 0f;
                if (action.Street == 1) {
                    aggressorPosted *= 0.8f;
                } else if (action.Street == 2) {
                    aggressorPosted *= 0.9f;
                } else if (action.Street == 3) {
                    aggressorPosted *= 0.95f;
                }
                // When the call exactly matches the aggressor's street bet, the aggressor's
                // discounted posted blind is counted as extra cost. Without it, pot 300, ToCall
                // 100 and extraBet 0 give 1 - 100/300 = 0.667.
                if (action.Aggressor != null && action.ToCall == (int)Convert.ToDouble(action.StreetBets[action.Aggressor])) {
                    returnls.Ratio = 1f - (action.ToCall + extraBet + aggressorPosted) / (pot + extraBet);
                } else {
                    returnls.Ratio = 1f - (action.ToCall + extraBet) / (pot + extraBet);
                }
                // Rescales the fold share by foldScale and floors the result at 0. Ratio 0.667
                // with foldScale 2 becomes 1 - 0.333/2 = 0.833, while foldScale 0.5 gives 1 -
                // 0.667 = 0.333.
                if (foldScale > 0f) {
                    returnls.Ratio = Math.Max(1f - (1f - returnls.Ratio) / foldScale, 0f);
                }
            }
            float sizingFactor = 1f;
            // The log, in base n + 2, of how many times the pot after calling exceeds (n+1) big
            // blinds plus a small blind, where n is the opponent count. With one opponent, blinds
            // 1/2 and pot+toCall 45, that is log3(45/5) = 2, so sizingFactor drops to 0.6. It is
            // floored at sqrt2 - 1, about 0.414.
            float potGrowth = (float)(Math.Log((double)((pot + toCall) / (float)((inPositionCount + outOfPositionCount + 1) * context.BigBlind + context.SmallBlind))) / Math.Log((double)(inPositionCount + outOfPositionCount + 2f)));
            sizingFactor -= 0.2f * potGrowth;
            if (sizingFactor < Math.Sqrt(2.0) - 1.0) {
                sizingFactor = (float)(Math.Sqrt(2.0) - 1.0);
            }
            // Facing a bet, 0.2 times the out-of-position share is added. On street 3 the factor
            // is never below 0.6.
            if (toCall > 0) {
                sizingFactor += 0.2f * outOfPositionCount / (inPositionCount + outOfPositionCount);
                if (action.Street == 3 && sizingFactor < 0.6f) {
                    sizingFactor = 0.6f;
                }
            } else {
                // 0 means no matching action on the previous betting round, 1 means the player
                // made the last one, and 2 means someone else did. Street 1 reads PreflopActions,
                // and later streets read StreetActions at street - 1.
                int lastAggressor = 0;
                if (action.Street == 1) {
                    for (int index = 0; index < context.PreflopActions.Count; ++index) {
                        if (context.PreflopActions[index].Action == StringTable.Get(224322) || context.PreflopActions[index].Action == StringTable.Get(224334)) {
                            if (context.PreflopActions[index].PlayerName == action.PlayerName) {
                                lastAggressor = 1;
                            } else {
                                lastAggressor = 2;
                            }
                        }
                    }
                } else {
                    for (int index = 0; index < context.StreetActions[action.Street - 1].Count; ++index) {
                        if (context.StreetActions[action.Street - 1][index].Action == StringTable.Get(224350) || context.StreetActions[action.Street - 1][index].Action == StringTable.Get(224362)) {
                            if (context.StreetActions[action.Street - 1][index].PlayerName == action.PlayerName) {
                                lastAggressor = 1;
                            } else {
                                lastAggressor = 2;
                            }
                        }
                    }
                }
                // Scans this street's actions up to this record, matched by Equals. The flag stays
                // true only if the player has no earlier action on the street. Only then does the
                // last-aggressor result add 0.2 times the in-position share (player was last) or
                // the out-of-position share (someone else was).
                bool notActedYet = true;
                for (int index = 0; index < context.StreetActions[action.Street].Count; ++index) {
                    if (context.StreetActions[action.Street][index].Equals(action)) {
                        break;
                    }
                    if (context.StreetActions[action.Street][index].PlayerName == action.PlayerName) {
                        notActedYet = false;
                    }
                }
                if (notActedYet) {
                    if (lastAggressor == 1) {
                        sizingFactor += 0.2f * inPositionCount / (inPositionCount + outOfPositionCount);
                    } else if (lastAggressor == 2) {
                        sizingFactor += 0.2f * outOfPositionCount / (inPositionCount + outOfPositionCount);
                    }
                }
            }
            // A call followed by a fraction of the pot after calling. toCall 50, pot 150 and
            // factor 0.5 give 50 + 200 * 0.5 = 150.
            int betSize = (int)Math.Round((double)(toCall + (pot + toCall) * sizingFactor));
            // Exactly two river actions recorded with the hero acting: the opponent is whichever
            // of the two names isn't the hero's.
            if (action.Street == 3 && context.StreetActions[3].Count == 2 && action.PlayerName == context.HeroName) {
                string opponentName = context.StreetActions[3][0].PlayerName.Equals(context.HeroName) ? context.StreetActions[3][1].PlayerName : context.StreetActions[3][0].PlayerName;
                HandStatistics opponentStats = (context.Players[opponentName] as PlayerState).Statistics;
                double sizingBonus = 0.0;
                // Unless UseOverCards is set, the opponent's rounded Equity statistic adds a pot
                // bonus: 36 to 44 gives 0.6, 45 to 60 gives 2/3, and 61 or more gives 0.75.
                // Anything below 36 adds nothing. With pot 100, toCall 0, factor 0.6 and bonus
                // 0.6, betSize is 96.
                if (!SolverOptions.Instance.UseOverCards) {
                    if (Math.Round(opponentStats.Equity) >= 36.0 && Math.Round(opponentStats.Equity) <= 44.0) {
                        sizingBonus = 0.6;
                    } else if (Math.Round(opponentStats.Equity) >= 45.0 && Math.Round(opponentStats.Equity) <= 60.0) {
                        sizingBonus = 0.6666666666666666;
                    } else if (Math.Round(opponentStats.Equity) >= 61.0) {
                        sizingBonus = 0.75;
                    }
                    betSize = (int)Math.Round(toCall + (pot * (1.0 + sizingBonus) + toCall) * sizingFactor);
                }
            }
            // Bet and call scores are computed separately against in-position and out-of-position
            // opponents. They are averaged further down, weighted by the two opponent counts, into
            // Confidence and Rate.
            float betScoreInPosition = 0.0f;
            float betScoreOutOfPosition = 0.0f;
            float callScoreInPosition = 0.0f;
            float callScoreOutOfPosition = 0.0f;
            // Uses the same street discount as the aggressor's blind. The amount only enters the
            // formulas when the player has no street bet yet, and then it moves from the pot side
            // to the cost side.
            float ownPosted = (float)Convert.ToDouble(action.PostedBlinds[action.PlayerName]);
            if (action.Street == 1) {
                ownPosted *= 0.8f;
            } else if (action.Street == 2) {
                ownPosted *= 0.9f;
            } else if (action.Street == 3) {
                ownPosted *= 0.95f;
            }
            // Flop cards sit in Board[1] with ranks at even indexes and suits at odd ones.
            // "Connected" means any two ranks one apart in RankValues. Connected boards score 0.75
            // when monotone, 1 when two-tone and 0.25 when rainbow. Unconnected boards score 0.5,
            // 0.75 and 0. Street 3 and anything else keep 0.
            float boardWetness = 0.0f;
            if (action.Street == 1) {
                int suitMatches = 0;
                if (context.Board[1][1] == context.Board[1][3] && context.Board[1][3] == context.Board[1][5]) {
                    suitMatches = 3;
                } else if (context.Board[1][1] == context.Board[1][3] || context.Board[1][1] == context.Board[1][5] || context.Board[1][3] == context.Board[1][5]) {
                    suitMatches = 2;
                }
                bool connected = Math.Abs((int)RankTables.RankValues[context.Board[1][0].ToString()] - (int)RankTables.RankValues[context.Board[1][2].ToString()]) == 1
                    || Math.Abs((int)RankTables.RankValues[context.Board[1][0].ToString()] - (int)RankTables.RankValues[context.Board[1][4].ToString()]) == 1
                    || Math.Abs((int)RankTables.RankValues[context.Board[1][2].ToString()] - (int)RankTables.RankValues[context.Board[1][4].ToString()]) == 1;
                if (connected) {
                    if (suitMatches == 3) {
                        boardWetness = 0.75f;
                    } else if (suitMatches == 2) {
                        boardWetness = 1f;
                    } else {
                        boardWetness = 0.25f;
                    }
                } else if (suitMatches == 3) {
                    boardWetness = 0.5f;
                } else {
                    boardWetness = suitMatches != 2 ? 0.0f : 0.75f;
                }
            } else if (action.Street == 2) {
                // On the turn, the turn card's rank and suit are Board[2][0] and Board[2][1]. Four
                // suited counts only when all three flop suits match the turn suit, and the 3- and
                // 2-suit checks look at flop cards alone. Connectivity covers all six rank pairs.
                int suitMatches = 0;
                if (context.Board[1][1] == context.Board[1][3] && context.Board[1][3] == context.Board[1][5] && context.Board[1][5] == context.Board[2][1]) {
                    suitMatches = 4;
                } else if (context.Board[1][1] == context.Board[1][3] && context.Board[1][3] == context.Board[1][5]) {
                    suitMatches = 3;
                } else if (context.Board[1][1] == context.Board[1][3] || context.Board[1][1] == context.Board[1][5] || context.Board[1][3] == context.Board[1][5]) {
                    suitMatches = 2;
                }
                bool connected = Math.Abs((int)RankTables.RankValues[context.Board[1][0].ToString()] - (int)RankTables.RankValues[context.Board[1][2].ToString()]) == 1
                    || Math.Abs((int)RankTables.RankValues[context.Board[1][0].ToString()] - (int)RankTables.RankValues[context.Board[1][4].ToString()]) == 1
                    || Math.Abs((int)RankTables.RankValues[context.Board[1][0].ToString()] - (int)RankTables.RankValues[context.Board[2][0].ToString()]) == 1
                    || Math.Abs((int)RankTables.RankValues[context.Board[1][2].ToString()] - (int)RankTables.RankValues[context.Board[1][4].ToString()]) == 1
                    || Math.Abs((int)RankTables.RankValues[context.Board[1][2].ToString()] - (int)RankTables.RankValues[context.Board[2][0].ToString()]) == 1
                    || Math.Abs((int)RankTables.RankValues[context.Board[1][4].ToString()] - (int)RankTables.RankValues[context.Board[2][0].ToString()]) == 1;
                if (connected) {
                    if (suitMatches == 4) {
                        boardWetness = 0.25f;
                    } else if (suitMatches == 3) {
                        boardWetness = 0.5f;
                    } else if (suitMatches == 2) {
                        boardWetness = 0.75f;
                    } else {
                        boardWetness = 0.25f;
                    }
                } else if (suitMatches == 4) {
                    boardWetness = 0.0f;
                } else if (suitMatches == 3) {
                    boardWetness = 0.25f;
                } else {
                    boardWetness = suitMatches != 2 ? 0.0f : 0.5f;
                }
            }
            // Stays true unless the short-stack branch runs. When true, BetSize is later replaced
            // by a flat 3/4 of the pot after calling, after its computed value has been copied
            // into Position.
            bool useDefaultBetSize = true;
            // Three tiers by the stack left after calling, compared with the pot after calling:
            // below sqrt2 times it (about 283 for a 200 pot), below 3*sqrt2 + 1 times it (about
            // 1049), or deeper.
            if (remainingStack - toCall < (Math.Sqrt(2.0) * 3.0 + 1.0) * (pot + toCall)) {
                if (remainingStack - toCall < Math.Sqrt(2.0) * (pot + toCall)) {
                    // Short stack: the in-position score is minEquity times pot / (pot + toCall +
                    // remaining), the share of the pot for a full shove, and calling scores the
                    // same. The out-of-position weight is half of minEquity relative to the
                    // player's own equity, both offset by 0.0008 so a zero equity can't divide by
                    // zero.
                    betScoreInPosition = minEquity * (1f - 1f / ((float)pot / (float)(toCall + remainingStack) + 1f));
                    callScoreInPosition = betScoreInPosition;
                    float equityRatio = 0.5f * (minEquity + 0.0008f) / ((equities[action.PlayerName] as EquityRecord).Equity + 0.0008f);
                    if (Convert.ToDouble(action.StreetBets[action.PlayerName]) == 0.0) {
                        betScoreOutOfPosition = equityRatio * (1f - 1f / ((pot - ownPosted) / (float)(toCall + remainingStack + ownPosted) + 1f));
                    } else {
                        betScoreOutOfPosition = equityRatio * (1f - 1f / ((float)pot / (float)(toCall + remainingStack) + 1f));
                    }
                    callScoreOutOfPosition = betScoreOutOfPosition;
                    // All-in size: the player's existing street bet plus the call plus everything
                    // behind.
                    returnls.BetSize = (int)Convert.ToDouble(action.StreetBets[action.PlayerName]) + toCall + remainingStack;
                    useDefaultBetSize = false;
                } else {
                    // Medium stack: the shove score and the betSize score are blended by board
                    // wetness. A board at 1 uses only betSize, and at 0 only the shove. Call
                    // scores use the record's own Amount.
                    betScoreInPosition = (1f - boardWetness) * minEquity * (1f - 1f / ((float)pot / (float)(toCall + remainingStack) + 1f)) + boardWetness * minEquity * (1f - 1f / ((float)pot / (float)betSize + 1f));
                    callScoreInPosition = minEquity * (1f - 1f / ((float)pot / (float)action.Amount + 1f));
                    float equityRatio = 0.5f * (minEquity + 0.0008f) / ((equities[action.PlayerName] as EquityRecord).Equity + 0.0008f);
                    if (Convert.ToDouble(action.StreetBets[action.PlayerName]) == 0.0) {
                        betScoreOutOfPosition = equityRatio * (1f - 1f / ((pot - ownPosted) / (float)(toCall + remainingStack + ownPosted) + 1f));
                        callScoreOutOfPosition = equityRatio * (1f - 1f / ((pot - ownPosted) / (float)(action.Amount + ownPosted) + 1f));
                    } else {
                        betScoreOutOfPosition = equityRatio * (1f - 1f / ((float)pot / (float)(toCall + remainingStack) + 1f));
                        callScoreOutOfPosition = equityRatio * (1f - 1f / ((float)pot / (float)action.Amount + 1f));
                    }
                    // With a top-range hero hand in the best 5 percentiles, betSize is raised by
                    // 15% and rounded, so 200 becomes 230.
                    if (action.PlayerName == context.HeroName && IsInTopRange(context, 200, action.Street, true) && Math.Round(Convert.ToDouble(context.HandPercentiles[(context.Players[context.HeroName] as PlayerState).HoleCards]) * 100.0) <= 5.0) {
                        Initialize(StringTable.Get(224378));
                        betSize = (int)Math.Round(betSize + betSize * 0.15);
                    }
                    returnls.BetSize = (int)Convert.ToDouble(action.StreetBets[action.PlayerName]) + betSize;
                }
            } else {
                // Deep stack: both scores are damped by 0.828^(1 - wetness). That is the full
                // 0.828 on a board with wetness 0 and no damping at wetness 1. Before the river
                // they also get the same position factor as Margin. The out-of-position weight
                // uses sqrt2 - 1 instead of 0.5.
                betScoreInPosition = minEquity * (1f - 1f / ((float)pot / (float)betSize + 1f));
                betScoreInPosition *= (float)Math.Pow(2.0 * (Math.Sqrt(2.0) - 1.0), (double)(1f - boardWetness));
                if (action.Street < 3) {
                    betScoreInPosition *= (float)Math.Pow(Math.Pow(Math.Sqrt(2.0), (double)inPositionCount) / Math.Pow(Math.Sqrt(2.0), (double)outOfPositionCount), (double)(1f / (inPositionCount + outOfPositionCount)));
                }
                callScoreInPosition = minEquity * (1f - 1f / ((float)pot / (float)action.Amount + 1f));
                callScoreInPosition *= (float)Math.Pow(2.0 * (Math.Sqrt(2.0) - 1.0), (double)(1f - boardWetness));
                if (action.Street < 3) {
                    callScoreInPosition *= (float)Math.Pow(Math.Pow(Math.Sqrt(2.0), (double)inPositionCount) / Math.Pow(Math.Sqrt(2.0), (double)outOfPositionCount), (double)(1f / (inPositionCount + outOfPositionCount)));
                }
                float equityRatio = (float)(Math.Sqrt(2.0) - 1.0) * (minEquity + 0.0008f) / ((equities[action.PlayerName] as EquityRecord).Equity + 0.0008f);
                if (Convert.ToDouble(action.StreetBets[action.PlayerName]) == 0.0) {
                    betScoreOutOfPosition = equityRatio * (1f - 1f / ((pot - ownPosted) / (float)(betSize + ownPosted) + 1f));
                    callScoreOutOfPosition = equityRatio * (1f - 1f / ((pot - ownPosted) / (float)(action.Amount + ownPosted) + 1f));
                } else {
                    betScoreOutOfPosition = equityRatio * (1f - 1f / ((float)pot / (float)betSize + 1f));
                    callScoreOutOfPosition = equityRatio * (1f - 1f / ((float)pot / (float)action.Amount + 1f));
                }
                returnls.BetSize = (int)Convert.ToDouble(action.StreetBets[action.PlayerName]) + betSize;
            }
            // The average of the scores, weighted by the position counts. One opponent in position
            // at 0.3 and two out of position at 0.15 give (0.3 + 0.3) / 3 = 0.2.
            returnls.Confidence = (inPositionCount * betScoreInPosition + outOfPositionCount * betScoreOutOfPosition) / (inPositionCount + outOfPositionCount);
            returnls.Rate = (inPositionCount * callScoreInPosition + outOfPositionCount * callScoreOutOfPosition) / (inPositionCount + outOfPositionCount);
            PlayerState hero = context.Players[context.HeroName] as PlayerState;
            // The hand is evaluated twice with only the final flag differing. The street rules
            // below read both rankings.
            HandRanking handWithDraws = HandEvaluator.Evaluate(context, action.Street, true);
            HandRanking madeHand = HandEvaluator.Evaluate(context, action.Street, false);
            if (action.PlayerName == context.HeroName) {
                Initialize(action.Street == 1 ? StringTable.Get(224712) : (action.Street == 2 ? StringTable.Get(224698) : StringTable.Get(224682)));
            }
            // Position takes the computed bet size first. The street rules below may replace it,
            // and the hero's maximum bet later caps it.
            returnls.Position = returnls.BetSize;
            if (useDefaultBetSize) {
                returnls.BetSize = (int)Math.Round(0.75 * (pot + toCall));
            }
            bool sizingChosen = false;
            // The hero's hole cards are looked up in HandPercentiles, scaled by 100 and rounded to
            // a whole number. A stored 0.047 becomes 5, so tests such as == 4 or == 5 cover
            // everything that rounds there.
            double handPercentile = Math.Round(Convert.ToDouble(context.HandPercentiles[(context.Players[context.HeroName] as PlayerState).HoleCards]) * 100.0);
            if (action.Street == 1 && action.PlayerName == context.HeroName) {
                double flopSizing = 0.0;
                if (IsDrawingHand(context, context.Players[context.HeroName] as PlayerState, true) && IsDryBoard(context) && IsHeadsUp(context, action)) {
                    // Hole card ranks sit at even indexes, so equal ranks at 0 and 2 mean a pocket
                    // pair, checked against each flop rank.
                    bool isPocketPair = hero.HoleCards[0] == hero.HoleCards[2];
                    bool pocketPairOnBoard = false;
                    if (isPocketPair && (hero.HoleCards[0] == context.Board[1][0] || hero.HoleCards[0] == context.Board[1][2] || hero.HoleCards[0] == context.Board[1][4])) {
                        pocketPairOnBoard = true;
                    }
                    if (handWithDraws.Rank == Calculator.postflophand.kNoPair || (isPocketPair && !pocketPairOnBoard)) {
                        bool dangerousBoard = false;
                        if (!IsBoardDangerous(context, out dangerousBoard)) {
                            Initialize(StringTable.Get(224726));
                            returnls.Title = StringTable.Get(224944);
                        }
                    }
                }
                // Heads-up against a preflop raiser with a made pair or better (pair, two pair,
                // trips or quads), the flop size is set to 0.6 and the later flop sizing rules
                // skip.
                if (FindPreflopRaiser(context, action) != null && IsHeadsUp(context, action)) {
                    if (madeHand.Rank == Calculator.postflophand.kPair || madeHand.Rank == Calculator.postflophand.k2Pair || madeHand.Rank == Calculator.postflophand.k3ofKind || madeHand.Rank == Calculator.postflophand.k4ofKind) {
                        flopSizing = 0.6;
                        Initialize(StringTable.Get(224954));
                        sizingChosen = true;
                        returnls.Title = StringTable.Get(225274);
                    }
                }
                // The position label comes from LabelTexts, indexed by player count and the hero's
                // position index. Two labels are excluded from this rule.
                string positionLabel = ValueTables.LabelTexts[context.Players.Count, hero.PositionIndex];
                if (!positionLabel.Equals(StringTable.Get(225284)) && !positionLabel.Equals(StringTable.Get(225292))) {
                    if (handWithDraws.Rank == Calculator.postflophand.kFlush || handWithDraws.Rank == default(Calculator.postflophand) || handWithDraws.Rank == Calculator.postflophand.kStraight) {
                        // Every matching prior opponent action of at most the pot triggers the
                        // note and Title, so several matches repeat the same call.
                        foreach (ActionRecord priorAction in GetPriorActions(context, action)) {
                            if (!priorAction.PlayerName.Equals(context.HeroName) && priorAction.Action.Equals(StringTable.Get(225300)) && priorAction.Amount <= pot) {
                                Initialize(StringTable.Get(225312));
                                returnls.Title = StringTable.Get(225612);
                            }
                        }
                    }
                }
                bool heroRaisedPreflop = false;
                // Only the hero's last preflop action decides the flag, because each of the hero's
                // actions overwrites it.
                foreach (ActionRecord preflopAction in context.PreflopActions) {
                    if (preflopAction.PlayerName == context.HeroName) {
                        heroRaisedPreflop = preflopAction.Action.Equals(StringTable.Get(225624));
                    }
                }
                if (!sizingChosen) {
                    if (madeHand.Rank == Calculator.postflophand.kPair || madeHand.Rank == Calculator.postflophand.k2Pair || madeHand.Rank == Calculator.postflophand.k3ofKind || madeHand.Rank == Calculator.postflophand.k4ofKind) {
                        flopSizing = 0.6666666666666666;
                        sizingChosen = true;
                        if (heroRaisedPreflop && IsHeadsUp(context, action)) {
                            Initialize(StringTable.Get(225640));
                            returnls.Title = StringTable.Get(225796);
                        }
                    }
                }
                if (!sizingChosen && heroRaisedPreflop) {
                    int highCardCount = 0;
                    // Flop ranks are at indexes 0, 2 and 4, and only the literal characters J, Q,
                    // K and A count as high cards.
                    for (int index = 0; index <= 4; index += 2) {
                        char card = context.Board[1][index];
                        if (card == 'J' || card == 'Q' || card == 'K' || card == 'A') {
                            highCardCount++;
                        }
                    }
                    bool pairedHand = false;
                    if (handWithDraws.Rank == Calculator.postflophand.kPair || handWithDraws.Rank == Calculator.postflophand.k2Pair || handWithDraws.Rank == Calculator.postflophand.k3ofKind || handWithDraws.Rank == Calculator.postflophand.k4ofKind) {
                        pairedHand = true;
                    }
                    // The rule needs three different flop ranks, exactly one high card, no pair by
                    // the draw-inclusive ranking, and heads-up play. It sets only the note and
                    // Title, not a size.
                    if (context.Board[1][0] != context.Board[1][2] && context.Board[1][0] != context.Board[1][4] && context.Board[1][2] != context.Board[1][4] && highCardCount == 1 && !pairedHand && IsHeadsUp(context, action)) {
                        Initialize(StringTable.Get(225806));
                        returnls.Title = StringTable.Get(226150);
                    }
                }
                // A percentile of 3 or less sizes at 0.7 outside the top-200 range and at 0.8
                // inside it. A percentile of 4 or 5 sizes at 0.66 outside and 0.75 inside.
                // Anything higher leaves the size unchosen.
                if (!sizingChosen) {
                    if (!IsInTopRange(context, 200, action.Street, true)) {
                        if (handPercentile <= 3.0) {
                            flopSizing = 0.7;
                            sizingChosen = true;
                        } else if (handPercentile == 4.0 || handPercentile == 5.0) {
                            flopSizing = 0.66;
                            sizingChosen = true;
                        }
                    } else if (handPercentile <= 3.0) {
                        flopSizing = 0.8;
                        sizingChosen = true;
                    } else if (handPercentile == 4.0 || handPercentile == 5.0) {
                        flopSizing = 0.75;
                        sizingChosen = true;
                    }
                }
                // The draw rule allows at most two opponents, since the player count minus one
                // must be 2 or less.
                if (!sizingChosen && IsDrawingHand(context, context.Players[context.HeroName] as PlayerState, true) && CountActivePlayers(context, action) - 1 <= 2) {
                    if (handWithDraws.Rank == Calculator.postflophand.kFlush || handWithDraws.Rank == default(Calculator.postflophand) || HasStrongDraw(context, context.HeroName, action.Street)) {
                        advancedAdvices.Add(StringTable.Get(226160));
                        sizingChosen = true;
                        flopSizing = 0.6666666666666666;
                    }
                }
                if (IsHeadsUp(context, action) && IsDrawingHand(context, hero, false) && CountActivePlayers(context, action) == 2) {
                    if (handWithDraws.HasStraightDraw || HasStrongDraw(context, context.HeroName, action.Street)) {
                        Initialize(StringTable.Get(226618));
                        returnls.Title = StringTable.Get(226832);
                    }
                }
                // With an ace on the flop and no made pair, the rule holds only if no active
                // opponent's CallAmount statistic exceeds 2.4. An empty opponent list passes.
                if (CheckOpponentRange(context, action, true) && (context.Board[1][0] == 'A' || context.Board[1][2] == 'A' || context.Board[1][4] == 'A') && madeHand.Rank == Calculator.postflophand.kNoPair) {
                    List<PlayerState> opponents = GetActiveOpponents(context, action, false);
                    bool allPassive = true;
                    foreach (PlayerState opponent in opponents) {
                        if (opponent.Statistics.CallAmount > 2.4) {
                            allPassive = false;
                            break;
                        }
                    }
                    if (allPassive) {
                        Initialize(StringTable.Get(226842));
                        returnls.Title = IsHeadsUp(context, action) ? StringTable.Get(227056) : StringTable.Get(227044);
                    }
                }
                if (sizingChosen) {
                    // Pot fraction plus the call counted twice, on top of the existing street bet.
                    // toCall 20, pot 100 and size 0.6 give 20 + 60 + 20 = 100.
                    returnls.Position = (int)Convert.ToDouble(action.StreetBets[action.PlayerName]) + (int)Math.Round(toCall + (pot * flopSizing + toCall));
                }
            }
            // River buckets by percentile: up to 2 gives 0.8, up to 6 gives 0.72, up to 10 gives
            // 0.66, up to 16 gives 0.6, up to 22 gives 0.52 and up to 28 gives 0.42. Anything
            // above 28 leaves the size unset. Only the first matching opponent-type list in each
            // bucket adjusts it, so a percentile of 8 with the second list matching sizes at 0.70.
            if (action.Street == 3 && action.PlayerName == context.HeroName) {
                double riverSizing = 0.0;
                sizingChosen = true;
                if (handPercentile <= 2.0) {
                    riverSizing = 0.8;
                    if (MatchesOpponentTypes(context, action, new string[] { StringTable.Get(227070), StringTable.Get(227088) })) {
                        riverSizing += 0.15;
                    } else if (MatchesOpponentTypes(context, action, new string[] { StringTable.Get(227102) })) {
                        riverSizing += 0.08;
                    }
                } else if (handPercentile <= 6.0) {
                    riverSizing = 0.72;
                    if (MatchesOpponentTypes(context, action, new string[] { StringTable.Get(227114), StringTable.Get(227132) })) {
                        riverSizing += 0.1;
                    } else if (MatchesOpponentTypes(context, action, new string[] { StringTable.Get(227146) })) {
                        riverSizing += 0.05;
                    } else if (MatchesOpponentTypes(context, action, new string[] { StringTable.Get(227158) })) {
                        riverSizing -= 0.05;
                    }
                } else if (handPercentile <= 10.0) {
                    riverSizing = 0.66;
                    if (MatchesOpponentTypes(context, action, new string[] { StringTable.Get(227168), StringTable.Get(227186) })) {
                        riverSizing += 0.08;
                    } else if (MatchesOpponentTypes(context, action, new string[] { StringTable.Get(227200) })) {
                        riverSizing += 0.04;
                    } else if (MatchesOpponentTypes(context, action, new string[] { StringTable.Get(227212) })) {
                        riverSizing -= 0.06;
                    } else if (MatchesOpponentTypes(context, action, new string[] { StringTable.Get(227222) })) {
                        riverSizing -= 0.04;
                    }
                } else if (handPercentile <= 16.0) {
                    riverSizing = 0.6;
                    if (MatchesOpponentTypes(context, action, new string[] { StringTable.Get(227244) })) {
                        riverSizing += 0.04;
                    } else if (MatchesOpponentTypes(context, action, new string[] { StringTable.Get(227258) })) {
                        riverSizing -= 0.06;
                    } else if (MatchesOpponentTypes(context, action, new string[] { StringTable.Get(227268) })) {
                        riverSizing -= 0.02;
                    }
                } else if (handPercentile <= 22.0) {
                    riverSizing = 0.52;
                    if (MatchesOpponentTypes(context, action, new string[] { StringTable.Get(227290) })) {
                        riverSizing -= 0.08;
                    } else if (MatchesOpponentTypes(context, action, new string[] { StringTable.Get(227300) })) {
                        riverSizing -= 0.02;
                    }
                } else if (handPercentile <= 28.0) {
                    riverSizing = 0.42;
                    if (MatchesOpponentTypes(context, action, new string[] { StringTable.Get(227322) })) {
                        riverSizing -= 0.06;
                    } else if (MatchesOpponentTypes(context, action, new string[] { StringTable.Get(227332) })) {
                        riverSizing -= 0.02;
                    }
                } else {
                    sizingChosen = false;
                }
                if (sizingChosen) {
                    // The chosen river fraction is concatenated into the note with the default
                    // double formatting.
                    Initialize(StringTable.Get(227354) + riverSizing + StringTable.Get(227398));
                    returnls.Position = (int)Convert.ToDouble(action.StreetBets[action.PlayerName]) + (int)Math.Round(toCall + (pot * riverSizing + toCall));
                }
            }
            if (action.Street == 2 && action.PlayerName == context.HeroName) {
                // This sets Position at 0.63 of the pot without marking a size as chosen. Any turn
                // size chosen later overwrites Position.
                if (FindTurnAggressor(context, action) != null && IsTurnBlank(context) && IsTurnSafe(context) && IsHeadsUp(context, action)) {
                    returnls.Position = (int)Convert.ToDouble(action.StreetBets[action.PlayerName]) + (int)Math.Round(toCall + (pot * 0.63 + toCall));
                    returnls.Title = StringTable.Get(227426);
                    Initialize(StringTable.Get(227436));
                    advancedAdvices.Add(StringTable.Get(227794));
                }
                bool preflopFlagged = false;
                foreach (ActionRecord preflopAction in context.PreflopActions) {
                    if (preflopAction.Action.Equals(StringTable.Get(228130))) {
                        preflopFlagged = true;
                        break;
                    }
                }
                if (preflopFlagged && HasStrongDraw(context, context.HeroName, action.Street)) {
                    // Ends as the verdict on the last non-hero action before this record, and only
                    // counts when heads-up.
                    bool opponentChecked = false;
                    foreach (ActionRecord priorAction in context.StreetActions[action.Street]) {
                        if (priorAction.Equals((object)action)) {
                            break;
                        }
                        if (!priorAction.PlayerName.Equals(context.HeroName)) {
                            opponentChecked = priorAction.Action.Equals(StringTable.Get(228146));
                        }
                    }
                    opponentChecked = opponentChecked && IsHeadsUp(context, action);
                    if (opponentChecked) {
                        Initialize(StringTable.Get(228162));
                        returnls.Title = StringTable.Get(228452);
                    }
                }
                double turnSizing = 0.0;
                if (ShouldBetThin(action, context, equities)) {
                    Initialize(StringTable.Get(228462));
                    turnSizing = 0.6;
                    sizingChosen = true;
                }
                if (!sizingChosen) {
                    int activeOpponentsOnFlop = 0;
                    foreach (string key in context.Players.Keys) {
                        // Opponents are counted from the InHand table of the first flop action, so
                        // StreetActions at index 1 needs at least one entry when this runs.
                        if ((bool)context.StreetActions[1][0].InHand[key] && !key.Equals(context.HeroName)) {
                            activeOpponentsOnFlop++;
                        }
                    }
                    if (activeOpponentsOnFlop == 1 && HasStrongDraw(context, context.HeroName, 2)) {
                        int raiseCount = 0;
                        foreach (ActionRecord preflopAction in context.PreflopActions) {
                            if (preflopAction.Action.Equals(StringTable.Get(229164))) {
                                raiseCount++;
                            }
                        }
                        if (raiseCount <= 1) {
                            bool allChecked = true;
                            foreach (ActionRecord flopAction in context.StreetActions[1]) {
                                if (!flopAction.Action.Equals(StringTable.Get(229180))) {
                                    allChecked = false;
                                    break;
                                }
                            }
                            if (allChecked && IsHeadsUp(context, action)) {
                                returnls.Title = StringTable.Get(229196);
                                turnSizing = 0.6666666666666666;
                                sizingChosen = true;
                                advancedAdvices.Add(StringTable.Get(229206));
                                Initialize(StringTable.Get(229522));
                            }
                        }
                    }
                    if (IsHeadsUp(context, action)) {
                        if (handWithDraws.HasStraightDraw || HasStrongDraw(context, context.HeroName, 2)) {
                            Initialize(StringTable.Get(230076));
                            returnls.Title = StringTable.Get(230198);
                        }
                    }
                }
                // These percentile sizes apply whether or not an earlier turn rule chose a size,
                // and they replace it.
                if (handPercentile <= 3.0) {
                    Initialize(StringTable.Get(230208));
                    turnSizing = 0.7;
                    sizingChosen = true;
                } else if (handPercentile == 4.0 || handPercentile == 5.0) {
                    Initialize(StringTable.Get(230290));
                    turnSizing = 0.66;
                    sizingChosen = true;
                }
                // False as soon as any earlier action on this street, before this record, matches
                // the table string.
                bool noAggression = true;
                foreach (ActionRecord priorAction in context.StreetActions[action.Street]) {
                    if (priorAction.Equals((object)action)) {
                        break;
                    }
                    if (priorAction.Action.Equals(StringTable.Get(230380))) {
                        noAggression = false;
                        break;
                    }
                }
                if (noAggression) {
                    PlayerState lastOpponent = null;
                    List<string> actors = new List<string>();
                    // Collects distinct actor names across the whole street list. lastOpponent is
                    // the most recently seen new non-hero name. Exactly two distinct actors
                    // selects the rule below.
                    foreach (ActionRecord streetAction in context.StreetActions[action.Street]) {
                        if (!actors.Contains(streetAction.PlayerName)) {
                            actors.Add(streetAction.PlayerName);
                            if (streetAction.PlayerName != context.HeroName) {
                                lastOpponent = context.Players[streetAction.PlayerName] as PlayerState;
                            }
                        }
                    }
                    if (actors.Count == 2) {
                        // Classify's result is lowercased before being compared with the table
                        // strings.
                        string opponentType = PlayerState.Classify(context.PlayerTypeSettings, lastOpponent).ToLower();
                        if (!SolverOptions.Instance.UseOverCards) {
                            // Outside the top-100 range, each group of opponent types pairs with a
                            // percentile window: 18 to 24 gives 0.5, 12 to 17 gives 0.6, 6 to 11
                            // gives 0.66, and 5 or less gives 0.76. Inside the range, two types
                            // size at 0.8 and all others at 2/3.
                            if (!IsInTopRange(context, 100, action.Street, true)) {
                                if ((opponentType.Equals(StringTable.Get(230392)) || opponentType.Equals(StringTable.Get(230410)) || opponentType.Equals(StringTable.Get(230422))) && handPercentile >= 18.0 && handPercentile <= 24.0) {
                                    Initialize(StringTable.Get(230436));
                                    turnSizing = 0.5;
                                    sizingChosen = true;
                                } else if ((opponentType.Equals(StringTable.Get(230828)) || opponentType.Equals(StringTable.Get(230846)) || opponentType.Equals(StringTable.Get(230858))) && handPercentile >= 12.0 && handPercentile <= 17.0) {
                                    Initialize(StringTable.Get(230872));
                                    turnSizing = 0.6;
                                    sizingChosen = true;
                                } else if ((opponentType.Equals(StringTable.Get(231262)) || opponentType.Equals(StringTable.Get(231280)) || opponentType.Equals(StringTable.Get(231292))) && handPercentile >= 6.0 && handPercentile <= 11.0) {
                                    Initialize(StringTable.Get(231306));
                                    turnSizing = 0.66;
                                    sizingChosen = true;
                                } else if ((opponentType.Equals(StringTable.Get(231696)) || opponentType.Equals(StringTable.Get(231714)) || opponentType.Equals(StringTable.Get(231726))) && handPercentile <= 5.0) {
                                    Initialize(StringTable.Get(231740));
                                    turnSizing = 0.76;
                                    sizingChosen = true;
                                }
                            } else if (opponentType.Equals(StringTable.Get(232094)) || opponentType.Equals(StringTable.Get(232106))) {
                                Initialize(StringTable.Get(232120));
                                turnSizing = 0.8;
                                sizingChosen = true;
                            } else {
                                Initialize(StringTable.Get(232420));
                                turnSizing = 0.6666666666666666;
                                sizingChosen = true;
                            }
                        }
                    }
                }
                if (sizingChosen) {
                    returnls.Position = (int)Convert.ToDouble(action.StreetBets[action.PlayerName]) + (int)Math.Round(toCall + (pot * turnSizing + toCall));
                }
            }
            if (action.PlayerName == context.HeroName) {
                // For the hero, both the strategy size and the default size are capped at
                // GetMaximumBet.
                int maxBet = GetMaximumBet(context, action.PlayerName, action);
                returnls.Position = returnls.Position > maxBet ? maxBet : returnls.Position;
                returnls.BetSize = returnls.BetSize > maxBet ? maxBet : returnls.BetSize;
            }
            // Confidence weighted by the raise part of the local betSize relative to the total
            // after the raise. Confidence 0.5, betSize 60, toCall 0 and pot 100 give 0.5 * 60 /
            // 160 = 0.1875. Score is built the same way from Rate and Amount, and it is neither
            // capped nor reshaped afterwards.
            returnls.Threshold = returnls.Confidence * (betSize - toCall) / (betSize - toCall + (pot + betSize));
            returnls.Score = returnls.Rate * (action.Amount - toCall) / (action.Amount - toCall + (pot + action.Amount));
            if (action.PlayerName.Equals(context.HeroName)) {
                if (action.Street == 3) {
                    // Against the river opponent of either of two types, with a flush or straight
                    // already on board, Ratio alone drops to 60%.
                    PlayerState riverOpponent = FindRiverOpponent(context, action);
                    if (riverOpponent != null) {
                        string opponentType = PlayerState.Classify(context.PlayerTypeSettings, riverOpponent).ToLower();
                        if (opponentType.Equals(StringTable.Get(232728)) || opponentType.Equals(StringTable.Get(232740))) {
                            if (HasFlushOnBoard(context, action.Street, false) || HasStraightOnBoard(context, action.Street, false)) {
                                Initialize(StringTable.Get(232754));
                                returnls.Ratio *= 0.6f;
                            }
                        }
                    }
                    // Unpaired board showing a straight or flush while the hero's ranking is
                    // neither. Title changes only at percentile 16 or above.
                    if (!IsBoardPaired(context, action.Street)) {
                        if (HasStraightOnBoard(context, 3, false) || HasFlushOnBoard(context, 3, false)) {
                            if (handWithDraws.Rank != Calculator.postflophand.kFlush && handWithDraws.Rank != Calculator.postflophand.kStraight && handWithDraws.Rank != default(Calculator.postflophand)) {
                                Initialize(StringTable.Get(232976));
                                if (handPercentile >= 16.0) {
                                    returnls.Title = StringTable.Get(233412);
                                }
                            }
                        }
                    }
                    if (action.Aggressor != null) {
                        PlayerState aggressor = context.Players[action.Aggressor] as PlayerState;
                        // An aggressor of one type scales all five values by 0.8.
                        if (PlayerState.Classify(context.PlayerTypeSettings, aggressor).ToLower().Equals(StringTable.Get(233426))) {
                            double factor = 0.8;
                            returnls.Confidence *= (float)factor;
                            returnls.Rate *= (float)factor;
                            returnls.Margin *= (float)factor;
                            returnls.Threshold *= (float)factor;
                            returnls.Ratio *= (float)factor;
                            Initialize(StringTable.Get(233436));
                        }
                    }
                    // Finds an opponent who, before this record, first made an action matching one
                    // table string and later one matching another. The search stops at the first
                    // such player.
                    PlayerState checkRaiser = null;
                    Hashtable checkers = new Hashtable();
                    foreach (ActionRecord streetAction in context.StreetActions[action.Street]) {
                        if (streetAction.Equals((object)action)) {
                            break;
                        }
                        if (!streetAction.PlayerName.Equals(context.HeroName)) {
                            if (streetAction.Action.Equals(StringTable.Get(233580))) {
                                checkers.Add((object)streetAction.PlayerName, (object)null);
                            } else if (streetAction.Action.Equals(StringTable.Get(233596)) && checkers.ContainsKey((object)streetAction.PlayerName)) {
                                checkRaiser = context.Players[streetAction.PlayerName] as PlayerState;
                                break;
                            }
                        }
                    }
                    // The factor depends on the check-raiser's type (0.2, 0.3 or 0.35), and other
                    // types keep 1. IsActive is set in every case. Ratio isn't scaled here.
                    if (checkRaiser != null) {
                        Initialize(StringTable.Get(233612));
                        double factor = 1.0;
                        string checkRaiserType = PlayerState.Classify(context.PlayerTypeSettings, checkRaiser).ToLower();
                        if (checkRaiserType.Equals(StringTable.Get(233736)) || checkRaiserType.Equals(StringTable.Get(233758))) {
                            factor = 0.2;
                        } else if (checkRaiserType.Equals(StringTable.Get(233768)) || checkRaiserType.Equals(StringTable.Get(233780))) {
                            factor = 0.3;
                        } else if (checkRaiserType.Equals(StringTable.Get(233794)) || checkRaiserType.Equals(StringTable.Get(233804))) {
                            factor = 0.35;
                        }
                        returnls.IsActive = true;
                        returnls.Confidence *= (float)factor;
                        returnls.Rate *= (float)factor;
                        returnls.Margin *= (float)factor;
                        returnls.Threshold *= (float)factor;
                    }
                    PlayerState trickyOpponent = null;
                    // The last qualifying prior action decides trickyOpponent. The penalty applies
                    // only when more than one opponent remains. Reliable stats with TieRate of 2.5
                    // or less cut Margin by a further 0.8.
                    foreach (ActionRecord priorAction in GetPriorActions(context, action)) {
                        if (!priorAction.PlayerName.Equals(context.HeroName) && priorAction.Action.Equals(StringTable.Get(233822))) {
                            PlayerState opponent = context.Players[priorAction.PlayerName] as PlayerState;
                            string opponentType = PlayerState.Classify(context.PlayerTypeSettings, opponent).ToLower();
                            if (opponentType.Equals(StringTable.Get(233834)) || opponentType.Equals(StringTable.Get(233846))) {
                                trickyOpponent = opponent;
                            }
                        }
                    }
                    if (trickyOpponent != null && !IsHeadsUp(context, action)) {
                        double factor = 0.7;
                        returnls.Confidence *= (float)factor;
                        returnls.Rate *= (float)factor;
                        returnls.Margin *= (float)factor;
                        returnls.Threshold *= (float)factor;
                        Initialize(StringTable.Get(233860));
                        if (trickyOpponent.HasReliableStats() && trickyOpponent.Statistics.TieRate <= 2.5) {
                            returnls.Margin *= 0.8f;
                            advancedAdvices.Add(StringTable.Get(234034));
                            Initialize(StringTable.Get(234674));
                        }
                    }
                    // The flag starts true, so with no in-hand opponents it passes. Heads-up
                    // against the two types, percentiles above 6 scale up: 1.4 up to 10, 1.3 up to
                    // 16, 1.2 up to 22 and 1.1 up to 28. Other percentiles keep 1.
                    bool allTypesMatch = true;
                    foreach (string key in context.Players.Keys) {
                        if (!key.Equals(context.HeroName) && (bool)action.InHand[key]) {
                            string opponentType = PlayerState.Classify(context.PlayerTypeSettings, context.Players[key] as PlayerState).ToLower();
                            if (!opponentType.Equals(StringTable.Get(234872)) && !opponentType.Equals(StringTable.Get(234884))) {
                                allTypesMatch = false;
                                break;
                            }
                        }
                    }
                    if (allTypesMatch && IsHeadsUp(context, action)) {
                        double scale = 1.0;
                        if (handPercentile > 6.0) {
                            if (handPercentile <= 10.0) {
                                Initialize(StringTable.Get(234898));
                                scale = 1.4;
                            } else if (handPercentile <= 16.0) {
                                Initialize(StringTable.Get(235036));
                                scale = 1.3;
                            } else if (handPercentile <= 22.0) {
                                Initialize(StringTable.Get(235174));
                                scale = 1.2;
                            } else if (handPercentile <= 28.0) {
                                Initialize(StringTable.Get(235312));
                                scale = 1.1;
                            }
                        }
                        returnls.Confidence *= (float)scale;
                        returnls.Rate *= (float)scale;
                        returnls.Margin *= (float)scale;
                        returnls.Threshold *= (float)scale;
                        returnls.Ratio *= (float)scale;
                    }
                }
                bool boardFlag = false;
                // IsBoardDangerous may run twice. The first branch needs its out flag set and a
                // street other than 3. Otherwise a dangerous board with a percentile under 10.65
                // picks a factor from 0.92 for the best hands down to 0.75.
                if (IsBoardDangerous(context, out boardFlag) && boardFlag && action.Street != 3) {
                    float factor = 0.75f;
                    Initialize(StringTable.Get(235450) + StringTable.Get(235502) + StringTable.Get(235530) + factor);
                    returnls.Confidence *= factor;
                    returnls.Rate *= factor;
                    returnls.Margin *= factor;
                    returnls.Threshold *= factor;
                    returnls.Ratio *= factor;
                } else if (IsBoardDangerous(context, out boardFlag) && handPercentile < 10.65) {
                    int bucket = -1;
                    float factor = 1f;
                    if (handPercentile <= 3.0) {
                        factor = 0.92f;
                        bucket = 3;
                    } else if (handPercentile <= 5.0) {
                        factor = 0.85f;
                        bucket = 5;
                    } else if (handPercentile <= 7.0) {
                        factor = 0.76f;
                        bucket = 7;
                    } else if (handPercentile <= 10.0) {
                        factor = 0.75f;
                        bucket = 10;
                    } else {
                        factor = 0.68f;
                    }
                    Initialize(StringTable.Get(235576) + (bucket != -1 ? StringTable.Get(235616) + bucket.ToString() : StringTable.Get(235606)) + StringTable.Get(235626) + factor.ToString());
                    returnls.Confidence *= factor;
                    returnls.Rate *= factor;
                    returnls.Margin *= factor;
                    returnls.Threshold *= factor;
                    returnls.Ratio *= factor;
                } else if (GetActiveOpponents(context, action, true).Count > 2) {
                    bool lastToAct = IsLastToAct(context, action);
                    if (handPercentile > 6.0 && TuningParams.UseMultiwayAdjustment) {
                        float factor = handPercentile <= 12.0 ? (lastToAct ? (float)TuningParams.MultiwayMediumFactorLastToAct : (float)TuningParams.MultiwayMediumFactor) : (lastToAct ? (float)TuningParams.MultiwayLargeFactorLastToAct : (float)TuningParams.MultiwayLargeFactor);
                        Initialize(StringTable.Get(235666) + factor.ToString());
                        returnls.Confidence *= factor;
                        returnls.Rate *= factor;
                        returnls.Margin *= factor;
                        returnls.Threshold *= factor;
                        returnls.Ratio *= factor;
                    }
                    bool aggressorMatches = false;
                    // The type match is judged on the last action before this record that matches
                    // either table string, and only when UseOverCards is off. A match raises all
                    // five values by 25%.
                    foreach (ActionRecord streetAction in context.StreetActions[action.Street]) {
                        if (streetAction.Equals((object)action)) {
                            break;
                        }
                        if ((streetAction.Action.Equals(StringTable.Get(235752)) || streetAction.Action.Equals(StringTable.Get(235768))) && !SolverOptions.Instance.UseOverCards) {
                            aggressorMatches = PlayerState.Classify(context.PlayerTypeSettings, context.Players[streetAction.PlayerName] as PlayerState).ToLower().Equals(StringTable.Get(235780));
                        }
                    }
                    if (aggressorMatches) {
                        float factor = 1.25f;
                        Initialize(StringTable.Get(235794) + factor.ToString());
                        returnls.Confidence *= factor;
                        returnls.Rate *= factor;
                        returnls.Margin *= factor;
                        returnls.Threshold *= factor;
                        returnls.Ratio *= factor;
                    }
                }
                if (action.Street == 1) {
                    string holeCards = (context.Players[context.HeroName] as PlayerState).HoleCards;
                    // A pocket pair matching a flop rank, with the opponent range check passing,
                    // overwrites Confidence and Rate with 0.03 and Margin with 0.06. Threshold and
                    // Ratio keep their values.
                    if (holeCards[0] == holeCards[2] && (holeCards[0] == context.Board[1][0] || holeCards[0] == context.Board[1][2] || holeCards[0] == context.Board[1][4]) && CheckOpponentRange(context, action, false)) {
                        Initialize(StringTable.Get(235902));
                        returnls.Confidence = 0.03f;
                        returnls.Rate = 0.03f;
                        returnls.Margin = 0.06f;
                    }
                    // Trips made with two different hole ranks double all five values, and the
                    // caps below then limit each to 1.
                    if (handWithDraws.Rank == Calculator.postflophand.k3ofKind && holeCards[0] != holeCards[2]) {
                        Initialize(StringTable.Get(236218));
                        returnls.Confidence *= 2f;
                        returnls.Rate *= 2f;
                        returnls.Margin *= 2f;
                        returnls.Threshold *= 2f;
                        returnls.Ratio *= 2f;
                    }
                } else if (action.Street == 2) {
                    PlayerState turnOpponent = FindTurnOpponent(context, action);
                    // A turn opponent of one type adds an advice and scales everything by 0.7, or
                    // by 0.5 when the percentile is above 22.
                    if (turnOpponent != null && PlayerState.Classify(context.PlayerTypeSettings, turnOpponent).ToLower().Equals(StringTable.Get(236520))) {
                        advancedAdvices.Add(StringTable.Get(236530));
                        float factor = 0.7f;
                        if (handPercentile > 22.0) {
                            factor = 0.5f;
                            Initialize(StringTable.Get(236858));
                        } else {
                            Initialize(StringTable.Get(237022));
                        }
                        returnls.Confidence *= factor;
                        returnls.Rate *= factor;
                        returnls.Margin *= factor;
                        returnls.Threshold *= factor;
                        returnls.Ratio *= factor;
                    }
                }
            }
            // The caps only limit values from above. They come before the power and logit steps,
            // which expect inputs no larger than 1.
            if (returnls.Confidence > 1f) {
                returnls.Confidence = 1f;
            }
            if (returnls.Rate > 1f) {
                returnls.Rate = 1f;
            }
            if (returnls.Margin > 1f) {
                returnls.Margin = 1f;
            }
            if (returnls.Threshold > 1f) {
                returnls.Threshold = 1f;
            }
            if (returnls.Ratio > 1f) {
                returnls.Ratio = 1f;
            }
            // The exponent is 1 + (n - 1) * scale, where n is the opponent count, so a single
            // opponent leaves the values unchanged. Three opponents with a scale of 0.1 give an
            // exponent of 1.2, turning 0.5 into about 0.435.
            double exponentScale = action.PlayerName.Equals(context.HeroName) ? TuningParams.HeroExponent : TuningParams.VillainExponent;
            if (!TuningParams.DisableAdjustments) {
                returnls.Confidence = (float)Math.Pow((double)returnls.Confidence, 1.0 + (inPositionCount + outOfPositionCount - 1) * exponentScale);
                returnls.Rate = (float)Math.Pow((double)returnls.Rate, 1.0 + (inPositionCount + outOfPositionCount - 1) * exponentScale);
                returnls.Margin = (float)Math.Pow((double)returnls.Margin, 1.0 + (inPositionCount + outOfPositionCount - 1) * exponentScale);
                returnls.Ratio = (float)Math.Pow((double)returnls.Ratio, 1.0 + (inPositionCount + outOfPositionCount - 1) * exponentScale);
                returnls.Threshold = (float)Math.Pow((double)returnls.Threshold, 1.0 + (inPositionCount + outOfPositionCount - 1) * exponentScale);
            }
            // Logit scaling maps p to p^k / (p^k + (1 - p)^k). With k = 2, 0.6 becomes 0.36 / 0.52
            // = 0.692. Exact 0 and 1 are skipped to avoid log(0) and division by zero. Threshold
            // and Ratio don't go through this step.
            if (!TuningParams.DisableAdjustments) {
                if (returnls.Confidence > 0f && returnls.Confidence < 1f) {
                    double logit = (action.PlayerName.Equals(context.HeroName) ? TuningParams.HeroLogitScale : TuningParams.VillainLogitScale) * Math.Log((double)(returnls.Confidence / (1f - returnls.Confidence)));
                    returnls.Confidence = (float)(Math.Exp(logit) / (Math.Exp(logit) + 1.0));
                }
                if (returnls.Rate > 0f && returnls.Rate < 1f) {
                    double logit = (action.PlayerName.Equals(context.HeroName) ? TuningParams.HeroLogitScale : TuningParams.VillainLogitScale) * Math.Log((double)(returnls.Rate / (1f - returnls.Rate)));
                    returnls.Rate = (float)(Math.Exp(logit) / (Math.Exp(logit) + 1.0));
                }
                if (returnls.Margin > 0f && returnls.Margin < 1f) {
                    double logit = (action.PlayerName.Equals(context.HeroName) ? TuningParams.HeroLogitScale : TuningParams.VillainLogitScale) * Math.Log((double)(returnls.Margin / (1f - returnls.Margin)));
                    returnls.Margin = (float)(Math.Exp(logit) / (Math.Exp(logit) + 1.0));
                }
            }
            // Relabels the small pending bet found earlier a second time. A Title that matches one
            // table string is swapped for another.
            if (pendingBet != null && pendingBet.Amount <= 0.24 * pot) {
                pendingBet.Action = StringTable.Get(237152);
                if (returnls.Title != null && returnls.Title.Equals(StringTable.Get(237164))) {
                    returnls.Title = StringTable.Get(237174);
                }
            }
            return returnls;
        }
    }
}
