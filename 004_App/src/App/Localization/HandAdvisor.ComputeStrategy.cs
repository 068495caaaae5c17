/*
 * Turns one action record into a HandDetails.HandDetail. It first derives the pot, the amount to
 * call, the effective and remaining stack and the lowest opposing equity from the action's own
 * tables. It then picks one of three stack-depth regimes to set the raise and bet values and a
 * suggested amount. When the acting player is the hero, street-specific rules choose a
 * pot-fraction size for Position and report advice through ApplyChange, result.Title and
 * advancedAdvices, and opponent-type and board-texture factors scale the values. Everything is
 * capped at 1 and calibrated last. The method writes back into its inputs: action.PendingCall can
 * shrink and the last raiser's recorded action type is rewritten.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace App.Localization
{
    internal partial class HandAdvisor
    {
        #region Methods (1) 

        // Private Methods (1) 

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private HandDetails.HandDetail ComputeStrategy(Game.HandContext context, ActionModels.ActionRecord action, Hashtable equities, float ratioDivisor, List<string> advancedAdvices)
        {
            // Set by the hero sizing rules once a pot fraction has been chosen. On street 1 each
            // later rule checks it, so the first rule to fire keeps its fraction. On streets 2 and
            // 3 it decides whether Position is rewritten from the chosen fraction.
            bool sizingSet = false;
            HandDetails.HandDetail result = new HandDetails.HandDetail();
            // Note gathers one line per active opponent in the loop below.
            result.Note = "";
            // Only the initiator branch further down assigns Ratio, so for any other acting player
            // it enters the later scaling as 0.
            result.Ratio = 0;
            // Zero marks that no opponent has been seen yet; the loop replaces it with the lowest
            // opposing equity.
            float minEquity = 0;
            // inPositionCount counts active opponents the acting player has position over, and
            // outOfPositionCount counts the rest. Their sum is the opponent count that divides
            // many weights below. effectiveStack starts at 0 so the largest opponent stack ends up
            // in it.
            int inPositionCount = 0, outOfPositionCount = 0, effectiveStack = 0, pot = 0;
            int toCall = 0;
            // Walks every player in action.Bets, active or not, to build the pot. Only active
            // players other than the acting one feed the opponent counts, the note, the stacks,
            // the call amount and the lowest equity.
            foreach (string playerName in action.Bets.Keys)
            {
                // Each player's chips in play are their earlier contributions plus their current
                // bet, capped at the acting player's stack rather than the player's own. With the
                // acting player holding 500, an opponent who has put in 300 + 400 adds only 500.
                pot += (int)Math.Min(Convert.ToDouble(action.Contributions[playerName]) + Convert.ToDouble(action.Bets[playerName]), (context.Players[action.PlayerName] as PlayerModels.PlayerState).Stack);
                // Dead money is added once for each player HasPostedDeadMoney reports, so two such
                // players add context.DeadMoney twice.
                if (HasPostedDeadMoney(context, playerName))
                {
                    pot += (int)context.DeadMoney;
                }
                if ((bool)action.ActivePlayers[playerName] && !playerName.Equals(action.PlayerName))
                {
                    // One line per active opponent is appended, built from a string-table format
                    // with the opponent's name and equity.
                    string line = String.Format(SwhgXoAbe4fFDBcub5V.StringTable.Get(73668), playerName, FormatNumber(((Ranges.EquityRecord)equities[playerName]).Equity, 2, null));
                    result.Note += line;
                    // HasPositionOver decides which count the opponent joins. The two counts later
                    // weight the in- and out-of-position values and the position factor √2^((in −
                    // out)/(in + out)).
                    if (HasPositionOver(context, action.PlayerName, playerName))
                    {
                        inPositionCount++;
                    }
                    else
                    {
                        outOfPositionCount++;
                    }
                    // Keeps the largest stack among active opponents; it is capped by the acting
                    // player's own stack after the loop.
                    if ((context.Players[playerName] as PlayerModels.PlayerState).Stack > effectiveStack)
                    {
                        effectiveStack = (context.Players[playerName] as PlayerModels.PlayerState).Stack;
                    }
                    // Keeps the largest current bet among active opponents, truncated to whole
                    // chips; the acting player's own bet is subtracted after the loop.
                    if (Convert.ToDouble(action.Bets[playerName]) > toCall)
                    {
                        toCall = (int)Convert.ToDouble(action.Bets[playerName]);
                    }
                    // Each stored value is the opponent's equity plus 0.0008, and the comparison
                    // adds the same offset, so the smallest still wins. Equities 0.35 and 0.30
                    // leave 0.3008, which is also never mistaken for the zero start value.
                    if (minEquity == 0 || ((Ranges.EquityRecord)equities[playerName]).Equity + 0.0008f < minEquity)
                    {
                        minEquity = ((Ranges.EquityRecord)equities[playerName]).Equity + 0.0008f;
                    }
                }
            }
            // Effective stack is the smaller of the biggest opponent stack and the acting player's
            // stack. Opponents with 800 and 1500 against an acting stack of 1000 give 1000.
            effectiveStack = Math.Min(effectiveStack, (context.Players[action.PlayerName] as PlayerModels.PlayerState).Stack);
            // Turns the largest opposing bet into the amount still owed: an opposing bet of 60
            // against an own bet of 20 leaves toCall 40.
            toCall -= (int)Convert.ToDouble(action.Bets[action.PlayerName]);

            // Filled only for the hero on street 1 when a last raiser is named. The same record is
            // retyped again just before the method returns.
            ActionModels.ActionRecord lastRaiserAction = null;
            if (action.Street == 1 && action.PlayerName == context.HeroName && action.LastRaiser != null && action.LastRaiser != "")
            {
                // Keeps the last earlier action that has the string-table action type and belongs
                // to the last raiser, since each match overwrites the previous one.
                IEnumerable<ActionModels.ActionRecord> previousActions = GetPreviousActions(context, action);
                foreach (ActionModels.ActionRecord previousAction in previousActions)
                {
                    if (previousAction.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(73700))
                       && previousAction.PlayerName.Equals(action.LastRaiser))
                    {
                        lastRaiserAction = previousAction;
                    }
                }
                // A raise no bigger than 24% of the pot counts as small: with pot 200 the limit is
                // 48. Such a raise is reported through ApplyChange, and its ActionType is
                // rewritten in place, so the helper calls below see the new type.
                if (lastRaiserAction != null
                    && lastRaiserAction.Amount <= 0.24 * pot)
                {
                    ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(73712));
                    lastRaiserAction.ActionType = SwhgXoAbe4fFDBcub5V.StringTable.Get(74040);
                }
            }

            // Chips the acting player could still put in after calling: effective stack minus the
            // call and minus everything already committed. Effective 1000, toCall 100,
            // contributions 150 and a bet of 50 leave 700.
            int remainingStack = (int)(effectiveStack - toCall - Convert.ToDouble(action.Contributions[action.PlayerName]) - Convert.ToDouble(action.Bets[action.PlayerName]));
            // When the call costs more than is left, the shortfall is taken off both toCall and
            // action.PendingCall, and the player is treated as all-in. Effective 100, toCall 80,
            // contributions 30 and bet 10 give −20, so toCall becomes 60 and remainingStack 0. The
            // PendingCall change stays on the caller's record.
            if (remainingStack < 0)
            {
                toCall += remainingStack;
                action.PendingCall += remainingStack;
                remainingStack = 0;
            }

            if (toCall > 0)
            {
                // 1 − 1/(pot/toCall + 1) reduces to pot/(pot + toCall), so the margin is the
                // lowest opposing equity scaled by that share. Pot 100, toCall 50 and minEquity
                // 0.4 give 0.4 × 100/150 ≈ 0.267.
                result.Margin = minEquity * (1 - 1 / ((float)pot / (float)toCall + 1));
            }
            else
            {
                // With nothing to call the margin starts at its maximum, 1, and later factors work
                // down from there.
                result.Margin = 1;
            }

            // These reductions apply only while chips remain behind, and never on street 3 to the
            // player who is the action's initiator.
            if (remainingStack > 0)
            {
                if (!(action.Street == 3 && action.Initiator == action.PlayerName))
                {
                    if (toCall > 0)
                    {
                        // Facing a bet multiplies the margin by 2(√2 − 1) ≈ 0.828.
                        result.Margin *= (float)(2 * (Math.Sqrt(2) - 1));
                    }
                    // When what remains after calling is at least √2 times the pot after calling,
                    // the margin also takes the position factor √2^((in − out)/(in + out)). Two
                    // opponents both in position give √2 ≈ 1.414 and one of each gives 1, so the
                    // margin can climb above 1; it is capped just after.
                    if (remainingStack - toCall >= Math.Sqrt(2) * (pot + toCall) && toCall > 0)
                    {
                        result.Margin *= (float)(Math.Pow(Math.Pow(Math.Sqrt(2), inPositionCount) / Math.Pow(Math.Sqrt(2), outOfPositionCount), 1f / (inPositionCount + outOfPositionCount)));
                    }
                }
            }

            if (result.Margin > 1)
            {
                result.Margin = 1;
            }

            // Ratio is computed only when the acting player is the action's initiator.
            if (action.Initiator == action.PlayerName)
            {
                // extraCall is how much more than toCall the opponents might add, limited to a √2
                // multiple of the call and to what the acting player can cover, then weighted by
                // the out-of-position share. toCall 100, 500 behind and one opponent on each side
                // give (141.4 − 100) × 0.5 ≈ 20.7.
                float extraCall = (float)(Math.Min(Math.Sqrt(2) * toCall, (remainingStack + toCall)) - toCall);
                extraCall *= (float)outOfPositionCount / (inPositionCount + outOfPositionCount);
                // No extra call is expected on street 3 or when the player is all-in.
                if (action.Street == 3 || remainingStack == 0)
                {
                    extraCall = 0;
                }

                // The pending call is then discounted by a street-dependent share. The share is
                // larger when all-in (14% on street 1, 7% on street 2) than with chips behind (10%
                // and 5%). Street 3 takes no discount, and extraCall can end up negative.
                if (remainingStack == 0)
                {
                    if (action.Street == 1)
                    {
                        extraCall -= action.PendingCall * (float)0.14;
                    }
                    else if (action.Street == 2)
                    {
                        extraCall -= action.PendingCall * (float)0.07;
                    }
                }
                else
                {
                    if (action.Street == 1)
                    {
                        extraCall -= action.PendingCall * (float)0.1;
                    }
                    else if (action.Street == 2)
                    {
                        extraCall -= action.PendingCall * (float)0.05;
                    }
                }

                // The last raiser's posted blinds count for 80%, 90% or 95% on streets 1, 2 and 3,
                // and in full on any other street.
                float raiserPosted = (float)(Convert.ToDouble(action.PostedBlinds[action.LastRaiser]));
                if (action.Street == 1)
                {
                    raiserPosted *= (float)0.8;
                }
                else if (action.Street == 2)
                {
                    raiserPosted *= (float)0.9;
                }
                else if (action.Street == 3)
                {
                    raiserPosted *= (float)0.95;
                }

                // The posted blinds join the cost only when the pending call equals the last
                // raiser's current bet. Pot 300, PendingCall 100, extraCall 20 and raiserPosted 8
                // give 1 − 128/320 = 0.6; without the blinds it is 1 − 120/320 = 0.625.
                if (action.PendingCall == (int)Convert.ToDouble(action.Bets[action.LastRaiser]))
                {
                    result.Ratio = 1 - (action.PendingCall + extraCall + raiserPosted) / (pot + extraCall);
                }
                else
                {
                    result.Ratio = 1 - (action.PendingCall + extraCall) / (pot + extraCall);
                }
                if (ratioDivisor > 0)
                {
                    // A positive ratioDivisor shrinks the gap to 1 and floors the result at 0:
                    // ratio 0.6 with divisor 2 becomes 1 − 0.4/2 = 0.8. Zero or negative divisors
                    // leave the ratio as it is.
                    result.Ratio = Math.Max(1 - (1 - result.Ratio) / ratioDivisor, 0);
                }
            }

            float raiseFactor = 1;
            // potGrowth measures how far the pot after calling has grown from the starting money:
            // the blinds plus dead money counted once per player in the pot. The log base is the
            // number of players in the pot plus one. With pot + toCall 150, one opponent, no dead
            // money and blinds of 15, it is log 10 / log 3 ≈ 2.10.
            float potGrowth = (float)(Math.Log(((pot + toCall)) / (float)((inPositionCount + outOfPositionCount + 1) * context.DeadMoney + context.BlindTotal)) / Math.Log(inPositionCount + outOfPositionCount + 2f));

            // Each unit of growth lowers the raise fraction by 0.2, so the 2.10 above gives 1 −
            // 0.42 = 0.58. The floor of √2 − 1 ≈ 0.414 stops it dropping further however large the
            // pot has grown.
            raiseFactor -= ((float)0.2) * potGrowth;
            if (raiseFactor < Math.Sqrt(2) - 1)
            {
                raiseFactor = (float)(Math.Sqrt(2) - 1);
            }
            // Facing a bet, the fraction rises by up to 0.2 with the share of opponents out of
            // position, and on street 3 it is at least 0.6.
            if (toCall > 0)
            {
                raiseFactor += ((float)0.2) * outOfPositionCount / (inPositionCount + outOfPositionCount);
                if (action.Street == 3 && raiseFactor < 0.6)
                {
                    raiseFactor = (float)0.6;
                }
            }
            else
            {
                // With nothing to call, the fraction depends on who made the last aggressive
                // action of the previous street. The side is 1 when it was the acting player, 2
                // when it was someone else, and 0 when nobody did. Each match overwrites the side,
                // so the last one in the list wins.
                int lastAggressorSide = 0;
                if (action.Street == 1)
                {
                    // For street 1 the earlier actions come from context.Actions; for later
                    // streets they come from the previous entry of context.StreetActions.
                    for (int index = 0; index < context.Actions.Count; index++)
                    {
                        if (context.Actions[index].ActionType == SwhgXoAbe4fFDBcub5V.StringTable.Get(74056) || context.Actions[index].ActionType == SwhgXoAbe4fFDBcub5V.StringTable.Get(74068))
                        {
                            if (context.Actions[index].PlayerName == action.PlayerName)
                            {
                                lastAggressorSide = 1;
                            }
                            else
                            {
                                lastAggressorSide = 2;
                            }
                        }
                    }
                }
                else
                {
                    for (int index = 0; index < context.StreetActions[action.Street - 1].Count; index++)
                    {
                        if (context.StreetActions[action.Street - 1][index].ActionType == SwhgXoAbe4fFDBcub5V.StringTable.Get(74084) || context.StreetActions[action.Street - 1][index].ActionType == SwhgXoAbe4fFDBcub5V.StringTable.Get(74096))
                        {
                            if (context.StreetActions[action.Street - 1][index].PlayerName == action.PlayerName)
                            {
                                lastAggressorSide = 1;
                            }
                            else
                            {
                                lastAggressorSide = 2;
                            }
                        }
                    }
                }
                // True when the acting player has no action on this street before the current
                // record. The scan stops at the record itself, found with Equals.
                bool notActedYet = true;
                for (int index = 0; index < context.StreetActions[action.Street].Count; index++)
                {
                    if (context.StreetActions[action.Street][index].Equals(action))
                    {
                        break;
                    }
                    if (context.StreetActions[action.Street][index].PlayerName == action.PlayerName)
                    {
                        notActedYet = false;
                    }
                }
                // A player acting for the first time on the street adds 0.2 times the in-position
                // share if they were the last aggressor, or 0.2 times the out-of-position share if
                // an opponent was. With one opponent on each side, either case adds 0.1.
                if (notActedYet)
                {
                    if (lastAggressorSide == 1)
                    {
                        raiseFactor += ((float)0.2) * inPositionCount / (inPositionCount + outOfPositionCount);
                    }
                    else if (lastAggressorSide == 2)
                    {
                        raiseFactor += ((float)0.2) * outOfPositionCount / (inPositionCount + outOfPositionCount);
                    }
                }
            }
            // The raise is the call plus a fraction of the pot after calling: toCall 40, pot 100
            // and fraction 0.6 give 40 + 140 × 0.6 = 124.
            int raiseSize = (int)Math.Round(toCall + (pot + toCall) * raiseFactor);
            // Applies for the hero on street 3 with exactly two actions recorded there. The
            // opponent is whichever of those two actors is not the hero, and the pot part of the
            // raise can be enlarged by a bonus from that opponent's Statistics.Equity.
            if (action.Street == 3 && context.StreetActions[3].Count == 2 && action.PlayerName == context.HeroName)
            {
                string opponentName = (context.StreetActions[3][0].PlayerName.Equals(context.HeroName)
                               ? context.StreetActions[3][1].PlayerName
                               : context.StreetActions[3][0].PlayerName);
                PokerHandStatistics.HandStatistics opponentStats = (context.Players[opponentName] as PlayerModels.PlayerState).Statistics;
                double potBonus = 0;
                if (!PokerSolverOptions.SolverOptions.Instance.UseOverCards)
                {
                    // The rounded equity picks the bonus: 36–44 gives 0.6, 45–60 gives 2/3, and 61
                    // or more gives 0.75. Anything lower leaves 0.
                    if (Math.Round(opponentStats.Equity) >= 36 && Math.Round(opponentStats.Equity) <= 44)
                    {
                        potBonus = 0.6;
                    }
                    else if (Math.Round(opponentStats.Equity) >= 45 && Math.Round(opponentStats.Equity) <= 60)
                    {
                        potBonus = 0.6666666666666666;
                    }
                    else if (Math.Round(opponentStats.Equity) >= 61)
                    {
                        potBonus = 0.75;
                    }

                    // Recomputed only when UseOverCards is off. toCall 0, pot 100, bonus 0.6 and
                    // fraction 0.6 give (160 + 0) × 0.6 = 96 instead of 60.
                    raiseSize = (int)Math.Round(toCall + (pot * (1 + potBonus) + toCall) * raiseFactor);
                }
            }
            float raiseValueIn = 0, betValueIn = 0, raiseValueOut = 0, betValueOut = 0;
            // The acting player's posted blinds, discounted by street like the raiser's above. The
            // out-of-position values use it only when the player has no bet in front.
            float postedAmount = (float)(Convert.ToDouble(action.PostedBlinds[action.PlayerName]));
            if (action.Street == 1)
            {
                postedAmount *= (float)0.8;
            }
            else if (action.Street == 2)
            {
                postedAmount *= (float)0.9;
            }
            else if (action.Street == 3)
            {
                postedAmount *= (float)0.95;
            }
            // lockModifier blends the all-in and raise-sized values in the middle regime and
            // softens the deep-stack discount. It stays 0 on any street other than 1 and 2.
            float lockModifier = 0;
            {
                if (action.Street == 1)
                {
                    int suitCount = 0;
                    // Board cards are stored as two characters each, rank at even and suit at odd
                    // positions. suitCount is 3 when all three suit characters match, 2 when any
                    // two do, and 0 otherwise.
                    if (context.BoardCards[1][1] == context.BoardCards[1][3] && context.BoardCards[1][3] == context.BoardCards[1][5])
                    {
                        suitCount = 3;
                    }
                    else if (context.BoardCards[1][1] == context.BoardCards[1][3] || context.BoardCards[1][1] == context.BoardCards[1][5]
                        || context.BoardCards[1][3] == context.BoardCards[1][5])
                    {
                        suitCount = 2;
                    }
                    // Ranks are mapped through CardTables.RankTables.RankValues. When no two board
                    // ranks are exactly one apart, the modifier is 0.5, 0.75 or 0 for three, two
                    // or no matching suits; otherwise it is 0.75, 1 or 0.25.
                    if (Math.Abs((int)CardTables.RankTables.RankValues[context.BoardCards[1][0].ToString()] - (int)CardTables.RankTables.RankValues[context.BoardCards[1][2].ToString()]) != 1
                        && Math.Abs((int)CardTables.RankTables.RankValues[context.BoardCards[1][0].ToString()] - (int)CardTables.RankTables.RankValues[context.BoardCards[1][4].ToString()]) != 1
                        && Math.Abs((int)CardTables.RankTables.RankValues[context.BoardCards[1][2].ToString()] - (int)CardTables.RankTables.RankValues[context.BoardCards[1][4].ToString()]) != 1)
                    {
                        if (suitCount == 3)
                        {
                            lockModifier = 0.5f;
                        }
                        else if (suitCount == 2)
                        {
                            lockModifier = 0.75f;
                        }
                        else
                        {
                            lockModifier = 0;
                        }
                    }
                    else
                    {
                        if (suitCount == 3)
                        {
                            lockModifier = 0.75f;
                        }
                        else if (suitCount == 2)
                        {
                            lockModifier = 1f;
                        }
                        else
                        {
                            lockModifier = 0.25f;
                        }
                    }
                }
                else if (action.Street == 2)
                {
                    // On street 2 the card in BoardCards[2] joins the check. suitCount 4 needs all
                    // three suits of BoardCards[1] and the new suit to match; the 3 and 2 cases
                    // look only at BoardCards[1].
                    int suitCount = 0;
                    if (context.BoardCards[1][1] == context.BoardCards[1][3] && context.BoardCards[1][3] == context.BoardCards[1][5]
                        && context.BoardCards[1][5] == context.BoardCards[2][1])
                    {
                        suitCount = 4;
                    }
                    else if (context.BoardCards[1][1] == context.BoardCards[1][3] && context.BoardCards[1][3] == context.BoardCards[1][5])
                    {
                        suitCount = 3;
                    }
                    else if (context.BoardCards[1][1] == context.BoardCards[1][3] || context.BoardCards[1][1] == context.BoardCards[1][5]
                        || context.BoardCards[1][3] == context.BoardCards[1][5])
                    {
                        suitCount = 2;
                    }

                    // All six rank pairs of the four cards must differ by something other than 1
                    // to use the first table: 0, 0.25, 0.5 or 0 for four, three, two or no
                    // matches. Otherwise the values are 0.25, 0.5, 0.75 and 0.25.
                    if (Math.Abs((int)CardTables.RankTables.RankValues[context.BoardCards[1][0].ToString()] - (int)CardTables.RankTables.RankValues[context.BoardCards[1][2].ToString()]) != 1
                        && Math.Abs((int)CardTables.RankTables.RankValues[context.BoardCards[1][0].ToString()] - (int)CardTables.RankTables.RankValues[context.BoardCards[1][4].ToString()]) != 1
                        && Math.Abs((int)CardTables.RankTables.RankValues[context.BoardCards[1][0].ToString()] - (int)CardTables.RankTables.RankValues[context.BoardCards[2][0].ToString()]) != 1
                        && Math.Abs((int)CardTables.RankTables.RankValues[context.BoardCards[1][2].ToString()] - (int)CardTables.RankTables.RankValues[context.BoardCards[1][4].ToString()]) != 1
                        && Math.Abs((int)CardTables.RankTables.RankValues[context.BoardCards[1][2].ToString()] - (int)CardTables.RankTables.RankValues[context.BoardCards[2][0].ToString()]) != 1
                        && Math.Abs((int)CardTables.RankTables.RankValues[context.BoardCards[1][4].ToString()] - (int)CardTables.RankTables.RankValues[context.BoardCards[2][0].ToString()]) != 1)
                    {
                        if (suitCount == 4)
                        {
                            lockModifier = 0;
                        }
                        else if (suitCount == 3)
                        {
                            lockModifier = 0.25f;
                        }
                        else if (suitCount == 2)
                        {
                            lockModifier = 0.5f;
                        }
                        else
                        {
                            lockModifier = 0;
                        }
                    }
                    else
                    {
                        if (suitCount == 4)
                        {
                            lockModifier = 0.25f;
                        }
                        else if (suitCount == 3)
                        {
                            lockModifier = 0.5f;
                        }
                        else if (suitCount == 2)
                        {
                            lockModifier = 0.75f;
                        }
                        else
                        {
                            lockModifier = 0.25f;
                        }
                    }
                }
            }
            // Three regimes compare what is left after calling with the pot after calling. Below
            // √2 ≈ 1.414 times it, the player is treated as moving all-in. Below 3√2 + 1 ≈ 5.24
            // times it, a normal raise is sized. Deeper than that, the values take extra
            // discounts. Only the all-in regime clears useDefaultSize.
            bool useDefaultSize = true;
            if (remainingStack - toCall < (Math.Sqrt(2) * 3 + 1) * (pot + toCall))
            {
                if (remainingStack - toCall < Math.Sqrt(2) * (pot + toCall))
                {
                    // minEquity × pot/(pot + toCall + remainingStack): pot 100, toCall 40 and 60
                    // behind with minEquity 0.5 give 0.5 × 100/200 = 0.25. A bet and a raise are
                    // the same all-in here.
                    raiseValueIn = minEquity * (1 - 1 / ((float)pot / ((float)(toCall + remainingStack)) + 1));
                    betValueIn = raiseValueIn;

                    // equityShare sets the weakest opponent's equity against the acting player's,
                    // each with another 0.0008 added, and halves it. Stored 0.3008 against own 0.5
                    // gives 0.5 × 0.3016/0.5008 ≈ 0.301.
                    float equityShare = 0.5f * (minEquity + 0.0008f) / (((Ranges.EquityRecord)equities[action.PlayerName]).Equity + 0.0008f);
                    // With no bet in front, the acting player's discounted posted blinds move from
                    // the pot into the stake, so the share becomes (pot − posted)/(pot + stake).
                    if (Convert.ToDouble(action.Bets[action.PlayerName]) == 0)
                    {
                        raiseValueOut = equityShare * (1 - 1 / ((pot - postedAmount) / ((float)(toCall + remainingStack + postedAmount)) + 1));
                    }
                    else
                    {
                        raiseValueOut = equityShare * (1 - 1 / ((float)pot / ((float)(toCall + remainingStack)) + 1));
                    }
                    betValueOut = raiseValueOut;

                    // The all-in amount: the current bet plus the call plus everything left.
                    result.SuggestedAmount = (int)Convert.ToDouble(action.Bets[action.PlayerName]) + toCall + remainingStack;

                    // Keeps SuggestedAmount as the all-in amount; in the other regimes it is
                    // replaced by 0.75 of the pot after calling.
                    useDefaultSize = false;
                }
                else
                {
                    // lockModifier weights the raise-sized value against the all-in value. With
                    // lock 0.25, three quarters come from the all-in share and one quarter from
                    // the raiseSize share.
                    raiseValueIn = (1 - lockModifier) * minEquity * (1 - 1 / ((float)pot / ((float)(toCall + remainingStack)) + 1)) 
                          + lockModifier * minEquity * (1 - 1 / ((float)pot / ((float)raiseSize) + 1));
                    // Bet values use the action's own Amount as the stake. An Amount of 0 makes
                    // pot/Amount infinite and the share 1.
                    betValueIn = minEquity * (1 - 1 / ((float)pot / ((float)action.Amount) + 1));

                    float equityShare = 0.5f * (minEquity + 0.0008f) / (((Ranges.EquityRecord)equities[action.PlayerName]).Equity + 0.0008f);
                    if (Convert.ToDouble(action.Bets[action.PlayerName]) == 0)
                    {
                        raiseValueOut = equityShare * (1 - 1 / ((pot - postedAmount) / ((float)(toCall + remainingStack + postedAmount)) + 1));
                        betValueOut = equityShare * (1 - 1 / ((pot - postedAmount) / ((float)(action.Amount + postedAmount)) + 1));
                    }
                    else
                    {
                        raiseValueOut = equityShare * (1 - 1 / ((float)pot / ((float)(toCall + remainingStack)) + 1));
                        betValueOut = equityShare * (1 - 1 / ((float)pot / ((float)action.Amount) + 1));
                    }

                    // Applies to the hero when IsDeepStacked(200) holds and the hole-card ranking
                    // (times 100, rounded) is 5 or less. The raise then grows by 15%: 124 becomes
                    // 143.
                    if (action.PlayerName == context.HeroName && IsDeepStacked(context, 200, action.Street, true)
                        && Math.Round(Convert.ToDouble(context.HandRankings[(context.Players[context.HeroName] as PlayerModels.PlayerState).HoleCards]) * 100) <= 5)
                    {
                        ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(74112));
                        raiseSize = (int)Math.Round(raiseSize + raiseSize * 0.15);
                    }
                    // The current bet plus the raise. It is copied into Position, then overwritten
                    // by the default size further down.
                    result.SuggestedAmount = (int)Convert.ToDouble(action.Bets[action.PlayerName]) + raiseSize;
                }
            }
            else
            {
                // Deep stacks: the raise value starts as minEquity × pot/(pot + raiseSize).
                raiseValueIn = minEquity * (1 - 1 / ((float)pot / ((float)raiseSize) + 1));
                // It is then discounted by 2(√2 − 1) raised to 1 − lockModifier. Lock 0 applies
                // the full 0.828, lock 0.25 about 0.868, and lock 1 applies nothing.
                raiseValueIn *= (float)(Math.Pow((2 * (Math.Sqrt(2) - 1)), (1 - lockModifier)));
                if (action.Street < 3)
                {
                    // Before street 3 it also takes the position factor √2^((in − out)/(in +
                    // out)), which lies between 1/√2 and √2.
                    raiseValueIn *= (float)(Math.Pow(Math.Pow(Math.Sqrt(2), inPositionCount) / Math.Pow(Math.Sqrt(2), outOfPositionCount), 1f / (inPositionCount + outOfPositionCount)));
                }

                betValueIn = minEquity * (1 - 1 / ((float)pot / ((float)action.Amount) + 1));
                betValueIn *= (float)(Math.Pow((2 * (Math.Sqrt(2) - 1)), (1 - lockModifier)));
                if (action.Street < 3)
                {
                    betValueIn *= (float)(Math.Pow(Math.Pow(Math.Sqrt(2), inPositionCount) / Math.Pow(Math.Sqrt(2), outOfPositionCount), 1f / (inPositionCount + outOfPositionCount)));
                }

                // In the deep regime the out-of-position share uses √2 − 1 ≈ 0.414 in place of
                // 0.5.
                float equityShare = (float)(Math.Sqrt(2) - 1) * (minEquity + 0.0008f) / (((Ranges.EquityRecord)equities[action.PlayerName]).Equity + 0.0008f);
                if (Convert.ToDouble(action.Bets[action.PlayerName]) == 0)
                {
                    raiseValueOut = equityShare * (1 - 1 / ((pot - postedAmount) / ((float)(raiseSize + postedAmount)) + 1));
                    betValueOut = equityShare * (1 - 1 / ((pot - postedAmount) / ((float)(action.Amount + postedAmount)) + 1));
                }
                else
                {
                    raiseValueOut = equityShare * (1 - 1 / ((float)pot / ((float)raiseSize) + 1));
                    betValueOut = equityShare * (1 - 1 / ((float)pot / ((float)action.Amount) + 1));
                }

                result.SuggestedAmount = (int)Convert.ToDouble(action.Bets[action.PlayerName]) + raiseSize;
            }

            // Confidence and Rate average the in- and out-of-position values, weighted by how many
            // opponents sit on each side. Two opponents in position at 0.3 and one out at 0.15
            // give (0.6 + 0.15)/3 = 0.25.
            result.Confidence = (inPositionCount * raiseValueIn + outOfPositionCount * raiseValueOut) / (inPositionCount + outOfPositionCount);
            result.Rate = (inPositionCount * betValueIn + outOfPositionCount * betValueOut) / (inPositionCount + outOfPositionCount);

            // Position keeps the regime's own amount, all-in or bet plus raise, before the default
            // overwrite. The hero rules below may replace it with a pot-fraction size.
            result.Position = result.SuggestedAmount;

            if (useDefaultSize)
            {
                // Outside the all-in regime the suggested amount becomes three quarters of the pot
                // after calling: pot 100 and toCall 40 give 105.
                result.SuggestedAmount = (int)Math.Round(0.75 * (pot + toCall));
            }

            PlayerModels.PlayerState heroState = context.Players[context.HeroName] as PlayerModels.PlayerState;
            // The evaluator runs twice for the same street, once with true and once with false.
            // The two results are tested against hand ranks below, the second mostly to spot a
            // paired board.
            HandEvaluationResults.HandEvaluationResult heroHand = HandEvaluation.HandEvaluator.Evaluate(context, action.Street, true);
            HandEvaluationResults.HandEvaluationResult boardHand = HandEvaluation.HandEvaluator.Evaluate(context, action.Street, false);
            // Reports a street-specific string for the hero: one for street 1, one for street 2,
            // and a third for any other street.
            if (action.PlayerName == context.HeroName)
            {
                ApplyChange(action.Street == 1 ? SwhgXoAbe4fFDBcub5V.StringTable.Get(74446)
                           : action.Street == 2 ? SwhgXoAbe4fFDBcub5V.StringTable.Get(74432) : SwhgXoAbe4fFDBcub5V.StringTable.Get(74416));
            }
            
            {
                // The hero's hole-card ranking from context.HandRankings, times 100 and rounded,
                // so it only takes whole values: 0.034 gives 3. It is taken for the hero even when
                // another player is acting.
                double handPercentile = System.Math.Round(System.Convert.ToDouble(context.HandRankings[(context.Players[context.HeroName] as PlayerModels.PlayerState).HoleCards]) * 100);

                // Street 1 rules for the hero. Most of them set result.Title and report through
                // ApplyChange. Those that set sizingSet also choose potFraction, which is written
                // to Position at the end of the block.
                if (action.Street == 1 && action.PlayerName == context.HeroName)
                {
                    double potFraction = 0;
                    string seatLabel;
                    // Heads-up and in position, a no-pair hand or a pocket pair matching no board
                    // rank gets advice and a title but no size. This happens only when
                    // IsDrawHeavyBoard rejects the board.
                    if (IsInPosition(context, context.Players[context.HeroName] as PlayerModels.PlayerState, true) && IsHeadsUp(context) && CanApplyAdvice(context, action))
                    {
                        // Hole cards use the same two-characters-per-card layout, so positions 0
                        // and 2 are the two ranks, and equal ranks make a pocket pair.
                        char pairRank = heroState.HoleCards[0];
                        bool isPocketPair = pairRank.Equals(heroState.HoleCards[2]);
                        bool pairHitsBoard = false;
                        if (isPocketPair)
                        {
                            if (pairRank.Equals(context.BoardCards[1][0]) || pairRank.Equals(context.BoardCards[1][2])
                                || pairRank.Equals(context.BoardCards[1][4]))
                            {
                                pairHitsBoard = true;
                            }
                        }

                        if (heroHand.Rank == Calculator.postflophand.kNoPair || (isPocketPair && !pairHitsBoard))
                        {
                            bool veryWet;
                            if (!IsDrawHeavyBoard(context, out veryWet))
                            {
                                ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(74460));
                                result.Title = SwhgXoAbe4fFDBcub5V.StringTable.Get(74678);
                            }
                        }
                    }

                    // When FindPreflopAggressor finds someone and the board alone holds a pair,
                    // two pair, trips or quads, the size is 0.6 of the pot. As the first sizing
                    // rule, it blocks the later ones.
                    if (FindPreflopAggressor(context, action) != null && CanApplyAdvice(context, action))
                    {
                        if (boardHand.Rank == Calculator.postflophand.kPair || boardHand.Rank == Calculator.postflophand.k2Pair
                            || boardHand.Rank == Calculator.postflophand.k3ofKind || boardHand.Rank == Calculator.postflophand.k4ofKind)
                        {
                            potFraction = 0.6;
                            ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(74688));
                            sizingSet = true;
                            result.Title = SwhgXoAbe4fFDBcub5V.StringTable.Get(75008);
                        }
                    }

                    // The seat label comes from Tables.ValueTables.LabelTexts by player count and
                    // the hero's seat. Two labels skip the straight-or-flush check.
                    seatLabel = Tables.ValueTables.LabelTexts[context.Players.Count, (context.Players[context.HeroName] as PlayerModels.PlayerState).Position];
                    if (!seatLabel.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(75018)) && !seatLabel.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(75026)))
                    {
                        if (heroHand.Rank == Calculator.postflophand.kFlush || heroHand.Rank == Calculator.postflophand.kStraightFlush
                            || heroHand.Rank == Calculator.postflophand.kStraight)
                        {
                            // Any earlier action by another player of the string-table type, with
                            // Amount no more than the pot, triggers the advice. Several matches
                            // repeat the report.
                            foreach (ActionModels.ActionRecord previousAction in GetPreviousActions(context, action))
                            {
                                if (!previousAction.PlayerName.Equals(context.HeroName) && previousAction.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(75034)) && previousAction.Amount <= pot)
                                {
                                    ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(75046));
                                    result.Title = SwhgXoAbe4fFDBcub5V.StringTable.Get(75346);
                                }
                            }
                        }
                    }

                    // Ends up reflecting only the hero's last action in context.Actions, since
                    // each hero action overwrites it.
                    bool heroPreflopMatch = false;
                    foreach (ActionModels.ActionRecord preflopAction in context.Actions)
                    {
                        if (preflopAction.PlayerName.Equals(context.HeroName))
                        {
                            heroPreflopMatch = preflopAction.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(75358));
                        }
                    }
                    
                    // A paired board not already sized gets 2/3 of the pot whether or not the
                    // advice applies. Only the title and the report depend on heroPreflopMatch and
                    // CanApplyAdvice.
                    if (!sizingSet)
                    {
                        if (boardHand.Rank == Calculator.postflophand.kPair || boardHand.Rank == Calculator.postflophand.k2Pair
                            || boardHand.Rank == Calculator.postflophand.k3ofKind || boardHand.Rank == Calculator.postflophand.k4ofKind)
                        {
                            potFraction = 0.6666666666666666;
                            sizingSet = true;
                            if (heroPreflopMatch && CanApplyAdvice(context, action))
                            {
                                ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(75374));
                                result.Title = SwhgXoAbe4fFDBcub5V.StringTable.Get(75530);
                            }
                        }
                    }
                    
                    if (!sizingSet)
                    {
                        if (heroPreflopMatch)
                        {
                            // Counts J, Q, K and A among the three board ranks at positions 0, 2
                            // and 4.
                            int highCardCount = 0;
                            for (int cardIndex = 0; cardIndex <= 4; cardIndex += 2)
                            {
                                if (context.BoardCards[1][cardIndex].Equals('J') || context.BoardCards[1][cardIndex].Equals('Q')
                                    || context.BoardCards[1][cardIndex].Equals('K') || context.BoardCards[1][cardIndex].Equals('A'))
                                {
                                    highCardCount++;
                                }
                            }

                            bool heroHasMadeHand = false;
                            if (heroHand.Rank == Calculator.postflophand.kPair || heroHand.Rank == Calculator.postflophand.k2Pair
                                || heroHand.Rank == Calculator.postflophand.k3ofKind || heroHand.Rank == Calculator.postflophand.k4ofKind)
                            {
                                heroHasMadeHand = true;
                            }

                            // Advice only, with no size: three distinct board ranks, exactly one
                            // of them J or higher, and the hero holding none of the paired hand
                            // ranks.
                            if (!context.BoardCards[1][0].Equals(context.BoardCards[1][2]) && !context.BoardCards[1][0].Equals(context.BoardCards[1][4])
                                && !context.BoardCards[1][2].Equals(context.BoardCards[1][4])
                                && highCardCount == 1 && !heroHasMadeHand && CanApplyAdvice(context, action))
                            {
                                ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(75540));
                                result.Title = SwhgXoAbe4fFDBcub5V.StringTable.Get(75884);
                            }
                        }
                    }

                    // Hand bands pick the size, larger when IsDeepStacked(200) holds. A rounded
                    // ranking up to 3 gives 0.7 (0.8 deep), and 4 or 5 gives 0.66 (0.75 deep).
                    // Above 5 nothing is set here.
                    if (!sizingSet)
                    {
                        if (!IsDeepStacked(context, 200, action.Street, true))
                        {
                            if (handPercentile <= 3)
                            {
                                potFraction = 0.7;
                                sizingSet = true;
                            }
                            else if (handPercentile == 4 || handPercentile == 5)
                            {
                                potFraction = 0.66;
                                sizingSet = true;
                            }
                        }
                        else
                        {
                            if (handPercentile <= 3)
                            {
                                potFraction = 0.8;
                                sizingSet = true;
                            }
                            else if (handPercentile == 4 || handPercentile == 5)
                            {
                                potFraction = 0.75;
                                sizingSet = true;
                            }
                        }
                    }
                    
                    // In position against at most two opponents, a flush, straight flush or a draw
                    // from HasDraw adds an advanced advice entry and sizes at 2/3.
                    if (!sizingSet && IsInPosition(context, context.Players[context.HeroName] as PlayerModels.PlayerState, true))
                    {
                        if (CountActivePlayers(context, action) - 1 <= 2)
                        {
                            if (heroHand.Rank == Calculator.postflophand.kFlush || heroHand.Rank == Calculator.postflophand.kStraightFlush
                                || HasDraw(context, context.HeroName, action.Street))
                            {
                                advancedAdvices.Add(SwhgXoAbe4fFDBcub5V.StringTable.Get(75894));
                                sizingSet = true;
                                potFraction = 0.6666666666666666;
                            }
                        }
                    }

                    // Advice only: exactly two active players, in position by the test with false,
                    // and a straight draw or any draw.
                    if (CanApplyAdvice(context, action) && IsInPosition(context, heroState, false) && CountActivePlayers(context, action) == 2)
                    {
                        if (heroHand.HasStraightDraw || HasDraw(context, context.HeroName, action.Street))
                        {
                            ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(76352));
                            result.Title = SwhgXoAbe4fFDBcub5V.StringTable.Get(76566);
                        }
                    }

                    // Applies when checked to, on a board with an ace and no pair, and only if
                    // every opponent's Statistics.CallAmount is at most 2.4. The advice is
                    // reported and the title depends on CanApplyAdvice. No size is set.
                    if (IsCheckedTo(context, action, true))
                    {
                        if ((context.BoardCards[1][0].Equals('A') || context.BoardCards[1][2].Equals('A')
                            || context.BoardCards[1][4].Equals('A')) && boardHand.Rank == Calculator.postflophand.kNoPair)
                        {
                            bool allPassive = true;
                            List<PlayerModels.PlayerState> opponents = GetOpponents(context, action, false);
                            foreach (PlayerModels.PlayerState opponent in opponents)
                            {
                                if (opponent.Statistics.CallAmount > 2.4)
                                {
                                    allPassive = false;
                                    break;
                                }
                            }

                            if (allPassive)
                            {
                                ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(76576));
                                result.Title = CanApplyAdvice(context, action) ? SwhgXoAbe4fFDBcub5V.StringTable.Get(76790) : SwhgXoAbe4fFDBcub5V.StringTable.Get(76778);
                            }
                        }
                    }

                    if (sizingSet)
                    {
                        // Position becomes bet + round(toCall + pot × fraction + toCall): bet 0,
                        // toCall 0, pot 100 and 0.6 give 60. If no rule fired, Position keeps the
                        // regime amount.
                        result.Position = (int)Convert.ToDouble(action.Bets[action.PlayerName]) + (int)Math.Round(toCall + (pot * potFraction + toCall));
                    }
                }

                // Street 3 sizing for the hero. The rounded ranking picks a base fraction, and a
                // board texture from MatchesBoardTexture nudges it; only the first matching
                // texture in each band counts. Rankings above 28 set nothing.
                if (action.Street == 3 && action.PlayerName == context.HeroName)
                {
                    double riverFraction = 0;
                    sizingSet = true;
                    // A ranking of 2 or less starts at 0.8 and can reach 0.95 or 0.88. Rankings
                    // 3–6 start at 0.72 and can become 0.82, 0.77 or 0.67.
                    if (handPercentile <= 2)
                    {
                        riverFraction = 0.8;
                        if (MatchesBoardTexture(context, action, new string[]{ SwhgXoAbe4fFDBcub5V.StringTable.Get(76804)
                                                        , SwhgXoAbe4fFDBcub5V.StringTable.Get(76822)}))
                        {
                            riverFraction += 0.15;
                        }
                        else if (MatchesBoardTexture(context, action, new string[]{SwhgXoAbe4fFDBcub5V.StringTable.Get(76836)}))
                        {
                            riverFraction += 0.08;
                        }
                    }
                    else if (handPercentile <= 6)
                    {
                        riverFraction = 0.72;
                        if (MatchesBoardTexture(context, action, new string[]{ SwhgXoAbe4fFDBcub5V.StringTable.Get(76848)
                                                        , SwhgXoAbe4fFDBcub5V.StringTable.Get(76866)}))
                        {
                            riverFraction += 0.1;
                        }
                        else if (MatchesBoardTexture(context, action, new string[]{SwhgXoAbe4fFDBcub5V.StringTable.Get(76880)}))
                        {
                            riverFraction += 0.05;
                        }
                        else if (MatchesBoardTexture(context, action, new string[]{SwhgXoAbe4fFDBcub5V.StringTable.Get(76892)}))
                        {
                            riverFraction -= 0.05;
                        }
                    }
                    else if (handPercentile <= 10)
                    {
                        // Rankings 7–10 start at 0.66, 11–16 at 0.6, 17–22 at 0.52 and 23–28 at
                        // 0.42, each with its own texture adjustments.
                        riverFraction = 0.66;
                        if (MatchesBoardTexture(context, action, new string[]{SwhgXoAbe4fFDBcub5V.StringTable.Get(76902)
                                                        , SwhgXoAbe4fFDBcub5V.StringTable.Get(76920)}))
                        {
                            riverFraction += 0.08;
                        }
                        else if (MatchesBoardTexture(context, action, new string[]{SwhgXoAbe4fFDBcub5V.StringTable.Get(76934)}))
                        {
                            riverFraction += 0.04;
                        }
                        else if (MatchesBoardTexture(context, action, new string[]{SwhgXoAbe4fFDBcub5V.StringTable.Get(76946)}))
                        {
                            riverFraction -= 0.06;
                        }
                        else if (MatchesBoardTexture(context, action, new string[]{SwhgXoAbe4fFDBcub5V.StringTable.Get(76956)}))
                        {
                            riverFraction -= 0.04;
                        }
                    }
                    else if (handPercentile <= 16)
                    {
                        riverFraction = 0.6;
                        if (MatchesBoardTexture(context, action, new string[]{SwhgXoAbe4fFDBcub5V.StringTable.Get(76978)}))
                        {
                            riverFraction += 0.04;
                        }
                        else if (MatchesBoardTexture(context, action, new string[]{SwhgXoAbe4fFDBcub5V.StringTable.Get(76992)}))
                        {
                            riverFraction -= 0.06;
                        }
                        else if (MatchesBoardTexture(context, action, new string[]{SwhgXoAbe4fFDBcub5V.StringTable.Get(77002)}))
                        {
                            riverFraction -= 0.02;
                        }
                    }
                    else if (handPercentile <= 22)
                    {
                        riverFraction = 0.52;
                        if (MatchesBoardTexture(context, action, new string[]{SwhgXoAbe4fFDBcub5V.StringTable.Get(77024)}))
                        {
                            riverFraction -= 0.08;
                        }
                        else if (MatchesBoardTexture(context, action, new string[]{SwhgXoAbe4fFDBcub5V.StringTable.Get(77034)}))
                        {
                            riverFraction -= 0.02;
                        }
                    }
                    else if (handPercentile <= 28)
                    {
                        riverFraction = 0.42;
                        if (MatchesBoardTexture(context, action, new string[]{SwhgXoAbe4fFDBcub5V.StringTable.Get(77056)}))
                        {
                            riverFraction -= 0.06;
                        }
                        else if (MatchesBoardTexture(context, action, new string[]{SwhgXoAbe4fFDBcub5V.StringTable.Get(77066)}))
                        {
                            riverFraction -= 0.02;
                        }
                    }
                    else
                    {
                        sizingSet = false;
                    }
                    if (sizingSet)
                    {
                        // The report string embeds the final fraction. Position uses the same
                        // formula as street 1: pot 200, toCall 0 and 0.72 give 144.
                        ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(77088) + riverFraction + SwhgXoAbe4fFDBcub5V.StringTable.Get(77132));
                        result.Position = (int)Convert.ToDouble(action.Bets[action.PlayerName]) + (int)Math.Round(toCall + (pot * riverFraction + toCall));
                    }
                }

                // Street 2 rules for the hero.
                if (action.Street == 2 && action.PlayerName == context.HeroName)
                {
                    // Applies when FindFlopAggressor finds someone, IsTurnBlank and
                    // WasFlopCheckedThrough hold, and CanApplyAdvice allows it. Position is then
                    // set straight to 0.63 of the pot. sizingSet is not set, so the rules below
                    // can still overwrite Position.
                    if (FindFlopAggressor(context, action) != null && IsTurnBlank(context) && WasFlopCheckedThrough(context) && CanApplyAdvice(context, action))
                    {
                        result.Position = (int)Convert.ToDouble(action.Bets[action.PlayerName]) + (int)Math.Round(toCall + (pot * 0.63 + toCall));
                        result.Title = SwhgXoAbe4fFDBcub5V.StringTable.Get(77160);
                        ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(77170));
                        advancedAdvices.Add(SwhgXoAbe4fFDBcub5V.StringTable.Get(77528));
                    }

                    // True when any action in context.Actions has the string-table type.
                    bool preflopMatchFound = false;
                    foreach (ActionModels.ActionRecord preflopAction in context.Actions)
                    {
                        if (preflopAction.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(77864)))
                        {
                            preflopMatchFound = true;
                            break;
                        }
                    }
                    if (preflopMatchFound && HasDraw(context, context.HeroName, action.Street))
                    {
                        bool opponentMatch = false;
                        // Looks at opponent actions on this street before the current record; only
                        // the last of them decides opponentMatch.
                        foreach (ActionModels.ActionRecord streetAction in context.StreetActions[action.Street])
                        {
                            if (streetAction.Equals(action))
                            {
                                break;
                            }
                            if (!streetAction.PlayerName.Equals(context.HeroName))
                            {
                                opponentMatch = streetAction.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(77880));
                            }
                        }

                        opponentMatch = opponentMatch && CanApplyAdvice(context, action);
                        if (opponentMatch)
                        {
                            ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(77896));
                            result.Title = SwhgXoAbe4fFDBcub5V.StringTable.Get(78186);
                        }
                    }

                    {
                        double turnFraction = 0;
                        // ShouldValueBet gives 0.6 and, through sizingSet, skips the heads-up draw
                        // rules just below.
                        if (ShouldValueBet(action, context, equities))
                        {
                            ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(78196));
                            turnFraction = 0.6;
                            sizingSet = true;
                        }

                        if (!sizingSet)
                        {
                            int opponentsInHand = 0;
                            // Counts non-hero players marked active in the first action recorded
                            // on street 1.
                            foreach (string playerName in context.Players.Keys)
                            {
                                if (((bool)context.StreetActions[1][0].ActivePlayers[playerName] && !playerName.Equals(context.HeroName)))
                                {
                                    opponentsInHand = opponentsInHand + 1;
                                }
                            }

                            // Heads-up with a draw, the size is 2/3 with a title, an advanced
                            // advice entry and a report. This needs at most one action of one type
                            // in context.Actions and every street-1 action to be of another single
                            // type.
                            if (opponentsInHand == 1 && HasDraw(context, context.HeroName, 2))
                            {
                                int preflopMatches = 0;
                                foreach (ActionModels.ActionRecord preflopAction in context.Actions)
                                {
                                    if (preflopAction.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(78898)))
                                    {
                                        preflopMatches++;
                                    }
                                }
                                
                                if (preflopMatches <= 1)
                                {
                                    bool allFlopMatch = true;
                                    foreach (ActionModels.ActionRecord flopAction in context.StreetActions[1])
                                    {
                                        if (!flopAction.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(78914)))
                                        {
                                            allFlopMatch = false;
                                            break;
                                        }
                                    }
                                    if (allFlopMatch && CanApplyAdvice(context, action))
                                    {
                                        result.Title = SwhgXoAbe4fFDBcub5V.StringTable.Get(78930);
                                        turnFraction = 0.6666666666666666;
                                        sizingSet = true;
                                        advancedAdvices.Add(SwhgXoAbe4fFDBcub5V.StringTable.Get(78940));
                                        ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(79256));
                                    }
                                }
                            }

                            // Advice and title only, for a straight draw or any draw.
                            if (CanApplyAdvice(context, action))
                            {
                                if (heroHand.HasStraightDraw || HasDraw(context, context.HeroName, 2))
                                {
                                    ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(79810));
                                    result.Title = SwhgXoAbe4fFDBcub5V.StringTable.Get(79932);
                                }
                            }
                        }

                        // These bands override whatever fraction the rules above chose: a ranking
                        // up to 3 gives 0.7, and 4 or 5 gives 0.66.
                        if (handPercentile <= 3)
                        {
                            ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(79942));
                            turnFraction = 0.7;
                            sizingSet = true;
                        }
                        else if (handPercentile == 4 || handPercentile == 5)
                        {
                            ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(80024));
                            turnFraction = 0.66;
                            sizingSet = true;
                        }

                        {
                            // The opponent-type sizing below runs only if no action of the
                            // string-table type appears on this street before the current record.
                            bool noEarlierMatch = true;
                            foreach (ActionModels.ActionRecord streetAction in context.StreetActions[action.Street])
                            {
                                if (streetAction.Equals(action))
                                {
                                    break;
                                }

                                if (streetAction.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(80114)))
                                {
                                    noEarlierMatch = false;
                                    break;
                                }
                            }
                            if (noEarlierMatch)
                            {
                                // Collects each distinct actor on the whole street list, including
                                // actions after the current record. opponentState ends as the last
                                // new non-hero actor.
                                PlayerModels.PlayerState opponentState = null;
                                List<string> actingPlayers = new List<string>();
                                foreach (ActionModels.ActionRecord streetAction in context.StreetActions[action.Street])
                                {
                                    if (!actingPlayers.Contains(streetAction.PlayerName))
                                    {
                                        actingPlayers.Add(streetAction.PlayerName);
                                        if (!streetAction.PlayerName.Equals(context.HeroName))
                                        {
                                            opponentState = context.Players[streetAction.PlayerName] as PlayerModels.PlayerState;
                                        }
                                    }
                                }

                                // Runs only when exactly two players have acted on the street, and
                                // only with UseOverCards off.
                                if (actingPlayers.Count == 2)
                                {
                                    string opponentType = PlayerModels.PlayerState.GetPlayerType(context.PlayerDatabase, opponentState).ToLower();
                                    
                                    if (!PokerSolverOptions.SolverOptions.Instance.UseOverCards)
                                    {
                                        // Without IsDeepStacked(100), opponent type and ranking
                                        // band choose the size, and the first match wins. 18–24
                                        // gives 0.5, 12–17 gives 0.6, 6–11 gives 0.66 and 5 or
                                        // less gives 0.76, each for its own three types. With no
                                        // match the earlier choice stays.
                                        if (!IsDeepStacked(context, 100, action.Street, true))
                                        {
                                            if ((opponentType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(80126)) || opponentType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(80144))
                                                || opponentType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(80156)))
                                                && handPercentile >= 18 && handPercentile <= 24)
                                            {
                                                ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(80170));
                                                turnFraction = 0.5;
                                                sizingSet = true;
                                            }
                                            else if ((opponentType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(80562)) || opponentType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(80580))
                                                     || opponentType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(80592)))
                                                     && handPercentile >= 12 && handPercentile <= 17)
                                            {
                                                ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(80606));
                                                turnFraction = 0.6;
                                                sizingSet = true;
                                            }
                                            else if ((opponentType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(80996))
                                                || opponentType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(81014))
                                                || opponentType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(81026)))
                                                && handPercentile >= 6 && handPercentile <= 11)
                                            {
                                                ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(81040));
                                                turnFraction = 0.66;
                                                sizingSet = true;
                                            }
                                            else if ((opponentType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(81430)) 
                                                || opponentType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(81448))
                                                || opponentType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(81460))) && handPercentile <= 5)
                                            {
                                                ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(81474));
                                                turnFraction = 0.76;
                                                sizingSet = true;
                                            }
                                        }
                                        else
                                        {
                                            // Deep stacks size by type alone: two types give 0.8,
                                            // and all others 2/3.
                                            if (opponentType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(81828)) || opponentType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(81840)))
                                            {
                                                ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(81854));
                                                turnFraction = 0.8;
                                                sizingSet = true;
                                            }
                                            else
                                            {
                                                ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(82154));
                                                turnFraction = 0.6666666666666666;
                                                sizingSet = true;
                                            }
                                        }
                                    }
                                }
                            }

                            if (sizingSet)
                            {
                                // Same formula as the other streets: a fraction of 0.66 with pot
                                // 150 and nothing to call gives 99.
                                result.Position = (int)Convert.ToDouble(action.Bets[action.PlayerName]) 
                                                 + (int)Math.Round(toCall + (pot * turnFraction + toCall));
                            }
                        }
                    }
                }

                if (action.PlayerName == context.HeroName)
                {
                    // For the hero, both the pot-fraction size and the suggested amount are capped
                    // by GetMaxBet for this action.
                    int maxBet = GetMaxBet(context, action.PlayerName, action);

                    result.Position = result.Position > maxBet ? maxBet : result.Position;
                    result.SuggestedAmount = result.SuggestedAmount > maxBet ? maxBet : result.SuggestedAmount;
                }

                // Threshold scales Confidence by the raise increment over that increment plus the
                // pot after raising. Confidence 0.3, raiseSize 124, toCall 40 and pot 100 give 0.3
                // × 84/(84 + 224) ≈ 0.082.
                result.Threshold = result.Confidence * (raiseSize - toCall) / (raiseSize - toCall + (pot + raiseSize));
                // Score does the same with Rate and the action's own Amount. It takes none of the
                // later multipliers, caps or calibration.
                result.Score = result.Rate * (action.Amount - toCall) / (action.Amount - toCall + (pot + action.Amount));

                // Hero-only adjustments that multiply the values in place. The fixed assignments
                // on street 1 further down overwrite whatever was applied before them.
                if (action.PlayerName.Equals(context.HeroName))
                {
                    if (action.Street == 3)
                    {
                        // On street 3, a river aggressor of either of two types cuts Ratio alone
                        // to 60%. This happens only on a board where a flush or straight is
                        // possible.
                        PlayerModels.PlayerState riverAggressor = FindRiverAggressor(context, action);
                        if (riverAggressor != null)
                        {
                            string aggressorType = PlayerModels.PlayerState.GetPlayerType(context.PlayerDatabase, riverAggressor).ToLower();
                            if (aggressorType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(82462))
                                || aggressorType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(82474)))
                            {
                                if (IsFlushPossible(context, action.Street, false) || IsStraightPossible(context, action.Street, false))
                                {
                                    ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(82488));
                                    result.Ratio *= (float)0.6;
                                }
                            }
                        }

                        // On an unpaired board where a straight or flush is possible and the hero
                        // holds neither, advice is reported. A title is added only for rankings of
                        // 16 or more.
                        if (!IsBoardPaired(context, action.Street))
                        {
                            if (IsStraightPossible(context, 3, false) || IsFlushPossible(context, 3, false))
                            {
                                if (heroHand.Rank != Calculator.postflophand.kFlush
                                    && heroHand.Rank != Calculator.postflophand.kStraight
                                    && heroHand.Rank != Calculator.postflophand.kStraightFlush)
                                {
                                    ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(82710));
                                    if (handPercentile >= 16)
                                    {
                                        result.Title = SwhgXoAbe4fFDBcub5V.StringTable.Get(83146);
                                    }
                                }
                            }
                        }

                        if (action.LastRaiser != null)
                        {
                            // A last raiser of one type scales Confidence, Rate, Margin, Threshold
                            // and Ratio by 0.8.
                            if (PlayerModels.PlayerState.GetPlayerType(context.PlayerDatabase,
                                (PlayerModels.PlayerState)context.Players[action.LastRaiser]).ToLower().Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(83160)))
                            {
                                double raiserFactor = 0.8;
                                result.Confidence *= (float)raiserFactor;
                                result.Rate *= (float)raiserFactor;
                                result.Margin *= (float)raiserFactor;
                                result.Threshold *= (float)raiserFactor;
                                result.Ratio *= (float)raiserFactor;
                                ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(83170));
                            }
                        }

                        // Finds an opponent who made one string-table action type and later, still
                        // before the current record, another. The first such player stops the
                        // scan.
                        PlayerModels.PlayerState repeatedPlayer = null;
                        Hashtable earlierPlayers = new Hashtable();
                        foreach (ActionModels.ActionRecord streetAction in context.StreetActions[action.Street])
                        {
                            if (streetAction.Equals(action))
                            {
                                break;
                            }
                            
                            if (!streetAction.PlayerName.Equals(context.HeroName))
                            {
                                if (streetAction.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(83314)))
                                {
                                    earlierPlayers.Add(streetAction.PlayerName, null);
                                }
                                else if (streetAction.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(83330)))
                                {
                                    if (earlierPlayers.ContainsKey(streetAction.PlayerName))
                                    {
                                        repeatedPlayer = context.Players[streetAction.PlayerName] as PlayerModels.PlayerState;
                                        break;
                                    }
                                }
                            }
                        }
                        if (repeatedPlayer != null)
                        {
                            ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(83346));
                            // The repeated player's type sets the factor: 0.2, 0.3 or 0.35 for
                            // three pairs of types, 1 otherwise. Ratio is left unscaled, and
                            // IsActive is set whatever the factor.
                            double typeFactor = 1;
                            string playerType = PlayerModels.PlayerState.GetPlayerType(context.PlayerDatabase, repeatedPlayer).ToLower();
                            if (playerType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(83470)) || playerType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(83492)))
                            {
                                typeFactor = 0.2;
                            }
                            else if (playerType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(83502)) || playerType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(83514)))
                            {
                                typeFactor = 0.3;
                            }
                            else if (playerType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(83528)) || playerType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(83538)))
                            {
                                typeFactor = 0.35;
                            }
                            result.IsActive = true;
                            result.Confidence *= (float)(typeFactor);
                            result.Rate *= (float)(typeFactor);
                            result.Margin *= (float)(typeFactor);
                            result.Threshold *= (float)(typeFactor);
                        }

                        PlayerModels.PlayerState matchedOpponent = null;
                        {
                            // The last earlier opponent action of the string-table type whose
                            // player is of either of two types sets matchedOpponent.
                            foreach (ActionModels.ActionRecord previousAction in GetPreviousActions(context, action))
                            {
                                if (!previousAction.PlayerName.Equals(context.HeroName) && (previousAction.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(83556))))
                                {
                                    {
                                        PlayerModels.PlayerState candidate = (PlayerModels.PlayerState)context.Players[previousAction.PlayerName];
                                        string candidateType = PlayerModels.PlayerState.GetPlayerType(context.PlayerDatabase,
                                            candidate).ToLower();
                                        if (candidateType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(83568)) || candidateType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(83580)))
                                        {
                                            matchedOpponent = candidate;
                                        }
                                    }
                                }
                            }
                        }

                        if (matchedOpponent != null)
                        {
                            // The 0.7 factor applies only when CanApplyAdvice is false. Reliable
                            // stats with TieRate at most 2.5 take Margin a further 0.8, to 0.56
                            // overall.
                            if (!CanApplyAdvice(context, action))
                            {
                                double opponentFactor = 0.7;
                                result.Confidence *= (float)opponentFactor;
                                result.Rate *= (float)opponentFactor;
                                result.Margin *= (float)opponentFactor;
                                result.Threshold *= (float)opponentFactor;
                                ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(83594));
                                if (matchedOpponent.HasReliableStats() && matchedOpponent.Statistics.TieRate <= 2.5)
                                {
                                    result.Margin *= (float)0.8;
                                    advancedAdvices.Add(SwhgXoAbe4fFDBcub5V.StringTable.Get(83768));
                                    ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(84408));
                                }
                            }
                        }

                        {
                            // Every active opponent must be of one of two types. With
                            // CanApplyAdvice, the rounded ranking then picks a boost: 7–10 gives
                            // 1.4, 11–16 gives 1.3, 17–22 gives 1.2 and 23–28 gives 1.1. Any other
                            // ranking gives 1.
                            bool allOpponentsMatch = true;
                            foreach (string playerName in context.Players.Keys)
                            {
                                if (!playerName.Equals(context.HeroName) && (bool)action.ActivePlayers[playerName])
                                {
                                    string playerType = PlayerModels.PlayerState.GetPlayerType(context.PlayerDatabase, context.Players[playerName] as PlayerModels.PlayerState).ToLower();
                                    if (!playerType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(84606)) && !playerType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(84618)))
                                    {
                                        allOpponentsMatch = false;
                                        break;
                                    }
                                }
                            }

                            if (allOpponentsMatch && CanApplyAdvice(context, action))
                            {
                                double confidenceBoost = 1;
                                if (handPercentile > 6)
                                {
                                    if (handPercentile <= 10)
                                    {
                                        ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(84632));
                                        confidenceBoost = 1.4;
                                    }
                                    else if (handPercentile <= 16)
                                    {
                                        ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(84770));
                                        confidenceBoost = 1.3;
                                    }
                                    else if (handPercentile <= 22)
                                    {
                                        ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(84908));
                                        confidenceBoost = 1.2;
                                    }
                                    else if (handPercentile <= 28)
                                    {
                                        ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(85046));
                                        confidenceBoost = 1.1;
                                    }
                                }
                                
                                result.Confidence *= (float)confidenceBoost;
                                result.Rate *= (float)confidenceBoost;
                                result.Margin *= (float)confidenceBoost;
                                result.Threshold *= (float)confidenceBoost;
                                result.Ratio *= (float)confidenceBoost;
                            }
                        }
                    }

                    // Board texture and table size, on any street; at most one of the three
                    // branches applies. A very wet board scales the five values by 0.75, but not
                    // on street 3, where the next branch can still apply.
                    bool veryWetBoard;
                    if (IsDrawHeavyBoard(context, out veryWetBoard) && veryWetBoard && action.Street != 3)
                    {
                        float wetFactor = 0.75f;
                        ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(85184) + (veryWetBoard ? SwhgXoAbe4fFDBcub5V.StringTable.Get(85236) : "") + SwhgXoAbe4fFDBcub5V.StringTable.Get(85264) + wetFactor);
                        result.Confidence *= wetFactor;
                        result.Rate *= wetFactor;
                        result.Margin *= wetFactor;
                        result.Threshold *= wetFactor;
                        result.Ratio *= wetFactor;
                    }
                    else if (IsDrawHeavyBoard(context, out veryWetBoard) && handPercentile < 10.65)
                    {
                        // A draw-heavy board with a ranking below 10.65 scales by band: up to 3
                        // gives 0.92, up to 5 gives 0.85, up to 7 gives 0.76 and up to 10 gives
                        // 0.75. The bucket number goes into the report.
                        int percentileBucket = -1;
                        float drawFactor = 1;
                        if (handPercentile <= 3)
                        {
                            drawFactor = 0.92f;
                            percentileBucket = 3;
                        }
                        else if (handPercentile <= 5)
                        {
                            drawFactor = 0.85f;
                            percentileBucket = 5;
                        }
                        else if (handPercentile <= 7)
                        {
                            drawFactor = 0.76f;
                            percentileBucket = 7;
                        }
                        else if (handPercentile <= 10)
                        {
                            drawFactor = 0.75f;
                            percentileBucket = 10;
                        }
                        else
                        {
                            drawFactor = 0.68f;
                        }
                        ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(85310) + (percentileBucket != -1 ? SwhgXoAbe4fFDBcub5V.StringTable.Get(85350) + percentileBucket.ToString() : SwhgXoAbe4fFDBcub5V.StringTable.Get(85340)) + SwhgXoAbe4fFDBcub5V.StringTable.Get(85360) + drawFactor.ToString());
                        result.Confidence *= drawFactor;
                        result.Rate *= drawFactor;
                        result.Margin *= drawFactor;
                        result.Threshold *= drawFactor;
                        result.Ratio *= drawFactor;
                    }
                    else if (GetOpponents(context, action, true).Count > 2)
                    {
                        // Applies against more than two opponents from GetOpponents. Rankings
                        // above 6 take a multiway factor from Tuning.TuningParams when
                        // ScaleMultiway is on, chosen by whether the ranking is 12 or less and
                        // whether IsLastToAct holds.
                        bool isLastToAct = IsLastToAct(context, action);
                        if (handPercentile > 6 && Tuning.TuningParams.ScaleMultiway)
                        {
                            float multiwayFactor = handPercentile <= 12 ? (isLastToAct ? (float)Tuning.TuningParams.MultiwayMidLastToAct : (float)Tuning.TuningParams.MultiwayMid)
                                                                       : (isLastToAct ? (float)Tuning.TuningParams.MultiwayHighLastToAct : (float)Tuning.TuningParams.MultiwayHigh);
                            ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(85400) + multiwayFactor);
                            result.Confidence *= multiwayFactor;
                            result.Rate *= multiwayFactor;
                            result.Margin *= multiwayFactor;
                            result.Threshold *= multiwayFactor;
                            result.Ratio *= multiwayFactor;
                        }
                        // Each earlier street action of either of two types resets
                        // earlierTypeMatch from its actor's type. Only the last such action
                        // decides whether the 1.25 boost applies.
                        bool earlierTypeMatch = false;
                        foreach (ActionModels.ActionRecord streetAction in context.StreetActions[action.Street])
                        {
                            if (streetAction.Equals(action))
                            {
                                break;
                            }
                            
                            if (streetAction.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(85486)) || streetAction.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(85502)))
                            {
                                if (!PokerSolverOptions.SolverOptions.Instance.UseOverCards)
                                {
                                    earlierTypeMatch = PlayerModels.PlayerState.GetPlayerType(context.PlayerDatabase, context.Players[streetAction.PlayerName] as PlayerModels.PlayerState).ToLower()
                                                            .Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(85514));
                                }
                            }
                        }
                        if (earlierTypeMatch)
                        {
                            float typeBoost = 1.25f;
                            ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(85528) + typeBoost);
                            result.Confidence *= typeBoost;
                            result.Rate *= typeBoost;
                            result.Margin *= typeBoost;
                            result.Threshold *= typeBoost;
                            result.Ratio *= typeBoost;
                        }
                    }

                    if (action.Street == 1)
                    {
                        string heroCards = (context.Players[context.HeroName] as PlayerModels.PlayerState).HoleCards;
                        // A pocket pair matching a board rank, when IsCheckedTo with false holds,
                        // replaces Confidence and Rate with 0.03 and Margin with 0.06. This undoes
                        // every multiplier above for those three, while Threshold and Ratio keep
                        // their values.
                        if (heroCards[0].Equals(heroCards[2])
                            && (heroCards[0].Equals(context.BoardCards[1][0]) || heroCards[0].Equals(context.BoardCards[1][2])
                            || heroCards[0].Equals(context.BoardCards[1][4])) && IsCheckedTo(context, action, false))
                        {
                            ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(85636));
                            result.Confidence = (float)0.03;
                            result.Rate = (float)0.03;
                            result.Margin = (float)0.06;
                        }

                        // Three of a kind without a pocket pair doubles the five values; anything
                        // pushed past 1 is capped below.
                        if (heroHand.Rank == Calculator.postflophand.k3ofKind
                            && !heroCards[0].Equals(heroCards[2]))
                        {
                            ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(85952));
                            result.Confidence *= 2;
                            result.Rate *= 2;
                            result.Margin *= 2;
                            result.Threshold *= 2;
                            result.Ratio *= 2;
                        }
                    }
                    else if (action.Street == 2)
                    {
                        // On street 2, a turn aggressor of one type adds an advanced advice entry
                        // and scales the values by 0.7, or by 0.5 when the ranking is above 22.
                        PlayerModels.PlayerState turnAggressor = FindTurnAggressor(context, action);
                        if (turnAggressor != null
                            && PlayerModels.PlayerState.GetPlayerType(context.PlayerDatabase, turnAggressor).ToLower().Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(86254)))
                        {
                            advancedAdvices.Add(SwhgXoAbe4fFDBcub5V.StringTable.Get(86264));
                            float aggressorFactor = (float)0.7;
                            if (handPercentile > 22)
                            {
                                aggressorFactor = (float)0.5;
                                ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(86592));
                            }
                            else
                            {
                                ApplyChange(SwhgXoAbe4fFDBcub5V.StringTable.Get(86756));
                            }
                            result.Confidence *= aggressorFactor;
                            result.Rate *= aggressorFactor;
                            result.Margin *= aggressorFactor;
                            result.Threshold *= aggressorFactor;
                            result.Ratio *= aggressorFactor;
                        }
                    }
                }

                // All five values are capped at 1 from above; no lower bound is applied here.
                if (result.Confidence > 1)
                {
                    result.Confidence = 1;
                }

                if (result.Rate > 1)
                {
                    result.Rate = 1;
                }

                if (result.Margin > 1)
                {
                    result.Margin = 1;
                }

                if (result.Threshold > 1)
                {
                    result.Threshold = 1;
                }

                if (result.Ratio > 1)
                {
                    result.Ratio = 1;
                }

                // The calibration exponent is 1 + (opponents − 1) × factor, with separate factors
                // for hero and villain. Heads-up the exponent is 1 and nothing changes; three
                // opponents with factor 0.5 give exponent 2, turning 0.6 into 0.36.
                double exponentFactor = action.PlayerName.Equals(context.HeroName) ? Tuning.TuningParams.HeroPlayerExponent : Tuning.TuningParams.VillainPlayerExponent;
                if (!Tuning.TuningParams.DisableCalibration)
                {
                    result.Confidence = (float)Math.Pow(result.Confidence, 1 + (inPositionCount + outOfPositionCount - 1) * exponentFactor);
                    result.Rate = (float)Math.Pow(result.Rate, 1 + (inPositionCount + outOfPositionCount - 1) * exponentFactor);
                    result.Margin = (float)Math.Pow(result.Margin, 1 + (inPositionCount + outOfPositionCount - 1) * exponentFactor);
                    result.Ratio = (float)Math.Pow(result.Ratio, 1 + (inPositionCount + outOfPositionCount - 1) * exponentFactor);
                    result.Threshold = (float)Math.Pow(result.Threshold, 1 + (inPositionCount + outOfPositionCount - 1) * exponentFactor);

                }

                // Each value strictly between 0 and 1 goes through logit, is scaled, and comes
                // back, giving p^k/(p^k + (1 − p)^k). k = 2 turns 0.6 into 0.36/0.52 ≈ 0.69, and k
                // = 1 leaves it. Exactly 0 or 1 is skipped, keeping the logarithm finite.
                // Threshold and Ratio take only the exponent step.
                if (!Tuning.TuningParams.DisableCalibration)
                {
                    if (result.Confidence > 0 && result.Confidence < 1)
                    {
                        double logit = (action.PlayerName.Equals(context.HeroName) ? Tuning.TuningParams.HeroLogitScale : Tuning.TuningParams.VillainLogitScale) 
                                    * Math.Log(result.Confidence / (1 - result.Confidence));
                        result.Confidence = (float)(Math.Exp(logit) / (Math.Exp(logit) + 1));
                    }
                    if (result.Rate > 0 && result.Rate < 1)
                    {
                        double logit = (action.PlayerName.Equals(context.HeroName) ? Tuning.TuningParams.HeroLogitScale : Tuning.TuningParams.VillainLogitScale) 
                                    * Math.Log(result.Rate / (1 - result.Rate));
                        result.Rate = (float)(Math.Exp(logit) / (Math.Exp(logit) + 1));
                    }

                    if (action.Street == 3)
                    {
                        if (result.Margin > 0 && result.Margin < 1)
                        {
                            double logit = (action.PlayerName.Equals(context.HeroName) ? Tuning.TuningParams.HeroLogitScale : Tuning.TuningParams.VillainLogitScale) 
                                        * Math.Log(result.Margin / (1 - result.Margin));
                            result.Margin = (float)(Math.Exp(logit) / (Math.Exp(logit) + 1));
                        }
                    }
                    else
                    {
                        if (result.Margin > 0 && result.Margin < 1 && !Tuning.TuningParams.DisableCalibration)
                        {
                            double logit = (action.PlayerName.Equals(context.HeroName) ? Tuning.TuningParams.HeroLogitScale : Tuning.TuningParams.VillainLogitScale) 
                                        * Math.Log(result.Margin / (1 - result.Margin));
                            result.Margin = (float)(Math.Exp(logit) / (Math.Exp(logit) + 1));
                        }
                    }
                }

                // The small last-raiser action found at the start is retyped once more, and a
                // title equal to one string-table value is swapped for another.
                if (lastRaiserAction != null && lastRaiserAction.Amount <= 0.24 * pot)
                {
                    lastRaiserAction.ActionType = SwhgXoAbe4fFDBcub5V.StringTable.Get(86886);
                    if (result.Title != null
                        && result.Title.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(86898)))
                    {
                        result.Title = SwhgXoAbe4fFDBcub5V.StringTable.Get(86908);
                    }
                }

                // Score, Note and IsActive are set only in the places above. IsActive keeps
                // whatever the new HandDetail held unless the repeated-player rule fired.
                return result;
            }
        }

        #endregion Methods 
    }
}
