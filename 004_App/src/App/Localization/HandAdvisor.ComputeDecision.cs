/*
 * Builds a HandRecord for the acting player from the hand context. It first totals the pot, the
 * amount to call and the effective stack. It splits the other active players by position and sets
 * three flags from the pot odds. It then classifies stack depths and picks a bet size, with extra
 * sizing rules for the hero while IsDirty is false. Finally it estimates the fractions Pot, Stack
 * and Bet, replaces them with the player's observed per-position rate when reliable, writes a text
 * summary into PlayerName, and stores Stack into the player's Range.
 */
using System;
using System.Runtime.CompilerServices;
using SwhgXoAbe4fFDBcub5V;

namespace App.Localization
{
    internal partial class HandAdvisor
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private HandRecords.HandRecord ComputeDecision(Game.HandContext context, ActionModels.ActionRecord action)
        {
            PlayerModels.PlayerState state = (context.Players[action.PlayerName] as PlayerModels.PlayerState);
            HandRecords.HandRecord result = default(HandRecords.HandRecord);
            result.PlayerName = "";
            // Cards starts as Primary and is changed to Secondary or Blended only by the
            // stack-depth checks further down.
            result.Cards = Tables.ValueTables.Choice.Primary;
            result.IsFolded = false;
            result.IsAllIn = false;
            result.IsWinner = false;
            int allies = 0;
            int opponents = 0;
            int pot = 0;
            int maxStack = 0;
            int toCall = 0;
            // Walks every seat with a bet entry. Active others are counted as allies when
            // HasPositionOver(context, actor, name) is true and as opponents otherwise. The loop
            // also tracks the largest such stack and the largest bet.
            foreach (string name in action.Bets.Keys)
            {
                // Each seat adds its earlier contributions plus its current bet, capped at the
                // acting player's stack.
                pot += Math.Min((int)action.Contributions[name] + (int)action.Bets[name], (context.Players[action.PlayerName] as PlayerModels.PlayerState).Stack);
                if ((bool)action.ActivePlayers[name] && !(name == action.PlayerName))
                {
                    if (this.HasPositionOver(context, action.PlayerName, name))
                    {
                        allies++;
                    }
                    else
                    {
                        opponents++;
                    }
                    if ((context.Players[name] as PlayerModels.PlayerState).Stack > maxStack)
                    {
                        maxStack = (context.Players[name] as PlayerModels.PlayerState).Stack;
                    }
                    if ((int)action.Bets[name] > toCall)
                    {
                        toCall = (int)action.Bets[name];
                    }
                }
            }
            // Caps the largest opposing stack at the actor's own stack, giving the effective
            // stack.
            maxStack = Math.Min(maxStack, (context.Players[action.PlayerName] as PlayerModels.PlayerState).Stack);
            // Turns the highest bet into the amount still owed beyond the actor's current bet.
            toCall -= (int)action.Bets[action.PlayerName];
            // Worked example: effective stack 500, toCall 400, contributions 100 and current bet
            // 50 give remaining -50. The next step then shrinks toCall to 350 and sets remaining
            // to 0, so the call never exceeds what the actor can put in.
            int remaining = maxStack - toCall - (int)action.Contributions[action.PlayerName] - (int)action.Bets[action.PlayerName];
            if (remaining < 0)
            {
                toCall += remaining;
                remaining = 0;
            }
            float potOdds = (float)toCall / (float)(pot + toCall + remaining);
            // With no other active player this is 0/0 in float, which gives NaN. Every comparison
            // below is then false, so all three flags stay false.
            float allyShare = (float)allies / (float)(allies + opponents);
            // Each threshold blends two divisors by allyShare. With 1 ally and 3 opponents,
            // allyShare is 0.25 and the first threshold is 0.25/14 + 0.75/20 ≈ 0.0554. The later
            // thresholds are smaller, so a flag further down can be set only if the ones before it
            // also are.
            if (potOdds <= allyShare / 14f + (1f - allyShare) / 20f)
            {
                result.IsFolded = true;
            }
            if (potOdds <= allyShare / 50f + (1f - allyShare) / 70f)
            {
                result.IsAllIn = true;
            }
            if (potOdds <= allyShare / 100f + (1f - allyShare) / 140f)
            {
                result.IsWinner = true;
            }
            // Depth limits of 15 and 45 big blinds. In the loop below each one is scaled by the
            // average stack plus three big blinds.
            int shortLimit = (int)(15.0 * context.BigBlind);
            int mediumLimit = (int)(45.0 * context.BigBlind);
            int shortCount = 0;
            int mediumCount = 0;
            float shortStack = 0f;
            foreach (string name in action.Bets.Keys)
            {
                if ((bool)action.ActivePlayers[name] && !(name == action.PlayerName))
                {
                    // A player counts as short when the smaller of their stack and the actor's
                    // stack, divided by (pot + 2 BB), is within the short limit. If not, the same
                    // ratio is tested against the medium limit.
                    if (Math.Min((context.Players[name] as PlayerModels.PlayerState).Stack, (context.Players[action.PlayerName] as PlayerModels.PlayerState).Stack) / (float)(pot + 2.0 * context.BigBlind) <= (float)shortLimit / (float)(context.AverageStack + context.BigBlind + 2.0 * context.BigBlind))
                    {
                        shortCount++;
                        // Short stacks are summed here, so after the division below shortStack
                        // is the average short stack.
                        shortStack += Math.Min((context.Players[name] as PlayerModels.PlayerState).Stack, (context.Players[action.PlayerName] as PlayerModels.PlayerState).Stack);
                    }
                    else if (Math.Min((context.Players[name] as PlayerModels.PlayerState).Stack, (context.Players[action.PlayerName] as PlayerModels.PlayerState).Stack) / (float)(pot + 2.0 * context.BigBlind) <= (float)mediumLimit / (float)(context.AverageStack + context.BigBlind + 2.0 * context.BigBlind))
                    {
                        mediumCount++;
                    }
                }
            }
            if (shortCount > 0)
            {
                shortStack /= (float)shortCount;
            }
            // Default bet size is the pot plus two big blinds. The hero rules below may add to it
            // or replace it.
            int raiseSize = (int)((double)pot + 2.0 * context.BigBlind);
            // The position label is looked up by table size and the actor's seat. It is reused for
            // the hero sizing rules and the 7+ player adjustment.
            string label = Tables.ValueTables.LabelTexts[context.Players.Count, (context.Players[action.PlayerName] as PlayerModels.PlayerState).Position];
            if (!this.IsDirty)
            {
                if (action.PlayerName == context.HeroName)
                {
                    int limpers = 0;
                    // Counts earlier actions of one specific action type, stopping at the current
                    // action. Each counted action adds one big blind to the bet size below. For
                    // example, 350 becomes 550 with two such actions and a 100 big blind.
                    foreach (ActionModels.ActionRecord previous in context.Actions)
                    {
                        if (previous.Equals(action))
                        {
                            break;
                        }
                        if (previous.ActionType.Equals(StringTable.Get(220790)))
                        {
                            limpers++;
                        }
                    }
                    if (label.Equals(StringTable.Get(220804)) || label.Equals(StringTable.Get(220812)))
                    {
                        this.ApplyChange(StringTable.Get(220820));
                        raiseSize = (int)((double)raiseSize + context.BigBlind * (double)limpers);
                    }
                    if (label == StringTable.Get(221388))
                    {
                        // The pot counts as unopened unless a non-hero player took one of two
                        // action types before this action.
                        bool unopened = true;
                        foreach (ActionModels.ActionRecord previous in context.Actions)
                        {
                            if (previous == action)
                            {
                                break;
                            }
                            if (!previous.PlayerName.Equals(context.HeroName) && (previous.ActionType.Equals(StringTable.Get(221398)) || previous.ActionType.Equals(StringTable.Get(221414))))
                            {
                                unopened = false;
                                break;
                            }
                        }
                        if (unopened && !PokerSolverOptions.SolverOptions.Instance.UseOverCards)
                        {
                            this.ApplyChange(StringTable.Get(221428));
                            // This overrides the earlier size. It uses 3.5 BB if either blind's
                            // VPIP is above 50, otherwise 3 BB.
                            if ((context.Players[context.SmallBlindName] as PlayerModels.PlayerState).Statistics.Vpip > 50.0 || (context.Players[context.BigBlindName] as PlayerModels.PlayerState).Statistics.Vpip > 50.0)
                            {
                                raiseSize = (int)(3.5 * context.BigBlind);
                            }
                            else
                            {
                                raiseSize = (int)(3.0 * context.BigBlind);
                            }
                        }
                    }
                }
            }
            // Blends 10 BB (allies) and 10·√2 ≈ 14.14 BB (opponents) by their share. With 1 ally
            // and 3 opponents this gives 2.5 + 10.61 ≈ 13.11 BB. Stacks at or below that many big
            // blinds commit the whole stack.
            float pushThreshold = (float)((float)(10 * allies) / (float)(allies + opponents) + 10.0 * Math.Sqrt(2.0) * (double)opponents / (double)(allies + opponents));
            if ((context.Players[action.PlayerName] as PlayerModels.PlayerState).Stack > pushThreshold * context.BigBlind)
            {
                result.Seat = raiseSize;
            }
            else
            {
                result.Seat = (context.Players[action.PlayerName] as PlayerModels.PlayerState).Stack;
            }
            // Starting range fraction is one share among all active players. With 4 others it is
            // 0.2.
            float baseRange = 1f / (float)(allies + opponents + 1);
            int invested = action.Amount + (int)action.Bets[action.PlayerName];
            result.PlayerName = "";
            // Taken when the chosen amount equals the full stack, either from the push rule or
            // because the raise size equals the stack.
            if (result.Seat == (context.Players[action.PlayerName] as PlayerModels.PlayerState).Stack)
            {
                if (result.Seat < (double)pot + 2.0 * Math.Sqrt(2.0) * context.BigBlind)
                {
                    result.Cards = Tables.ValueTables.Choice.Secondary;
                }
                // This simplifies to baseRange·(raiseSize + pot)/(Seat + pot). For example, 0.2
                // with raise 300, pot 300 and stack 900 gives 0.2·600/1200 = 0.1.
                result.Pot = baseRange * (1f - (float)result.Seat / (float)(result.Seat + (double)pot)) / (1f - (float)raiseSize / (float)(raiseSize + (double)pot));
                result.Stack = result.Pot;
                result.Bet = result.Pot;
                // The second-to-last seat keeps the plain baseRange for Bet, and the last seat
                // gets 1.
                if ((context.Players[action.PlayerName] as PlayerModels.PlayerState).Position == context.Players.Count - 2)
                {
                    result.Bet = baseRange;
                }
                else if ((context.Players[action.PlayerName] as PlayerModels.PlayerState).Position == context.Players.Count - 1)
                {
                    result.Bet = 1f;
                }
                string positionKey = Tables.ValueTables.LabelTexts[context.Players.Count, state.Position];
                // -1 marks that the label matched none of the six position texts, so no observed
                // rate is available.
                double positionRate = -1.0;
                if (positionKey == StringTable.Get(221990))
                {
                    positionRate = state.Statistics.EarlyRate;
                }
                else if (positionKey == StringTable.Get(221998))
                {
                    positionRate = state.Statistics.MiddleRate;
                }
                else if (positionKey == StringTable.Get(222006))
                {
                    positionRate = state.Statistics.CutoffRate;
                }
                else if (positionKey == StringTable.Get(222014))
                {
                    positionRate = state.Statistics.ButtonRate;
                }
                else if (positionKey == StringTable.Get(222024))
                {
                    positionRate = state.Statistics.SmallBlindRate;
                }
                else if (positionKey == StringTable.Get(222032))
                {
                    positionRate = state.Statistics.BigBlindRate;
                }
                // The observed rate replaces the estimate only for a non-hero player with a
                // matched label and reliable stats. The summary text then shows that rate as a
                // percentage.
                if (positionRate != -1.0 && !state.Name.Equals(context.HeroName) && state.HasReliableStats())
                {
                    result.PlayerName = string.Concat(new object[]
                    {
                        StringTable.Get(222042),
                        state.Name,
                        StringTable.Get(222192),
                        positionKey,
                        StringTable.Get(222232),
                        positionRate * 100.0,
                        StringTable.Get(222240)
                    });
                    result.Pot = (float)positionRate;
                    result.Stack = (float)positionRate;
                }
                else
                {
                    result.PlayerName = string.Concat(new object[]
                    {
                        StringTable.Get(222248),
                        state.Name,
                        StringTable.Get(222288),
                        result.Stack * 100.0
                    });
                }
                // Writes the estimate back into the shared player state, so later reads of Range
                // see this value.
                state.Range = result.Stack;
                return result;
            }
            // Cards becomes Secondary when short stacks outnumber all other active players. It
            // becomes Blended when medium stacks do, or when short stacks outnumber those that are
            // neither short nor medium.
            if (shortCount > allies + opponents - shortCount)
            {
                result.Cards = Tables.ValueTables.Choice.Secondary;
            }
            else if (mediumCount > allies + opponents - mediumCount)
            {
                result.Cards = Tables.ValueTables.Choice.Blended;
            }
            else if (shortCount > allies + opponents - shortCount - mediumCount)
            {
                result.Cards = Tables.ValueTables.Choice.Blended;
            }
            // Scales baseRange by 2(√2−1) ≈ 0.828.
            baseRange *= (float)(2.0 * (Math.Sqrt(2.0) - 1.0));
            // The factor equals √2 raised to (allies − opponents)/(allies + opponents). With 1
            // ally and 3 opponents it is 2^-0.25 ≈ 0.841, and the next line raises the result by
            // 15%.
            float spreadRange = (float)((double)baseRange * Math.Pow(Math.Pow(Math.Sqrt(2.0), (double)allies) / Math.Pow(Math.Sqrt(2.0), (double)opponents), (double)(1f / (float)(allies + opponents))));
            spreadRange *= 1.15f;
            {
                // Same pot-ratio form as the all-in case, using the average short stack. When
                // there are no short stacks it is multiplied by zero in the weighting below.
                float shortRange = baseRange * (1f - shortStack / (float)((double)shortStack + (double)pot)) / (1f - (float)raiseSize / (float)((double)raiseSize + (double)pot));
                // Pot is the per-player average: the short range weights short players and the
                // spread range weights the rest.
                result.Pot = (shortRange * (float)shortCount + spreadRange * (float)(allies + opponents - shortCount)) / (float)(allies + opponents);
                string positionKey = Tables.ValueTables.LabelTexts[context.Players.Count, state.Position];
                double positionRate = -1.0;
                if (positionKey == StringTable.Get(222306))
                {
                    positionRate = state.Statistics.EarlyRate;
                }
                else if (positionKey == StringTable.Get(222314))
                {
                    positionRate = state.Statistics.MiddleRate;
                }
                else if (positionKey == StringTable.Get(222322))
                {
                    positionRate = state.Statistics.CutoffRate;
                }
                else if (positionKey == StringTable.Get(222330))
                {
                    positionRate = state.Statistics.ButtonRate;
                }
                else if (positionKey == StringTable.Get(222340))
                {
                    positionRate = state.Statistics.SmallBlindRate;
                }
                else if (positionKey == StringTable.Get(222348))
                {
                    positionRate = state.Statistics.BigBlindRate;
                }
                if (positionRate != -1.0 && !state.Name.Equals(context.HeroName) && state.HasReliableStats())
                {
                    result.PlayerName = string.Concat(new object[]
                    {
                        StringTable.Get(222358),
                        state.Name,
                        StringTable.Get(222508),
                        positionKey,
                        StringTable.Get(222548),
                        positionRate * 100.0,
                        StringTable.Get(222556)
                    });
                    result.Pot = (float)positionRate;
                    result.Stack = (float)positionRate;
                }
                else
                {
                    // Rebuilds Stack from the chips the actor has put in (Amount plus current
                    // bet). It applies the same ally/opponent factor without the 15% boost, then
                    // mixes in the short-stack range.
                    result.Stack = baseRange * (1f - (float)invested / (float)(invested + (double)pot)) / (1f - (float)raiseSize / (float)(raiseSize + (double)pot));
                    result.Stack *= (float)Math.Pow(Math.Pow(Math.Sqrt(2.0), (double)allies) / Math.Pow(Math.Sqrt(2.0), (double)opponents), (double)(1f / (float)(allies + opponents)));
                    result.Stack = (shortRange * (float)shortCount + result.Stack * (float)(allies + opponents - shortCount)) / (float)(allies + opponents);
                    result.PlayerName = string.Concat(new object[]
                    {
                        StringTable.Get(222572),
                        state.Name,
                        StringTable.Get(222612),
                        result.Stack * 100.0
                    });
                }
                // Spreads the range over the seats still to act and caps it at 1. The last seat
                // always gets 1.
                result.Bet = Math.Min(spreadRange * (float)(allies + opponents + 1) / (float)(context.Players.Count - (context.Players[action.PlayerName] as PlayerModels.PlayerState).Position), 1f);
                if ((context.Players[action.PlayerName] as PlayerModels.PlayerState).Position == context.Players.Count - 1)
                {
                    result.Bet = 1f;
                }
                // At tables of seven or more, two labels scale Pot and Stack down, by 0.65 and 0.8
                // respectively. ApplyChange records the adjustment with the player's name.
                if (context.Players.Count >= 7)
                {
                    if (label.Equals(StringTable.Get(222620)) || label.Equals(StringTable.Get(222628)))
                    {
                        if (label.Equals(StringTable.Get(222636)))
                        {
                            this.ApplyChange(StringTable.Get(222644) + state.Name);
                            result.Pot *= 0.65f;
                            result.Stack *= 0.65f;
                        }
                        else if (label.Equals(StringTable.Get(222748)))
                        {
                            this.ApplyChange(StringTable.Get(222756) + state.Name);
                            result.Pot *= 0.8f;
                            result.Stack *= 0.8f;
                        }
                    }
                }
                // Only the upper bound is enforced. Values are not clamped below zero.
                if (result.Pot > 1f)
                {
                    result.Pot = 1f;
                }
                if (result.Stack > 1f)
                {
                    result.Stack = 1f;
                }
                state.Range = result.Stack;
            }
            return result;
        }
    }
}
