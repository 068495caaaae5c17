/*
 * Helpers over one hand's actions and the CurveValues table. Two methods search actions, either
 * those of one round or those from GetRelatedActions, for a player name paired with an action type
 * read from StringTable. InterpolateLookup blends the two table rows around a value.
 * SummarizeScore folds an action record's bet maps into counts and maxima relative to the acting
 * player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
namespace App.StringTables
{
    internal partial class StringTableBuilder
    {
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool PlayerHasActionInRound( Game.HandContext context, PlayerModels.PlayerState player, int round)
		{
			// Returns true at the first matching action; an empty round gives false.
			foreach(ActionModels.ActionRecord action in context.RoundActions[round])
			{
				if(action.PlayerName.Equals(player.Name) && action.ActionType.Equals(StringTable.Get(190882)))
				{
					return true;
				}
			}
			return false;
		}

		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool HasRelationBetween(Game.HandContext context, string playerName, ActionModels.ActionRecord record)
		{
			foreach(ActionModels.ActionRecord action in GetRelatedActions(context, record))
			{
				if(action.PlayerName.Equals(playerName) && action.ActionType.Equals(StringTable.Get(190898)))
				{
					return true;
				}
			}
			return false;
		}

		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Results.InterpolationResult InterpolateLookup(float value, int column)
		{
			Results.InterpolationResult result = new Results.InterpolationResult();
			result.Position = 0f;
			result.Values[0] = 0f;
			result.Values[1] = 0f;
			// Columns 1 and 2 search table columns 1 and 0; any other column, or a value of zero
			// or less, returns zeros.
			if(column < 1 || column > 2)
			{
				return result;
			}
			if(value <= 0f)
			{
				return result;
			}
			// Row 0 serves only as a lower neighbour. At the first row whose entry reaches value,
			// weight is the share taken from the row below: entries 10 and 20 at rows 2 and 3 with
			// value 15 give weight 0.5 and Position 2.5.
			for(int row = 1; row < 20; row++)
			{
				if(value <= Tables.ValueTables.CurveValues[row, 2-column])
				{
					float weight = (Tables.ValueTables.CurveValues[row, 2-column] - value) / (Tables.ValueTables.CurveValues[row, 2-column] - Tables.ValueTables.CurveValues[row - 1, 2-column]);
					result.Threshold = Tables.ValueTables.CurveValues[row, 2-column];
					result.Position = weight * (row - 1) + (1f - weight) * row;
					result.Values[0] = weight * Tables.ValueTables.CurveValues[row - 1, 0] + (1f - weight) * Tables.ValueTables.CurveValues[row, 0];
					result.Values[1] = weight * Tables.ValueTables.CurveValues[row - 1, 1] + (1f - weight) * Tables.ValueTables.CurveValues[row, 1];
					return result;
				}
			}
			// Values above every searched entry clamp to row 19.
			result.Position = 19f;
			result.Values[0] = Tables.ValueTables.CurveValues[19, 0];
			result.Values[1] = Tables.ValueTables.CurveValues[19, 1];
			return result;
		}

		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private HandCountResults.HandCountData SummarizeScore(Game.HandContext context, ActionModels.ActionRecord record)
		{
			HandCountResults.HandCountData result;
			result = default(HandCountResults.HandCountData);
			result.Wins = 0;
			result.Losses = 0;
			result.Ties = 0;
			result.Hands = 0;
			result.Rank = 0;
			result.TeamCount = 0;
			// Wins adds each bettor's prior plus current bet, capped at the acting player's stack,
			// plus BlindAmount for those that HasPostedBlind accepts.
			foreach(string name in record.CurrentBets.Keys)
			{
				result.Wins += System.Math.Min((int)(System.Convert.ToDouble(record.PriorBets[name]) + System.Convert.ToDouble(record.CurrentBets[name])), (context.Players[record.PlayerName] as PlayerModels.PlayerState).Stack);
				if(HasPostedBlind(context, name))
				{
					result.Wins += (int)context.BlindAmount;
				}
				// Only active players other than the acting one are counted, split by IsSameTeam;
				// Hands and Ties keep their largest stack and current bet.
				if((bool)record.IsActive[name] && !(name == record.PlayerName))
				{
					if(IsSameTeam(context, record.PlayerName, name))
					{
						result.TeamCount++;
					}
					else
					{
						result.Rank++;
					}
					if((context.Players[name] as PlayerModels.PlayerState).Stack > result.Hands)
					{
						result.Hands = (context.Players[name] as PlayerModels.PlayerState).Stack;
					}
					if(System.Convert.ToDouble(record.CurrentBets[name]) > result.Ties)
					{
						result.Ties = (int)System.Convert.ToDouble(record.CurrentBets[name]);
					}
				}
			}
			// Hands is capped at the acting player's stack, and Ties becomes the gap to the
			// largest bet: 60 against the player's own 20 leaves 40.
			result.Hands = System.Math.Min(result.Hands, (context.Players[record.PlayerName] as PlayerModels.PlayerState).Stack);
			result.Ties -= (int)System.Convert.ToDouble(record.CurrentBets[record.PlayerName]);
			return result;
		}

	}
}
