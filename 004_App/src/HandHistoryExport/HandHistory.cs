using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using MeasurementModels;
using Scoring;

namespace HandHistoryExport
{
	/// <summary>
	/// One hand read from a hand history in the PokerStars text format, the format the program's
	/// converters read: its players, their actions street by street, the board and the winners.
	/// Stacks and amounts are in big blinds.
	/// </summary>
	internal class HandHistory
	{
		internal string Name;

		/// <summary>The seated players; the one the cards were dealt to is locked, the winners complete.</summary>
		internal List<ScoreCalculator> Players = new List<ScoreCalculator>();

		/// <summary>Every action up to the summary; Level is its street, 0 preflop to 3 river.</summary>
		internal List<Measurement> Actions = new List<Measurement>();

		internal List<string> BoardCards = new List<string>();

		/// <summary>One entry per pot a player collected, with the amount.</summary>
		internal List<Measurement> WinningActions = new List<Measurement>();

		internal List<Measurement> GetStreetActions(int street)
		{
			return Actions.FindAll(action => action.Level == street);
		}

		/// <summary>The stack the action's player has left after it.</summary>
		internal double GetRemainingStack(Measurement action)
		{
			double stack = action.Source.Amount;
			foreach (Measurement item in Actions)
			{
				if (item.Source == action.Source)
				{
					stack -= item.Fallback;
				}
				if (item == action)
				{
					break;
				}
			}
			return Math.Round(stack, 2);
		}

		internal static HandHistory Parse(string text)
		{
			HandHistory hand = new HandHistory();
			string[] lines = text.Replace("\r", "").Trim().Split('\n');
			hand.Name = lines[0].Split(':')[0].Trim();
			Match blind = Regex.Match(text, @": posts (?:small & )?big blinds? (\S+)");
			double bigBlind = blind.Success ? Money(blind.Groups[1].Value) : 1.0;
			Dictionary<ScoreCalculator, double> committed = new Dictionary<ScoreCalculator, double>();
			int street = 0;
			foreach (string raw in lines)
			{
				string line = raw.Trim();
				Match m;
				if (line.StartsWith("*** SUMMARY"))
				{
					break;
				}
				if ((m = Regex.Match(line, @"^Seat \d+: (.+?) \((\S+) in chips")).Success)
				{
					hand.Players.Add(new ScoreCalculator { Name = m.Groups[1].Value, Title = m.Groups[1].Value, Amount = Math.Round(Money(m.Groups[2].Value) / bigBlind, 2) });
				}
				else if ((m = Regex.Match(line, @"^Dealt to (.+?) \[(\S\S) (\S\S)\]")).Success)
				{
					ScoreCalculator hero = hand.Find(m.Groups[1].Value);
					hero.IsLocked = true;
					hero.Entries.Add(m.Groups[2].Value + m.Groups[3].Value);
				}
				else if ((m = Regex.Match(line, @"^\*\*\* (FLOP|TURN|RIVER) \*\*\*(.*)")).Success)
				{
					street++;
					committed.Clear();
					hand.BoardCards.Clear();
					foreach (Match cards in Regex.Matches(m.Groups[2].Value, @"\[([^\]]*)\]"))
					{
						hand.BoardCards.AddRange(cards.Groups[1].Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
					}
				}
				else if ((m = Regex.Match(line, @"^(.+?): shows \[(\S\S) (\S\S)\]")).Success)
				{
					ScoreCalculator player = hand.Find(m.Groups[1].Value);
					if (player.Entries.Count == 0)
					{
						player.Entries.Add(m.Groups[2].Value + m.Groups[3].Value);
					}
				}
				else if ((m = Regex.Match(line, @"^(.+?) collected (\S+) from")).Success)
				{
					ScoreCalculator winner = hand.Find(m.Groups[1].Value);
					winner.IsComplete = true;
					hand.WinningActions.Add(new Measurement(winner, Math.Round(Money(m.Groups[2].Value) / bigBlind, 2)));
				}
				else if ((m = Regex.Match(line, @"^(.+?): (posts the ante|posts small blind|posts (?:small & )?big blinds?|folds|checks|calls|bets|raises)(?: (\S+))?(?: to (\S+))?")).Success)
				{
					ScoreCalculator player = hand.Find(m.Groups[1].Value);
					string verb = m.Groups[2].Value;
					Measurement.MarkerKind kind = verb == "posts the ante" ? Measurement.MarkerKind.Ante
						: verb == "posts small blind" ? Measurement.MarkerKind.SmallBlind
						: verb.StartsWith("posts") ? Measurement.MarkerKind.BigBlind
						: verb == "folds" ? Measurement.MarkerKind.Fold
						: verb == "checks" ? Measurement.MarkerKind.Check
						: verb == "calls" ? Measurement.MarkerKind.Call
						: verb == "bets" ? Measurement.MarkerKind.Bet : Measurement.MarkerKind.Raise;
					double before;
					committed.TryGetValue(player, out before);
					// A raise names the street total it raises to; every other action names the chips it adds.
					double amount = m.Groups[4].Success ? Money(m.Groups[4].Value) - before : m.Groups[3].Success ? Money(m.Groups[3].Value) : 0.0;
					if (kind != Measurement.MarkerKind.Ante)
					{
						committed[player] = before + amount;
					}
					Measurement action = new Measurement(player, Math.Round(amount / bigBlind, 2));
					action.Kind = kind;
					action.Level = street;
					hand.Actions.Add(action);
				}
			}
			return hand;
		}

		private ScoreCalculator Find(string name)
		{
			ScoreCalculator player = Players.Find(p => p.Name == name);
			if (player == null)
			{
				throw new FormatException("No seat for " + name);
			}
			return player;
		}

		private static double Money(string text)
		{
			return double.Parse(Regex.Match(text.Replace(",", ""), @"\d+(\.\d+)?").Value, CultureInfo.InvariantCulture);
		}
	}
}
