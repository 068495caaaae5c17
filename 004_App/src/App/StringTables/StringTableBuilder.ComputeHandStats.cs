/*
 * Estimates how often the acting player's hand wins at showdown against every other seated player
 * still in the hand, by dealing random boards and hands from a deck whose front holds the known
 * cards. First, each opponent's range becomes boolean grids for the preflop street and weight
 * grids for later streets. When analysis is on, a first pass over the deals (plus extra deals that
 * force chosen hands on the opponent with the tightest range) fills lookupTable and entryTable
 * with per-hand street levels. After entryTable is pruned and ApplyFoldRatio is called, a second
 * pass replays the same recorded deals and tallies wins, overall and under each range filter, into
 * the returned HandEquityData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ActionModels;
using IntCards;
using CardTables;
using Evaluation;
using Game;
using HandEquityResults;
using HandEvaluation;
using PlayerModels;
using Ranges;
using SwhgXoAbe4fFDBcub5V;

namespace App.StringTables
{
	internal partial class StringTableBuilder
	{
		/// <summary>
		/// Deals iterations random runouts, plus any forced ones, for the player named by action
		/// against each in-hand opponent, whose range comes from ranges keyed by name. street
		/// selects how many board cards are already known, with 0 meaning none. Analysis runs only
		/// when analyze is true and ShouldAnalyze agrees. Besides the result, it sets Title, may
		/// add to Names, lookupTable and entryTable, and calls ApplyFoldRatio. Wins count 2 and
		/// ties count 1, so every ratio divides by 2 as well as by its number of deals.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private HandEquityData ComputeHandStats(HandContext context, ActionRecord action, Hashtable ranges, long iterations, int street, bool analyze)
		{
			// Keeps each opponent hand added to Names during the second pass to a single entry,
			// whichever card order it is seen in.
			Hashtable reportedHands = new Hashtable();
			// The deck holds every card code exactly once; the swaps below only reorder it, so no
			// card can be dealt twice.
			int[] deck = new int[52];
			CardUtils.InitDeck(deck);
			// Moves the acting player's two hole cards to deck[0] and deck[1]. HoleCards is read
			// as rank then suit per card, so for "AhKs" the first step reads 'A' and 'h' and the
			// second reads 'K' and 's'. Swapping, rather than overwriting, keeps the displaced
			// card in the deck.
			for (int i = 0; i < 2; i++)
			{
				// Each suit letter maps to its own suit value. Any other character leaves the
				// value at 0.
				int suit = 0;
				if ((context.Players[action.PlayerName] as PlayerState).HoleCards[2 * i + 1] == 's')
				{
					suit = 4096;
				}
				else
				{
					if ((context.Players[action.PlayerName] as PlayerState).HoleCards[2 * i + 1] == 'h')
					{
						suit = 8192;
					}
					else
					{
						if ((context.Players[action.PlayerName] as PlayerState).HoleCards[2 * i + 1] == 'd')
						{
							suit = 16384;
						}
						else
						{
							if ((context.Players[action.PlayerName] as PlayerState).HoleCards[2 * i + 1] == 'c')
							{
								suit = 32768;
							}
						}
					}
				}
				// The rank character is looked up in RankValues, and FindCard returns the card's
				// current index in deck. That entry is then swapped into slot i.
				int position = CardUtils.FindCard((int)RankTables.RankValues[(context.Players[action.PlayerName] as PlayerState).HoleCards[2 * i].ToString()], suit, deck);
				int swap = deck[position];
				deck[position] = deck[i];
				deck[i] = swap;
			}
			// Known board text is built street by street: BoardCards[1] from street 1, [2] from
			// street 2 and [3] from street 3. On street 2, a three-card flop text plus a one-card
			// turn text gives 8 characters, or 4 cards.
			string boardCards = "";
			if (street >= 1)
			{
				boardCards += context.BoardCards[1];
			}
			if (street >= 2)
			{
				boardCards += context.BoardCards[2];
			}
			if (street >= 3)
			{
				boardCards += context.BoardCards[3];
			}
			// Each known board card is swapped into deck[2 + i], directly behind the hole cards.
			// deck[2] through deck[6] therefore always serve as the five board cards, and unknown
			// slots are filled by the shuffle.
			for (int i = 0; i < boardCards.Length / 2; i++)
			{
				int suit = 0;
				if (boardCards[2 * i + 1] == 's')
				{
					suit = 4096;
				}
				else
				{
					if (boardCards[2 * i + 1] == 'h')
					{
						suit = 8192;
					}
					else
					{
						if (boardCards[2 * i + 1] == 'd')
						{
							suit = 16384;
						}
						else
						{
							if (boardCards[2 * i + 1] == 'c')
							{
								suit = 32768;
							}
						}
					}
				}
				int position = CardUtils.FindCard((int)RankTables.RankValues[boardCards[2 * i].ToString()], suit, deck);
				int swap = deck[position];
				deck[position] = deck[2 + i];
				deck[2 + i] = swap;
			}
			// IsValid is set only in the postflop branches. Label is set only by the
			// tightest-range search below.
			HandEquityData result = default(HandEquityData);
			// The first dimension is the opponent index, so at most ten opponents fit. The preflop
			// grids are indexed by two ranks; the combo grid is indexed by two card indexes.
			bool[,,] offsuitRanges = new bool[10, 52, 52];
			bool[,,] suitedRanges = new bool[10, 52, 52];
			float[,,] comboWeights = new float[10, 52, 52];
			// tightestRange starts at -1 so that the first opponent always becomes the tightest.
			int tightestIndex = 0;
			int opponentCount = 0;
			float tightestRange = -1f;
			// Only seats marked InHand, other than the acting player, become opponents. They are
			// numbered in the order Seats.Keys yields them, and that number j picks their grid
			// rows and their dealt cards deck[7 + 2j] and deck[8 + 2j].
			foreach (string opponentName in action.Seats.Keys)
			{
				if ((bool)action.InHand[opponentName] && !(opponentName == action.PlayerName))
				{
					// A RangeFraction of 1 or less is used directly as an upper cutoff on table
					// values. Larger values take the inverted cutoff in the else branch.
					float rangeSize = (ranges[opponentName] as EquityRecord).RangeFraction;
					if ((ranges[opponentName] as EquityRecord).RangeFraction <= 1f)
					{
						// Preflop: pairs use the diagonal cell under their two-symbol key.
						// Unpaired ranks are looked up under four keys, two in each table, each
						// with its own table suffix, filling the [high, low] and [low, high] cells
						// separately. A cell is in range when the table value is at most
						// rangeSize.
						if (street == 0)
						{
							for (int high = 1; high < 13; high++)
							{
								if ((float)HandContext.PreflopSuited[RankTables.RankSymbols[high] + RankTables.RankSymbols[high]] <= rangeSize)
								{
									suitedRanges[opponentCount, high, high] = true;
								}
								if ((float)HandContext.PreflopOffsuit[RankTables.RankSymbols[high] + RankTables.RankSymbols[high]] <= rangeSize)
								{
									offsuitRanges[opponentCount, high, high] = true;
								}
								for (int low = 0; low < high; low++)
								{
									if ((float)HandContext.PreflopSuited[RankTables.RankSymbols[high] + RankTables.RankSymbols[low] + StringTable.Get(223022)] <= rangeSize)
									{
										suitedRanges[opponentCount, high, low] = true;
									}
									if ((float)HandContext.PreflopSuited[RankTables.RankSymbols[high] + RankTables.RankSymbols[low] + StringTable.Get(223028)] <= rangeSize)
									{
										suitedRanges[opponentCount, low, high] = true;
									}
									if ((float)HandContext.PreflopOffsuit[RankTables.RankSymbols[high] + RankTables.RankSymbols[low] + StringTable.Get(223034)] <= rangeSize)
									{
										offsuitRanges[opponentCount, high, low] = true;
									}
									if ((float)HandContext.PreflopOffsuit[RankTables.RankSymbols[high] + RankTables.RankSymbols[low] + StringTable.Get(223040)] <= rangeSize)
									{
										offsuitRanges[opponentCount, low, high] = true;
									}
								}
							}
						}
						else
						{
							// IsValid records whether the hero's own hole cards fall within this
							// opponent's cutoff. Each opponent overwrites it, so the last one
							// processed decides.
							string heroCards = (context.Players[context.HeroName] as PlayerState).HoleCards;
							bool heroInRange = false;
							if ((float)context.HandPercentiles[heroCards] <= rangeSize)
							{
								heroInRange = true;
							}
							result.IsValid = heroInRange;
							// Visits every unordered pair of card indexes, high above low, and
							// builds its four-character text from CardRanks and CardSuits. Combos
							// within the cutoff get weight 1 in both orientations. The rest copy
							// this opponent's HandWeights separately for each orientation.
							for (int high = 1; high < 52; high++)
							{
								for (int low = 0; low < high; low++)
								{
									string combo = string.Concat(new string[]
									{
										RankTables.CardRanks[high].ToString(),
										RankTables.CardSuits[high].ToString(),
										RankTables.CardRanks[low].ToString(),
										RankTables.CardSuits[low].ToString()
									});
									if ((float)context.HandPercentiles[combo] <= rangeSize)
									{
										comboWeights[opponentCount, high, low] = 1f;
										comboWeights[opponentCount, low, high] = 1f;
									}
									else
									{
										comboWeights[opponentCount, high, low] = (ranges[opponentName] as EquityRecord).HandWeights[high, low];
										comboWeights[opponentCount, low, high] = (ranges[opponentName] as EquityRecord).HandWeights[low, high];
									}
								}
							}
						}
					}
					else
					{
						// Above 1, the cutoff becomes a floor of 1 - 1/rangeSize on table values.
						// For rangeSize 4 the floor is 0.75, so a hand valued 0.8 is in and one
						// valued 0.6 is out. For rangeSize 2 the floor is 0.5.
						if (street == 0)
						{
							for (int high = 1; high < 13; high++)
							{
								if ((float)HandContext.PreflopSuited[RankTables.RankSymbols[high] + RankTables.RankSymbols[high]] >= 1f - 1f / rangeSize)
								{
									suitedRanges[opponentCount, high, high] = true;
								}
								if ((float)HandContext.PreflopOffsuit[RankTables.RankSymbols[high] + RankTables.RankSymbols[high]] >= 1f - 1f / rangeSize)
								{
									offsuitRanges[opponentCount, high, high] = true;
								}
								for (int low = 0; low < high; low++)
								{
									if ((float)HandContext.PreflopSuited[RankTables.RankSymbols[high] + RankTables.RankSymbols[low] + StringTable.Get(223046)] >= 1f - 1f / rangeSize)
									{
										suitedRanges[opponentCount, high, low] = true;
									}
									if ((float)HandContext.PreflopSuited[RankTables.RankSymbols[high] + RankTables.RankSymbols[low] + StringTable.Get(223052)] >= 1f - 1f / rangeSize)
									{
										suitedRanges[opponentCount, low, high] = true;
									}
									if ((float)HandContext.PreflopOffsuit[RankTables.RankSymbols[high] + RankTables.RankSymbols[low] + StringTable.Get(223058)] >= 1f - 1f / rangeSize)
									{
										offsuitRanges[opponentCount, high, low] = true;
									}
									if ((float)HandContext.PreflopOffsuit[RankTables.RankSymbols[high] + RankTables.RankSymbols[low] + StringTable.Get(223064)] >= 1f - 1f / rangeSize)
									{
										offsuitRanges[opponentCount, low, high] = true;
									}
								}
							}
						}
						else
						{
							// Same postflop fill as the other branch, except that membership uses
							// the 1 - 1/rangeSize floor instead of the cutoff.
							string heroCards = (context.Players[context.HeroName] as PlayerState).HoleCards;
							bool heroInRange = false;
							if ((float)context.HandPercentiles[heroCards] >= 1f - 1f / rangeSize)
							{
								heroInRange = true;
							}
							result.IsValid = heroInRange;
							for (int high = 1; high < 52; high++)
							{
								for (int low = 0; low < high; low++)
								{
									string combo = string.Concat(new string[]
									{
										RankTables.CardRanks[high].ToString(),
										RankTables.CardSuits[high].ToString(),
										RankTables.CardRanks[low].ToString(),
										RankTables.CardSuits[low].ToString()
									});
									if ((float)context.HandPercentiles[combo] >= 1f - 1f / rangeSize)
									{
										comboWeights[opponentCount, high, low] = 1f;
										comboWeights[opponentCount, low, high] = 1f;
									}
									else
									{
										comboWeights[opponentCount, high, low] = (ranges[opponentName] as EquityRecord).HandWeights[high, low];
										comboWeights[opponentCount, low, high] = (ranges[opponentName] as EquityRecord).HandWeights[low, high];
									}
								}
							}
						}
					}
					// Tracks the smallest rangeSize. With sizes 0.3, 0.2, 0.2, the second opponent
					// becomes tightest and its name becomes Label. The third ties, which clears
					// Label to "" while tightestIndex stays at the second.
					if (rangeSize < tightestRange || tightestRange < 0f)
					{
						tightestIndex = opponentCount;
						tightestRange = rangeSize;
						result.Label = opponentName;
					}
					else
					{
						if (tightestRange == rangeSize)
						{
							result.Label = "";
						}
					}
					// Only counted opponents advance the index, so grid rows and dealt-card slots
					// stay contiguous.
					opponentCount++;
				}
			}
			// The number of deck slots whose cards are already known. With the flop known, this is
			// 2 + 3 = 5.
			int fixedCards = 2 + boardCards.Length / 2;
			// These counters hold half-points: a win adds 2 and a tie adds 1. The "tight" counters
			// cover only the tightest opponent; the others cover the best hand among all
			// opponents.
			long wins = 0L;
			long suitedDeals = 0L;
			long offsuitDeals = 0L;
			long suitedWins = 0L;
			long offsuitWins = 0L;
			long comboDeals = 0L;
			long comboWins = 0L;
			long drawDeals = 0L;
			long drawWins = 0L;
			long tightWins = 0L;
			long tightSuitedDeals = 0L;
			long tightOffsuitDeals = 0L;
			long tightSuitedWins = 0L;
			long tightOffsuitWins = 0L;
			long tightComboDeals = 0L;
			long tightComboWins = 0L;
			// An empty Label, which means a tie, has no player entry, so the lookup yields null
			// and the first player from GetActingPlayers is used instead. Title then shows that
			// player's name.
			PlayerState opponent = context.Players[result.Label] as PlayerState;
			if (opponent == null)
			{
				opponent = GetActingPlayers(context, action, false)[0];
			}
			Title = opponent.Name;
			// The non-short-circuit & still calls ShouldAnalyze when analyze is false.
			bool analyzing = ShouldAnalyze(context, action) & analyze;
			// These flags describe the opponent's betting line. They stay false or empty unless
			// the setup block below runs, so the later analysis tests see only the defaults.
			bool firstOpen = false;
			bool secondOpen = false;
			bool thirdOpen = false;
			bool secondEnd = false;
			bool thirdEnd = false;
			bool firstEnd = false;
			PlayerState referencedPlayer = null;
			List<int[]> deals = new List<int[]>();
			List<string> forcedHands = new List<string>();
			List<string> candidateHands = new List<string>();
			List<string> rangeHands = new List<string>();
			bool secondTagged = false;
			bool thirdTagged = false;
			bool firstFlop = false;
			bool firstTurn = false;
			bool firstRiver = false;
			bool betCalledFlop = false;
			bool betCalledTurn = false;
			bool betCalledRiver = false;
			int firstActionCount = 0;
			bool potOddsFlop = false;
			bool potOddsTurn = false;
			bool potOddsRiver = false;
			int flopRaise = 0;
			int flopBet = 0;
			int turnBet = 0;
			int turnRaise = 0;
			// Setup for the hand-reading pass runs only when analyzing and the hero's name matches
			// the table string.
			if (analyzing && context.HeroName.Equals(StringTable.Get(223070)))
			{
				// GetBetSizes returns two numbers per street: index 0 is kept as the bet size and
				// index 1 as the raise size. Later rules compare them against 16.
				int[] flopSizes = GetBetSizes(context, 1);
				flopBet = flopSizes[0];
				flopRaise = flopSizes[1];
				int[] turnSizes = GetBetSizes(context, 2);
				turnBet = turnSizes[0];
				turnRaise = turnSizes[1];
				firstOpen = (opponent != null && HasFirstOpenTag(context, opponent, false));
				secondOpen = (opponent != null && HasSecondOpenTag(context, opponent));
				thirdOpen = (opponent != null && HasThirdOpenTag(context, opponent));
				secondEnd = (opponent != null && HasSecondSectionEnd(context, opponent));
				thirdEnd = (opponent != null && HasThirdSectionEnd(context, opponent));
				referencedPlayer = ((opponent == null) ? null : FindReferencedNode(context, opponent));
				firstEnd = (opponent != null && HasFirstSectionEnd(context, opponent));
				firstFlop = PlayerFirstActionIs(context, opponent, 1);
				firstTurn = PlayerFirstActionIs(context, opponent, 2);
				firstRiver = PlayerFirstActionIs(context, opponent, 3);
				betCalledFlop = PlayerBetThenCalled(context, opponent, 1);
				betCalledTurn = PlayerBetThenCalled(context, opponent, 2);
				betCalledRiver = PlayerBetThenCalled(context, opponent, 3);
				potOddsFlop = HasPotOddsCall(context, opponent, 1);
				potOddsTurn = HasPotOddsCall(context, opponent, 2);
				potOddsRiver = HasPotOddsCall(context, opponent, 3);
				// firstActionCount counts how many of streets 1 to 3 satisfy PlayerFirstActionIs.
				// For example, true on the flop and river but not the turn gives 2.
				firstActionCount = 0;
				if (firstFlop)
				{
					firstActionCount++;
				}
				if (firstTurn)
				{
					firstActionCount++;
				}
				if (firstRiver)
				{
					firstActionCount++;
				}
				// The combined tags later gate fold ratios and block some turn marks and
				// pocket-pair rules.
				secondTagged = (secondOpen | secondEnd);
				thirdTagged = (thirdOpen | thirdEnd);
				// candidateHands holds hand classes, and ExpandHands turns them into concrete
				// two-card texts in forcedHands. With firstOpen, the hands from a separate table
				// entry are expanded, appended to forcedHands, and become rangeHands. Otherwise
				// rangeHands is a copy of forcedHands.
				candidateHands = BuildCandidateHands(context, opponent, referencedPlayer, secondOpen, thirdOpen, firstOpen, secondEnd, thirdEnd, firstEnd);
				forcedHands.AddRange(ExpandHands(candidateHands, context));
				if (firstOpen)
				{
					rangeHands = ExpandHands(BuildLookupTable()[StringTable.Get(223088)] as List<string>, context);
					forcedHands.AddRange(rangeHands);
				}
				else
				{
					rangeHands.AddRange(forcedHands);
				}
				// One extra deal is appended per forced hand, so the random deal count is
				// unchanged. With 10000 iterations and 30 forced hands, deals 10000 to 10029 force
				// the tightest opponent's cards.
				iterations += (long)forcedHands.Count;
			}
			// seenHands stops the same opponent hand from being analyzed twice, whichever card
			// order it is seen in.
			Hashtable seenHands = new Hashtable();
			// The starting fold ratio; the branches below and the block after the pass may
			// overwrite it before it reaches ApplyFoldRatio.
			double foldRatio = secondEnd | secondOpen ? 0.5 : 0.75;
			// First pass: deals every runout, records it for replay, and, while analyzing,
			// classifies the tightest opponent's hand.
			for (long deal = 0L; deal < iterations; deal++)
			{
				// Only slots from fixedCards onward are passed for shuffling, so the known cards
				// placed in front keep their slots. Each finished deck is copied into deals
				// because deck is reused on the next deal.
				CardUtils.ShuffleFrom(deck, fixedCards);
				List<int> dealt = new List<int>(deck);
				deals.Add(dealt.ToArray());
				// The hero's seven cards are the two hole cards plus deck[2] to deck[6].
				// Throughout, a lower evaluator value counts as the stronger hand.
				int[] heroHand = new int[]
				{
					deck[0],
					deck[1],
					deck[2],
					deck[3],
					deck[4],
					deck[5],
					deck[6]
				};
				short heroValue = CardUtils.EvaluateHand(heroHand);
				// Board slots are shared with the hero. The first two slots are refilled for each
				// opponent j from deck[7 + 2j] and deck[8 + 2j], so opponent 1 uses deck[9] and
				// deck[10].
				int[] opponentHand = new int[]
				{
					0,
					0,
					deck[2],
					deck[3],
					deck[4],
					deck[5],
					deck[6]
				};
				for (int j = 0; j < opponentCount; j++)
				{
					opponentHand[0] = deck[7 + j * 2];
					opponentHand[1] = deck[8 + j * 2];
					// In the appended tail, the tightest opponent's cards come from
					// forcedHands[deal - (iterations - count)]. With iterations 10030 and 30
					// forced hands, deal 10005 uses forcedHands[5].
					if (j == tightestIndex && deal >= iterations - (long)forcedHands.Count)
					{
						opponentHand[0] = FindCardInDeck(forcedHands[(int)deal - ((int)iterations - forcedHands.Count)].Substring(0, 2), deck);
						opponentHand[1] = FindCardInDeck(forcedHands[(int)deal - ((int)iterations - forcedHands.Count)].Substring(2, 2), deck);
					}
					short opponentValue = CardUtils.EvaluateHand(opponentHand);
					// Every opponent is evaluated, but only the tightest one is scored and
					// classified in this pass.
					if (j != tightestIndex)
					{
						continue;
					}
					// These first-pass tallies are discarded when tightWins is reset before the
					// second pass.
					if (heroValue < opponentValue)
					{
						tightWins += 2L;
					}
					else
					{
						if (heroValue == opponentValue)
						{
							tightWins += 1L;
						}
					}
					if (!analyzing)
					{
						continue;
					}
					string cardA = CardToText(opponentHand[0], deck);
					string cardB = CardToText(opponentHand[1], deck);
					string hand = cardA + cardB;
					string reversedHand = cardB + cardA;
					// Skips a hand already seen in either card order, then records it.
					if (seenHands.ContainsKey(hand) || seenHands.ContainsKey(reversedHand))
					{
						continue;
					}
					seenHands.Add(hand, "");
					// listed means the hand appears in rangeHands in either order. The flop and
					// turn marks require the absence of HasBetCallPattern on that street; the
					// river mark requires PlayerCalledOrRaised on street 3.
					bool listed = rangeHands.Contains(hand) || rangeHands.Contains(reversedHand);
					bool flopMarked = listed && !HasBetCallPattern(context, opponent, 1);
					bool turnMarked = listed && !HasBetCallPattern(context, opponent, 2);
					bool riverMarked = listed && PlayerCalledOrRaised(context, opponent, 3);
					// A pot-odds call on a street clears that street's mark and every earlier one,
					// so a river pot-odds call clears all three.
					if (potOddsFlop)
					{
						flopMarked = false;
					}
					if (potOddsTurn)
					{
						flopMarked = false;
						turnMarked = false;
					}
					if (potOddsRiver)
					{
						flopMarked = false;
						turnMarked = false;
						riverMarked = false;
					}
					bool anyMarked = flopMarked | turnMarked | riverMarked && listed;
					// The class text is both rank characters plus a suffix. Pairs get none;
					// otherwise one table suffix is used when the suit characters match and
					// another when they differ. The reversed class covers the other card order.
					bool pocketPair = cardA[0].Equals(cardB[0]);
					string classSuffix = "";
					if (!pocketPair)
					{
						classSuffix = cardA[1].Equals(cardB[1]) ? StringTable.Get(223102) : StringTable.Get(223096);
					}
					string handClass = cardA[0].ToString() + cardB[0].ToString() + classSuffix;
					string reversedSuffix = "";
					if (!pocketPair)
					{
						reversedSuffix = cardA[1].Equals(cardB[1]) ? StringTable.Get(223114) : StringTable.Get(223108);
					}
					string reversedClass = cardB[0].ToString() + cardA[0].ToString() + reversedSuffix;
					bool rejected = false;
					// Hands go through the rules below only when the hero's name matches and the
					// hand is a candidate class in either order or anyMarked.
					if (!context.HeroName.Equals(StringTable.Get(223120)) || !((candidateHands.Contains(handClass) || candidateHands.Contains(reversedClass)) | anyMarked))
					{
						continue;
					}
					// madeRank is overwritten by each HasMadeHand call. The kicker checks read it
					// straight after their own call.
					string madeRank;
					// With exactly two first actions and a turn size above 16, two kinds of hand
					// get level 2: flop pairs ranked at or below the table rank that have no flop
					// draw or that follow a flop pot-odds call, and unpaired hands that are not
					// made by the turn.
					if (firstActionCount == 2)
					{
						if (turnBet > 16 || turnRaise > 16)
						{
							string pairedRank = GetPairedRank(context, cardA, cardB, 1);
							if (pairedRank != null)
							{
								if (RankTables.RankOrder.IndexOf(pairedRank[0].ToString()) <= RankTables.RankOrder.IndexOf(StringTable.Get(223138)) && (!HasDraw(context, cardA, cardB, 1) | potOddsFlop))
								{
									if (!lookupTable.ContainsKey(hand))
									{
										lookupTable.Add(hand, 2);
									}
								}
							}
							else
							{
								if (!HasMadeHand(context, cardA, cardB, 2, false, false, out madeRank, false, false) && !lookupTable.ContainsKey(hand))
								{
									lookupTable.Add(hand, 2);
								}
							}
						}
					}
					// On the river, with three first actions or first actions on both turn and
					// river, the fold ratio becomes 0.35. Only when all three are first actions is
					// a hand made on every street rejected.
					if (action.Street == 3)
					{
						if (firstActionCount == 3 || (firstTurn & firstRiver))
						{
							foldRatio = 0.35;
							if (firstActionCount == 3 && HasMadeHand(context, cardA, cardB, 1, false, false, out madeRank, false, false) && HasMadeHand(context, cardA, cardB, 2, false, false, out madeRank, false, false) && HasMadeHand(context, cardA, cardB, 3, false, false, out madeRank, false, false))
							{
								rejected = true;
							}
							if (flopMarked && IsStrongHand(context, cardA, cardB, 1) && !entryTable.ContainsKey(hand))
							{
								entryTable.Add(hand, 1);
							}
						}
					}
					// The ContainsKey guard keeps this from duplicating the same entry added in
					// the river block just above.
					if (flopMarked && IsStrongHand(context, cardA, cardB, 1) && !entryTable.ContainsKey(hand))
					{
						entryTable.Add(hand, 1);
					}
					bool betCallFlop = HasBetCallPattern(context, opponent, 1);
					bool betCallTurn = HasBetCallPattern(context, opponent, 2);
					bool betCallRiver = HasBetCallPattern(context, opponent, 3);
					bool clearEntries = false;
					// This block is skipped only when the opponent is not the last actor, has a
					// flop bet-call pattern and made the first flop action.
					if (!(!LastActorIsPlayer(context, opponent) & betCallFlop) || !context.StreetActions[1][0].PlayerName.Equals(opponent.Name))
					{
						// With a flop bet-call, made flop hands are marked at level 1 unless their
						// kicker is too low or the flop check below applies.
						if (betCallFlop)
						{
							if (HasMadeHand(context, cardA, cardB, 1, false, false, out madeRank, false, false))
							{
								bool markFlop = true;
								if (madeRank != null)
								{
									string kicker;
									// The kicker is the hole card that is not madeRank. With
									// madeRank "K" and hole ranks K and 7, the kicker is "7", and
									// a kicker at or below the table rank in RankOrder drops the
									// mark.
									if (!cardA[0].ToString().Equals(madeRank))
									{
										kicker = cardA[0].ToString();
									}
									else
									{
										kicker = cardB[0].ToString();
									}
									if (RankTables.RankOrder.IndexOf(kicker) <= RankTables.RankOrder.IndexOf(StringTable.Get(223160)))
									{
										markFlop = false;
									}
								}
								// The three flop suit characters all differ and the flop raise
								// size is below 16. In that case a three-of-a-kind holding with
								// positive RankStrength is not marked.
								if (context.BoardCards[1][1] != context.BoardCards[1][3] && context.BoardCards[1][1] != context.BoardCards[1][5] && context.BoardCards[1][3] != context.BoardCards[1][5] && flopRaise < 16)
								{
									HandRank flopRank = HandEvaluator.EvaluateHoldings(context, 1, true, cardA, cardB);
									if (flopRank.Rank == Calculator.postflophand.k3ofKind && flopRank.RankStrength > 0)
									{
										markFlop = false;
									}
								}
								// A lookupTable mark takes priority, so the same hand is removed
								// from entryTable.
								if (markFlop && !rejected)
								{
									if (!lookupTable.ContainsKey(hand))
									{
										lookupTable.Add(hand, 1);
									}
									if (entryTable.ContainsKey(hand))
									{
										entryTable.Remove(hand);
									}
								}
							}
						}
						else
						{
							// Without a flop bet-call, the fold ratio becomes 0.25 when the
							// opponent is the last actor and acted on the flop under these flags,
							// and 0.5 otherwise.
							bool actedFirst = LastActorIsPlayer(context, opponent) && PlayerActed(context, 1, opponent, true, true);
							if (actedFirst)
							{
								foldRatio = 0.25;
							}
							else
							{
								foldRatio = 0.5;
							}
							// Nineteen hand-class strings, compared with both orders of the
							// current class.
							List<string> trapHands = new List<string>(new string[]
							{
								StringTable.Get(223166),
								StringTable.Get(223174),
								StringTable.Get(223182),
								StringTable.Get(223190),
								StringTable.Get(223198),
								StringTable.Get(223206),
								StringTable.Get(223214),
								StringTable.Get(223222),
								StringTable.Get(223230),
								StringTable.Get(223238),
								StringTable.Get(223246),
								StringTable.Get(223254),
								StringTable.Get(223262),
								StringTable.Get(223270),
								StringTable.Get(223280),
								StringTable.Get(223290),
								StringTable.Get(223300),
								StringTable.Get(223310),
								StringTable.Get(223320)
							});
							// True when the rank characters at positions 0, 2 and 4 of the flop
							// text are all different.
							bool unpairedFlop = !context.BoardCards[1][0].Equals(context.BoardCards[1][2]) && !context.BoardCards[1][0].Equals(context.BoardCards[1][4]) && !context.BoardCards[1][2].Equals(context.BoardCards[1][4]);
							if (unpairedFlop || firstFlop || IsStrongHand(context, cardA, cardB, 1) || (!trapHands.Contains(handClass) && !trapHands.Contains(reversedClass)))
							{
								if (flopMarked && IsStrongHand(context, cardA, cardB, 1))
								{
									if (!entryTable.ContainsKey(hand))
									{
										entryTable.Add(hand, 1);
									}
								}
								else
								{
									// For pocket pairs, skipFlop is set when the pair ranks at or
									// above the flop's median unique card, or matches its unique
									// top rank.
									bool skipFlop = false;
									if (pocketPair)
									{
										if (GetMedianUniqueCard(context, 1) != null && RankTables.RankOrder.IndexOf(cardA[0].ToString()) >= RankTables.RankOrder.IndexOf(GetMedianUniqueCard(context, 1)[0].ToString()))
										{
											skipFlop = true;
										}
										else if (GetUniqueTopRank(context, 1) != null && cardA[0].Equals(GetUniqueTopRank(context, 1)[0]))
										{
											skipFlop = true;
										}
									}
									// Unmade hands reach level 1 unless one of the pocket-pair
									// conditions below sets skipFlop or the hand was already
									// rejected.
									if (!skipFlop && !HasMadeHand(context, cardA, cardB, 1, false, false, out madeRank, false, false))
									{
										if (actedFirst && pocketPair)
										{
											skipFlop = true;
										}
										if (!skipFlop && (secondTagged | thirdTagged) && pocketPair && RankTables.RankOrder.IndexOf(cardA[0].ToString()) >= RankTables.RankOrder.IndexOf(StringTable.Get(223330)) && ((action.Street > 2 & betCallTurn & betCallRiver) || (action.Street == 2 & betCallTurn)))
										{
											skipFlop = true;
										}
										if (!skipFlop && IsHeadsUp(context) && PlayerActed(context, 1, opponent, false, true) && pocketPair && GetMedianUniqueCard(context, 1) != null && RankTables.RankOrder.IndexOf(cardA[0].ToString()) >= RankTables.RankOrder.IndexOf(GetMedianUniqueCard(context, 1)[0].ToString()))
										{
											skipFlop = true;
										}
										if (!skipFlop && !lookupTable.ContainsKey(hand) && !rejected)
										{
											lookupTable.Add(hand, 1);
										}
									}
								}
							}
						}
					}
					// Turn rules, from action street 2 onward. A strong turn-marked hand first
					// goes into entryTable at level 2.
					if (action.Street >= 2)
					{
						if (turnMarked && IsStrongHand(context, cardA, cardB, 2) && !entryTable.ContainsKey(hand))
						{
							entryTable.Add(hand, 2);
						}
						// With a turn bet-call after a flop bet, bet and call, three kinds of hand
						// are rejected: top pair whose kicker ranks at or above the table rank,
						// flop two pair, and a turn full house or quads that arrives when the
						// board pairs on the turn. Everything else gets level 2.
						if (betCallTurn)
						{
							bool markTurn = true;
							if (HasBetBetCall(context, 1))
							{
								string highestRank = GetHighestRank(context, 1);
								if (highestRank != null && (cardA[0].Equals(highestRank[0]) || cardB[0].Equals(highestRank[0])) && cardA[0] != cardB[0])
								{
									if (cardA[0].Equals(highestRank[0]) && RankTables.RankOrder.IndexOf(cardB[0].ToString()) >= RankTables.RankOrder.IndexOf(StringTable.Get(223336)))
									{
										rejected = true;
									}
									else if (cardB[0].Equals(highestRank[0]) && RankTables.RankOrder.IndexOf(cardA[0].ToString()) >= RankTables.RankOrder.IndexOf(StringTable.Get(223342)))
									{
										rejected = true;
									}
								}
								if (HandEvaluator.EvaluateCards(context, 1, cardA, cardB).Rank == Calculator.postflophand.k2Pair)
								{
									rejected = true;
								}
								HandRank flopBoard = HandEvaluator.EvaluateBoard(context, 1, false);
								HandRank turnBoard = HandEvaluator.EvaluateBoard(context, 2, false);
								if (flopBoard.Rank == Calculator.postflophand.kNoPair && turnBoard.Rank == Calculator.postflophand.kPair)
								{
									HandRank turnRank = HandEvaluator.EvaluateCards(context, 2, cardA, cardB);
									if (turnRank.Rank == Calculator.postflophand.kFullHouse || turnRank.Rank == Calculator.postflophand.k4ofKind)
									{
										rejected = true;
									}
								}
								if (!rejected && !lookupTable.ContainsKey(hand))
								{
									lookupTable.Add(hand, 2);
								}
							}
							else
							{
								// After a flop all-in with both flop sizes 0, unmade turn hands
								// are checked only when the turn card is the highest rank. They
								// are rejected if they match the flop's top rank, form an
								// underpair, paired the flop, or are ace-high with a kicker at or
								// above the table rank. Otherwise they get level 2, and made hands
								// get it too.
								if (HasAllInAction(context, opponent, 1))
								{
									if (flopRaise == 0 && flopBet == 0)
									{
										if (!HasMadeHand(context, cardA, cardB, 2, false, false, out madeRank, false, false))
										{
											string turnHighest = GetHighestRank(context, 2);
											string flopHighest = GetHighestRank(context, 1);
											if (turnHighest != null && turnHighest.Equals(context.BoardCards[2]))
											{
												if (!pocketPair && (cardA[0].Equals(flopHighest[0]) || cardB[0].Equals(flopHighest[0])))
												{
													rejected = true;
												}
												else if (pocketPair && RankTables.RankOrder.IndexOf(cardA[0].ToString()) < RankTables.RankOrder.IndexOf(turnHighest[0].ToString()))
												{
													rejected = true;
												}
												else if (GetPairedRank(context, cardA, cardB, 1) != null)
												{
													rejected = true;
												}
												else if ((cardA[0].Equals('A') && RankTables.RankOrder.IndexOf(cardB[0].ToString()) >= RankTables.RankOrder.IndexOf(StringTable.Get(223348))) || (cardB[0].Equals('A') && RankTables.RankOrder.IndexOf(cardA[0].ToString()) >= RankTables.RankOrder.IndexOf(StringTable.Get(223354))))
												{
													rejected = true;
												}
												else if (!lookupTable.ContainsKey(hand))
												{
													lookupTable.Add(hand, 2);
												}
											}
										}
										else if (!lookupTable.ContainsKey(hand))
										{
											lookupTable.Add(hand, 2);
										}
									}
									// A rejection here immediately clears both card orders from
									// lookupTable.
									if (rejected)
									{
										if (lookupTable.ContainsKey(hand))
										{
											lookupTable.Remove(hand);
										}
										if (lookupTable.ContainsKey(reversedHand))
										{
											lookupTable.Remove(reversedHand);
										}
									}
								}
							}
							// Made turn hands keep markTurn only if every test below passes:
							// kicker rank, no top- or median-rank match after acting on the flop,
							// not first on the turn after a flop bet and call, no tag with small
							// turn sizes, and a set on the turn when there is no flop bet-call.
							if (HasMadeHand(context, cardA, cardB, 2, false, false, out madeRank, false, false))
							{
								if (madeRank != null)
								{
									string kicker;
									if (!cardA[0].ToString().Equals(madeRank))
									{
										kicker = cardA[0].ToString();
									}
									else
									{
										kicker = cardB[0].ToString();
									}
									if (RankTables.RankOrder.IndexOf(kicker) <= RankTables.RankOrder.IndexOf(StringTable.Get(223360)))
									{
										markTurn = false;
									}
								}
								if (markTurn)
								{
									if (TopRankMatches(context, 2, cardA, cardB) || MedianRankMatches(context, 1, cardA, cardB))
									{
										if (PlayerActed(context, 1, opponent, false, true))
										{
											markTurn = false;
										}
									}
								}
								if (markTurn && context.StreetActions[2][0].PlayerName.Equals(opponent.Name) && PlayerBetThenCalled(context, opponent, 1))
								{
									markTurn = false;
								}
								if (markTurn && (secondTagged | thirdTagged) && turnRaise < 16 && turnBet < 16)
								{
									markTurn = false;
								}
								if (markTurn && !betCallFlop && PlayerActed(context, 1, opponent, false, true))
								{
									bool setOnTurn = false;
									// Both turn sizes must exceed 16 and at least one must be
									// larger than on the flop before a set on the turn keeps the
									// mark.
									if (turnRaise > 16 && turnBet > 16 && (turnRaise > flopRaise || turnBet > flopBet))
									{
										HandRank turnRank = HandEvaluator.EvaluateHoldings(context, 2, true, cardA, cardB);
										if (turnRank.Rank == Calculator.postflophand.k3ofKind && turnRank.RankStrength > 0)
										{
											setOnTurn = true;
										}
									}
									markTurn = setOnTurn;
								}
								if (markTurn && !rejected)
								{
									if (!lookupTable.ContainsKey(hand))
									{
										lookupTable.Add(hand, 2);
									}
									if (entryTable.ContainsKey(hand))
									{
										entryTable.Remove(hand);
									}
								}
							}
						}
						// After a flop bet-call, the first matching turn situation decides: a turn
						// action with a matching FindAction record, then a hero check, then an
						// opponent action, then a first turn action.
						if (betCallFlop)
						{
							if ((PlayerActed(context, 2, opponent, true, false) || PlayerActed(context, 2, opponent, false, false)) && FindAction(context, 2, 3) != null)
							{
								List<string> kickerRanks = GetKickerRanks(context, 2);
								if (!HasMadeHand(context, cardA, cardB, 2, false, false, out madeRank, false, false))
								{
									// An unmade hand sharing a rank with any kicker rank is
									// rejected. The first match stops the scan.
									foreach (string kickerRank in kickerRanks)
									{
										if (cardA[0] == kickerRank[0] || cardB[0] == kickerRank[0])
										{
											if (!cardA.Equals(cardB))
											{
												rejected = true;
												break;
											}
										}
									}
									if (!rejected && !lookupTable.ContainsKey(hand))
									{
										lookupTable.Add(hand, 2);
									}
								}
								else if (!lookupTable.ContainsKey(hand))
								{
									lookupTable.Add(hand, 2);
								}
							}
							else if (PlayerChecked(context, context.Players[context.HeroName] as PlayerState, 2))
							{
								// After a hero check, the hand is rejected if any of these hold:
								// it is a pocket pair matching a flop kicker, it pairs the turn
								// while a hole rank also appears in BoardCards[0], it is made on
								// the given street, it has a straight draw, or it has a flush draw
								// counted only when a hole rank appears in the early board text.
								// The entry is always cleared at the end.
								bool pairsFlop = false;
								foreach (string flopKicker in GetFlopKickers(context))
								{
									if (pocketPair && cardA[0].Equals(flopKicker[0]))
									{
										pairsFlop = true;
										break;
									}
								}
								bool pairsTurn = false;
								if (!HasMadeHand(context, cardA, cardB, 2, false, false, out madeRank, false, false))
								{
									string turnCard = context.BoardCards[2];
									if ((cardA[0].Equals(turnCard[0]) || cardB[0].Equals(turnCard[0])) && (cardA[0].Equals(context.BoardCards[0][0]) || cardA[0].Equals(context.BoardCards[0][2]) || cardA[0].Equals(context.BoardCards[0][4]) || cardB[0].Equals(context.BoardCards[0][0]) || cardB[0].Equals(context.BoardCards[0][2]) || cardB[0].Equals(context.BoardCards[0][4])))
									{
										pairsTurn = true;
									}
								}
								bool madeHand = HasMadeHand(context, cardA, cardB, street, false, false, out madeRank, false, false);
								bool straightDraw = HasStraightDraw(context, cardA, cardB, 2);
								string earlyBoard = context.BoardCards[0] + context.BoardCards[1];
								bool flushDraw;
								if (earlyBoard.Contains(cardA[0].ToString()) || earlyBoard.Contains(cardB[0].ToString()))
								{
									flushDraw = HasFlushDraw(context, cardA, cardB, 2);
								}
								else
								{
									flushDraw = false;
								}
								clearEntries = true;
								if (pairsFlop | pairsTurn | madeHand | straightDraw | flushDraw)
								{
									rejected = true;
								}
								else if (!lookupTable.ContainsKey(hand))
								{
									lookupTable.Add(hand, 2);
								}
							}
							else if (PlayerActed(context, 2, opponent, true, true))
							{
								// A hand pairing the turn card is added only when RandomBetween(1,
								// 3) returns 1. Other hands are added when the hero is out of
								// position or bet the turn.
								foldRatio = 0.5;
								string turnRankText = context.BoardCards[2][0].ToString();
								if (cardA[0].ToString().Equals(turnRankText) || cardB[0].ToString().Equals(turnRankText))
								{
									if (RandomBetween(1, 3) == 1 && !rejected && !lookupTable.ContainsKey(hand))
									{
										lookupTable.Add(hand, 2);
									}
								}
								else
								{
									if ((!IsInPosition(context, context.HeroName) || PlayerBet(context, context.HeroName, 2)) && !lookupTable.ContainsKey(hand))
									{
										lookupTable.Add(hand, 2);
									}
								}
							}
							else if (firstTurn)
							{
								// Small turn sizes with a made turn hand, or larger sizes with a
								// hand made on the flop, remove the hand in both orders.
								// Hashtable.Remove ignores missing keys.
								if ((turnBet < 16 && turnRaise < 16 && HasMadeHand(context, cardA, cardB, 2, false, false, out madeRank, false, false)) || ((turnBet > 16 || turnRaise > 16) && HasMadeHand(context, cardA, cardB, 1, false, false, out madeRank, false, true)))
								{
									lookupTable.Remove(hand);
									lookupTable.Remove(reversedHand);
								}
								else if (!lookupTable.ContainsKey(hand))
								{
									lookupTable.Add(hand, 2);
								}
							}
							// After checks on flop and turn, non-pair hands sharing the turn
							// board's median unique rank are kept out. Those sharing its highest
							// rank are kept out when RandomBetween(1, 101) is 25 or less; every
							// other hand gets level 2.
							if (PlayerCheckedStreet(context, opponent, 1) && PlayerCheckedStreet(context, opponent, 2))
							{
								string medianCard = GetMedianUniqueCard(context, 2);
								string turnHighest = GetHighestRank(context, 2);
								bool keepOut = false;
								if (medianCard != null && (cardA[0].Equals(medianCard[0]) || cardB[0].Equals(medianCard[0])) && !pocketPair)
								{
									keepOut = true;
								}
								if (!keepOut && turnHighest != null && (cardA[0].Equals(turnHighest[0]) || cardB[0].Equals(turnHighest[0])) && RandomBetween(1, 101) <= 25 && !pocketPair)
								{
									keepOut = true;
								}
								if (!keepOut && !lookupTable.ContainsKey(hand))
								{
									lookupTable.Add(hand, 2);
								}
							}
						}
						else
						{
							// With first actions on flop and turn, an unmade hand is added unless
							// one of its hole ranks sits one place below the turn's highest rank
							// in RankOrder.
							if ((firstFlop & firstTurn) && !HasMadeHand(context, cardA, cardB, 2, false, false, out madeRank, false, false))
							{
								string turnHighest = GetHighestRank(context, 2);
								if (RankTables.RankOrder.IndexOf(turnHighest[0].ToString()) != RankTables.RankOrder.IndexOf(cardA[0].ToString()) + 1)
								{
									if (RankTables.RankOrder.IndexOf(turnHighest[0].ToString()) != RankTables.RankOrder.IndexOf(cardB[0].ToString()) + 1 && !lookupTable.ContainsKey(hand))
									{
										lookupTable.Add(hand, 2);
									}
								}
							}
							// When multiway, the fold ratio becomes 0.5. Hands not made by the
							// turn, checked with the alternate flag, get level 2.
							if (PlayerActed(context, 1, opponent, false, true) & firstTurn)
							{
								bool multiway;
								if (IsMultiway(context, out multiway))
								{
									foldRatio = 0.5;
								}
								if (!HasMadeHand(context, cardA, cardB, 2, false, true, out madeRank, false, false) && !lookupTable.ContainsKey(hand))
								{
									lookupTable.Add(hand, 2);
								}
							}
							else
							{
								if (PlayerActed(context, 1, opponent, true, true) & firstTurn)
								{
									if (!HasMadeHand(context, cardA, cardB, 2, false, false, out madeRank, false, false) && !lookupTable.ContainsKey(hand))
									{
										lookupTable.Add(hand, 2);
									}
								}
							}
						}
						// Finds the last bet amount and last raise amount among the turn actions.
						// If the raise is at most 2.8 times the bet, as with a bet of 100 and a
						// raise of 250 (250 ≤ 280), or there is no raise, strong ace-high hands of
						// the suffix class with a kicker at or above the table rank are rejected.
						if (PlayerBetThenCalled(context, opponent, 1) && PlayerFirstActionIs(context, opponent, 2) && HasOtherPlayerAction(context, opponent, street))
						{
							int betAmount = 0;
							int raiseAmount = 0;
							foreach (ActionRecord record in context.StreetActions[2])
							{
								if (record.ActionType.Equals(StringTable.Get(223414)))
								{
									betAmount = record.Amount;
								}
								else if (record.ActionType.Equals(StringTable.Get(223426)))
								{
									raiseAmount = record.Amount;
								}
							}
							if (raiseAmount <= 2.8 * betAmount)
							{
								if ((cardA[0].Equals('A') && RankTables.RankOrder.IndexOf(cardB[0].ToString()) >= RankTables.RankOrder.IndexOf(StringTable.Get(223442)) && handClass.EndsWith(StringTable.Get(223448))) || (cardB[0].Equals('A') && RankTables.RankOrder.IndexOf(cardA[0].ToString()) >= RankTables.RankOrder.IndexOf(StringTable.Get(223454)) && handClass.EndsWith(StringTable.Get(223460))))
								{
									if (IsStrongHand(context, cardA, cardB, 2))
									{
										rejected = true;
									}
								}
							}
						}
					}
					// River bet-call: hands made by the turn with an acceptable kicker get level 3
					// and leave entryTable.
					if (action.Street == 3)
					{
						if (betCallRiver)
						{
							if (HasMadeHand(context, cardA, cardB, 2, false, false, out madeRank, false, false))
							{
								bool markRiver = true;
								if (madeRank != null)
								{
									string kicker;
									if (!cardA[0].ToString().Equals(madeRank))
									{
										kicker = cardA[0].ToString();
									}
									else
									{
										kicker = cardB[0].ToString();
									}
									if (RankTables.RankOrder.IndexOf(kicker) <= RankTables.RankOrder.IndexOf(StringTable.Get(223466)))
									{
										markRiver = false;
									}
								}
								if (markRiver && !rejected)
								{
									if (!lookupTable.ContainsKey(hand))
									{
										lookupTable.Add(hand, 3);
									}
									if (entryTable.ContainsKey(hand))
									{
										entryTable.Remove(hand);
									}
								}
							}
						}
					}
					// Checks flop, then turn, then river for an opponent all-in, and only the
					// first street that applies is used. If the hand does not beat the board on
					// that street, it gets that street's level and leaves entryTable.
					if (!rejected && action.Street >= 1 && HasAllInAction(context, opponent, 1) && !BeatsBoard(context, cardA, cardB, 1, true))
					{
						if (!lookupTable.ContainsKey(hand))
						{
							lookupTable.Add(hand, 1);
						}
						if (entryTable.ContainsKey(hand))
						{
							entryTable.Remove(hand);
						}
					}
					else
					{
						if (!rejected && action.Street >= 2 && HasAllInAction(context, opponent, 2) && !BeatsBoard(context, cardA, cardB, 2, true))
						{
							if (!lookupTable.ContainsKey(hand))
							{
								lookupTable.Add(hand, 2);
							}
							if (entryTable.ContainsKey(hand))
							{
								entryTable.Remove(hand);
							}
						}
						else
						{
							if (!rejected && action.Street >= 3 && HasAllInAction(context, opponent, 3) && !BeatsBoard(context, cardA, cardB, 3, true))
							{
								if (!lookupTable.ContainsKey(hand))
								{
									lookupTable.Add(hand, 3);
								}
								if (entryTable.ContainsKey(hand))
								{
									entryTable.Remove(hand);
								}
							}
						}
					}
					// Counts the streets on which the opponent bet and was called. Two or more,
					// with no made hand under the first extra flag, add the hand at the action's
					// street.
					int betCalledCount = 0;
					if (betCalledFlop)
					{
						betCalledCount++;
					}
					if (betCalledTurn)
					{
						betCalledCount++;
					}
					if (betCalledRiver)
					{
						betCalledCount++;
					}
					if (betCalledCount >= 2 && !HasMadeHand(context, cardA, cardB, action.Street, true, false, out madeRank, false, false) && !lookupTable.ContainsKey(hand))
					{
						lookupTable.Add(hand, action.Street);
					}
					// Skips the exclusion rule for the five listed pair ranks when the
					// second-section tags are set and at least one raise exists.
					bool skipExclusion = false;
					if ((secondOpen | secondEnd) && pocketPair)
					{
						string pairRank = cardA[0].ToString();
						if ((pairRank.Equals(StringTable.Get(223472)) || pairRank.Equals(StringTable.Get(223478)) || pairRank.Equals(StringTable.Get(223484)) || pairRank.Equals(StringTable.Get(223490)) || pairRank.Equals(StringTable.Get(223496))) && CountRaises(context) >= 1)
						{
							skipExclusion = true;
						}
					}
					// Hands excluded for this opponent are stored at level 0.
					if (!skipExclusion && IsExcludedHand(context, opponent, hand, referencedPlayer, secondOpen, thirdOpen, firstOpen, secondEnd, thirdEnd, firstEnd) && !lookupTable.ContainsKey(hand))
					{
						lookupTable.Add(hand, 0);
					}
					// Any rejection set anywhere in this deal removes the hand from lookupTable in
					// both orders, including where an earlier branch added it unchecked.
					if (rejected)
					{
						if (lookupTable.ContainsKey(hand))
						{
							lookupTable.Remove(hand);
						}
						if (lookupTable.ContainsKey(reversedHand))
						{
							lookupTable.Remove(reversedHand);
						}
					}
					// Set only after a hero check on the turn; removes both orders from
					// entryTable.
					if (clearEntries)
					{
						if (entryTable.ContainsKey(hand))
						{
							entryTable.Remove(hand);
						}
						if (entryTable.ContainsKey(reversedHand))
						{
							entryTable.Remove(reversedHand);
						}
					}
				}
			}
			// Final fold-ratio adjustments, in order, so later ones win. Only the first block sets
			// ratioFixed, and nothing clears it, so a pot-odds call can reset the ratio to 0.0
			// while ratioFixed stays true.
			bool ratioFixed = false;
			if (analyzing)
			{
				if (street >= 2 && (secondTagged | thirdTagged))
				{
					if (PlayerActed(context, 1, opponent, true, true) && PlayerBetThenCalled(context, opponent, 2))
					{
						foldRatio = 0.2;
						ratioFixed = true;
					}
					else
					{
						if (PlayerFirstActionIs(context, opponent, 1) && PlayerFirstActionIs(context, opponent, 2))
						{
							foldRatio = 0.8;
							ratioFixed = true;
						}
					}
				}
				if ((IsHeadsUp(context) | secondTagged) && PlayerActed(context, 1, opponent, false, true) && PlayerFirstActionIs(context, opponent, 2))
				{
					foldRatio = 0.8;
				}
				if ((HasFirstOpenTag(context, context.Players[context.HeroName] as PlayerState, false) && HasBetCallPattern(context, opponent, 1)) & firstTurn)
				{
					foldRatio = 1.0;
				}
				if (potOddsFlop | potOddsTurn | potOddsRiver)
				{
					foldRatio = 0.0;
				}
			}
			// Keeps an entry only if the hand has no lookupTable level in either order, or that
			// level is at least the entry's. Entry level 2 with lookup level 1 is dropped; with
			// lookup level 3 it is kept. A new table is built because changing entryTable while
			// enumerating its keys would throw.
			Hashtable keptEntries = new Hashtable();
			foreach (string entryKey in entryTable.Keys)
			{
				string reversedKey = entryKey.Substring(2, 2) + entryKey.Substring(0, 2);
				int lookupLevel = -1;
				if (lookupTable.ContainsKey(entryKey))
				{
					lookupLevel = (int)lookupTable[entryKey];
				}
				else
				{
					if (lookupTable.ContainsKey(reversedKey))
					{
						lookupLevel = (int)lookupTable[reversedKey];
					}
				}
				int entryLevel = (int)entryTable[entryKey];
				if (lookupLevel >= entryLevel || lookupLevel == -1)
				{
					keptEntries.Add(entryKey, entryLevel);
				}
			}
			entryTable = keptEntries;
			// ApplyFoldRatio receives the final ratio before the second pass reads the tables.
			ApplyFoldRatio(context, foldRatio, action.Street, ratioFixed, opponent);
			// First-pass tight tallies are discarded; only the replay below counts.
			tightWins = 0L;
			// Second pass: replays every recorded deal, one per iteration, forced ones included.
			for (int dealIndex = 0; dealIndex < iterations; dealIndex++)
			{
				// The empty placeholder keeps the count at least 1. Forcing below needs more than
				// one entry, so a placeholder or a single forced hand is never applied.
				if (forcedHands.Count == 0)
				{
					forcedHands.Add("");
				}
				deck = deals[dealIndex];
				int[] heroHand = new int[]
				{
					deck[0],
					deck[1],
					deck[2],
					deck[3],
					deck[4],
					deck[5],
					deck[6]
				};
				short heroValue = CardUtils.EvaluateHand(heroHand);
				// Flop and turn values are computed only on the streets that use them. Otherwise
				// they stay 0 and are never read.
				short heroFlopValue = 0;
				short heroTurnValue = 0;
				if (street == 1)
				{
					heroFlopValue = CardUtils.EvaluateFlopIndex(heroHand);
				}
				if (street == 1 || street == 2)
				{
					heroTurnValue = CardUtils.EvaluateTurnIndex(heroHand);
				}
				int[] opponentHand = new int[]
				{
					0,
					0,
					deck[2],
					deck[3],
					deck[4],
					deck[5],
					deck[6]
				};
				// 9999 is a starting value that any lower evaluator value replaces. The smallest
				// value across all opponents is the best opposing hand.
				short bestValue = 9999;
				short bestFlopValue = 9999;
				short bestTurnValue = 9999;
				// Each filter starts true, and any one opponent outside its range clears it for
				// the whole deal.
				bool inSuited = true;
				bool inOffsuit = true;
				bool inCombo = true;
				bool skipHand = false;
				for (int j = 0; j < opponentCount; j++)
				{
					opponentHand[0] = deck[7 + j * 2];
					opponentHand[1] = deck[8 + j * 2];
					// On replay, forcing cycles through the list by remainder: with 30 forced
					// hands, deal 65 uses index 65 - 2 × 30 = 5. Any exception is swallowed,
					// leaving whatever cards were already assigned.
					if (j == tightestIndex && forcedHands.Count > 1)
					{
						try
						{
							int forcedIndex = dealIndex / forcedHands.Count;
							forcedIndex = dealIndex - forcedIndex * forcedHands.Count;
							opponentHand[0] = FindCardInDeck(forcedHands[forcedIndex].Substring(0, 2), deck);
							opponentHand[1] = FindCardInDeck(forcedHands[forcedIndex].Substring(2, 2), deck);
						}
						catch (Exception)
						{
						}
					}
					short opponentValue = CardUtils.EvaluateHand(opponentHand);
					if (opponentValue < bestValue)
					{
						bestValue = opponentValue;
					}
					if (street == 1)
					{
						short opponentFlopValue = CardUtils.EvaluateFlopIndex(opponentHand);
						if (opponentFlopValue < bestFlopValue)
						{
							bestFlopValue = opponentFlopValue;
						}
					}
					if (street == 1 || street == 2)
					{
						short opponentTurnValue = CardUtils.EvaluateTurnIndex(opponentHand);
						if (opponentTurnValue < bestTurnValue)
						{
							bestTurnValue = opponentTurnValue;
						}
					}
					int rowRank;
					int columnRank;
					// Suited holdings index the grid as [higher rank, lower rank]; offsuit
					// holdings index it as [lower, higher].
					if (CardUtils.GetSuit(opponentHand[0]) == CardUtils.GetSuit(opponentHand[1]))
					{
						rowRank = Math.Max(CardUtils.GetRank(opponentHand[0]), CardUtils.GetRank(opponentHand[1]));
						columnRank = Math.Min(CardUtils.GetRank(opponentHand[0]), CardUtils.GetRank(opponentHand[1]));
					}
					else
					{
						rowRank = Math.Min(CardUtils.GetRank(opponentHand[0]), CardUtils.GetRank(opponentHand[1]));
						columnRank = Math.Max(CardUtils.GetRank(opponentHand[0]), CardUtils.GetRank(opponentHand[1]));
					}
					// Card index is rank plus a suit offset: 0, 13, 26 or 39. A rank 5 card of
					// suit 32768 becomes 31.
					int firstCard = CardUtils.GetRank(opponentHand[0]);
					int secondCard = CardUtils.GetRank(opponentHand[1]);
					switch (CardUtils.GetSuit(opponentHand[0]))
					{
					case 16384:
						firstCard += 13;
						break;
					case 32768:
						firstCard += 26;
						break;
					case 4096:
						firstCard += 39;
						break;
					}
					switch (CardUtils.GetSuit(opponentHand[1]))
					{
					case 16384:
						secondCard += 13;
						break;
					case 32768:
						secondCard += 26;
						break;
					case 4096:
						secondCard += 39;
						break;
					}
					if (!suitedRanges[j, rowRank, columnRank])
					{
						inSuited = false;
					}
					if (!offsuitRanges[j, rowRank, columnRank])
					{
						inOffsuit = false;
					}
					// Only a weight of exactly 0 clears inCombo, so partial weights still count as
					// in range.
					if (comboWeights[j, firstCard, secondCard] == 0f)
					{
						inCombo = false;
					}
					// The tightest opponent's result is always added to tightWins, even for deals
					// later skipped.
					if (j == tightestIndex)
					{
						if (heroValue < opponentValue)
						{
							tightWins += 2L;
						}
						else
						{
							if (heroValue == opponentValue)
							{
								tightWins += 1L;
							}
						}
						// In analysis mode, the tightest opponent's hand is skipped unless it is
						// in entryTable or is a candidate class. It is also skipped when
						// lookupTable holds it but entryTable does not. Each kept hand is added to
						// Names once.
						if (analyzing && context.HeroName.Equals(StringTable.Get(223502)))
						{
							skipHand = true;
							string cardA = CardToText(opponentHand[0], deck);
							string cardB = CardToText(opponentHand[1], deck);
							bool pocketPair = cardA[0].Equals(cardB[0]);
							string classSuffix = "";
							if (!pocketPair)
							{
								classSuffix = cardA[1].Equals(cardB[1]) ? StringTable.Get(223526) : StringTable.Get(223520);
							}
							string handClass = cardA[0].ToString() + cardB[0].ToString() + classSuffix;
							string reversedSuffix = "";
							if (!pocketPair)
							{
								reversedSuffix = cardA[1].Equals(cardB[1]) ? StringTable.Get(223538) : StringTable.Get(223532);
							}
							string reversedClass = cardB[0].ToString() + cardA[0].ToString() + reversedSuffix;
							if (entryTable.ContainsKey(cardA + cardB) || entryTable.ContainsKey(cardB + cardA) || candidateHands.Contains(handClass) || candidateHands.Contains(reversedClass))
							{
								skipHand = false;
								if ((lookupTable.ContainsKey(cardA + cardB) || lookupTable.ContainsKey(cardB + cardA)) && !entryTable.ContainsKey(cardA + cardB) && !entryTable.ContainsKey(cardB + cardA))
								{
									skipHand = true;
								}
								if (!skipHand && !reportedHands.ContainsKey(cardA + cardB) && !reportedHands.ContainsKey(cardB + cardA))
								{
									reportedHands.Add(cardA + cardB, "");
									Names.Add(cardA + cardB);
								}
							}
						}
						if (!skipHand)
						{
							// In analysis mode, every kept deal counts toward the tight combo
							// tallies regardless of the grids.
							if (analyzing && context.HeroName.Equals(StringTable.Get(223562)))
							{
								inCombo = true;
								tightComboDeals += 1L;
								if (heroValue < opponentValue)
								{
									tightComboWins += 2L;
								}
								else
								{
									if (heroValue == opponentValue)
									{
										tightComboWins += 1L;
									}
								}
							}
							else
							{
								if (suitedRanges[j, rowRank, columnRank])
								{
									tightSuitedDeals += 1L;
									if (heroValue < opponentValue)
									{
										tightSuitedWins += 2L;
									}
									else
									{
										if (heroValue == opponentValue)
										{
											tightSuitedWins += 1L;
										}
									}
								}
								if (offsuitRanges[j, rowRank, columnRank])
								{
									tightOffsuitDeals += 1L;
									if (heroValue < opponentValue)
									{
										tightOffsuitWins += 2L;
									}
									else
									{
										if (heroValue == opponentValue)
										{
											tightOffsuitWins += 1L;
										}
									}
								}
								if (comboWeights[j, firstCard, secondCard] == 1f)
								{
									tightComboDeals += 1L;
									if (heroValue < opponentValue)
									{
										tightComboWins += 2L;
									}
									else
									{
										if (heroValue == opponentValue)
										{
											tightComboWins += 1L;
										}
									}
								}
							}
						}
					}
				}
				// Skipped deals add nothing to the all-opponent tallies, yet Average still divides
				// by iterations.
				if (!skipHand)
				{
					if (heroValue < bestValue)
					{
						wins += 2L;
					}
					else
					{
						if (heroValue == bestValue)
						{
							wins += 1L;
						}
					}
					if (inSuited)
					{
						suitedDeals += 1L;
						if (heroValue < bestValue)
						{
							suitedWins += 2L;
						}
						else
						{
							if (heroValue == bestValue)
							{
								suitedWins += 1L;
							}
						}
					}
					if (inOffsuit)
					{
						offsuitDeals += 1L;
						if (heroValue < bestValue)
						{
							offsuitWins += 2L;
						}
						else
						{
							if (heroValue == bestValue)
							{
								offsuitWins += 1L;
							}
						}
					}
					if (inCombo)
					{
						comboDeals += 1L;
						if (heroValue < bestValue)
						{
							comboWins += 2L;
						}
						else
						{
							if (heroValue == bestValue)
							{
								comboWins += 1L;
							}
						}
					}
					// Flop: a deal where the hero trails on the flop value and is in the combo
					// range is scored on the turn value. Turn: it is scored on the final value, so
					// the ratio measures how often a trailing hand catches up.
					if (street == 1)
					{
						if (inCombo && heroFlopValue > bestFlopValue)
						{
							drawDeals += 1L;
							if (heroTurnValue < bestTurnValue)
							{
								drawWins += 2L;
							}
							else
							{
								if (heroTurnValue == bestTurnValue)
								{
									drawWins += 1L;
								}
							}
						}
					}
					else
					{
						if (street == 2 && inCombo && heroTurnValue > bestTurnValue)
						{
							drawDeals += 1L;
							if (heroValue < bestValue)
							{
								drawWins += 2L;
							}
							else
							{
								if (heroValue == bestValue)
								{
									drawWins += 1L;
								}
							}
						}
					}
				}
			}
			// Each ratio is half the tally divided by its deal count and stays 0 when that count
			// is 0. For 1000 deals with 400 wins and 100 ties, wins = 900 and Average = 900 / 2 /
			// 1000 = 0.45.
			result.Minimum = 0f;
			result.Maximum = 0f;
			result.Variance = 0f;
			result.StandardDeviation = 0f;
			// Average uses every deal, Minimum the suited-range deals, Maximum the offsuit-range
			// deals, Variance the combo-range deals and StandardDeviation the draw deals.
			result.Average = (float)(wins / 2d / iterations);
			if (suitedDeals > 0L)
			{
				result.Minimum = (float)(suitedWins / 2d / suitedDeals);
			}
			if (offsuitDeals > 0L)
			{
				result.Maximum = (float)(offsuitWins / 2d / offsuitDeals);
			}
			if (comboDeals > 0L)
			{
				result.Variance = (float)(comboWins / 2d / comboDeals);
			}
			if (drawDeals > 0L)
			{
				result.StandardDeviation = (float)(drawWins / 2d / drawDeals);
			}
			result.LowerBound = 0f;
			result.UpperBound = 0f;
			result.Total = 0f;
			// Weight measures the tightest opponent alone over all deals; LowerBound, UpperBound
			// and Total repeat the suited, offsuit and combo filters for that opponent.
			result.Weight = (float)(tightWins / 2d / iterations);
			if (tightSuitedDeals > 0L)
			{
				result.LowerBound = (float)(tightSuitedWins / 2d / tightSuitedDeals);
			}
			if (tightOffsuitDeals > 0L)
			{
				result.UpperBound = (float)(tightOffsuitWins / 2d / tightOffsuitDeals);
			}
			if (tightComboDeals > 0L)
			{
				result.Total = (float)(tightComboWins / 2d / tightComboDeals);
			}
			return result;
		}
	}
}
