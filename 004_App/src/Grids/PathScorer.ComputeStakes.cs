/*
 * Walks the actions recorded in e.Actions in order and scores each action taken by the player
 * named e.HeroName. For each such action it builds an ItemRecord holding the chosen decision,
 * thresholds, simulated equity and text, and appends it to e.Results. It also appends an integer
 * delta to row 0 of intRows and intGrid, and the decision text to textRows[0]. Actions by other
 * players only update a per-player range table and a running fold multiplier, which later
 * evaluations read through EvaluateAgainstRanges and SimulateEquity. The counters are advanced at
 * the end of each iteration, so every action is judged against what came before it. The final
 * range table is returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ActionModels;
using CardTables;
using Game;
using HandCountResults;
using HandEquityResults;
using HandRecords;
using ItemClassification;
using PlayerModels;
using Tables;
using TextResources;

namespace Grids
{
	internal partial class PathScorer
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Hashtable ComputeStakes(HandContext e)
		{
			Trace(StringTable.Get(123814));
			// The four lists in each shared row field are rebuilt on every call, so values from an
			// earlier call are discarded. This method only appends to index 0 of each field, and
			// the other three lists stay empty here.
			intRows.Clear();
			intGrid.Clear();
			intRows.Add(new List<int>());
			intRows.Add(new List<int>());
			intRows.Add(new List<int>());
			intRows.Add(new List<int>());
			intGrid.Add(new List<int>());
			intGrid.Add(new List<int>());
			intGrid.Add(new List<int>());
			intGrid.Add(new List<int>());
			textRows.Clear();
			textRows.Add(new List<string>());
			textRows.Add(new List<string>());
			textRows.Add(new List<string>());
			textRows.Add(new List<string>());
			// The hero's state is read once, before the loop, and its HoleCards string is indexed
			// by character for every hero action. The as-cast gives null when the entry is not a
			// PlayerState.
			PlayerState heroState = e.Players[e.HeroName] as PlayerState;
			Hashtable ranges = new Hashtable();
			// Every player's range starts at 1. Later range updates replace that value, and
			// EvaluateAgainstRanges, SimulateEquity and the equity flags read the current values.
			foreach (string name in e.Players.Keys)
			{
				ranges.Add(name, 1);
			}
			// Multiplied down by one action type and reset to 1 by others, then passed to
			// EvaluateAgainstRanges. It only ever stays within 0 to 1, because each factor applied
			// is clamped to that range.
			float foldFactor = 1f;
			// raiseCount selects both the evaluator (EvaluateOpen or EvaluateAgainstRanges) and
			// the decision tree used below. The two call counters split matching actions by
			// whether any raise-counted action has happened yet.
			int raiseCount = 0;
			int callsBeforeRaise = 0;
			int callsAfterRaise = 0;
			// Running total across actions. A hero action's contribution is rowCount -
			// rowCountBefore. Overrides later in the loop reset rowCount to rowCountBefore to
			// discard a contribution before adding their own.
			int rowCount = 0;
			for (int index = 0; index < e.Actions.Count; index++)
			{
				ActionRecord action = e.Actions[index];
				int rowCountBefore = rowCount;
				string decision = "";
				// CountHands runs for every action, including skipped ones. For hero actions,
				// counts.Ties is used both as a zero test in the decision trees and as the base of
				// one row-delta formula.
				HandCountData counts = CountHands(e, action);
				// Actions whose type equals this string-table entry are not evaluated at all. They
				// still reach the counter updates at the bottom of the loop.
				if (!action.ActionType.Equals(StringTable.Get(123846)))
				{
					if (action.PlayerName == e.HeroName)
					{
						ItemRecord item = new ItemRecord();
						item.ActionIndex = action.Index;
						bool isPair = false;
						bool isConnector = false;
						bool isGapper = false;
						// isPair compares characters 0 and 2 of HoleCards. The connector and
						// gapper checks run only when characters 1 and 3 match, and they compare
						// the RankTables values of characters 0 and 2. For example, rank values 9
						// and 8 give isConnector, while 9 and 7 give isGapper.
						if (heroState.HoleCards[0] == heroState.HoleCards[2])
						{
							isPair = true;
						}
						else if (heroState.HoleCards[1] == heroState.HoleCards[3])
						{
							int firstRank = (int)RankTables.RankValues[heroState.HoleCards[0].ToString()];
							int secondRank = (int)RankTables.RankValues[heroState.HoleCards[2].ToString()];
							if (firstRank == secondRank + 1 || secondRank == firstRank + 1)
							{
								isConnector = true;
							}
							else if (firstRank == secondRank + 2 || secondRank == firstRank + 2)
							{
								isGapper = true;
							}
						}
						HandRecord record;
						// Before any raise-counted action the hand is evaluated on its own.
						// Afterwards it is evaluated against the current ranges and foldFactor.
						// The resulting HandRecord supplies Bet, Pot, Stack, Seat, Equity and
						// Cards for everything below.
						if (raiseCount == 0)
						{
							record = EvaluateOpen(e, action);
						}
						else
						{
							record = EvaluateAgainstRanges(e, action, ranges, foldFactor);
						}
						// With exactly one raise-counted action so far, the raiser is taken as the
						// first action of the matched type anywhere in e.Actions, scanned from the
						// start of the hand.
						if (raiseCount == 1)
						{
							PlayerState raiser = null;
							foreach (ActionRecord entry in e.Actions)
							{
								if (entry.ActionType.Equals(StringTable.Get(124118)))
								{
									raiser = e.Players[entry.PlayerName] as PlayerState;
									break;
								}
							}
							// The raiser's classification is lower-cased before comparison.
							// heroLabel comes from LabelTexts, indexed by the player count and the
							// hero's position. In this branch Bet is scaled up; for example, Bet
							// 0.50 with factor 1.45 becomes 0.725.
							string raiserType = PlayerState.Classify(e.Table, raiser).ToLower();
							string heroLabel = ValueTables.LabelTexts[e.Players.Count, (e.Players[e.HeroName] as PlayerState).Position];
							if (raiserType.Equals(StringTable.Get(124134)))
							{
								double factor = heroLabel.Equals(StringTable.Get(124146)) || heroLabel.Equals(StringTable.Get(124154)) ? 1.4 : 1.45;
								record.Bet *= (float)factor;
								Trace(string.Concat(new object[]
								{
									StringTable.Get(124162),
									(heroLabel.Equals(StringTable.Get(124270)) || heroLabel.Equals(StringTable.Get(124278))) ? StringTable.Get(124312) : StringTable.Get(124286),
									StringTable.Get(124348),
									factor
								}));
								// Tags the item so the adjustment made above is visible in the
								// output.
								item.Tags.Add(StringTable.Get(124412));
							}
							else if (raiserType.Equals(StringTable.Get(124926)))
							{
								double factor = heroLabel.Equals(StringTable.Get(124940)) || heroLabel.Equals(StringTable.Get(124948)) ? 1.45 : 1.55;
								record.Bet *= (float)factor;
								Trace(string.Concat(new object[]
								{
									StringTable.Get(124956),
									(heroLabel.Equals(StringTable.Get(125066)) || heroLabel.Equals(StringTable.Get(125074))) ? StringTable.Get(125108) : StringTable.Get(125082),
									StringTable.Get(125144),
									factor
								}));
								item.Tags.Add(StringTable.Get(125208));
							}
							else if (raiserType.Equals(StringTable.Get(125722)))
							{
								// For this raiser class the 1.2 multiplier applies only when
								// heroLabel matches neither of the two entries compared here.
								if (!heroLabel.Equals(StringTable.Get(125740)) && !heroLabel.Equals(StringTable.Get(125748)))
								{
									record.Bet *= 1.2f;
									Trace(StringTable.Get(125756));
									item.Tags.Add(StringTable.Get(125958));
								}
							}
							else if (raiserType.Equals(StringTable.Get(126472)))
							{
								// These two raiser classes shrink Bet, Stack and Pot together by
								// 0.8, so Pot 0.40 becomes 0.32. Stack may later become this
								// player's range value.
								record.Bet *= 0.8f;
								record.Stack *= 0.8f;
								record.Pot *= 0.8f;
								Trace(StringTable.Get(126494));
							}
							else if (raiserType.Equals(StringTable.Get(126628)))
							{
								record.Bet *= 0.8f;
								record.Stack *= 0.8f;
								record.Pot *= 0.8f;
								Trace(StringTable.Get(126638));
							}
						}
						bool opened = false;
						int openerAmount = 0;
						// Only when TryFindOpener fails, this scans entries from the start of the
						// hand up to the hero's first entry. The hero's first entry may come
						// earlier than the current action. The first entry of the matched type
						// whose Amount equals exactly two big blinds adds 0.06 to Pot once; with
						// BigBlind 100 that is an Amount of 200.
						if (!TryFindOpener(e, action, out opened, out openerAmount))
						{
							foreach (ActionRecord entry in e.Actions)
							{
								if (entry.PlayerName.Equals(e.HeroName))
								{
									break;
								}
								if (entry.ActionType.Equals(StringTable.Get(126760)) && entry.Amount == e.BigBlind * 2.0)
								{
									record.Pot += 0.06f;
									Trace(StringTable.Get(126776));
									break;
								}
							}
						}
						// Pot is scaled by 100 and Seat divided by 100 for display. For example,
						// Pot 0.25 gives Height 25, and Seat 600 gives Depth 6.
						item.Height = record.Pot * 100f;
						item.Depth = record.Seat / 100f;
						item.Notes = string.Format(StringTable.Get(127732), FormatAmount(record.Pot * 100f, 0, null), FormatAmount(record.Seat / 100d, 2, null));
						// Width and Source are set only when Bet exceeds Pot. Otherwise they keep
						// their ItemRecord defaults.
						if (record.Bet > record.Pot)
						{
							item.Width = record.Bet * 100f;
							item.Source = string.Format(StringTable.Get(127908), FormatAmount(record.Bet * 100f, 0, null));
						}
						// The three direct unboxing casts need each table to hold a boxed float
						// for handKey. A missing key makes the unboxing throw.
						string handKey = e.NormalizeHand(heroState.HoleCards);
						float topThreshold = (float)HandContext.TopThresholds[handKey];
						float wideThreshold = (float)HandContext.WideThresholds[handKey];
						float tightThreshold = (float)HandContext.TightThresholds[handKey];
						// The mixed threshold is the midpoint; for example, wide 0.2 and tight 0.4
						// give 0.3.
						float mixedThreshold = (wideThreshold + tightThreshold) / 2f;
						// A threshold "covers" a value when it is at most that value. For example,
						// tight 0.3 with Pot 0.25 and Bet 0.35 leaves tightCoversPot false but
						// makes tightCoversBet true.
						bool tightCoversPot = tightThreshold <= record.Pot;
						bool tightCoversBet = tightThreshold <= record.Bet;
						bool topCoversPot = topThreshold <= record.Pot;
						bool wideCoversPot = wideThreshold <= record.Pot;
						bool wideCoversBet = wideThreshold <= record.Bet;
						bool mixedCoversPot = mixedThreshold <= record.Pot;
						bool mixedCoversBet = mixedThreshold <= record.Bet;
						// Each hand shape qualifies only together with its own HandRecord flag. A
						// pair needs IsFolded, a connector needs IsAllIn, and a gapper needs
						// IsGapped.
						bool drawShape = (isPair && record.IsFolded) || (isConnector && record.IsAllIn) || (isGapper && record.IsGapped);
						bool tightByEquity = false;
						bool mixedByEquity = false;
						bool wideByEquity = false;
						// These equity flags are computed only after a raise-counted action. Each
						// threshold is divided by the hero's current range before comparing with
						// Equity; for example, tight 0.3 and range 0.6 need Equity of at least
						// 0.5. A zero range makes the quotient infinite, so the flag stays false.
						if (raiseCount > 0)
						{
							double heroRange = Convert.ToDouble(ranges[action.PlayerName]);
							tightByEquity = tightThreshold / heroRange <= record.Equity;
							mixedByEquity = mixedThreshold / heroRange <= record.Equity;
							wideByEquity = wideThreshold / heroRange <= record.Equity;
						}
						// Simulated with the ranges as they stand before this action updates them.
						// Which of its bounds is displayed depends on record.Cards below.
						HandEquityData equity = SimulateEquity(e, action, ranges, 10000, 0);
						// Tight displays UpperBound and Maximum, Wide displays LowerBound and
						// Minimum, and Mixed displays their averages. For example, UpperBound 0.6
						// and LowerBound 0.4 give a Mixed Weight of 50. A non-empty equity.Label
						// selects the format string that includes it.
						if (record.Cards == ValueTables.Choice.Tight)
						{
							item.Price = tightThreshold * 100f;
							item.Category = string.Format(StringTable.Get(128116), tightThreshold * 100f);
							if (equity.Label != "")
							{
								item.Weight = equity.UpperBound * 100f;
								item.Title = string.Format(StringTable.Get(128308), FormatAmount(equity.UpperBound * 100f, 0, null), equity.Label);
							}
							else
							{
								item.Weight = equity.UpperBound * 100f;
								item.Title = string.Format(StringTable.Get(128486), FormatAmount(equity.UpperBound * 100f, 0, null));
							}
							// Rating and Label are filled only when at least two other players are
							// still active, that is, when CountActivePlayers returns 3 or more.
							int otherPlayers = CountActivePlayers(e, action) - 1;
							if (otherPlayers > 1)
							{
								item.Rating = equity.Maximum * 100f;
								item.Label = string.Format(StringTable.Get(128712), FormatAmount(equity.Maximum * 100f, 0, null), otherPlayers);
							}
						}
						else if (record.Cards == ValueTables.Choice.Wide)
						{
							item.Price = wideThreshold * 100f;
							item.Category = string.Format(StringTable.Get(128954), FormatAmount(wideThreshold * 100f, 0, null));
							if (equity.Label != "")
							{
								item.Weight = equity.LowerBound * 100f;
								item.Title = string.Format(StringTable.Get(129148), FormatAmount(equity.LowerBound * 100f, 0, null), equity.Label);
							}
							else
							{
								item.Weight = equity.LowerBound * 100f;
								item.Title = string.Format(StringTable.Get(129326), FormatAmount(equity.LowerBound * 100f, 0, null));
							}
							int otherPlayers = CountActivePlayers(e, action) - 1;
							if (otherPlayers > 1)
							{
								item.Rating = equity.Minimum * 100f;
								item.Label = string.Format(StringTable.Get(129552), FormatAmount(equity.Minimum * 100f, 0, null), otherPlayers);
							}
						}
						else if (record.Cards == ValueTables.Choice.Mixed)
						{
							// The mixed figures average the tight and wide equity figures in the
							// same way that mixedThreshold averages the thresholds.
							item.Price = mixedThreshold * 100f;
							item.Category = string.Format(StringTable.Get(129820), FormatAmount(mixedThreshold * 100f, 0, null));
							if (equity.Label != "")
							{
								item.Weight = (equity.UpperBound + equity.LowerBound) / 2f * 100f;
								item.Title = string.Format(StringTable.Get(130040), FormatAmount((equity.UpperBound + equity.LowerBound) / 2f * 100f, 0, null), equity.Label);
							}
							else
							{
								item.Weight = (equity.UpperBound + equity.LowerBound) / 2f * 100f;
								item.Title = string.Format(StringTable.Get(130218), FormatAmount((equity.UpperBound + equity.LowerBound) / 2f * 100f, 0, null));
							}
							int otherPlayers = CountActivePlayers(e, action) - 1;
							if (otherPlayers > 1)
							{
								item.Rating = (equity.Maximum + equity.Minimum) / 2f * 100f;
								item.Label = string.Format(StringTable.Get(130444), FormatAmount((equity.Maximum + equity.Minimum) / 2f * 100f, 0, null), otherPlayers);
							}
						}
						// Every leaf of this tree sets decision and Description and adds one of
						// three deltas. With Seat 600, a prior bet of 100 and Amount 200, the Seat
						// form adds 300. With Ties 400 and Amount 200, the Ties form adds 200. The
						// fallback form adds -200.
						if (raiseCount == 0)
						{
							if (record.Cards == ValueTables.Choice.Tight)
							{
								// The order of the tight branches matters. tightCoversPot is
								// tested first, then Ties == 0, then tightCoversBet, then draw
								// shapes, then the fallback. A hand that covers the pot never
								// reaches the later tests.
								if (tightCoversPot)
								{
									decision = StringTable.Get(130858);
									if (wideCoversPot)
									{
										item.Description = string.Format(StringTable.Get(130968), FormatAmount(record.Seat / 100d, 2, e));
									}
									else
									{
										item.Description = string.Format(StringTable.Get(131296), FormatAmount(record.Seat / 100d, 2, e));
									}
									rowCount += record.Seat - (int)action.PriorBets[e.HeroName] - action.Amount;
								}
								else if (counts.Ties == 0)
								{
									decision = StringTable.Get(131510);
									item.Description = StringTable.Get(131570);
									rowCount += counts.Ties - action.Amount;
								}
								else if (tightCoversBet)
								{
									decision = StringTable.Get(131584);
									if (wideCoversPot)
									{
										item.Description = StringTable.Get(131816);
									}
									else if (wideCoversBet)
									{
										item.Description = StringTable.Get(132032);
									}
									else
									{
										item.Description = StringTable.Get(132106);
									}
									rowCount += counts.Ties - action.Amount;
								}
								else if (callsBeforeRaise > 0 && drawShape)
								{
									decision = StringTable.Get(132136);
									item.Description = StringTable.Get(132242);
									rowCount += counts.Ties - action.Amount;
								}
								else
								{
									decision = StringTable.Get(132304);
									if (wideCoversPot)
									{
										item.Description = StringTable.Get(132526);
									}
									else if (wideCoversBet)
									{
										item.Description = StringTable.Get(132752);
										if (callsBeforeRaise > 0)
										{
											item.Description += StringTable.Get(132904);
										}
									}
									else
									{
										item.Description = StringTable.Get(133050);
									}
									// Only the fallback subtracts the whole Amount without adding
									// anything back, so its contribution is always non-positive.
									rowCount -= action.Amount;
								}
							}
							else if (record.Cards == ValueTables.Choice.Wide)
							{
								// Wide branches run from strongest to weakest. First come wide and
								// tight both covering the pot, then wide with top, then wide
								// alone, then top alone, then wideCoversBet, then Ties == 0, then
								// draw shapes, then the fallback.
								if (wideCoversPot && tightCoversPot)
								{
									decision = StringTable.Get(133062);
									item.Description = string.Format(StringTable.Get(133166), FormatAmount(record.Seat / 100d, 2, e));
									rowCount += record.Seat - (int)action.PriorBets[e.HeroName] - action.Amount;
								}
								else if (wideCoversPot && topCoversPot)
								{
									decision = StringTable.Get(133232);
									item.Description = string.Format(StringTable.Get(133508), FormatAmount(record.Seat / 100d, 2, e));
									rowCount += record.Seat - (int)action.PriorBets[e.HeroName] - action.Amount;
								}
								else if (wideCoversPot)
								{
									// With wide alone covering the pot, two or more earlier
									// call-type actions switch the delta to the Ties form; zero or
									// one keep the Seat form.
									if (callsBeforeRaise >= 2)
									{
										decision = StringTable.Get(133722);
										item.Description = StringTable.Get(133836);
										rowCount += counts.Ties - action.Amount;
									}
									else if (callsBeforeRaise == 1)
									{
										decision = StringTable.Get(133906);
										item.Description = StringTable.Get(134020);
										rowCount += record.Seat - (int)action.PriorBets[e.HeroName] - action.Amount;
									}
									else
									{
										decision = StringTable.Get(134088);
										item.Description = StringTable.Get(134166);
										rowCount += record.Seat - (int)action.PriorBets[e.HeroName] - action.Amount;
									}
								}
								else if (topCoversPot)
								{
									// Top alone switches to the Ties form only at three or more
									// earlier call-type actions, one more than the wide-only case.
									if (callsBeforeRaise >= 3)
									{
										decision = StringTable.Get(134198);
										item.Description = StringTable.Get(134308);
										rowCount += counts.Ties - action.Amount;
									}
									else
									{
										decision = StringTable.Get(134374);
										item.Description = StringTable.Get(134466);
										rowCount += record.Seat - (int)action.PriorBets[e.HeroName] - action.Amount;
									}
								}
								else if (wideCoversBet)
								{
									// Even when the wide threshold covers the bet, a zero Ties
									// count takes its own decision with a -Amount delta.
									if (counts.Ties == 0)
									{
										decision = StringTable.Get(134512);
										item.Description = StringTable.Get(134572);
										rowCount += counts.Ties - action.Amount;
									}
									else
									{
										decision = StringTable.Get(134586);
										if (tightCoversPot)
										{
											item.Description = StringTable.Get(134792);
										}
										else if (tightCoversBet)
										{
											item.Description = StringTable.Get(134976);
										}
										else
										{
											item.Description = StringTable.Get(135050);
										}
										rowCount += counts.Ties - action.Amount;
									}
								}
								else if (counts.Ties == 0)
								{
									decision = StringTable.Get(135080);
									item.Description = StringTable.Get(135140);
									rowCount += counts.Ties - action.Amount;
								}
								else if (callsBeforeRaise > 0 && drawShape)
								{
									decision = StringTable.Get(135154);
									item.Description = StringTable.Get(135260);
									rowCount += counts.Ties - action.Amount;
								}
								else
								{
									decision = StringTable.Get(135322);
									if (tightCoversPot)
									{
										item.Description = StringTable.Get(135546);
									}
									else if (tightCoversBet)
									{
										item.Description = StringTable.Get(135892);
									}
									else
									{
										item.Description = StringTable.Get(136054);
									}
									rowCount -= action.Amount;
								}
							}
							else if (record.Cards == ValueTables.Choice.Mixed)
							{
								// Mixed branches test the pot before the bet. mixedCoversPot is
								// split by whether any call-type action preceded, and
								// mixedCoversBet is split by whether Ties is zero.
								if (wideCoversPot && tightCoversPot)
								{
									decision = StringTable.Get(136066);
									item.Description = string.Format(StringTable.Get(136170), FormatAmount(record.Seat / 100d, 2, e));
									rowCount += record.Seat - (int)action.PriorBets[e.HeroName] - action.Amount;
								}
								else if (mixedCoversPot)
								{
									if (callsBeforeRaise >= 1)
									{
										if (counts.Ties == 0)
										{
											decision = StringTable.Get(136236);
											item.Description = StringTable.Get(136288);
											rowCount += counts.Ties - action.Amount;
										}
										else
										{
											decision = StringTable.Get(136302);
											if (wideCoversPot)
											{
												item.Description = StringTable.Get(136404);
											}
											else
											{
												item.Description = StringTable.Get(136564);
											}
											rowCount += counts.Ties - action.Amount;
										}
									}
									else
									{
										// With no earlier call-type actions, the description is
										// built in two parts: a fixed text plus a suffix chosen by
										// wideCoversPot.
										decision = StringTable.Get(136634);
										item.Description = StringTable.Get(136686);
										if (wideCoversPot)
										{
											item.Description += StringTable.Get(136826);
										}
										else
										{
											item.Description += StringTable.Get(137064);
										}
										rowCount += record.Seat - (int)action.PriorBets[e.HeroName] - action.Amount;
									}
								}
								else if (mixedCoversBet)
								{
									if (counts.Ties == 0)
									{
										decision = StringTable.Get(137176);
										item.Description = StringTable.Get(137228);
										rowCount += counts.Ties - action.Amount;
									}
									else
									{
										decision = StringTable.Get(137242);
										if (wideCoversPot)
										{
											item.Description = StringTable.Get(137438);
										}
										else if (tightCoversPot)
										{
											// The description variant depends on which individual
											// threshold covers the pot or the bet. Both bet flags
											// must hold for the third variant.
											item.Description = StringTable.Get(137770);
										}
										else if (wideCoversBet && tightCoversBet)
										{
											item.Description = StringTable.Get(137954);
										}
										else
										{
											item.Description = StringTable.Get(138020);
										}
										rowCount += counts.Ties - action.Amount;
									}
								}
								else if (counts.Ties == 0)
								{
									decision = StringTable.Get(138050);
									item.Description = StringTable.Get(138102);
									rowCount += counts.Ties - action.Amount;
								}
								else if (callsBeforeRaise > 0 && drawShape)
								{
									decision = StringTable.Get(138116);
									item.Description = StringTable.Get(138214);
									rowCount += counts.Ties - action.Amount;
								}
								else
								{
									decision = StringTable.Get(138276);
									if (wideCoversPot)
									{
										item.Description = StringTable.Get(138472);
									}
									else if (tightCoversPot)
									{
										item.Description = StringTable.Get(138804);
									}
									else if (wideCoversBet)
									{
										item.Description = StringTable.Get(139006);
										if (callsBeforeRaise > 0)
										{
											item.Description += StringTable.Get(139164);
										}
									}
									else if (tightCoversBet)
									{
										item.Description = StringTable.Get(139334);
										if (callsBeforeRaise > 0)
										{
											item.Description += StringTable.Get(139494);
										}
									}
									else
									{
										item.Description = StringTable.Get(139648);
									}
									rowCount -= action.Amount;
								}
							}
							// The hero's own action updates ranges and foldFactor by the same
							// rules applied to other players before a raise. Two types set the
							// range to Stack and reset foldFactor. Two types set the range to Pot
							// + Bet. One type multiplies foldFactor.
							if (action.ActionType == StringTable.Get(139660) || action.ActionType == StringTable.Get(139676))
							{
								ranges[action.PlayerName] = record.Stack;
								foldFactor = 1f;
							}
							else if (action.ActionType == StringTable.Get(139688) || action.ActionType == StringTable.Get(139702))
							{
								ranges[action.PlayerName] = record.Pot + record.Bet;
							}
							else if (action.ActionType == StringTable.Get(139718))
							{
								foldFactor *= (1f - Math.Min(Math.Max(record.Pot, record.Bet) / (float)Convert.ToDouble(ranges[action.TargetPlayer]), 1f));
							}
						}
						else
						{
							// This scans the whole hand, including actions after the current one.
							// After a hero entry of the matched type, heroTotal is that entry's
							// Amount plus its prior bet. A later entry whose total equals exactly
							// 2 × heroTotal − BigBlind forces both bet flags true; for example,
							// heroTotal 300 and BigBlind 100 need a total of 500.
							bool heroRaised = false;
							double heroTotal = 0.0;
							foreach (ActionRecord entry in e.Actions)
							{
								if (heroRaised && entry.ActionType.Equals(StringTable.Get(139732)))
								{
									double entryTotal = entry.Amount + Convert.ToDouble(entry.PriorBets[entry.PlayerName]);
									if (2.0 * heroTotal - e.BigBlind == entryTotal)
									{
										wideCoversBet = (tightCoversBet = true);
									}
								}
								if (entry.PlayerName.Equals(e.HeroName) && entry.ActionType.Equals(StringTable.Get(139748)))
								{
									heroRaised = true;
									heroTotal = entry.Amount + Convert.ToDouble(entry.PriorBets[entry.PlayerName]);
								}
							}
							// Position gates the strongest branches in this tree. Out of position,
							// the branches that cover the pot are skipped, and the tests fall
							// through to the bet and equity checks.
							bool inPosition = IsInPosition(e, action);
							if (record.Cards == ValueTables.Choice.Tight)
							{
								// After a raise, the tight order is: pot-covered and in position,
								// then bet covered, then tightByEquity, then draw shape, then the
								// fallback. Unlike the earlier tree there is no Ties == 0 branch,
								// and drawShape needs no earlier calls.
								if (tightCoversPot && inPosition)
								{
									decision = StringTable.Get(139764);
									if (wideCoversPot)
									{
										item.Description = string.Format(StringTable.Get(139868), FormatAmount(record.Seat / 100d, 2, e));
									}
									else
									{
										item.Description = string.Format(StringTable.Get(140188), FormatAmount(record.Seat / 100d, 2, e));
									}
									rowCount += record.Seat - (int)action.PriorBets[e.HeroName] - action.Amount;
								}
								else if (tightCoversBet)
								{
									decision = StringTable.Get(140402);
									if (wideCoversPot)
									{
										item.Description = StringTable.Get(140626);
									}
									else if (wideCoversBet)
									{
										item.Description = StringTable.Get(140836);
									}
									else
									{
										item.Description = StringTable.Get(140902);
									}
									rowCount += counts.Ties - action.Amount;
								}
								else if (tightByEquity)
								{
									decision = StringTable.Get(140932);
									item.Description = StringTable.Get(141034);
									rowCount += counts.Ties - action.Amount;
								}
								else if (drawShape)
								{
									decision = StringTable.Get(141100);
									item.Description = StringTable.Get(141198);
									rowCount += counts.Ties - action.Amount;
								}
								else
								{
									decision = StringTable.Get(141260);
									if (wideCoversPot)
									{
										item.Description = StringTable.Get(141484);
									}
									else if (wideCoversBet)
									{
										item.Description = StringTable.Get(141826);
									}
									else
									{
										item.Description = StringTable.Get(141992);
									}
									rowCount -= action.Amount;
								}
							}
							else if (record.Cards == ValueTables.Choice.Wide)
							{
								// In the wide order, call-type actions counted after the first
								// raise (callsAfterRaise) choose between the Ties and Seat deltas.
								// Two or more switch to the Ties form.
								if (inPosition && wideCoversPot && tightCoversPot)
								{
									decision = StringTable.Get(142004);
									item.Description = string.Format(StringTable.Get(142108), FormatAmount(record.Seat / 100d, 2, e));
									rowCount += record.Seat - (int)action.PriorBets[e.HeroName] - action.Amount;
								}
								else if (inPosition && wideCoversPot && topCoversPot)
								{
									decision = StringTable.Get(142174);
									item.Description = string.Format(StringTable.Get(142442), FormatAmount(record.Seat / 100d, 2, e));
									rowCount += record.Seat - (int)action.PriorBets[e.HeroName] - action.Amount;
								}
								else if (inPosition && wideCoversPot)
								{
									if (callsAfterRaise >= 2)
									{
										decision = StringTable.Get(142656);
										item.Description = StringTable.Get(142762);
										rowCount += counts.Ties - action.Amount;
									}
									else if (callsAfterRaise == 1)
									{
										decision = StringTable.Get(142832);
										item.Description = string.Format(StringTable.Get(142976), FormatAmount(record.Seat / 100d, 2, e));
										rowCount += record.Seat - (int)action.PriorBets[e.HeroName] - action.Amount;
									}
									else
									{
										decision = StringTable.Get(143082);
										item.Description = string.Format(StringTable.Get(143184), FormatAmount(record.Seat / 100d, 2, e));
										rowCount += record.Seat - (int)action.PriorBets[e.HeroName] - action.Amount;
									}
								}
								else if (inPosition && topCoversPot && callsAfterRaise < 2)
								{
									if (callsAfterRaise >= 1)
									{
										decision = StringTable.Get(143248);
										item.Description = string.Format(StringTable.Get(143368), FormatAmount(record.Seat / 100d, 2, e));
										rowCount += record.Seat - (int)action.PriorBets[e.HeroName] - action.Amount;
									}
									else
									{
										decision = StringTable.Get(143450);
										item.Description = string.Format(StringTable.Get(143566), FormatAmount(record.Seat / 100d, 2, e));
										rowCount += record.Seat - (int)action.PriorBets[e.HeroName] - action.Amount;
									}
								}
								else if (wideCoversBet)
								{
									decision = StringTable.Get(143644);
									if (tightCoversPot)
									{
										item.Description = StringTable.Get(143842);
									}
									else if (tightCoversBet)
									{
										item.Description = StringTable.Get(144026);
									}
									else
									{
										item.Description = StringTable.Get(144092);
									}
									rowCount += counts.Ties - action.Amount;
								}
								else if (wideByEquity)
								{
									decision = StringTable.Get(144122);
									item.Description = StringTable.Get(144224);
									rowCount += counts.Ties - action.Amount;
								}
								else if (drawShape)
								{
									decision = StringTable.Get(144290);
									item.Description = StringTable.Get(144388);
									rowCount += counts.Ties - action.Amount;
								}
								else
								{
									decision = StringTable.Get(144450);
									if (tightCoversPot)
									{
										item.Description = StringTable.Get(144674);
									}
									else if (tightCoversBet)
									{
										item.Description = StringTable.Get(145012);
									}
									else
									{
										item.Description = StringTable.Get(145174);
									}
									rowCount -= action.Amount;
								}
							}
							else if (record.Cards == ValueTables.Choice.Mixed)
							{
								// Mixed after a raise follows the same pattern as wide. The equity
								// test uses mixedByEquity, and the fallback's description checks
								// pot coverage before bet coverage.
								if (inPosition && wideCoversPot && tightCoversPot)
								{
									decision = StringTable.Get(145186);
									item.Description = string.Format(StringTable.Get(145290), FormatAmount(record.Seat / 100d, 2, e));
									rowCount += record.Seat - (int)action.PriorBets[e.HeroName] - action.Amount;
								}
								else if (inPosition && mixedCoversPot)
								{
									if (callsAfterRaise > 0)
									{
										decision = StringTable.Get(145356);
										if (wideCoversPot)
										{
											item.Description = StringTable.Get(145464);
										}
										else
										{
											item.Description = StringTable.Get(145630);
										}
										rowCount += counts.Ties - action.Amount;
									}
									else
									{
										decision = StringTable.Get(145700);
										item.Description = string.Format(StringTable.Get(145784), FormatAmount(record.Seat / 100d, 2, e));
										if (wideCoversPot)
										{
											item.Description += StringTable.Get(145956);
										}
										else
										{
											item.Description += StringTable.Get(146194);
										}
										rowCount += record.Seat - (int)action.PriorBets[e.HeroName] - action.Amount;
									}
								}
								else if (mixedCoversBet)
								{
									decision = StringTable.Get(146306);
									if (wideCoversPot)
									{
										item.Description = StringTable.Get(146502);
									}
									else if (tightCoversPot)
									{
										item.Description = StringTable.Get(146834);
									}
									else if (wideCoversBet && tightCoversBet)
									{
										item.Description = StringTable.Get(147018);
									}
									else
									{
										item.Description = StringTable.Get(147084);
									}
									rowCount += counts.Ties - action.Amount;
								}
								else if (mixedByEquity)
								{
									decision = StringTable.Get(147114);
									item.Description = StringTable.Get(147216);
									rowCount += counts.Ties - action.Amount;
								}
								else if (drawShape)
								{
									decision = StringTable.Get(147282);
									item.Description = StringTable.Get(147380);
									rowCount += counts.Ties - action.Amount;
								}
								else
								{
									decision = StringTable.Get(147442);
									if (wideCoversPot)
									{
										item.Description = StringTable.Get(147624);
									}
									else if (tightCoversPot)
									{
										item.Description = StringTable.Get(147928);
									}
									else if (wideCoversBet)
									{
										item.Description = StringTable.Get(148230);
									}
									else if (tightCoversBet)
									{
										item.Description = StringTable.Get(148530);
									}
									else
									{
										item.Description = StringTable.Get(148698);
									}
									rowCount -= action.Amount;
								}
							}
							// After a raise, ranges can only shrink or be bounded by the current
							// value. For example, a current range of 0.4 with Stack 0.6 stays at
							// 0.4. With Pot 0.3 and Bet 0.5 it becomes 0.3 + 0.4 = 0.7.
							if (action.ActionType == StringTable.Get(148710) || action.ActionType == StringTable.Get(148726))
							{
								ranges[action.PlayerName] = Math.Min(Convert.ToDouble(ranges[action.PlayerName]), (double)record.Stack);
								foldFactor = 1f;
							}
							else if (action.ActionType == StringTable.Get(148738) || action.ActionType == StringTable.Get(148752))
							{
								ranges[action.PlayerName] = Math.Min((double)record.Pot, Convert.ToDouble(ranges[action.PlayerName])) + Math.Min((double)record.Bet, Convert.ToDouble(ranges[action.PlayerName]));
							}
							else if (action.ActionType == StringTable.Get(148768))
							{
								foldFactor *= (1f - Math.Min(Math.Max(record.Pot, record.Bet) / (float)Convert.ToDouble(ranges[action.TargetPlayer]), 1f));
							}
						}
						// Fires only when characters 0 and 2 of HoleCards are 'A' and 'K' in
						// either order. It then requires one of three conditions: the hero has at
						// most 60 big blinds left, exactly one opponent remains, or every opponent
						// has at most 60 big blinds; with BigBlind 100 the limit is 6000. An empty
						// opponent list also leaves it true.
						bool aceKingCommit = false;
						string heroCards = heroState.HoleCards;
						if ((heroCards[0].Equals('A') && heroCards[2].Equals('K')) || (heroCards[0].Equals('K') && heroCards[2].Equals('A')))
						{
							if (GetRemainingStack(e, e.HeroName, action) <= 60.0 * e.BigBlind)
							{
								aceKingCommit = true;
							}
							else
							{
								List<PlayerState> opponents = GetOpponents(e, action, false);
								if (opponents.Count == 1)
								{
									aceKingCommit = true;
								}
								else
								{
									aceKingCommit = true;
									foreach (PlayerState opponent in opponents)
									{
										if (GetRemainingStack(e, opponent.Name, action) > 60.0 * e.BigBlind)
										{
											aceKingCommit = false;
											break;
										}
									}
								}
							}
						}
						// When the condition holds, the branch tree's delta is discarded and
						// replaced by the Seat form with its own decision text.
						if (aceKingCommit)
						{
							Trace(StringTable.Get(148782));
							rowCount = rowCountBefore;
							decision = StringTable.Get(149030);
							item.Description = string.Format(StringTable.Get(149114), FormatAmount(record.Seat / 100d, 2, e));
							rowCount += record.Seat - (int)action.PriorBets[e.HeroName] - action.Amount;
						}
						// This second override rechecks TryFindOpener and requires more than 7 big
						// blinds both for the hero and for a non-null aggressor. It does not reset
						// rowCount, so its Ties delta is added on top of the one already applied.
						if (decision.Equals(StringTable.Get(149160)) && IsStrongHand(e, heroState, false) && TryFindOpener(e, action, out opened, out openerAmount) && GetRemainingStack(e, e.HeroName, action) > 7.0 * e.BigBlind)
						{
							PlayerState aggressor = GetAggressor(e, action);
							if (aggressor != null && GetRemainingStack(e, aggressor.Name, action) > 7.0 * e.BigBlind)
							{
								Trace(StringTable.Get(149172));
								decision = StringTable.Get(149496);
								item.Description = StringTable.Get(149544);
								rowCount += counts.Ties - action.Amount;
							}
						}
						// Amount records Seat unchanged, while Depth above shows it divided by
						// 100.
						item.Amount = record.Seat;
						item.TypeName = decision;
						item.Code = action.ActionType;
						// coversAll stays true only if committed is at least every active other
						// player's remaining stack; for example, committed 600 against stacks of
						// 500 and 800 makes it false. committed is Ties, Seat or 0 depending on
						// the decision, and with no active others coversAll stays true.
						bool coversAll = true;
						bool othersAllIn = false;
						int committed = decision.Equals(StringTable.Get(149556)) ? counts.Ties : (decision.Equals(StringTable.Get(149568)) ? record.Seat : (decision.Equals(StringTable.Get(149582)) ? record.Seat : 0));
						foreach (string name in e.Players.Keys)
						{
							if (!name.Equals(e.HeroName) && (bool)action.ActivePlayers[name])
							{
								int remaining = GetRemainingStack(e, name, action);
								if (committed < remaining)
								{
									coversAll = false;
									break;
								}
							}
						}
						int heroRemaining = GetRemainingStack(e, e.HeroName, action);
						// For one decision type, an Amount that equals the hero's whole remaining
						// stack and does not exceed Seat also counts as covering everyone.
						if (!coversAll && decision.Equals(StringTable.Get(149592)))
						{
							int amount = action.Amount;
							if (amount == heroRemaining && amount <= record.Seat)
							{
								coversAll = true;
							}
						}
						// Ends true only when at least one other active player exists and every
						// such player has zero remaining. The loop stops at the first player with
						// a non-zero stack.
						bool othersEmpty = false;
						foreach (string name in e.Players.Keys)
						{
							if (!name.Equals(e.HeroName) && (bool)action.ActivePlayers[name])
							{
								othersEmpty = GetRemainingStack(e, name, action) == 0;
								if (!othersEmpty)
								{
									break;
								}
							}
						}
						if (othersEmpty)
						{
							Trace(StringTable.Get(149606));
							othersAllIn = true;
						}
						// When every other active player has no stack left, any decision except
						// the two excluded ones is replaced, and the delta becomes the Ties form.
						if (othersAllIn && !decision.Equals(StringTable.Get(149784)) && !decision.Equals(StringTable.Get(149796)))
						{
							decision = StringTable.Get(149810);
							rowCount = rowCountBefore;
							rowCount += counts.Ties - action.Amount;
							item.Description = StringTable.Get(149880);
						}
						else if (coversAll && !decision.Equals(StringTable.Get(149906)) && !decision.Equals(StringTable.Get(149918)))
						{
							Trace(string.Concat(new object[]
							{
								StringTable.Get(149932),
								decision,
								StringTable.Get(149960),
								decision,
								StringTable.Get(149970),
								committed / 100.0,
								StringTable.Get(149990)
							}));
							decision = StringTable.Get(150030);
							rowCount = rowCountBefore;
							if (heroRemaining != action.Amount)
							{
								rowCount += (int)(record.Seat - Convert.ToDouble(action.PriorBets[e.HeroName])) - action.Amount;
							}
							item.Description = string.Format(StringTable.Get(150120), FormatAmount(record.Seat / 100d, 2, e));
						}
						item.Ratio = 0f;
						// Applies only when the newest entry already in e.Results carries this
						// action's index. The hero's latest earlier action is found first, because
						// the adjustment depends on its type.
						if (e.Results.Count > 0 && e.Results[e.Results.Count - 1].ActionIndex == action.Index)
						{
							ActionRecord previousHeroAction = null;
							foreach (ActionRecord entry in e.Actions)
							{
								if (entry.Equals(action))
								{
									break;
								}
								if (entry.PlayerName.Equals(e.HeroName))
								{
									previousHeroAction = entry;
								}
							}
							// When the previous result type and the previous hero action type both
							// match, the delta becomes max(Stake − Amount, 0). For example, Stake
							// 500 and Amount 300 give 200, while Stake 200 gives 0.
							if (previousHeroAction != null && (e.Results[e.Results.Count - 1].TypeName.Equals(StringTable.Get(150164)) || e.Results[e.Results.Count - 1].TypeName.Equals(StringTable.Get(150174))) && previousHeroAction.ActionType.Equals(StringTable.Get(150188)))
							{
								rowCount = rowCountBefore;
								int extra = (int)e.Results[e.Results.Count - 1].Stake - action.Amount;
								if (extra > 0)
								{
									rowCount += extra;
								}
							}
						}
						// A negative delta is partly offset by the smallest remaining stack among
						// active opponents whose stack is below Amount. For example, Amount 500
						// with stacks 300, 200 and 700 picks 200 and adds 300. If no opponent's
						// stack is below Amount, lowestRemaining stays -1 and nothing is added.
						int lowestRemaining = -1;
						if (rowCount - rowCountBefore < 0)
						{
							foreach (string name in e.Players.Keys)
							{
								if (!name.Equals(e.HeroName) && (bool)action.ActivePlayers[name])
								{
									int remaining = GetRemainingStack(e, name, action);
									if ((action.Amount > remaining && lowestRemaining == -1) || remaining < lowestRemaining)
									{
										lowestRemaining = remaining;
									}
								}
							}
							if (lowestRemaining != -1)
							{
								rowCount += action.Amount - lowestRemaining;
							}
						}
						// For these decision and action-type pairs, the delta is cleared when
						// every later action by another player is of the single type checked here.
						// An action with no later actions also clears it.
						if ((decision.Equals(StringTable.Get(150204)) && action.ActionType.Equals(StringTable.Get(150214))) || (decision.Equals(StringTable.Get(150226)) && action.ActionType.Equals(StringTable.Get(150240))))
						{
							bool onlyFoldsAfter = true;
							bool afterAction = false;
							foreach (ActionRecord entry in e.Actions)
							{
								if (afterAction && !entry.PlayerName.Equals(e.HeroName) && !entry.ActionType.Equals(StringTable.Get(150256)))
								{
									onlyFoldsAfter = false;
									break;
								}
								if (entry == action)
								{
									afterAction = true;
								}
							}
							if (onlyFoldsAfter)
							{
								rowCount = rowCountBefore;
							}
						}
						// Before any raise-counted action, this decision with Seat between 3 and 4
						// big blinds inclusive contributes nothing. With BigBlind 100 that is Seat
						// 300 to 400.
						if (decision.Equals(StringTable.Get(150270)) && raiseCount == 0 && record.Seat >= e.BigBlind * 3.0 && record.Seat <= e.BigBlind * 4.0)
						{
							Trace(StringTable.Get(150284));
							rowCount = rowCountBefore;
						}
						item.Code = action.ActionType;
						// The decision and its delta are appended at the same position in each
						// row. The item is added last, so the check on e.Results for a later
						// action sees it.
						textRows[0].Add(decision);
						intRows[0].Add(rowCount - rowCountBefore);
						intGrid[0].Add(rowCount - rowCountBefore);
						e.Results.Add(item);
					}
					else if (raiseCount == 0)
					{
						// Other players' actions before any raise use the same update rules as the
						// hero's own pre-raise action.
						HandRecord opponentRecord = EvaluateOpen(e, action);
						if (action.ActionType == StringTable.Get(150646) || action.ActionType == StringTable.Get(150662))
						{
							ranges[action.PlayerName] = opponentRecord.Stack;
							Trace(opponentRecord.PlayerName);
							foldFactor = 1f;
						}
						else if (action.ActionType == StringTable.Get(150874) || action.ActionType == StringTable.Get(150888))
						{
							ranges[action.PlayerName] = opponentRecord.Pot + opponentRecord.Bet;
						}
						else if (action.ActionType == StringTable.Get(151114))
						{
							foldFactor *= (1f - Math.Min(Math.Max(opponentRecord.Pot, opponentRecord.Bet) / (float)Convert.ToDouble(ranges[action.TargetPlayer]), 1f));
						}
					}
					else
					{
						// After a raise, other players' range updates are clamped by their current
						// range values, exactly as in the hero's post-raise update.
						HandRecord opponentRecord = EvaluateAgainstRanges(e, action, ranges, foldFactor);
						if (action.ActionType == StringTable.Get(151212) || action.ActionType == StringTable.Get(151228))
						{
							ranges[action.PlayerName] = Math.Min(Convert.ToDouble(ranges[action.PlayerName]), (double)opponentRecord.Stack);
							foldFactor = 1f;
							Trace(opponentRecord.PlayerName);
						}
						else if (action.ActionType == StringTable.Get(151440) || action.ActionType == StringTable.Get(151454))
						{
							ranges[action.PlayerName] = Math.Min((double)opponentRecord.Pot, Convert.ToDouble(ranges[action.PlayerName])) + Math.Min((double)opponentRecord.Bet, Convert.ToDouble(ranges[action.PlayerName]));
						}
						else if (action.ActionType == StringTable.Get(151680))
						{
							foldFactor *= (1f - Math.Min(Math.Max(opponentRecord.Pot, opponentRecord.Bet) / (float)Convert.ToDouble(ranges[action.TargetPlayer]), 1f));
						}
					}
				}
				// The counters update after evaluation, so an action never counts itself. Skipped
				// action types also pass through here.
				if (action.ActionType == StringTable.Get(151858))
				{
					raiseCount++;
				}
				else if (action.ActionType == StringTable.Get(151874))
				{
					if (raiseCount == 0)
					{
						callsBeforeRaise++;
					}
					else
					{
						callsAfterRaise++;
					}
				}
			}
			// Returns the range table as left by the last action. Values may be boxed int, float
			// or double.
			return ranges;
		}
	}
}
