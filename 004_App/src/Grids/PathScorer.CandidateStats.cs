/*
 * Derives figures for PathScorer from a hand context and one action record. One helper checks
 * whether the same player earlier took an action of one fixed type. One reads a point off the
 * 20-row ValueTables.CurveValues curve by linear interpolation. One totals the capped stacks and
 * bets of the players in the action, and tallies the active opponents by seat order.
 */
using System;
using Results;
using HandCountResults;
using ActionModels;
using Game;
using PlayerModels;
using Tables;
using SwhgXoAbe4fFDBcub5V;

namespace Grids
{
    partial class PathScorer {

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ContainsFlaggedTarget(HandContext context, string playerName, ActionRecord action)
        {
            // Returns on the first earlier action by this player whose type matches the fixed
            // StringTable entry. It is false when GetPriorActions yields nothing.
            foreach (ActionRecord prior in GetPriorActions(context, action))
            {
                if (prior.PlayerName.Equals(playerName) && prior.ActionType.Equals(StringTable.Get(123798)))
                {
                    return true;
                }
            }
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private InterpolationResult InterpolateTableRow(Single value, Int32 column)
        {
            InterpolationResult result = new InterpolationResult();
            result.Position = 0f;
            result.Values[0] = 0f;
            result.Values[1] = 0f;
            // Only columns 1 and 2 are accepted, mapped to table column 1 and 0. Other columns,
            // and values of zero or less, return zeros with Threshold left unset.
            if (column < 1 || column > 2)
            {
                return result;
            }

            if (value <= 0)
            {
                return result;
            }
            // Finds the first row i from 1 whose entry is at least value, then blends rows i-1 and
            // i, with x as the weight of row i-1. For example, entries 10 and 20 in rows 2 and 3
            // with value 15 give x = 0.5, Position 2.5, and the midpoint of both output columns.
            for (Int32 i = 1; i < 20; i++)
            {
                if (value <= ValueTables.CurveValues[i, 2 - column])
                {
                    Single x = (ValueTables.CurveValues[i, 2 - column] - value) / (ValueTables.CurveValues[i, 2 - column] - ValueTables.CurveValues[i - 1, 2 - column]);
                    result.Threshold = ValueTables.CurveValues[i, 2 - column];
                    result.Position = x * (i - 1) + (1f - x) * (i);
                    result.Values[0] = x * ValueTables.CurveValues[i - 1, 0] + (1f - x) * ValueTables.CurveValues[i, 0];
                    result.Values[1] = x * ValueTables.CurveValues[i - 1, 1] + (1f - x) * ValueTables.CurveValues[i, 1];
                    return result;
                }
            }
            // A value beyond the entries of rows 1 to 19 clamps to row 19, and Threshold stays
            // unset.
            result.Position = 19f;
            result.Values[0] = ValueTables.CurveValues[19, 0];
            result.Values[1] = ValueTables.CurveValues[19, 1];
            return result;
        }
        

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private HandCountData ComputeCandidateStats(HandContext context, ActionRecord action)
        {
            HandCountData counts = default(HandCountData);
            counts.Wins = 0;
            counts.Losses = 0;
            counts.Ties = 0;
            counts.Hands = 0;
            counts.Rank = 0;
            counts.Remaining = 0;
            // Every bettor adds stack plus bet, capped at the acting player's stack, to Wins, plus
            // the big blind if they posted it. Stacks must hold every key in Bets.
            foreach (String key in action.Bets.Keys)
            {
                counts.Wins += Math.Min((Int32)(Convert.ToDouble(action.Stacks[key]) + Convert.ToDouble(action.Bets[key])), (context.Players[action.PlayerName] as PlayerState).Stack);
                if (HasPostedBlind(context, key))
                {
                    counts.Wins += (Int32)context.BigBlind;
                }
                // Only active opponents are counted: Remaining for those acting after the player,
                // Rank for the rest. Hands and Ties keep the largest opponent stack and bet.
                if ((Boolean)action.IsActive[key] && !key.Equals(action.PlayerName))
                {
                    if (ActsAfter(context, action.PlayerName, key))
                        counts.Remaining++;
                    else
                        counts.Rank++;
                    if ((context.Players[key] as PlayerState).Stack > counts.Hands)
                        counts.Hands = (context.Players[key] as PlayerState).Stack;
                    if (Convert.ToDouble(action.Bets[key]) > counts.Ties)
                        counts.Ties = (Int32)Convert.ToDouble(action.Bets[key]);
                }
            }
            // The largest opponent stack is capped at the player's own stack, and Ties becomes the
            // bet still to call. Bets must contain the acting player.
            counts.Hands = Math.Min(counts.Hands, (context.Players[action.PlayerName] as PlayerState).Stack);
            counts.Ties -= (Int32)Convert.ToDouble(action.Bets[action.PlayerName]);
            return counts;
        }
    }
}
