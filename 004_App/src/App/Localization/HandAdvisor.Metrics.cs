/*
 * Answers questions about a hand in progress from its recorded actions and player states. Two
 * helpers check whether a player has a given action type, either on one street or before a given
 * record. A third maps a value onto a 20-row curve table by linear interpolation. A fourth gathers
 * pot, stack and opponent counts for an acting record into one struct.
 */
using System;
using System.Runtime.CompilerServices;
using ActionModels;
using Game;
using HandCountResults;
using PlayerModels;
using Results;
using Tables;
using TextResources;

namespace App.Localization
{
    internal partial class HandAdvisor
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasEntryForSide(HandContext context, PlayerState player, int round)
        {
            // Only the actions of the given street index are scanned, so the same action on other
            // streets is not counted.
            foreach (ActionRecord action in context.StreetActions[round])
            {
                if (action.PlayerName.Equals(player.Name) && action.ActionType.Equals(StringTable.GetString(40682)))
                {
                    return true;
                }
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasEntryForKey(HandContext context, string playerName, ActionRecord record)
        {
            // Unlike HasEntryForSide, this looks at every action that GetPreviousActions returns
            // for the record, not at one street.
            foreach (ActionRecord action in GetPreviousActions(context, record))
            {
                if (action.PlayerName.Equals(playerName) && action.ActionType.Equals(StringTable.GetString(40698)))
                {
                    return true;
                }
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private InterpolationResult Interpolate(float value, int column)
        {
            InterpolationResult result = new InterpolationResult();
            result.Position = 0f;
            result.Values[0] = 0f;
            result.Values[1] = 0f;
            // Column 1 searches table column 1 and column 2 searches column 0, because of the 2 -
            // column index. Any other column, or a value of zero or less, returns position 0, both
            // values 0 and Threshold unset.
            if (column < 1 || column > 2)
            {
                return result;
            }
            if (value <= 0f)
            {
                return result;
            }
            // The first row from 1 to 19 whose entry is at least the value is used. With entries
            // 10 and 20 and a value of 15, weight is 0.5, so position is i - 0.5 and both values
            // are halfway between the two rows.
            for (int i = 1; i < 20; i++)
            {
                if (value <= ValueTables.CurveValues[i, 2 - column])
                {
                    float weight = (ValueTables.CurveValues[i, 2 - column] - value) / (ValueTables.CurveValues[i, 2 - column] - ValueTables.CurveValues[i - 1, 2 - column]);
                    result.Threshold = ValueTables.CurveValues[i, 2 - column];
                    result.Position = weight * (i - 1) + (1f - weight) * i;
                    result.Values[0] = weight * ValueTables.CurveValues[i - 1, 0] + (1f - weight) * ValueTables.CurveValues[i, 0];
                    result.Values[1] = weight * ValueTables.CurveValues[i - 1, 1] + (1f - weight) * ValueTables.CurveValues[i, 1];
                    return result;
                }
            }
            // A value above every entry is clamped to the last row, and Threshold stays unset.
            result.Position = 19f;
            result.Values[0] = ValueTables.CurveValues[19, 0];
            result.Values[1] = ValueTables.CurveValues[19, 1];
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private HandCountData ComputeMetrics(HandContext context, ActionRecord record)
        {
            HandCountData result;
            result = default(HandCountData);
            result.Wins = 0;
            result.Losses = 0;
            result.Ties = 0;
            result.Hands = 0;
            result.Rank = 0;
            result.Total = 0;
            foreach (string key in record.Bets.Keys)
            {
                // Each entry adds its contribution plus bet, capped at the acting player's stack
                // rather than that entry's own stack.
                result.Wins += Math.Min((int)(Convert.ToDouble(record.Contributions[key]) + Convert.ToDouble(record.Bets[key])), (context.Players[record.PlayerName] as PlayerState).Stack);
                if (HasPostedDeadMoney(context, key))
                {
                    result.Wins += (int)context.DeadMoney;
                }
                // Only active opponents count toward Total or Rank and the running maxima. The
                // acting player is still added to Wins above.
                if ((bool)record.ActivePlayers[key] && !(key == record.PlayerName))
                {
                    if (HasPositionOver(context, record.PlayerName, key))
                    {
                        result.Total++;
                    }
                    else
                    {
                        result.Rank++;
                    }
                    if ((context.Players[key] as PlayerState).Stack > result.Hands)
                    {
                        result.Hands = (context.Players[key] as PlayerState).Stack;
                    }
                    if (Convert.ToDouble(record.Bets[key]) > result.Ties)
                    {
                        result.Ties = (int)Convert.ToDouble(record.Bets[key]);
                    }
                }
            }
            // After the cap and the subtraction, Ties is how much the largest opponent bet exceeds
            // the actor's bet, for example 30 - 10 = 20. Losses is never changed from 0.
            result.Hands = Math.Min(result.Hands, (context.Players[record.PlayerName] as PlayerState).Stack);
            result.Ties -= (int)Convert.ToDouble(record.Bets[record.PlayerName]);
            return result;
        }
    }
}
