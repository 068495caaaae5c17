/*
 * Classifies a player's hand from a HandContext, whose BoardCards array holds the flop at index 1
 * as three concatenated two-character cards and single turn and river cards at indices 2 and 3.
 * Cards are rank-then-suit strings, so index 0 is read as the rank and index 1 as the suit. Most
 * checks split the flop into three cards, include the turn and river only when the street number
 * reaches 2 or 3, and pass all seven cards to HandEvaluator.Evaluate before testing its Rank and
 * draw fields. Other helpers count suits or walk the action history directly, and two methods
 * build fixed string lists from StringTable keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Windows.Forms;
using Calculator;
using ActionModels;
using CardTables;
using Game;
using HandEvaluation;
using PlayerModels;

namespace App.Localization
{
	partial class HandAdvisor
	{
		/// <summary>
		/// Builds a new list from StringTable entries on every call, so a caller can add to or
		/// remove from the result without changing what later calls return.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List<string> PrimaryHandCodes()
		{
			return new List<string>(new string[] {
            StringTable.Get(101216),
            StringTable.Get(101224),
            StringTable.Get(101232),
            StringTable.Get(101240),
            StringTable.Get(101248),
            StringTable.Get(101256),
            StringTable.Get(101264),
            StringTable.Get(101272),
            StringTable.Get(101280),
            StringTable.Get(101290),
            StringTable.Get(101300),
            StringTable.Get(101310),
            StringTable.Get(101320),
            StringTable.Get(101330),
            StringTable.Get(101340),
            StringTable.Get(101350),
            StringTable.Get(101360),
            StringTable.Get(101370),
            StringTable.Get(101380),
            StringTable.Get(101390),
            StringTable.Get(101400),
            StringTable.Get(101410),
            StringTable.Get(101420),
            StringTable.Get(101430),
            StringTable.Get(101440),
            StringTable.Get(101450),
            StringTable.Get(101460),
            StringTable.Get(101470),
            StringTable.Get(101480),
            StringTable.Get(101490),
            StringTable.Get(101500),
            StringTable.Get(101510),
            StringTable.Get(101520),
            StringTable.Get(101530),
            StringTable.Get(101540),
            StringTable.Get(101550),
            StringTable.Get(101560),
            StringTable.Get(101570),
            StringTable.Get(101580),
            StringTable.Get(101590),
            StringTable.Get(101600),
            StringTable.Get(101610),
            StringTable.Get(101620),
            StringTable.Get(101630),
            StringTable.Get(101640),
            StringTable.Get(101650),
            StringTable.Get(101660),
            StringTable.Get(101670),
            StringTable.Get(101680),
        });
		}

		/// <summary>
		/// Like PrimaryHandCodes, returns a freshly built list of StringTable entries, so changes a
		/// caller makes to it are not shared with other calls.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List<string> SecondaryHandCodes()
		{
			return new List<string>(new string[] {
            StringTable.Get(101690),
            StringTable.Get(101698),
            StringTable.Get(101706),
            StringTable.Get(101714),
            StringTable.Get(101722),
            StringTable.Get(101730),
            StringTable.Get(101738),
            StringTable.Get(101746),
            StringTable.Get(101756),
            StringTable.Get(101766),
            StringTable.Get(101776),
            StringTable.Get(101786),
            StringTable.Get(101796),
            StringTable.Get(101806),
            StringTable.Get(101816),
            StringTable.Get(101826),
            StringTable.Get(101836),
            StringTable.Get(101846),
            StringTable.Get(101856),
            StringTable.Get(101866),
            StringTable.Get(101876),
            StringTable.Get(101886),
            StringTable.Get(101896),
            StringTable.Get(101906),
            StringTable.Get(101916),
            StringTable.Get(101926),
            StringTable.Get(101936),
            StringTable.Get(101946),

            StringTable.Get(101956),
            StringTable.Get(101966),
            StringTable.Get(101976),
            StringTable.Get(101986),
            StringTable.Get(101996),
            StringTable.Get(102006),
            StringTable.Get(102016),
            StringTable.Get(102026),
            StringTable.Get(102036),
            StringTable.Get(102046),
            StringTable.Get(102056),
            StringTable.Get(102066),
            StringTable.Get(102076),
            StringTable.Get(102086),
            StringTable.Get(102096),
            StringTable.Get(102106),
            StringTable.Get(102116),
            StringTable.Get(102126),
            StringTable.Get(102136),

            StringTable.Get(102146),
            StringTable.Get(102156),
            StringTable.Get(102166),
            StringTable.Get(102176),
            StringTable.Get(102186),
            StringTable.Get(102196),
            StringTable.Get(102206),
            StringTable.Get(102216),
            StringTable.Get(102226),
            StringTable.Get(102236),
            StringTable.Get(102246),
            });
		}

		/// <summary>
		/// Walks context.Actions in order and returns true only when this player takes the second
		/// action type, then anyone takes the first type, then this player takes the second type
		/// again. For example, [player B, other A, player B] sets playerActedFirst, then
		/// othersActed, then returns true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsAggressiveLine(HandContext context, PlayerState player)
		{
			// Set by the player's second-type action, but only while no first-type action has
			// appeared yet.
			bool playerActedFirst = false;
			bool othersActed = false;
			foreach (ActionRecord action in context.Actions)
			{
				// First-type actions count no matter which player took them, because PlayerName is
				// not compared here.
				if (action.ActionType.Equals(StringTable.Get(102256)))
				{
					// A first-type action that comes before any qualifying action by the player
					// ends the scan with false.
					if (!playerActedFirst)
					{
						return false;  
					}
					othersActed = true;
				}
				else if (action.ActionType.Equals(StringTable.Get(102272)) && action.PlayerName.Equals(player.Name))
				{
					// A second-type action that arrives before any first-type action only opens
					// the sequence and does not return yet.
					if (!othersActed)
					{
						playerActedFirst = true;
					}
					else if (playerActedFirst)
					{
							return true;
					}
				}
			}
			// Reached when the action list is empty or the full sequence never completes.
			return false;
		}

		/// <summary>
		/// This predicate and the three below each compare a suit string to one StringTable entry
		/// with ordinal string equality. HasFlushDraw uses them as FindAll predicates.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsFirstSuitCode(string suit)
		{
			if (suit == StringTable.Get(102286))
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsSecondSuitCode(string suit)
		{
			if (suit == StringTable.Get(102292))
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsThirdSuitCode(string suit)
		{
			if (suit == StringTable.Get(102298))
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsFourthSuitCode(string suit)
		{
			if (suit == StringTable.Get(102304))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true when, for any of the four suit codes, at least one hole card has that suit
		/// and the board and hole cards together hold exactly four cards of it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasFlushDraw(HandContext context, string firstCard, string secondCard)
		{
			// Character 1 of each card is taken as its suit.
			List<string> holeSuits = new List<string>() { firstCard[1].ToString(), secondCard[1].ToString() };
			List<string> boardSuits = new List<string>();
			// The flop string holds its three suits at characters 1, 3 and 5, since each card
			// takes two characters.
			boardSuits.Add(context.BoardCards[1][1].ToString());
			boardSuits.Add(context.BoardCards[1][3].ToString());
			boardSuits.Add(context.BoardCards[1][5].ToString());
			// The turn and river suits are added only when those slots are non-null, so on the
			// flop only five suits are counted.
			if (context.BoardCards[2] != null)
			{
				boardSuits.Add(context.BoardCards[2][1].ToString());
			}
			if (context.BoardCards[3] != null)
			{
				boardSuits.Add(context.BoardCards[3][1].ToString());
			}
			// A suit that matches none of the four codes is dropped from every list and plays no
			// part in the test.
			List<string> boardThird = boardSuits.FindAll(IsThirdSuitCode);
			List<string> boardFirst = boardSuits.FindAll(IsFirstSuitCode);
			List<string> boardSecond = boardSuits.FindAll(IsSecondSuitCode);
			List<string> boardFourth = boardSuits.FindAll(IsFourthSuitCode);
			List<string> holeThird = holeSuits.FindAll(IsThirdSuitCode);
			List<string> holeFirst = holeSuits.FindAll(IsFirstSuitCode);
			List<string> holeSecond = holeSuits.FindAll(IsSecondSuitCode);
			List<string> holeFourth = holeSuits.FindAll(IsFourthSuitCode);
			// For example, two hole cards of one suit plus two of that suit on the board give 2 +
			// 2 = 4 and return true. Five cards of that suit give 5 and fail the == 4 test.
			if ((holeThird.Count > 0 && boardThird.Count + holeThird.Count == 4) || (holeFirst.Count > 0 && boardFirst.Count + holeFirst.Count == 4) || (holeSecond.Count > 0 && boardSecond.Count + holeSecond.Count == 4) || (holeFourth.Count > 0 && boardFourth.Count + holeFourth.Count == 4))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Checks for a pocket pair first, when asked to, then evaluates the hand and accepts
		/// top-card pairs, two pair or better, or either of two evaluator draw conditions.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsPlayableHand(HandContext context, string firstCard, string secondCard, int street, bool checkPocketPair)
		{
			if (checkPocketPair)
			{
				if (firstCard[0].Equals(secondCard[0]))
				{
					// The pair passes when its rank sits at or after the StringTable rank in
					// RankOrder. Otherwise evaluation continues below.
					if (CardTables.RankTables.RankOrder.IndexOf(firstCard[0].ToString()) >= CardTables.RankTables.RankOrder.IndexOf(StringTable.Get(102310)))
					{
						return true;
					}
				}
			}

			// Substring assumes the flop string has at least six characters.
			string flop1 = context.BoardCards[1].Substring(0, 2);
			string flop2 = context.BoardCards[1].Substring(2, 2);
			string flop3 = context.BoardCards[1].Substring(4, 2);
			// On street 1 the turn and river are passed as null even if BoardCards already holds
			// them.
			string turn = (street >= 2 ? context.BoardCards[2] : null);
			string river = (street >= 3 ? context.BoardCards[3] : null);
			var evaluation = HandEvaluation.HandEvaluator.Evaluate(flop1, flop2, flop3, turn, river, firstCard, secondCard);
			// For one pair, the hand passes only when a hole card's rank is the highest among all
			// seven cards, measured by position in RankNames.
			if (evaluation.Rank == postflophand.kPair)
			{
				List<string> cardRanks = new List<string>();
				if (context.BoardCards[1] != null)
				{
					cardRanks.Add(context.BoardCards[1][0].ToString());
					cardRanks.Add(context.BoardCards[1][2].ToString());
					cardRanks.Add(context.BoardCards[1][4].ToString());
				}
				if (turn != null)
				{
					cardRanks.Add(context.BoardCards[2][0].ToString());
				}
				if (river != null)
				{
					cardRanks.Add(context.BoardCards[3][0].ToString());
				}
				cardRanks.Add(firstCard[0].ToString());
				cardRanks.Add(secondCard[0].ToString());
				// Starts at -1 so the first rank found in RankNames always becomes the highest.
				int highestIndex = -1;
				foreach (string cardRank in cardRanks)
				{
					for (int index = 0; index < CardTables.RankTables.RankNames.Length; index++)
					{
						string rank = CardTables.RankTables.RankNames[index].ToString();
						if (cardRank.ToLower().Equals(rank.ToLower()))
						{
							// Both branches break because the card's rank has been found. The
							// index only replaces the maximum when it lies later in RankNames.
							if (index <= highestIndex)
							{
								break;
							}
							else
							{
								highestIndex = index;
								break;
							}
						}
					}
				}
				// Converts the winning index back to a rank and compares it to each hole card's
				// rank ignoring case.
				string topRank = CardTables.RankTables.RankNames[highestIndex].ToString();
				if (firstCard[0].ToString().ToLower().Equals(topRank.ToLower()) || secondCard[0].ToString().ToLower().Equals(topRank.ToLower()))
				{
					return true;
				}
			}
			// Any made hand from two pair up to straight flush passes, so the ordering of these
			// Rank values does not matter here.
			if (evaluation.Rank == postflophand.k2Pair || evaluation.Rank == postflophand.k3ofKind || evaluation.Rank == postflophand.k4ofKind || evaluation.Rank == postflophand.kFlush || evaluation.Rank == postflophand.kFullHouse || evaluation.Rank == postflophand.kStraight || evaluation.Rank == postflophand.kStraightFlush)
			{
				return true;
			}
			// These two conditions use evaluator fields directly and are reached only when no made
			// hand above has already returned.
			if (evaluation.OuterCards == 1 && evaluation.OverCards > 0)
			{
				return true;
			}
			if (evaluation.IsPaired && evaluation.BackdoorStraightOuts != 2)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Pairs every card built from RankOrder and the four suits with every other one, evaluates
		/// each pair against the board, and counts distinct unordered pairs that make a straight or
		/// straight flush with RankStrength above zero, or make a flush.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int[] CountDrawOuts(HandContext context, int street)
		{
			string flop1 = context.BoardCards[1].Substring(0, 2);
			string flop2 = context.BoardCards[1].Substring(2, 2);
			string flop3 = context.BoardCards[1].Substring(4, 2);
			string turn = (street >= 2 ? context.BoardCards[2] : null);
			string river = (street >= 3 ? context.BoardCards[3] : null);
			int straightCount = 0;
			int flushCount = 0;
			// The suit codes used to build the candidate cards come from StringTable.
			string[] suits = new string[] {
			StringTable.Get(102316),
			StringTable.Get(102322),
			StringTable.Get(102328),
			StringTable.Get(102334)
		};
			// Keys are the two cards concatenated. Checking both orders means a pair found as
			// firstCard+secondCard and later as secondCard+firstCard is counted only once.
			Hashtable straightCombos = new Hashtable();
			Hashtable flushCombos = new Hashtable();
			foreach (string firstRank in CardTables.RankTables.RankOrder)
			{
				foreach (string firstSuit in suits)
				{
					string firstCard = firstRank + firstSuit;
					foreach (string secondRank in CardTables.RankTables.RankOrder)
					{
						foreach (string secondSuit in suits)
						{
							string secondCard = secondRank + secondSuit;
							// Only identical strings are skipped, so two cards of the same rank
							// and different suits still form a pair.
							if (!(firstCard.Equals(secondCard)))
							{
								var evaluation = HandEvaluation.HandEvaluator.Evaluate(flop1, flop2, flop3, turn, river, firstCard, secondCard);
								if (evaluation.Rank == postflophand.kStraight || evaluation.Rank == postflophand.kStraightFlush)
								{
									if (evaluation.RankStrength > 0)
									{
										// Because this branch runs before the flush branch, a
										// straight flush counts as a straight and not as a flush.
										if (straightCombos.ContainsKey(firstCard + secondCard) || straightCombos.ContainsKey(secondCard + firstCard))
										{
											continue;
										}
										straightCombos.Add(firstCard + secondCard, "");
										straightCount += 1;
									}
								}
								else if (evaluation.Rank == postflophand.kFlush)
								{
									if (!flushCombos.ContainsKey(firstCard + secondCard) && !flushCombos.ContainsKey(secondCard + firstCard))
									{
										flushCombos.Add(firstCard + secondCard, "");
										flushCount += 1;
									}
								}
							}
						}
					}
				}
			}
			// The flush count comes first in the returned array and the straight count second.
			return (new int[] { flushCount, straightCount	});
		}

		/// <summary>
		/// Returns a hole card only when the evaluation is one pair with RankStrength above zero,
		/// and returns null in every other case.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string PickKickerCard(HandContext context, string firstCard, string secondCard, int street)
		{
			string flop1 = context.BoardCards[1].Substring(0, 2);
			string flop2 = context.BoardCards[1].Substring(2, 2);
			string flop3 = context.BoardCards[1].Substring(4, 2);
			string turn = (street >= 2 ? context.BoardCards[2] : null);
			string river = (street >= 3 ? context.BoardCards[3] : null);
			// Concatenates the cards that were passed to the evaluator, with null turn or river
			// contributing nothing.
			string board = flop1 + flop2 + flop3 + (turn == null ? "" : turn) + (river == null ? "" : river);
			var evaluation = HandEvaluation.HandEvaluator.Evaluate(flop1, flop2, flop3, turn, river, firstCard, secondCard);
			if (evaluation.Rank == postflophand.kPair)
			{
				if (evaluation.RankStrength > 0)
				{
					// Searches the whole board string, including suit characters, for the first
					// card's rank character. If it is found the first card is returned, and
					// otherwise the second.
					if (!board.Contains(firstCard[0].ToString()))
					{
                        return secondCard;
                    }
					else
					{
						return firstCard;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns true only for a straight or straight flush whose RankStrength is above zero,
		/// using the same street-limited board as the other checks.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsStraightMade(HandContext context, string firstCard, string secondCard, int street)
		{
			string flop1 = context.BoardCards[1].Substring(0, 2);
			string flop2 = context.BoardCards[1].Substring(2, 2);
			string flop3 = context.BoardCards[1].Substring(4, 2);
			string turn = (street >= 2 ? context.BoardCards[2] : null);
			string river = (street >= 3 ? context.BoardCards[3] : null);
			var evaluation = HandEvaluation.HandEvaluator.Evaluate(flop1, flop2, flop3, turn, river, firstCard, secondCard);
			if (evaluation.Rank == postflophand.kStraight || evaluation.Rank == postflophand.kStraightFlush)
			{
				if (evaluation.RankStrength > 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Requires a straight draw with OuterCards of 1, OverCards above zero and no flush or
		/// straight flush, plus a hole card with rank 'A'.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasAceKicker(HandContext context, string firstCard, string secondCard, int street)
		{
			string flop1 = context.BoardCards[1].Substring(0, 2);
			string flop2 = context.BoardCards[1].Substring(2, 2);
			string flop3 = context.BoardCards[1].Substring(4, 2);
			string turn = (street >= 2 ? context.BoardCards[2] : null);
			string river = (street >= 3 ? context.BoardCards[3] : null);
			var evaluation = HandEvaluation.HandEvaluator.Evaluate(flop1, flop2, flop3, turn, river, firstCard, secondCard);
			if (evaluation.HasStraightDraw && evaluation.OuterCards == 1 && evaluation.OverCards > 0 && evaluation.Rank != postflophand.kFlush && evaluation.Rank != postflophand.kStraightFlush)
			{
				// Compares against the literal character 'A' rather than a RankTables lookup, so
				// the match is case-sensitive.
				if (firstCard[0].Equals('A') || secondCard[0].Equals('A'))
				{
					return true;
				}
			}
			return false;
		}
	}
}
