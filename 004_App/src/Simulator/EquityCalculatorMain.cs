using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace Simulator
{
	public class EquityCalculatorMain
	{
		#region private variables
		/// <summary>
		/// Bit value of each card, indexed from 1 to 52. Each suit keeps its 13 ranks in its own 16 bit block.
		/// </summary>
		internal static long[] CardBits = { 0, 1, 2, 4, 8, 16, 32, 64, 128, 256, 512, 1024, 2048, 4096,
										   65536, 131072, 262144, 524288, 1048576, 2097152, 4194304, 8388608,
										   16777216, 33554432, 67108864, 134217728, 268435456,
										   4294967296, 8589934592, 17179869184, 34359738368, 68719476736,
										   137438953472, 274877906944, 549755813888, 1099511627776, 2199023255552,
										   4398046511104, 8796093022208, 17592186044416,
										   281474976710656, 562949953421312, 1125899906842624, 2251799813685248,
										   4503599627370496, 9007199254740992, 18014398509481984, 36028797018963968,
										   72057594037927936, 144115188075855872, 288230376151711744,
										   576460752303423488, 1152921504606846976 };

		private bool hasP = false;
		private String errorString;
		private int weightedIterations;
		private double iterations;
		private long deadCards;
		private long hole;
		private int boardCardCount;
		private int totalValues;
		private int combinations;
		private List<HoleRange> hands = new List<HoleRange>();
		private int pCount;
		private bool quickBoard;
		private bool preflopEquity;
		private int tableCount = 1326;

		public static event EventHandler PartialResult;

		private static bool calculationStopped = false;
		private static bool calculationRunning = false;
		private static Thread calculationThread;
		#endregion
		
		#region Public Functions
		/* ##### Public Functions ##### */

		/// <summary>
		/// Stops current hand calculation
		/// </summary>
		static public void StopCalculation() { calculationStopped = true; }
		/// <summary>
		/// Stops calculation, waits until calculation is done
		/// </summary>
		static public void StopCalculationWait()
		{
			// Pumps Windows messages while waiting, so the window stays drawn while a calculation on
			// another thread reaches its stop check and finishes. The flag is reset only after it
			// finishes. A calculation below this call on the same thread (a handler of its progress
			// event) can only go on once the call returns: it gets the flag and clears it itself.
			calculationStopped = true;
			if (calculationRunning && calculationThread == Thread.CurrentThread)
				return;
			while (calculationRunning)
			{
				Application.DoEvents();
				Thread.Sleep(1);
			}
			calculationStopped = false;
		}
		/// <summary>
		/// Calculates Range vs Range
		/// </summary>
		/// <param name="ID">Program Code</param>
		/// <param name="ranges">List of Ranges as Strings</param>
		/// <param name="sBoard">Board as String</param>
		/// <returns>List of Equities of players</returns>
		static public List<double[]> CalculateEquity(String ID, List<String> ranges, String sBoard)
		{
			// The running flag is what StopCalculationWait polls. It is set back to false when the
			// calculation ends, by an exception too. A stop left from before this run is cleared.
			calculationRunning = true;
			calculationStopped = false;
			calculationThread = Thread.CurrentThread;
			try
			{
				EquityCalculatorMain c = new EquityCalculatorMain();
				String sBoardB = sBoard;
				// An invalid board, or one of more than five cards, ends the calculation.
				if (c.CallCard(sBoardB, ref c.hole, ref c.boardCardCount, 5, ID) < 0)
					throw new ArgumentException("Invalid board: " + sBoard);
				List<HoleRange> hs = new List<HoleRange>();
				foreach (String sRange in ranges)
					hs.Add(new HoleRange(sRange));
				c.hands = hs;
				c.pCount = hs.Count;
				c.ProcessBoard();
				List<double[]> ret = new List<double[]>();
				foreach (HoleRange hand in hs)
					ret.Add(new double[] { hand.totalEquity, hand.wonEquity, hand.wonTieEquity });
				return ret;
			}
			finally
			{
				calculationRunning = false;
			}
		}
		#endregion

		#region Calculation Functions
		/// <summary>
		/// Converts board string to board value
		/// </summary>
		/// <param name="str">Board as String</param>
		/// <param name="v">value which will equal board value</param>
		/// <param name="cardCount">value which will hold how many cards are present</param>
		/// <param name="max">highest number of cards allowed</param>
		/// <param name="match">Program Code</param>
		/// <returns>1 on success, -1 on an invalid board</returns>
		int CallCard(String str, ref long v, ref int cardCount, int max, String match)
		{
			if (!match.Equals("#@#%!^!@5SJKDEDFVGFBVGBVGFC%$#@#$%#$0"))
				throw new Exception();

			v = 0;
			cardCount = 0;
			while (!str.Equals(""))
			{
				// trim from the left.
				RemoveFrontCharacters(ref str, " ");

				// Only spaces are trimmed. An empty remainder ends the loop.
				if (str.Equals(""))
					continue;

				// get the first character
				int rank = CharToRank(str[0]);

				if (rank < 0)
				{
					return -1;
				} // if rank invalid

				// remove the character from the string
				str = str.Substring(1);

				// A rank with no suit at the end of the text is dropped without an error.
				if (str.Equals(""))
					continue;

				int suit = CharToSuit(str[0]);

				if (suit < 0)
				{
					return -1;
				} // if suit invalid
				// remove the character from the string
				str = str.Substring(1);

				long val = ComboSet.GetCardBit((suit * 13) + rank);
				// A card given twice makes the board invalid.
				if ((val & v) > 0)
				{
					return -1;
				} // if combination invalid

				v = v | val;
				cardCount++;
			}
			// The card limit is only checked after the whole string has been parsed.
			if(cardCount > max)
			{
				return -1;
			} // if too many cards
			return 1;
		}
		/// <summary>
		/// Calculates Equity of each player
		/// </summary>
		private void ProcessBoard()
		{
			int possibleHands = 0;
			foreach (HoleRange h in this.hands)
			{
				h.isPossible = false;
				h.ranges.Reset();
				String sHand = h.handAbstr;
				RemoveFrontCharacters(ref sHand, " ");
				if (!sHand.Equals(""))
				{
					// Any early return leaves every player's equity at its default of zero.
					if (CallHand(sHand, ref h.ranges, ref h.allCards) < 0)
					{
						//error
						return;
					}
					//at least one hand must be present for Equity to be calculated
					if (h.ranges.GetCount(0L) == 0)
						return;
					if ((h.hitCount = h.ranges.GetCount(this.hole | this.deadCards)) == 0)
						return;
					this.combinations *= h.hitCount;
					h.isPossible = true;
					possibleHands++;
				}
			}
			// Equity needs at least two players holding a possible combination.
			if (possibleHands < 2)
			{
				return;
			}
			CalculatePs();
			// The precomputed heads-up table is only used for exactly two players with no board
			// and no dead cards. Otherwise every board is enumerated.
			this.quickBoard = (possibleHands == 2 && this.boardCardCount == 0 && this.deadCards == 0);
			// Progress events are only raised when an empty board is being enumerated.
			if (!this.quickBoard && this.boardCardCount == 0)
			{
				this.preflopEquity = true;
			}
			else
			{
				this.preflopEquity = false;
			}
			ProcessHand(0, this.deadCards);
			foreach (HoleRange h in this.hands)
			{
				h.totalEquity = (double)(h.totalPoints * 100 / this.iterations);
				
				h.wonEquity = (double)(h.wonPoints * 100 / this.iterations);
				h.wonTieEquity = (double)(h.wonTiePoints * 100 / this.iterations);
			}
			// Clears the stop flag so the next calculation is not stopped at once.
			calculationStopped = false;
		}
		/// <summary>
		/// Checks all possible hands
		/// </summary>
		/// <param name="num">Which player</param>
		/// <param name="hole">cards already taken by the previous players</param>
		private void ProcessHand(int num, long hole)
		{
			if (calculationStopped)
			{
				return;
			}
			if (num == this.pCount)
			{
				this.weightedIterations++;
				if (this.quickBoard)
				{
					ProcessCard();
				}
				else
				{
					this.TournamentableProcessCard(this.hole, hole, this.boardCardCount, 0);
				}
				if (this.preflopEquity)
				{
					RaisePartialResult();
				}
				return;
			}
			HoleRange h = this.hands[num];
			if (!h.isPossible)
			{
				ProcessHand(num + 1, hole);
				return;
			}
			for (int i = 0; i < this.tableCount; i++)
			{
				if (h.ranges.hand[i].chance != 0f)
				{
					// The combination is skipped when it shares a card with the board or with
					// combinations already taken by earlier players.
					if ((h.ranges.hand[i].cards & (this.hole | hole)) <= 0L)
					{
						h.currentChance = h.ranges.hand[i].chance;
						h.currentHand = h.ranges.hand[i].cards;
						ProcessHand(num + 1, hole | h.currentHand);
					}
					else
					{
						// Blocked combinations still count toward weightedIterations, multiplied
						// by the other players' range sizes, so that progress counts whole skipped
						// subtrees.
						if (preflopEquity)
						{
							int otherHands = 1;
							for (int j = num + 1; j < this.pCount; j++)
							{
								HoleRange h2 = this.hands[j];
								if (h2.isPossible)
									otherHands *= h2.ranges.GetCount(0L);
							}
							this.weightedIterations += otherHands;
						}
					}
				}
			}
		}
		/// <summary>
		/// Reports the current total equity of each possible player
		/// </summary>
		private void RaisePartialResult()
		{
			if (PartialResult != null)
			{
				List<double> equities = new List<double>();
				for (int i = 0; i < this.pCount; i++)
				{
					if (this.hands[i].isPossible)
						equities.Add(this.hands[i].totalPoints * 100d / this.iterations);
				}
				PartialResult(equities, null);
			}
		}
		/// <summary>
		/// Reads a value of the precomputed heads-up table.
		/// </summary>
		/// <param name="index">row of the table</param>
		/// <param name="offset">0 for wins, 1 for ties</param>
		/// <returns>the table value</returns>
		private int PairCount(int index, int offset)
		{
			return PairTable.Chances[index * 2 + offset];
		}
		/// <summary>
		/// Returns the row of the heads-up table for two combinations, negative when the first combination comes first.
		/// </summary>
		/// <param name="hand1">cards of the first player</param>
		/// <param name="hand2">cards of the second player</param>
		/// <returns>the row of the heads-up table, signed by the order of the combinations</returns>
		private int DifferentHands(long hand1, long hand2)
		{
			ComboEntry h1 = this.hands[0].ranges.GetHand(hand1);
			if (h1 == null)
				return -10000000;
			int index1 = this.hands[0].ranges.hand.IndexOf(h1);
			h1 = this.hands[0].ranges.GetHand(hand2);
			if (h1 == null)
				return -10000000;
			int index2 = this.hands[0].ranges.hand.IndexOf(h1);

			if (index1 > index2)
				return index2 * ((tableCount - 2)) - (index2 * (index2 - 1)) / 2 + index1;
			else
				return -(index1 * (tableCount - 2) - ((index1 * (index1 - 1)) / 2) + index2);

		}
		/// <summary>
		/// Calculates the weight of each player's combinations against the other ranges
		/// </summary>
		private void CalculatePs()
		{
			this.hasP = false;
			foreach (HoleRange h in this.hands)
			{
				if (!h.isPossible)
					continue;
				// Weights each combination by the product of the chances of all non-conflicting
				// combinations the other players can hold.
				CalculateWeight(0, h, this.hole | this.deadCards, 1f);
				float a = h.allCards.Sum();
				float b = h.ranges.Sum();
				// preProb is the split part's share of the summed weights of both tables.
				h.preProb = a / (a + b);
				if (a != 0f)
					this.hasP = true;
			}
		}
		/// <summary>
		/// Calculates each hands intersection with another
		/// </summary>
		/// <param name="num">which player</param>
		/// <param name="p1">player whose combinations are weighted</param>
		/// <param name="hole">cards already taken</param>
		/// <param name="chance">combined chance of the other players' combinations</param>
		private void CalculateWeight(int num, HoleRange p1, long hole, float chance)
		{
			if (num == this.pCount)
			{
				for (int i = 0; i < this.tableCount; i++)
				{
					if ((p1.ranges.hand[i].cards & hole) == 0L)
					{
						// Weights only accumulate for combinations that avoid every card taken
						// along this branch.
						p1.ranges.hand[i].weight += p1.ranges.hand[i].chance * chance;
					}
					if ((p1.allCards.hand[i].cards & hole) == 0L)
					{
						p1.allCards.hand[i].weight += p1.allCards.hand[i].chance * chance;
					}
				}
				return;
			}
			HoleRange p2 = this.hands[num];
			if (!p2.isPossible || p2 == p1)
			{
				CalculateWeight(num + 1, p1, hole, chance);
				return;
			}
			for (int i = 0; i < this.tableCount; i++)
			{
				if ((p2.ranges.hand[i].chance != 0f) && ((p2.ranges.hand[i].cards & hole) <= 0L))
				{
					CalculateWeight(num + 1, p1, hole | p2.ranges.hand[i].cards, chance * p2.ranges.hand[i].chance);
				}
			}
		}
		/// <summary>
		/// Adds the precomputed heads-up result of the two current hands
		/// </summary>
		private void ProcessCard()
		{
			//only two possible hands at the moment.

			#region Choose first 2 hands.

			long hand1 = 0;
			long hand2 = 0;
			HoleRange p1 = null, p2 = null;

			foreach (HoleRange h in hands)
			{
				if (h.isPossible)
				{
					hand1 = h.currentHand;
					p1 = h;
					break;
				}
			}
			bool gotHand = false;
			foreach (HoleRange h in hands)
			{
				if (h == p1)
					gotHand = true;
				else if (gotHand && h.isPossible)
				{
					hand2 = h.currentHand;
					p2 = h;
					break;
				}
			}

			#endregion

			double chance = (p1.currentChance) * (p2.currentChance);

			#region Calculate new equity values

			int difh = DifferentHands(hand1, hand2);
			if (difh > 0)
			{
				p2.wonPoints += PairCount(difh, 0) * chance;
				p2.wonTiePoints += PairCount(difh, 1) * chance;
				p2.totalPoints += PairCount(difh, 0) * chance + PairCount(difh, 1) * chance;
				p1.wonPoints += (1712304 - PairCount(difh, 0) - PairCount(difh, 1) * 2) * chance;
				p1.wonTiePoints += PairCount(difh, 1) * chance;
				p1.totalPoints += (1712304 - PairCount(difh, 0) - PairCount(difh, 1)) * chance;
			}
			else
			{
				p1.wonPoints += PairCount(-difh, 0) * chance;
				p1.wonTiePoints += PairCount(-difh, 1) * chance;
				p1.totalPoints += (PairCount(-difh, 0) + PairCount(-difh, 1)) * chance;
				p2.wonPoints += (1712304 - PairCount(-difh, 0) - PairCount(-difh, 1) * 2) * chance;
				p2.wonTiePoints += PairCount(-difh, 1) * chance;
				p2.totalPoints += (1712304 - PairCount(-difh, 0) - PairCount(-difh, 1)) * chance;
			}

			// Each heads-up pair adds its full table count, scaled by both combinations' chances,
			// so the division in ProcessBoard gives percentages.
			totalValues += 1712304;
			this.iterations += chance * 1712304;

			#endregion
		}
		/// <summary>
		/// Processes each card possility
		/// </summary>
		/// <param name="deadCards1">dead card</param>
		/// <param name="deadCards2">dead cards in combination with the dead card</param>
		/// <param name="cardCount">amount of cards in dead card</param>
		/// <param name="cardLoc">which card</param>
		private void TournamentableProcessCard(long deadCards1, long deadCards2, int cardCount, int cardLoc)
		{
			// Recursion adds cards to the existing board until five are present. With a 3 card
			// flop, only two more cards are added.
			if (cardCount == 5)
			{
				// deadCards1 holds the board cards plus the added cards. deadCards2 also carries
				// the players' hole cards, so no card is dealt twice.
				ProcessCard(deadCards1);
				return;
			}
			// Board cards are taken in ascending index order starting after cardLoc, so each board
			// set is enumerated exactly once.
			for (int i = cardLoc + 1; i < 53; i++)
			{
				long newDeadCards = CardBits[i];
				if ((newDeadCards & (deadCards2 | deadCards1)) <= 0L)
				{
					TournamentableProcessCard(deadCards1 | newDeadCards, deadCards2 | newDeadCards, cardCount + 1, i);
				}
			}
		}
		/// <summary>
		/// Calculates which player won (flop to river)
		/// </summary>
		/// <param name="boardCards">dead cards (board) int</param>
		private void ProcessCard(long boardCards)
		{
			#region Determine hand strengths and high hands.

			int[] highestPlayers = new int[pCount];
			int highestPlayersIndex = 0;
			long highestPlayerHand = 0;
			double chance = 1d;
			for (int i = 0; i < pCount; i++)
			{
				if (hands[i].currentHand != 0)
				{
					chance *= hands[i].currentChance;
					int value = (int)EquityCalculatorResources.LookupTables.LookUp(hands[i].currentHand | boardCards, 7);
					// The highest lookup value wins. Equal values are collected into
					// highestPlayers, which has room for every player.
					if (value > highestPlayerHand)
					{
						highestPlayers[0] = i;
						highestPlayersIndex = 1;
						highestPlayerHand = value;
					}
					else if (value == highestPlayerHand)
					{
						highestPlayers[highestPlayersIndex++] = i;
					}
				}
			}

			#endregion
			if (highestPlayersIndex == 1)
			{
				hands[highestPlayers[0]].totalPoints += chance;
				hands[highestPlayers[0]].wonPoints += chance;
			}
			else
				for (int i = 0; i < highestPlayersIndex; i++)
				{
					// A tie splits the deal's chance equally. For example, a three way tie gives
					// each player chance/3 as tie points.
					hands[highestPlayers[i]].totalPoints += chance / (float)highestPlayersIndex;
					hands[highestPlayers[i]].wonTiePoints += chance / (float)highestPlayersIndex;
				}
			this.iterations += chance;
			totalValues += 1;
		}
		/// <summary>
		/// Removes extra character at the beginning of string
		/// </summary>
		/// <param name="str">String</param>
		/// <param name="matches">Character before string</param>
		private void RemoveFrontCharacters(ref String str, String matches)
		{
			char[] chars = matches.ToCharArray();
			bool didMatch = true;
			while (didMatch)
			{
				didMatch = false;
				foreach (char c in chars)
				{
					if (str.StartsWith(c.ToString()))
					{
						str = str.Substring(1);
						didMatch = true;
						break;
					}
				}
			}
		}
		/// <summary>
		/// Formats a card string as space separated cards, keeping at most the given number of cards
		/// </summary>
		/// <param name="str">card string, replaced by the formatted cards</param>
		/// <param name="length">highest number of cards</param>
		private void ReverseFormat2(ref String str, int length)
		{
			// The ten-character buffer holds at most a few "Rs " cards. Stopping at length*3-2
			// keeps j within it.
			String ret = "          ";
			int j = 0;
			bool skip = false;
			str = str.ToUpper();
			for (int i = 0; i < str.Length; i++)
			{
				if (skip)
				{
					switch (str[i])
					{
						case 'C':
						case 'D':
						case 'H':
						case 'S':
							// A suit is only written when it directly follows a rank. The space
							// after it separates cards.
							ret = ret.Substring(0, j) + str[i] + " " + ret.Substring(j + 1);
							j += 2;
							break;
					}
					skip = false;
					continue;
				}
				switch (str[i])
				{
					case '2':
					case '3':
					case '4':
					case '5':
					case '6':
					case '7':
					case '8':
					case '9':
					case 'A':
					case 'J':
					case 'K':
					case 'Q':
					case 'T':
						ret = ret.Substring(0, j) + str[i] + ret.Substring(j + 1);
						j++;
						skip = true;
						break;
					default:
						break;
				}
				if (j > (length * 3 - 2))
					break;
			}
			str = ret.Substring(0, j);
			str = str.Trim();
		}
		/// <summary>
		/// Returns the lowest index in str of any of the characters in chars.
		/// </summary>
		/// <param name="str">string to search</param>
		/// <param name="chars">characters to look for</param>
		/// <returns>Lowest index found, -1 if none is present</returns>
		private int LeastIndexOf(String str, String chars)
		{
			int minIndex = -1;
			String ca = chars;
			for (int i = 0; i < ca.Length; i++)
			{
				char c = ca[i];
				int cIndex = -1;
				// Returns -1 only when none of the characters occur in str.
				if ((cIndex = str.IndexOf(c.ToString())) != -1)
				{
					if (minIndex == -1 || cIndex < minIndex)
					{
						minIndex = cIndex;
					}
				}
			}
			return minIndex;
		}
		/// <summary>
		/// Parses a range string into the combination tables
		/// </summary>
		/// <param name="h">hand string</param>
		/// <param name="d">Ranges Table</param>
		/// <param name="allCards">hands table</param>
		/// <returns>1 on success, -1 on an invalid range</returns>
		private int CallHand(String h, ref ComboSet d, ref ComboSet allCards)
		{
			String last = "";

			d.Reset();
			allCards.Reset();

			while (!h.Equals(""))
			{
				// A '/' switches parsing from the range table to allCards. A second split in the
				// same hand is an error.
				if (h[0] == '/')
				{
					if (d == allCards)
					{
						errorString = "';' encountered, but the hand is already split!";
						return -1;
					}
					d = allCards;
					RemoveFrontCharacters(ref h, "/");
				}
				float weight = 1.0f;
				// A weight is written as "(NN*" after a hand and is read as a percentage. For
				// example, "AA(50*" gives AA 0.5.
				int i4 = LeastIndexOf(h, "(*");
				if (i4 > 0)
				{
					last = h.Substring(0, i4);
					h = h.Substring(i4);
					if (!h.Equals("") && h[0] == '(')
					{
						i4 = h.IndexOf("*");
						String weightString = h.Substring(1, i4 - 1);
						h = h.Substring(i4 + 1);
						weight = (float)Convert.ToDouble(weightString) / 100.0f;
					}
					RemoveFrontCharacters(ref h, "(");
				}
				else if (i4 != 0)
				{
					last = h;
					h = "";
				}
				d.NextRange();
				String s = last;
				int x1 = 0, y1 = 0, x2, y2;
				int rx1 = 0, ry1 = 0, rx2, ry2;
				int ss1s, ss2s;
				ss1s = ss2s = 0;
				x2 = y2 = -1;
				rx2 = ry2 = -1;
				if (ParseHand(ref last, ref x1, ref y1, ref x2, ref y2, ref ss1s) < 0)
				{
					int con = -1;
					int uptoDo = 0;

					// One of the eight names expands to a fixed set of combinations. For rank sums
					// 8 down to 3, the second card is con ranks lower, and both cards use suit
					// uptoDo.
					if (String.Compare(last, "mira holt", true) == 0)
					{
						con = 1;
						uptoDo = 0;
					}
					else if (String.Compare(last, "owen drake", true) == 0)
					{
						con = 1;
						uptoDo = 1;
					}
					else if (String.Compare(last, "nell harper", true) == 0)
					{
						con = 1;
						uptoDo = 2;
					}
					else if (String.Compare(last, "bram cole", true) == 0)
					{
						con = 1;
						uptoDo = 3;
					}
					else if (String.Compare(last, "ivy stone", true) == 0)
					{
						con = 2;
						uptoDo = 0;
					}
					else if (String.Compare(last, "cora bell", true) == 0)
					{
						con = 2;
						uptoDo = 1;
					}
					else if (String.Compare(last, "finn marsh", true) == 0)
					{
						con = 2;
						uptoDo = 2;
					}
					else if (String.Compare(last, "pia lund", true) == 0)
					{
						con = 2;
						uptoDo = 3;
					}
					if (con >= 1)
					{
						for (int cardSum = 8; cardSum > 2; cardSum--)
						{
							RelateHands(d, cardSum, cardSum - con, uptoDo, uptoDo, 0);
						}
					}
					else
					{
						errorString = s;
						return -1;
					}
				}
				if (last.Equals(""))
				{
					RelateHands(d, x1, y1, x2, y2, ss1s);
				}
				else if (last[0] == '+')
				{
					// '+' on a pair raises both ranks up to ace. On a non-pair, it raises the
					// second rank until it is just below the first.
					if (x1 == y1)
					{
						do
						{
							RelateHands(d, x1, y1, x2, y2, ss1s);
							x1++;
							y1++;
						}
						while (x1 < 13);
					}
					else
					{
						do
						{
							RelateHands(d, x1, y1, x2, y2, ss1s);
							y1++;
						}
						while (y1 < x1);
					}
				}
				else if (last[0] == '-')
				{
					last = last.Substring(1);
					if (ParseHand(ref last, ref rx1, ref ry1, ref rx2, ref ry2, ref ss2s) == 0)
					{
						errorString = s;
						return -1;
					}
					// Both ends of a dash range must share the same suit kind and the same suits.
					if (ss1s != ss2s || x2 != rx2 || y2 != ry2)
					{
						errorString = s;
						return -1;
					}
					if (x1 == y1)
					{
						if (rx1 != ry1)
						{
							errorString = s;
							return -1;
						}
						// Pair range: steps from the first pair toward the second, in either
						// direction, inclusive of both.
						int signM = rx1 > x1 ? 1 : -1;
						int up1 = (rx1 - x1) * signM;
						do
						{
							RelateHands(d, x1, y1, x2, y2, ss1s);
							x1 += signM;
							y1 = x1;
							up1--;
						}
						while (up1 >= 0);
					}
					else if (x1 == rx1)
					{
						int signM = ry1 > y1 ? 1 : -1;
						int up2 = (ry1 - y1) * signM;
						do
						{
							RelateHands(d, x1, y1, x2, y2, ss1s);
							y1 += signM;
							up2--;
						}
						while (up2 >= 0);
					}
					else if (x1 - y1 == rx1 - ry1)
					{
						int signM = ry1 > y1 ? 1 : -1;
						do
						{
							RelateHands(d, x1, y1, x2, y2, ss1s);
							x1 += signM;
							y1 += signM;
						}
						while ((x1 - rx1) * signM <= 0);
					}
					else
					{
						errorString = s;
						return -1;
					}
				}
				// Applies this part's weight to all combinations marked since NextRange.
				d.SetChance(weight);
			}
			d.Build();
			return 1;
		}
		/// <summary>
		/// Converts Hand string into the ranks, suits and kind of the hand.
		/// </summary>
		/// <param name="h">Hand string, the parsed part is removed</param>
		/// <param name="c1">rank of the first card</param>
		/// <param name="c2">rank of the second card</param>
		/// <param name="c3">suit of the first card</param>
		/// <param name="c4">suit of the second card</param>
		/// <param name="typeOfHand">0 any, 1 suited, 2 offsuit</param>
		/// <returns>1 on success, -1 on an invalid hand</returns>
		private int ParseHand(ref String h, ref int c1, ref int c2, ref int c3, ref int c4, ref int typeOfHand)
		{
			typeOfHand = 0;
			c1 = CharToRank(h[0]);
			if (c1 == -1) return -1;
			h = h.Substring(1);
			if (h.Equals("")) return -1;
			// A suit may sit between the two ranks, as in "AhK". The second card's suit is then
			// read after the second rank.
			c2 = CharToRank(h[0]);
			if (c2 == -1)
			{
				c3 = CharToSuit(h[0]);
				if (c3 == -1) return -1;
				if (h.Equals("")) return -1;
				h = h.Substring(1);
				if (h.Equals("")) return -1;
				c2 = CharToRank(h[0]);
				if (c2 == -1) return -1;
			}
			h = h.Substring(1);
			if (h.Equals("")) return 1;
			if (c3 >= 0)
			{
				c4 = CharToSuit(h[0]);
				if (c4 != -1)
				{
					h = h.Substring(1);
					if (h.Equals(""))
					{
						return 1;
					}
				}
			}
			// A trailing 's' or 'o' selects suited or offsuit, and it is consumed from the string.
			if (h[0] == 's' || h[0] == 'S')
			{
				typeOfHand = 1;
				h = h.Substring(1);
			}
			else if (h[0] == 'o' || h[0] == 'O')
			{
				typeOfHand = 2;
				h = h.Substring(1);
			}
			return 1;
		}
		/// <summary>
		/// Converts character to a rank
		/// </summary>
		/// <param name="s">rank as string</param>
		/// <returns>rank from 0 to 12, -1 if invalid</returns>
		private int CharToRank(char s)
		{
			switch (s)
			{
				case 'T':
				case 't':
					return 8;
				case 'J':
				case 'j':
					return 9;
				case 'Q':
				case 'q':
					return 10;
				case 'K':
				case 'k':
					return 11;
				case 'A':
				case 'a':
					return 12;
				default:
					if (s >= '2' && s <= '9')
					{
						// '2' is character 50, so '2' to '9' map to ranks 0 to 7, with T = 8 and A
						// = 12 following.
						return s - 50;
					}
					return -1;
			}
		}
		/// <summary>
		/// Converts character to suit
		/// </summary>
		/// <param name="s">suit as string</param>
		/// <returns>suit from 0 to 3, -1 if invalid</returns>
		private int CharToSuit(char s)
		{
			switch (s)
			{
				case 'c':
				case 'C':
					return 0;
				case 'd':
				case 'D':
					return 1;
				case 'h':
				case 'H':
					return 2;
				case 's':
				case 'S':
					return 3;
				default:
					return -1;
			}
		}
		/// <summary>
		/// Sets calculated ranges to valid or invalid
		/// </summary>
		/// <param name="relCards">HandRanges</param>
		/// <param name="cardSum">rank of the first card</param>
		/// <param name="suitSum">rank of the second card</param>
		/// <param name="c1">suit of the first card, -1 for any suit</param>
		/// <param name="c2">suit of the second card, -1 for any suit</param>
		/// <param name="o">0 any, 1 suited, 2 offsuit</param>
		private void RelateHands(ComboSet relCards, int cardSum, int suitSum, int c1, int c2, int o)
		{
			int num1, num2;
			int num3 = 0;
			if (c1 >= 0 && c2 >= 0)
			{

				num1 = cardSum + c1 * 13;
				num2 = suitSum + c2 * 13;
				// Both cards are the same card, so no combination is marked.
				if (num1 == num2)
				{
					return;
				}
				if (num1 < num2)
				{

					// Maps two distinct card numbers from 0 to 51 to a single slot from 0 to 1325,
					// the higher card taking the triangular base. For example, cards 0 and 1 give
					// 0, 0 and 2 give 1, 1 and 2 give 2, and 50 and 51 give 1325, the last of the
					// 1326 slots.
					num3 = (num2 * (num2 - 1)) / 2;
					num3 += num1;
				}
				else if (num1 > num2)
				{

					num3 = (num1 * (num1 - 1)) / 2;
					num3 += num2;
				}
				relCards.hand[num3].cardValuesValid = true;
			}
			if (c1 == -1)
			{
				c1 = 0;
				for (; c1 < 4; c1++)
				{
					// With a suit filter, only suit pairs matching it are expanded: same suit for
					// suited (o == 1), different suits for offsuit.
					if (o <= 0 || c2 <= 0 || ((c1 == c2) ^ (o == 1)) == false)
						RelateHands(relCards, cardSum, suitSum, c1, c2, o);
				}
				return;
			}
			if (c2 == -1)
			{
				c2 = 0;
				for (; c2 < 4; c2++)
				{
					if (o <= 0 || ((c1 == c2) ^ (o == 1)) == false)
						RelateHands(relCards, cardSum, suitSum, c1, c2, o);
				}
				return;
			}
		}
		#endregion
	}
}
