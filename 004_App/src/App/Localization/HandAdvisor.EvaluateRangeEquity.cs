/*
 * Estimates the hero's showdown equity against the opponents still in the hand, using one
 * candidate hole-card pair for a chosen target opponent in each random run-out, and sorts those
 * candidates into street-tagged tables along the way. The hero's cards and the known board are
 * first moved to the front of a 52-card deck. Each active opponent's range becomes preflop
 * raise/call grids or postflop combo weights, and the opponent with the tightest range becomes the
 * target. A first pass shuffles and saves one deck per candidate and uses the target's betting
 * line to record hands in LookupTable and SettingsTable; SettingsTable is then pruned and
 * ApplySummary receives the chosen aggression. A second pass replays the same saved decks to tally
 * half-point wins, which fill the returned HandEquityData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using HandEvaluationResults;
using ActionModels;
using IntCards;
using CardTables;
using Game;
using HandEquityResults;
using HandEvaluation;
using PlayerModels;
using Ranges;
using SwhgXoAbe4fFDBcub5V;

namespace App.Localization
{
    internal partial class HandAdvisor
    {
        /// <summary>
        /// Returns equity figures for the acting player named in action against every active
        /// opponent, where street 0 means preflop and 1 to 3 add the flop, turn and river from
        /// context.BoardCards. The runs argument is overwritten with the number of target candidate
        /// hands before either pass, so the two passes always share one run count. Besides the
        /// returned struct, the method writes the instance members ItemNames, Title, LookupTable
        /// and SettingsTable. It clears ItemNames and replaces SettingsTable, but it only adds
        /// entries to LookupTable and removes them, never clearing it.
        /// </summary>
        private HandEquityData EvaluateRangeEquity(HandContext context, ActionRecord action, Hashtable ranges, long runs, int street, bool fastCalculation)
        {
            // Reset on every call and refilled in the second pass with each kept target hand, each
            // listed once.
            ItemNames = new List<string>();
            // Keys are four-character hands; the second pass checks both card orders so a hand is
            // not added to ItemNames twice in reversed form.
            Hashtable shownHands = new Hashtable();
            // FillDeck fills a full deck. The swaps below only exchange slots, so the array stays
            // a permutation of the 52 cards while known cards move to the front.
            int[] deck = new int[52];
            CardUtils.FillDeck(deck);
            // HoleCards is read as two rank-suit character pairs, for example "AsKd", so character
            // 2*i is a rank and 2*i+1 is a suit letter.
            string heroCards = (context.Players[action.PlayerName] as PlayerState).HoleCards;
            for (int i = 0; i < 2; i++)
            {
                // Maps the suit letter to the suit constant FindCard expects: s to 4096, h to
                // 8192, d to 16384, c to 32768. Any other letter leaves 0.
                int suit = 0;
                if (heroCards[2 * i + 1] == 's')
                {
                    suit = 4096;
                }
                else if (heroCards[2 * i + 1] == 'h')
                {
                    suit = 8192;
                }
                else if (heroCards[2 * i + 1] == 'd')
                {
                    suit = 16384;
                }
                else if (heroCards[2 * i + 1] == 'c')
                {
                    suit = 32768;
                }
                // FindCard returns the deck slot holding the card with this rank value and suit
                // constant. Swapping that slot with slot i puts the hero's first card at 0 and
                // second at 1.
                int index = CardUtils.FindCard((int)RankTables.RankValues[heroCards[2 * i].ToString()], suit, deck);
                int swap = deck[index];
                deck[index] = deck[i];
                deck[i] = swap;
            }

            // Concatenates board cards up to the requested street: BoardCards[1] holds the flop
            // and [2] and [3] the following cards. For example, street 2 with flop "Ah7c2d" and
            // turn "Ts" gives "Ah7c2dTs", which is four cards.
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
            // Each board card is swapped into slot 2+i, so slots 2 onward hold the known board in
            // dealt order. Both passes later read deck[2] to deck[6] as the five board cards.
            for (int i = 0; i < boardCards.Length / 2; i++)
            {
                int suit = 0;
                if (boardCards[2 * i + 1] == 's')
                {
                    suit = 4096;
                }
                else if (boardCards[2 * i + 1] == 'h')
                {
                    suit = 8192;
                }
                else if (boardCards[2 * i + 1] == 'd')
                {
                    suit = 16384;
                }
                else if (boardCards[2 * i + 1] == 'c')
                {
                    suit = 32768;
                }
                int index = CardUtils.FindCard((int)RankTables.RankValues[boardCards[2 * i].ToString()], suit, deck);
                int swap = deck[index];
                deck[index] = deck[2 + i];
                deck[2 + i] = swap;
            }

            // The struct starts at default values. IsValid and Label are set while ranges are
            // read, and the equity fields are set at the end.
            HandEquityData result = default(HandEquityData);
            // The first index is the opponent slot, so at most 10 opponents fit. The preflop grids
            // are indexed by two rank indices and comboWeights by two card indices from 0 to 51.
            bool[,,] callRange = new bool[10, 52, 52];
            bool[,,] raiseRange = new bool[10, 52, 52];
            float[,,] comboWeights = new float[10, 52, 52];
            // targetIndex and tightestRange track the opponent with the smallest RangeFraction.
            // The value -1 marks that no opponent has been seen yet.
            int targetIndex = 0;
            int opponentCount = 0;
            float tightestRange = -1f;
            // Walks every name with a bet entry and skips inactive players and the acting player.
            // opponentCount is the grid slot for the current opponent and grows only for opponents
            // that are kept, so grid slots match this visiting order. ActivePlayers must hold a
            // bool for each such name.
            foreach (string name in action.Bets.Keys)
            {
                if (!(bool)action.ActivePlayers[name] || name == action.PlayerName)
                {
                    continue;
                }
                // ranges must map every kept opponent to an EquityRecord. If the entry is missing,
                // range is null and reading RangeFraction throws.
                EquityRecord range = ranges[name] as EquityRecord;
                float fraction = range.RangeFraction;
                // A fraction of at most 1 keeps hands whose table value is at or below it; a
                // larger fraction keeps values at or above 1 - 1/fraction. For example, 0.2 keeps
                // values up to 0.2, and 4 keeps values from 0.75 upward.
                bool narrow = fraction <= 1f;
                Func<float, bool> isIncluded = value => narrow ? value <= fraction : value >= 1f - 1f / fraction;
                // Selects one of two groups of StringTable suffixes, so narrow and wide ranges
                // look up differently keyed table rows. The offsets 6, 12 and 18 pick the suffix
                // used for each grid cell.
                int textId = narrow ? 72822 : 72846;
                // For preflop, each pair rank index from 1 to 12 is tested on the diagonal. Each
                // lower rank index forms a key with the higher rank name first. One suffix writes
                // cell [high, low] and the other writes [low, high], so each grid keeps two hand
                // kinds in opposite triangles. The second pass reads these cells by
                // CardUtils.GetRank values, so those values must follow RankNames order.
                if (street == 0)
                {
                    for (int high = 1; high < 13; high++)
                    {
                        if (isIncluded((float)HandContext.RaiseRankTable[RankTables.RankNames[high] + RankTables.RankNames[high]]))
                        {
                            raiseRange[opponentCount, high, high] = true;
                        }
                        if (isIncluded((float)HandContext.CallRankTable[RankTables.RankNames[high] + RankTables.RankNames[high]]))
                        {
                            callRange[opponentCount, high, high] = true;
                        }
                        for (int low = 0; low < high; low++)
                        {
                            if (isIncluded((float)HandContext.RaiseRankTable[RankTables.RankNames[high] + RankTables.RankNames[low] + StringTable.Get(textId)]))
                            {
                                raiseRange[opponentCount, high, low] = true;
                            }
                            if (isIncluded((float)HandContext.RaiseRankTable[RankTables.RankNames[high] + RankTables.RankNames[low] + StringTable.Get(textId + 6)]))
                            {
                                raiseRange[opponentCount, low, high] = true;
                            }
                            if (isIncluded((float)HandContext.CallRankTable[RankTables.RankNames[high] + RankTables.RankNames[low] + StringTable.Get(textId + 12)]))
                            {
                                callRange[opponentCount, high, low] = true;
                            }
                            if (isIncluded((float)HandContext.CallRankTable[RankTables.RankNames[high] + RankTables.RankNames[low] + StringTable.Get(textId + 18)]))
                            {
                                callRange[opponentCount, low, high] = true;
                            }
                        }
                    }
                }
                else
                {
                    // Tests the hero's own hand ranking against this opponent's range. Each
                    // opponent overwrites IsValid, so the value left comes from the last opponent
                    // visited.
                    string heroHand = (context.Players[context.HeroName] as PlayerState).HoleCards;
                    result.IsValid = isIncluded((float)context.HandRankings[heroHand]);
                    // Visits each unordered pair of distinct card indices once, because cardB
                    // stays below cardA, and writes both orientations. Included combos get weight
                    // 1. Other combos copy the range's own weights for each orientation.
                    for (int cardA = 1; cardA < 52; cardA++)
                    {
                        for (int cardB = 0; cardB < cardA; cardB++)
                        {
                            // Builds the rank-suit key for the two cards with the higher index
                            // first. HandRankings must contain every such key in this order,
                            // because unboxing a missing entry to float throws.
                            string combo = string.Concat(RankTables.CardRanks[cardA].ToString(), RankTables.CardSuits[cardA].ToString(), RankTables.CardRanks[cardB].ToString(), RankTables.CardSuits[cardB].ToString());
                            if (isIncluded((float)context.HandRankings[combo]))
                            {
                                comboWeights[opponentCount, cardA, cardB] = 1f;
                                comboWeights[opponentCount, cardB, cardA] = 1f;
                            }
                            else
                            {
                                comboWeights[opponentCount, cardA, cardB] = range.Weights[cardA, cardB];
                                comboWeights[opponentCount, cardB, cardA] = range.Weights[cardB, cardA];
                            }
                        }
                    }
                }
                // A strictly smaller fraction takes over the target slot and label. An equal
                // fraction blanks the label but keeps the earlier slot. For fractions 0.3, 0.3 and
                // 0.2, the label is blanked at the second opponent and then set to the third.
                if (fraction < tightestRange || tightestRange < 0f)
                {
                    targetIndex = opponentCount;
                    tightestRange = fraction;
                    result.Label = name;
                }
                else if (tightestRange == fraction)
                {
                    result.Label = "";
                }
                opponentCount++;
            }

            // Counts the cards fixed at the front of the deck. For example, a flop gives 2 + 3 =
            // 5, so only slots from 5 onward are treated as unknown.
            int knownCards = 2 + boardCards.Length / 2;
            // All tallies are in half-points: a win adds 2 and a tie adds 1. Dividing by 2 and by
            // the run count at the end turns them into an equity fraction.
            long allWins = 0L;
            long raiseCount = 0L;
            long callCount = 0L;
            long raiseWins = 0L;
            long callWins = 0L;
            long comboCount = 0L;
            long comboWins = 0L;
            long drawCount = 0L;
            long drawWins = 0L;
            // Counters prefixed with target take only the target opponent's hand, compared
            // head-to-head with the hero.
            long targetWins = 0L;
            long targetRaiseCount = 0L;
            long targetCallCount = 0L;
            long targetRaiseWins = 0L;
            long targetCallWins = 0L;
            long targetComboCount = 0L;
            long targetComboWins = 0L;

            // A Hashtable returns null for a missing key, which includes the blank label left by a
            // tie. In that case a fallback target is found.
            PlayerState target = context.Players[result.Label] as PlayerState;
            if (target == null)
            {
                // Takes the latest street with more than one action: 3 if the river has several
                // actions, otherwise 2 if the turn does, otherwise 1.
                int lastStreet = context.StreetActions[3].Count > 1 ? 3 : context.StreetActions[2].Count > 1 ? 2 : 1;
                // With no preflop street actions, this uses the first entry of context.Actions;
                // otherwise it uses the first action of the chosen street. GetOpponents must
                // return at least one player for that action.
                target = GetOpponents(context, context.StreetActions[0].Count == 0 ? context.Actions[0] : context.StreetActions[lastStreet][0], false)[0];
            }
            // Exposes the target's name on the instance.
            Title = target.Name;

            // Flags describing the target's betting line. They stay false and the counters stay 0
            // unless the block below runs. Later steps use them both to sort candidate hands and
            // to pick the aggression value.
            bool useTarget = true;
            bool isAggressor = false;
            bool secondMatch = false;
            bool thirdMatch = false;
            bool afterSecond = false;
            bool afterThird = false;
            bool aggressiveLine = false;
            PlayerState linkedNode = null;
            List<int[]> savedDecks = new List<int[]>();
            List<string> targetHands = new List<string>();
            List<string> trainingHands = new List<string>();
            List<string> strongHands = new List<string>();
            bool earlyMatch = false;
            bool lateMatch = false;
            bool firstAction1 = false;
            bool firstAction2 = false;
            bool firstAction3 = false;
            bool betCall1 = false;
            bool betCall2 = false;
            bool betCall3 = false;
            int firstActionCount = 0;
            bool cheapCall1 = false;
            bool cheapCall2 = false;
            bool cheapCall3 = false;
            int flopDrawOuts = 0;
            int flopOuts = 0;
            int turnOuts = 0;
            int turnDrawOuts = 0;
            if (useTarget)
            {
                // Each helper is checked against the target. The null guards let a missing target
                // leave every flag false instead of throwing.
                isAggressor = target != null && HasInitiative(context, target, false);
                secondMatch = target != null && MatchSecondOccurrence(context, target);
                thirdMatch = target != null && MatchThirdOccurrence(context, target);
                afterSecond = target != null && MatchAfterSecondMarker(context, target);
                afterThird = target != null && MatchAfterThirdMarker(context, target);
                linkedNode = target == null ? null : FindLinkedNode(context, target);
                aggressiveLine = target != null && IsAggressiveLine(context, target);
                // earlyMatch and lateMatch group the second-occurrence and third-occurrence checks
                // with their after-marker variants. Later tests use these groups instead of the
                // four separate flags.
                earlyMatch = secondMatch | afterSecond;
                lateMatch = thirdMatch | afterThird;
                // trainingHands holds rank labels, and ExpandHands turns them into the concrete
                // four-character hands the passes deal to the target. The labels are kept so that
                // candidates can be matched back to them by rank label.
                trainingHands = BuildTrainingHands(context, target, linkedNode, secondMatch, thirdMatch, isAggressor, afterSecond, afterThird, aggressiveLine);
                targetHands.AddRange(ExpandHands(trainingHands, context));
                // An aggressor also gets the expanded StringTable-keyed entry of BuildMessageTable
                // as strong hands, appended to the candidates. Otherwise strongHands is the same
                // set as the candidates.
                if (isAggressor)
                {
                    strongHands = ExpandHands(BuildMessageTable()[StringTable.Get(72870)] as List<string>, context);
                    targetHands.AddRange(strongHands);
                }
                else
                {
                    strongHands.AddRange(targetHands);
                }
                // One run per candidate hand. A hand can appear more than once, since strong hands
                // are appended to the expanded training hands.
                runs = targetHands.Count;
                // Out counts and per-street line checks are computed only when preflop actions
                // exist. CountDrawOuts returns the outs at index 0 and the draw outs at index 1
                // for the given street.
                if (context.StreetActions[0].Count > 0)
                {
                    int[] flopCounts = CountDrawOuts(context, 1);
                    flopOuts = flopCounts[0];
                    flopDrawOuts = flopCounts[1];
                    int[] turnCounts = CountDrawOuts(context, 2);
                    turnOuts = turnCounts[0];
                    turnDrawOuts = turnCounts[1];
                    firstAction1 = FirstActionMatches(context, target, 1);
                    firstAction2 = FirstActionMatches(context, target, 2);
                    firstAction3 = FirstActionMatches(context, target, 3);
                    betCall1 = HasBetThenCallSequence(context, target, 1);
                    betCall2 = HasBetThenCallSequence(context, target, 2);
                    betCall3 = HasBetThenCallSequence(context, target, 3);
                    IsPassiveAction(context, target, action.Street);
                    cheapCall1 = HasCheapCall(context, target, 1);
                    cheapCall2 = HasCheapCall(context, target, 2);
                    cheapCall3 = HasCheapCall(context, target, 3);
                    // Counts how many of streets 1 to 3 FirstActionMatches returned true for,
                    // giving a value from 0 to 3.
                    firstActionCount = 0;
                    if (firstAction1)
                    {
                        firstActionCount++;
                    }
                    if (firstAction2)
                    {
                        firstActionCount++;
                    }
                    if (firstAction3)
                    {
                        firstActionCount++;
                    }
                }
            }

            // Records each candidate hand already sorted in this call, so repeats and reversed
            // duplicates are classified only once.
            Hashtable seenHands = new Hashtable();
            // Starting aggression is 0.5 when a second-occurrence check matched and 0.75
            // otherwise. Branches below overwrite it per candidate, so the last write in the loop
            // carries forward.
            double aggression = afterSecond | secondMatch ? 0.5 : 0.75;
            for (long run = 0L; run < runs; run++)
            {
                // Shuffle receives the number of leading known slots. A copy of each shuffled deck
                // is kept, because deck is reshuffled on the next run and the second pass must
                // replay the same run-outs in the same order.
                CardUtils.Shuffle(deck, knownCards);
                savedDecks.Add(new List<int>(deck).ToArray());
                int[] fullHand = new int[] { deck[0], deck[1], deck[2], deck[3], deck[4], deck[5], deck[6] };
                short heroValue = CardUtils.EvaluateSeven(fullHand);
                int[] villainHand = new int[] { 0, 0, deck[2], deck[3], deck[4], deck[5], deck[6] };
                // Only the target slot is examined in this pass; other opponents are skipped.
                for (int index = 0; index < opponentCount; index++)
                {
                    if (index != targetIndex)
                    {
                        continue;
                    }
                    // The run number also indexes the candidate list, so run k deals candidate k.
                    // GetCard resolves each two-character card from the deck.
                    villainHand[0] = GetCard(targetHands[(int)run].Substring(0, 2), deck);
                    villainHand[1] = GetCard(targetHands[(int)run].Substring(2, 2), deck);
                    short villainValue = CardUtils.EvaluateSeven(villainHand);
                    if (!useTarget)
                    {
                        continue;
                    }
                    // The candidate is rebuilt as strings from the resolved cards. Checking both
                    // concatenation orders lets a reversed duplicate count as already seen.
                    string first = CardToString(villainHand[0], deck);
                    string second = CardToString(villainHand[1], deck);
                    if (seenHands.ContainsKey(first + second) || seenHands.ContainsKey(second + first))
                    {
                        continue;
                    }
                    seenHands.Add(first + second, "");
                    // A strong hand is flagged per street from position checks and a passive river
                    // action. A cheap call on a street clears the flags for that street and every
                    // earlier one, so cheapCall3 clears all three.
                    bool inStrong = strongHands.Contains(first + second) || strongHands.Contains(second + first);
                    bool strongOnFlop = inStrong && !HasPositionAdvantage(context, target, 1);
                    bool strongOnTurn = inStrong && !HasPositionAdvantage(context, target, 2);
                    bool strongOnRiver = inStrong && IsPassiveAction(context, target, 3);
                    if (cheapCall1)
                    {
                        strongOnFlop = false;
                    }
                    if (cheapCall2)
                    {
                        strongOnFlop = false;
                        strongOnTurn = false;
                    }
                    if (cheapCall3)
                    {
                        strongOnFlop = false;
                        strongOnTurn = false;
                        strongOnRiver = false;
                    }
                    // The hand counts as strong only if it is in the strong set and at least one
                    // street flag survived.
                    bool strongHand = (strongOnFlop | strongOnTurn | strongOnRiver) && inStrong;
                    string suitedMark;
                    // Builds a rank label such as the two rank letters plus a marker. The marker
                    // depends on whether the suit characters match, and pocket pairs get none. The
                    // reversed label uses its own markers, because trainingHands may list the
                    // ranks in either order.
                    if (first[0] != second[0])
                    {
                        suitedMark = first[1] == second[1] ? StringTable.Get(72884) : StringTable.Get(72878);
                    }
                    else
                    {
                        suitedMark = "";
                    }
                    string label = first[0].ToString() + second[0].ToString() + suitedMark;
                    string reversedMark;
                    if (first[0] != second[0])
                    {
                        reversedMark = first[1] == second[1] ? StringTable.Get(72896) : StringTable.Get(72890);
                    }
                    else
                    {
                        reversedMark = "";
                    }
                    string reversedLabel = second[0].ToString() + first[0].ToString() + reversedMark;
                    // Preflop, or with a hand neither in the training labels nor strong, nothing
                    // is recorded for this candidate.
                    if (street <= 0 || !(trainingHands.Contains(label) || trainingHands.Contains(reversedLabel) || strongHand))
                    {
                        continue;
                    }

                    // excluded and dropSetting apply to this candidate only. At the end of the
                    // candidate, excluded removes it from LookupTable in both card orders, and
                    // dropSetting removes it from SettingsTable.
                    bool excluded = false;
                    bool dropSetting = false;
                    string pairCard;
                    // Runs only when exactly two streets matched FirstActionMatches and the turn
                    // shows more than 16 outs or draw outs.
                    if (firstActionCount == 2)
                    {
                        if (turnOuts > 16 || turnDrawOuts > 16)
                        {
                            string kicker = PickKickerCard(context, first, second, 1);
                            if (kicker != null)
                            {
                                // Because | binds tighter than &&, this reads as kicker rank at or
                                // below the StringTable rank's position in RankOrder, and (not one
                                // pair or a cheap flop call).
                                if (RankTables.RankOrder.IndexOf(kicker[0].ToString()) <= RankTables.RankOrder.IndexOf(StringTable.Get(72902)) && !HasOnlyOnePair(context, first, second, 1) | cheapCall1)
                                {
                                    // LookupTable maps a hand to a street tag. Every add is
                                    // guarded, so a tag already present is kept; a hand's tag only
                                    // changes after a removal.
                                    if (!LookupTable.ContainsKey(first + second))
                                    {
                                        LookupTable.Add(first + second, 2);
                                    }
                                }
                            }
                            else if (!HasPairWithBoard(context, first, second, 2, false, false, out pairCard, false, false) && !LookupTable.ContainsKey(first + second))
                            {
                                LookupTable.Add(first + second, 2);
                            }
                        }
                    }
                    // River decisions: with all three first actions matching, or the turn and
                    // river ones, aggression drops to 0.35. A hand that pairs the board on all
                    // three streets is then excluded.
                    if (action.Street == 3)
                    {
                        if (firstActionCount == 3 || firstAction2 & firstAction3)
                        {
                            aggression = 0.35;
                            if (firstActionCount == 3 && HasPairWithBoard(context, first, second, 1, false, false, out pairCard, false, false) && HasPairWithBoard(context, first, second, 2, false, false, out pairCard, false, false) && HasPairWithBoard(context, first, second, 3, false, false, out pairCard, false, false))
                            {
                                excluded = true;
                            }
                            if (strongOnFlop && HasTopPair(context, first, second, 1) && !SettingsTable.ContainsKey(first + second))
                            {
                                SettingsTable.Add(first + second, 1);
                            }
                        }
                    }
                    // SettingsTable value 1 marks a strong hand holding top pair on the flop. The
                    // filter before ApplySummary keeps it only if the hand's LookupTable tag is at
                    // least 1 or the hand has no tag.
                    if (strongOnFlop && HasTopPair(context, first, second, 1) && !SettingsTable.ContainsKey(first + second))
                    {
                        SettingsTable.Add(first + second, 1);
                    }
                    // Position checks for the target on each street. The flop and turn checks are
                    // reused by several branches below.
                    bool flopAdvantage = HasPositionAdvantage(context, target, 1);
                    bool turnAdvantage = HasPositionAdvantage(context, target, 2);
                    bool riverAdvantage = HasPositionAdvantage(context, target, 3);

                    // With an early match and no flop advantage, aggression is 0.5. A hand that is
                    // neither a pocket pair at or above the StringTable rank nor holding an
                    // overcard is tagged 2 and loses any settings entry.
                    if (earlyMatch && !flopAdvantage)
                    {
                        aggression = 0.5;
                        bool highPocketPair = RankTables.RankOrder.IndexOf(first[0].ToString()) >= RankTables.RankOrder.IndexOf(StringTable.Get(72924)) && first[0] == second[0];
                        if (!highPocketPair && !HasOvercard(context, 1, first, second))
                        {
                            if (!LookupTable.ContainsKey(first + second))
                            {
                                LookupTable.Add(first + second, 2);
                            }
                            if (SettingsTable.ContainsKey(first + second))
                            {
                                SettingsTable.Remove(first + second);
                            }
                        }
                    }
                    else if (!(!IsDealer(context, target) & flopAdvantage) || !context.StreetActions[1][0].PlayerName.Equals(target.Name))
                    {
                        if (flopAdvantage)
                        {
                            // With flop advantage, a hand that pairs the flop is tagged 1 unless
                            // its other rank sits at or below a StringTable rank in RankOrder. It
                            // is also skipped when the flop suits all differ, draw outs are under
                            // 16, and the kicker evaluation gives three of a kind with positive
                            // RankStrength.
                            pairCard = null;
                            if (HasPairWithBoard(context, first, second, 1, false, false, out pairCard, false, false))
                            {
                                bool keepFlop = true;
                                if (pairCard != null)
                                {
                                    string otherRank = first[0].ToString().Equals(pairCard) ? second[0].ToString() : first[0].ToString();
                                    if (RankTables.RankOrder.IndexOf(otherRank) <= RankTables.RankOrder.IndexOf(StringTable.Get(72930)))
                                    {
                                        keepFlop = false;
                                    }
                                }
                                // Characters 1, 3 and 5 of the flop string are the suits of its
                                // three cards, so this checks that all three differ.
                                if (context.BoardCards[1][1] != context.BoardCards[1][3] && context.BoardCards[1][1] != context.BoardCards[1][5] && context.BoardCards[1][3] != context.BoardCards[1][5] && flopDrawOuts < 16)
                                {
                                    HandEvaluationResult strength = HandEvaluator.EvaluateWithKicker(context, 1, true, first, second);
                                    if (strength.Rank == Calculator.postflophand.k3ofKind && strength.RankStrength > 0)
                                    {
                                        keepFlop = false;
                                    }
                                }
                                if (keepFlop && !excluded)
                                {
                                    if (!LookupTable.ContainsKey(first + second))
                                    {
                                        LookupTable.Add(first + second, 1);
                                    }
                                    if (SettingsTable.ContainsKey(first + second))
                                    {
                                        SettingsTable.Remove(first + second);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without flop advantage, a dealer target with a check-raise
                            // opportunity sets aggression to 0.25, otherwise 0.5. checkRaised also
                            // drops pocket pairs further down.
                            bool checkRaised = IsDealer(context, target) && HasCheckRaiseOpportunity(context, 1, target, true, true);
                            if (checkRaised)
                            {
                                aggression = 0.25;
                            }
                            else
                            {
                                aggression = 0.5;
                            }
                            // Rank labels read from StringTable, compared against both label
                            // orders of the candidate.
                            List<string> weakHands = new List<string>(new string[]
                            {
                                StringTable.Get(72936), StringTable.Get(72944), StringTable.Get(72952), StringTable.Get(72960),
                                StringTable.Get(72968), StringTable.Get(72976), StringTable.Get(72984), StringTable.Get(72992),
                                StringTable.Get(73000), StringTable.Get(73008), StringTable.Get(73016), StringTable.Get(73024),
                                StringTable.Get(73032), StringTable.Get(73040), StringTable.Get(73050), StringTable.Get(73060),
                                StringTable.Get(73070), StringTable.Get(73080), StringTable.Get(73090)
                            });
                            pairCard = null;
                            string flop = context.BoardCards[1];
                            // Compares the three flop rank characters at offsets 0, 2 and 4; any
                            // equal pair means a paired flop.
                            bool pairedFlop = flop[0] == flop[2] || flop[0] == flop[4] || flop[2] == flop[4];
                            // On a paired flop with no flop first action and no top pair, a
                            // candidate in the listed labels is skipped for the rest of this
                            // branch.
                            if (!(pairedFlop && !firstAction1 && !HasTopPair(context, first, second, 1) && (weakHands.Contains(label) || weakHands.Contains(reversedLabel))))
                            {
                                if (strongOnFlop && HasTopPair(context, first, second, 1))
                                {
                                    if (!SettingsTable.ContainsKey(first + second))
                                    {
                                        SettingsTable.Add(first + second, 1);
                                    }
                                }
                                else
                                {
                                    bool keepCandidate = true;
                                    // A pocket pair is dropped when it ranks at or above the
                                    // single median flop card by RankOrder position, or when its
                                    // rank equals the single top flop card.
                                    if (first[0] == second[0])
                                    {
                                        if (GetUniqueMedianCard(context, 1) != null && RankTables.RankOrder.IndexOf(first[0].ToString()) >= RankTables.RankOrder.IndexOf(GetUniqueMedianCard(context, 1)[0].ToString()))
                                        {
                                            keepCandidate = false;
                                        }
                                        else if (GetUniqueTopCard(context, 1) != null && first[0] == GetUniqueTopCard(context, 1)[0])
                                        {
                                            keepCandidate = false;
                                        }
                                    }
                                    // A hand that does not pair the flop is dropped when it is a
                                    // pocket pair facing a check-raise, or a pocket pair at or
                                    // above a StringTable rank after an early or late match with
                                    // turn (and river) advantage. It is also dropped when it is a
                                    // pocket pair at or above the median flop card after a
                                    // check-raise opportunity. Otherwise it is tagged 1 unless
                                    // excluded.
                                    if (keepCandidate && !HasPairWithBoard(context, first, second, 1, false, false, out pairCard, false, false))
                                    {
                                        if (checkRaised && first[0] == second[0])
                                        {
                                            keepCandidate = false;
                                        }
                                        else if ((earlyMatch | lateMatch) && first[0] == second[0] && RankTables.RankOrder.IndexOf(first[0].ToString()) >= RankTables.RankOrder.IndexOf(StringTable.Get(73100)) && (action.Street > 2 & turnAdvantage & riverAdvantage || action.Street == 2 & turnAdvantage))
                                        {
                                            keepCandidate = false;
                                        }
                                        else if (HasOneMarkedAction(context) && HasCheckRaiseOpportunity(context, 1, target, false, true) && first[0] == second[0] && GetUniqueMedianCard(context, 1) != null && RankTables.RankOrder.IndexOf(first[0].ToString()) >= RankTables.RankOrder.IndexOf(GetUniqueMedianCard(context, 1)[0].ToString()))
                                        {
                                            keepCandidate = false;
                                        }
                                        if (keepCandidate && !LookupTable.ContainsKey(first + second) && !excluded)
                                        {
                                            LookupTable.Add(first + second, 1);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Turn decisions. A strong hand with top pair on the turn gets settings value
                    // 2, which the later filter keeps only for hands tagged 2 or above or
                    // untagged.
                    if (action.Street >= 2)
                    {
                        if (strongOnTurn && HasTopPair(context, first, second, 2) && !SettingsTable.ContainsKey(first + second))
                        {
                            SettingsTable.Add(first + second, 2);
                        }
                        if (turnAdvantage)
                        {
                            pairCard = null;
                            bool keepTurn = true;
                            // After a double bet then call on the flop, an offsuit hand pairing
                            // the highest flop card with a kicker at or above a StringTable rank
                            // is excluded. Two pair on the flop is excluded, and so is a full
                            // house or quads made when the turn pairs a previously unpaired board.
                            // Anything else is tagged 2.
                            if (HasDoubleBetThenCall(context, 1))
                            {
                                string highest = GetHighestCard(context, 1);
                                if (highest != null && (first[0] == highest[0] || second[0] == highest[0]) && first[0] != second[0])
                                {
                                    if (first[0] == highest[0] && RankTables.RankOrder.IndexOf(second[0].ToString()) >= RankTables.RankOrder.IndexOf(StringTable.Get(73106)))
                                    {
                                        excluded = true;
                                    }
                                    else if (second[0] == highest[0] && RankTables.RankOrder.IndexOf(first[0].ToString()) >= RankTables.RankOrder.IndexOf(StringTable.Get(73112)))
                                    {
                                        excluded = true;
                                    }
                                }
                                if (HandEvaluator.EvaluateHand(context, 1, first, second).Rank == Calculator.postflophand.k2Pair)
                                {
                                    excluded = true;
                                }
                                HandEvaluationResult flopBoard = HandEvaluator.EvaluateBoard(context, 1, false);
                                HandEvaluationResult turnBoard = HandEvaluator.EvaluateBoard(context, 2, false);
                                if (flopBoard.Rank == Calculator.postflophand.kNoPair && turnBoard.Rank == Calculator.postflophand.kPair)
                                {
                                    HandEvaluationResult turnHand = HandEvaluator.EvaluateHand(context, 2, first, second);
                                    if (turnHand.Rank == Calculator.postflophand.kFullHouse || turnHand.Rank == Calculator.postflophand.k4ofKind)
                                    {
                                        excluded = true;
                                    }
                                }
                                if (!excluded && !LookupTable.ContainsKey(first + second))
                                {
                                    LookupTable.Add(first + second, 2);
                                }
                            }
                            else if (HasShoveOnStreet(context, target, 1))
                            {
                                if (flopDrawOuts == 0 && flopOuts == 0)
                                {
                                    if (!HasPairWithBoard(context, first, second, 2, false, false, out pairCard, false, false))
                                    {
                                        string turnHigh = GetHighestCard(context, 2);
                                        string flopHigh = GetHighestCard(context, 1);
                                        if (turnHigh != null && turnHigh.Equals(context.BoardCards[2]))
                                        {
                                            if (first[0] != second[0] && (first[0] == flopHigh[0] || second[0] == flopHigh[0]))
                                            {
                                                excluded = true;
                                            }
                                            else if (first[0] == second[0] && RankTables.RankOrder.IndexOf(first[0].ToString()) < RankTables.RankOrder.IndexOf(turnHigh[0].ToString()))
                                            {
                                                excluded = true;
                                            }
                                            else if (PickKickerCard(context, first, second, 1) != null)
                                            {
                                                excluded = true;
                                            }
                                            else if ((first[0] == 'A' && RankTables.RankOrder.IndexOf(second[0].ToString()) >= RankTables.RankOrder.IndexOf(StringTable.Get(73118))) || (second[0] == 'A' && RankTables.RankOrder.IndexOf(first[0].ToString()) >= RankTables.RankOrder.IndexOf(StringTable.Get(73124))))
                                            {
                                                excluded = true;
                                            }
                                            else if (!LookupTable.ContainsKey(first + second))
                                            {
                                                LookupTable.Add(first + second, 2);
                                            }
                                        }
                                    }
                                    else if (!LookupTable.ContainsKey(first + second))
                                    {
                                        LookupTable.Add(first + second, 2);
                                    }
                                }
                                // Removes both card orders at once. excluded stays set, so the
                                // cleanup at the end of the candidate also removes any tag added
                                // after this point.
                                if (excluded)
                                {
                                    if (LookupTable.ContainsKey(first + second))
                                    {
                                        LookupTable.Remove(first + second);
                                    }
                                    if (LookupTable.ContainsKey(second + first))
                                    {
                                        LookupTable.Remove(second + first);
                                    }
                                }
                            }
                            // A hand pairing the turn board is kept and tagged 2 unless one of the
                            // checks below clears keepTurn. Keeping it also removes any settings
                            // entry.
                            if (HasPairWithBoard(context, first, second, 2, false, false, out pairCard, false, false))
                            {
                                if (pairCard != null)
                                {
                                    string otherRank = first[0].ToString().Equals(pairCard) ? second[0].ToString() : first[0].ToString();
                                    if (RankTables.RankOrder.IndexOf(otherRank) <= RankTables.RankOrder.IndexOf(StringTable.Get(73130)))
                                    {
                                        keepTurn = false;
                                    }
                                }
                                if (keepTurn && (BlocksUniqueTopCard(context, 2, first, second) || HasOvercard(context, 1, first, second)) && HasCheckRaiseOpportunity(context, 1, target, false, true))
                                {
                                    keepTurn = false;
                                }
                                if (keepTurn && context.StreetActions[2][0].PlayerName.Equals(target.Name) && HasBetThenCallSequence(context, target, 1))
                                {
                                    keepTurn = false;
                                }
                                // && binds looser than |, so this requires keepTurn, an early or
                                // late match, and both turn counts under 16.
                                if (keepTurn && earlyMatch | lateMatch && turnDrawOuts < 16 && turnOuts < 16)
                                {
                                    keepTurn = false;
                                }
                                if (keepTurn && !flopAdvantage && HasCheckRaiseOpportunity(context, 1, target, false, true))
                                {
                                    bool stillStrong = false;
                                    // The hand stays only if both turn counts exceed 16, either
                                    // grew since the flop, and the kicker evaluation is three of a
                                    // kind with positive RankStrength. For example, turn counts 18
                                    // and 17 against flop counts 12 and 17 pass the growth test.
                                    if (turnDrawOuts > 16 && turnOuts > 16 && (turnDrawOuts > flopDrawOuts || turnOuts > flopOuts))
                                    {
                                        HandEvaluationResult turnStrength = HandEvaluator.EvaluateWithKicker(context, 2, true, first, second);
                                        if (turnStrength.Rank == Calculator.postflophand.k3ofKind && turnStrength.RankStrength > 0)
                                        {
                                            stillStrong = true;
                                        }
                                    }
                                    keepTurn = stillStrong;
                                }
                                if (keepTurn && !excluded)
                                {
                                    if (!LookupTable.ContainsKey(first + second))
                                    {
                                        LookupTable.Add(first + second, 2);
                                    }
                                    if (SettingsTable.ContainsKey(first + second))
                                    {
                                        SettingsTable.Remove(first + second);
                                    }
                                }
                            }
                        }
                        // Turn logic when the target had flop advantage. handled records whether
                        // the check-raise branch already decided the hand, so the hero-line
                        // branches below are skipped.
                        if (flopAdvantage)
                        {
                            bool handled = false;
                            if (HasCheckRaiseOpportunity(context, 2, target, true, false) || HasCheckRaiseOpportunity(context, 2, target, false, false))
                            {
                                if (FindBoardCard(context, 2, 3) != null)
                                {
                                    List<string> middleRanks = GetMiddleRanks(context, 2);
                                    if (!HasPairWithBoard(context, first, second, 2, false, false, out pairCard, false, false))
                                    {
                                        // A hand that does not pair the turn is excluded when
                                        // either card shares a rank with any middle board rank.
                                        // Otherwise it is tagged 2, and hands that pair the turn
                                        // are tagged 2 directly.
                                        foreach (string rank in middleRanks)
                                        {
                                            if (first[0] == rank[0] || second[0] == rank[0])
                                            {
                                                if (!first.Equals(second))
                                                {
                                                    excluded = true;
                                                    break;
                                                }
                                            }
                                        }
                                        if (!excluded && !LookupTable.ContainsKey(first + second))
                                        {
                                            LookupTable.Add(first + second, 2);
                                        }
                                    }
                                    else if (!LookupTable.ContainsKey(first + second))
                                    {
                                        LookupTable.Add(first + second, 2);
                                    }
                                    handled = true;
                                }
                            }
                            if (!handled)
                            {
                                // When the hero checked then raised on the turn, the hand is
                                // excluded if any listed condition holds; otherwise it is tagged
                                // 2. The settings entry is dropped in either case.
                                if (HasCheckThenRaise(context, context.Players[context.HeroName] as PlayerState, 2))
                                {
                                    bool matchesBelowTop = false;
                                    foreach (string rank in GetRanksBelowTop(context))
                                    {
                                        if (first[0] == second[0] && first[0] == rank[0])
                                        {
                                            matchesBelowTop = true;
                                            break;
                                        }
                                    }
                                    bool pairsEarlierBoard = false;
                                    if (!HasPairWithBoard(context, first, first, 2, false, false, out pairCard, false, false))
                                    {
                                        string turnCard = context.BoardCards[2];
                                        string earlyCards = context.BoardCards[1];
                                        if (first[0] == turnCard[0] || second[0] == turnCard[0])
                                        {
                                            if (first[0] == earlyCards[0] || first[0] == earlyCards[2] || first[0] == earlyCards[4] || second[0] == earlyCards[0] || second[0] == earlyCards[2] || second[0] == earlyCards[4])
                                            {
                                                pairsEarlierBoard = true;
                                            }
                                        }
                                    }
                                    // This uses the street argument, not action.Street, so the
                                    // pairing test follows the streets passed to the method.
                                    bool pairsOnStreet = HasPairWithBoard(context, first, second, street, false, false, out pairCard, false, false);
                                    bool madeStraight = IsStraightMade(context, first, second, 2);
                                    // Joins BoardCards[0] and BoardCards[1] so the rank-character
                                    // search covers both entries.
                                    string earlyBoard = context.BoardCards[0] + context.BoardCards[1];
                                    bool aceKicker = (earlyBoard.Contains(first[0].ToString()) || earlyBoard.Contains(second[0].ToString())) && HasAceKicker(context, first, second, 2);
                                    dropSetting = true;
                                    if (matchesBelowTop | pairsEarlierBoard | pairsOnStreet | madeStraight | aceKicker)
                                    {
                                        excluded = true;
                                    }
                                    else if (!LookupTable.ContainsKey(first + second))
                                    {
                                        LookupTable.Add(first + second, 2);
                                    }
                                }
                                else if (HasCheckRaiseOpportunity(context, 2, target, true, true))
                                {
                                    // A hand sharing the turn card's rank is tagged 2 only when
                                    // RandomInt(1, 3) returns 1. Other hands are tagged 2 when the
                                    // hero has not acted or has bet the turn.
                                    aggression = 0.5;
                                    string turnRank = context.BoardCards[2][0].ToString();
                                    if (first[0].ToString().Equals(turnRank) || second[0].ToString().Equals(turnRank))
                                    {
                                        if (RandomInt(1, 3) == 1 && !excluded && !LookupTable.ContainsKey(first + second))
                                        {
                                            LookupTable.Add(first + second, 2);
                                        }
                                    }
                                    else if ((!HasActed(context, context.HeroName) || HasBetOnStreet(context, context.HeroName, 2)) && !LookupTable.ContainsKey(first + second))
                                    {
                                        LookupTable.Add(first + second, 2);
                                    }
                                }
                                else if (firstAction2)
                                {
                                    // && binds tighter than ||: with few turn outs, a hand pairing
                                    // the turn is removed; with many outs, a hand passing the flop
                                    // pairing test with its last flag set is removed.
                                    // Hashtable.Remove does nothing for a missing key.
                                    if (turnOuts < 16 && turnDrawOuts < 16 && HasPairWithBoard(context, first, second, 2, false, false, out pairCard, false, false) || (turnOuts > 16 || turnDrawOuts > 16) && HasPairWithBoard(context, first, second, 1, false, false, out pairCard, false, true))
                                    {
                                        LookupTable.Remove(first + second);
                                        LookupTable.Remove(second + first);
                                    }
                                    else if (!LookupTable.ContainsKey(first + second))
                                    {
                                        LookupTable.Add(first + second, 2);
                                    }
                                }
                            }
                            // With entries on both sides, an offsuit hand sharing the median
                            // turn-board rank is not added, and one sharing the highest rank is
                            // skipped when RandomInt(1, 101) returns at most 25. Everything else
                            // is tagged 2.
                            if (HasEntryForSide(context, target, 1) && HasEntryForSide(context, target, 2))
                            {
                                string median = GetUniqueMedianCard(context, 2);
                                string highest = GetHighestCard(context, 2);
                                bool skipAdd = false;
                                if (median != null && (first[0] == median[0] || second[0] == median[0]) && first[0] != second[0])
                                {
                                    skipAdd = true;
                                }
                                else if (highest != null && (first[0] == highest[0] || second[0] == highest[0]) && RandomInt(1, 101) <= 25 && first[0] != second[0])
                                {
                                    skipAdd = true;
                                }
                                if (!skipAdd && !LookupTable.ContainsKey(first + second))
                                {
                                    LookupTable.Add(first + second, 2);
                                }
                            }
                        }
                        else
                        {
                            // Without flop advantage, after first actions on the flop and turn, a
                            // hand that does not pair the turn is tagged 2 unless the highest turn
                            // card sits exactly one RankOrder position past either hole rank. For
                            // example, highest at position 10 with a hole rank at 9 blocks the
                            // add. GetHighestCard must not return null here.
                            if (firstAction1 & firstAction2 && !HasPairWithBoard(context, first, second, 2, false, false, out pairCard, false, false))
                            {
                                string turnHigh = GetHighestCard(context, 2);
                                int highIndex = RankTables.RankOrder.IndexOf(turnHigh[0].ToString());
                                if (highIndex != RankTables.RankOrder.IndexOf(first[0].ToString()) + 1 && highIndex != RankTables.RankOrder.IndexOf(second[0].ToString()) + 1 && !LookupTable.ContainsKey(first + second))
                                {
                                    LookupTable.Add(first + second, 2);
                                }
                            }
                            if (HasCheckRaiseOpportunity(context, 1, target, false, true) & firstAction2)
                            {
                                bool boardPaired = false;
                                // IsBoardPaired's return value decides whether aggression becomes
                                // 0.5; its out value is not read further here.
                                if (IsBoardPaired(context, out boardPaired))
                                {
                                    aggression = 0.5;
                                }
                                if (!HasPairWithBoard(context, first, second, 2, false, true, out pairCard, false, false) && !LookupTable.ContainsKey(first + second))
                                {
                                    LookupTable.Add(first + second, 2);
                                }
                            }
                            else if (HasCheckRaiseOpportunity(context, 1, target, true, true) & firstAction2)
                            {
                                if (!HasPairWithBoard(context, first, second, 2, false, false, out pairCard, false, false) && !LookupTable.ContainsKey(first + second))
                                {
                                    LookupTable.Add(first + second, 2);
                                }
                            }
                        }
                        // Finds the last amount of each of two StringTable action types among the
                        // turn actions. Several records of one type leave the last amount.
                        if (HasBetThenCallSequence(context, target, 1) && FirstActionMatches(context, target, 2) && HasOtherPlayerAction(context, target, street))
                        {
                            int betAmount = 0;
                            int raiseAmount = 0;
                            foreach (ActionRecord record in context.StreetActions[2])
                            {
                                if (record.ActionType.Equals(StringTable.Get(73184)))
                                {
                                    betAmount = record.Amount;
                                }
                                else if (record.ActionType.Equals(StringTable.Get(73196)))
                                {
                                    raiseAmount = record.Amount;
                                }
                            }
                            // For example, a bet of 100 allows amounts up to 280. With no record
                            // of the first type, betAmount stays 0, so only an amount of 0 or less
                            // passes.
                            if (raiseAmount <= 2.8 * betAmount)
                            {
                                // An ace with a kicker at or above a StringTable rank, whose label
                                // ends with a StringTable marker, is excluded when it holds top
                                // pair on the turn.
                                bool aceWithKicker = (first[0] == 'A' && RankTables.RankOrder.IndexOf(second[0].ToString()) >= RankTables.RankOrder.IndexOf(StringTable.Get(73212)) && label.EndsWith(StringTable.Get(73218)))
                                    || (second[0] == 'A' && RankTables.RankOrder.IndexOf(first[0].ToString()) >= RankTables.RankOrder.IndexOf(StringTable.Get(73224)) && label.EndsWith(StringTable.Get(73230)));
                                if (aceWithKicker && HasTopPair(context, first, second, 2))
                                {
                                    excluded = true;
                                }
                            }
                        }
                    }

                    if (action.Street == 3)
                    {
                        // With river advantage, a hand that pairs the turn board is tagged 3
                        // unless its other rank is at or below a StringTable rank. Keeping it also
                        // removes any settings entry.
                        if (riverAdvantage)
                        {
                            pairCard = null;
                            if (HasPairWithBoard(context, first, second, 2, false, false, out pairCard, false, false))
                            {
                                bool keepRiver = true;
                                if (pairCard != null)
                                {
                                    string otherRank = first[0].ToString().Equals(pairCard) ? second[0].ToString() : first[0].ToString();
                                    if (RankTables.RankOrder.IndexOf(otherRank) <= RankTables.RankOrder.IndexOf(StringTable.Get(73236)))
                                    {
                                        keepRiver = false;
                                    }
                                }
                                if (keepRiver && !excluded)
                                {
                                    if (!LookupTable.ContainsKey(first + second))
                                    {
                                        LookupTable.Add(first + second, 3);
                                    }
                                    if (SettingsTable.ContainsKey(first + second))
                                    {
                                        SettingsTable.Remove(first + second);
                                    }
                                }
                            }
                        }
                    }
                    // Checks shoves on streets 1, 2 and 3 in that order. Only the first match that
                    // the hand cannot play against applies, tagging that street and removing any
                    // settings entry.
                    if (!excluded && action.Street >= 1 && HasShoveOnStreet(context, target, 1) && !IsPlayableHand(context, first, second, 1, true))
                    {
                        if (!LookupTable.ContainsKey(first + second))
                        {
                            LookupTable.Add(first + second, 1);
                        }
                        if (SettingsTable.ContainsKey(first + second))
                        {
                            SettingsTable.Remove(first + second);
                        }
                    }
                    else if (!excluded && action.Street >= 2 && HasShoveOnStreet(context, target, 2) && !IsPlayableHand(context, first, second, 2, true))
                    {
                        if (!LookupTable.ContainsKey(first + second))
                        {
                            LookupTable.Add(first + second, 2);
                        }
                        if (SettingsTable.ContainsKey(first + second))
                        {
                            SettingsTable.Remove(first + second);
                        }
                    }
                    else if (!excluded && action.Street >= 3 && HasShoveOnStreet(context, target, 3) && !IsPlayableHand(context, first, second, 3, true))
                    {
                        if (!LookupTable.ContainsKey(first + second))
                        {
                            LookupTable.Add(first + second, 3);
                        }
                        if (SettingsTable.ContainsKey(first + second))
                        {
                            SettingsTable.Remove(first + second);
                        }
                    }
                    // Counts how many of the three streets showed a bet-then-call line, from 0 to
                    // 3.
                    int betCallCount = 0;
                    if (betCall1)
                    {
                        betCallCount++;
                    }
                    if (betCall2)
                    {
                        betCallCount++;
                    }
                    if (betCall3)
                    {
                        betCallCount++;
                    }
                    // With at least two such streets, a hand not pairing the board on the current
                    // street is tagged with action.Street.
                    if (betCallCount >= 2 && !HasPairWithBoard(context, first, second, action.Street, true, false, out pairCard, false, false) && !LookupTable.ContainsKey(first + second))
                    {
                        LookupTable.Add(first + second, action.Street);
                    }
                    // A pocket pair matching one of five StringTable ranks after an early match is
                    // spared the drawing check when CountFlushCards returns at least one.
                    bool lowPocketPair = earlyMatch && first[0] == second[0]
                        && (first[0].ToString().Equals(StringTable.Get(73242))
                            || first[0].ToString().Equals(StringTable.Get(73248))
                            || first[0].ToString().Equals(StringTable.Get(73254))
                            || first[0].ToString().Equals(StringTable.Get(73260))
                            || first[0].ToString().Equals(StringTable.Get(73266)));
                    if (!(lowPocketPair && CountFlushCards(context) >= 1))
                    {
                        // Tag 0 marks a drawing hand, which the settings filter treats as lower
                        // than any street tag.
                        if (IsDrawingHand(context, target, first + second, linkedNode, secondMatch, thirdMatch, isAggressor, afterSecond, afterThird, aggressiveLine) && !LookupTable.ContainsKey(first + second))
                        {
                            LookupTable.Add(first + second, 0);
                        }
                    }
                    // Removes the candidate in both card orders, including any tag added earlier
                    // in this run.
                    if (excluded)
                    {
                        if (LookupTable.ContainsKey(first + second))
                        {
                            LookupTable.Remove(first + second);
                        }
                        if (LookupTable.ContainsKey(second + first))
                        {
                            LookupTable.Remove(second + first);
                        }
                    }
                    // Removes the candidate's settings entry in both card orders when the hero's
                    // turn check-raise branch ran.
                    if (dropSetting)
                    {
                        if (SettingsTable.ContainsKey(first + second))
                        {
                            SettingsTable.Remove(first + second);
                        }
                        if (SettingsTable.ContainsKey(second + first))
                        {
                            SettingsTable.Remove(second + first);
                        }
                    }
                }
            }

            // These overrides run after every candidate, in order, so the last matching rule sets
            // aggression. Any cheap call forces 0. showdown is set only by the first two rules.
            bool showdown = false;
            if (useTarget)
            {
                // Because | binds tighter than &&, this reads as street at least 2 and (early or
                // late match).
                if (street >= 2 && earlyMatch | lateMatch)
                {
                    if (HasCheckRaiseOpportunity(context, 1, target, true, true) && HasBetThenCallSequence(context, target, 2))
                    {
                        aggression = 0.2;
                        showdown = true;
                    }
                    else if (FirstActionMatches(context, target, 1) && FirstActionMatches(context, target, 2))
                    {
                        aggression = 0.8;
                        showdown = true;
                    }
                }
                // Reads as (one marked action or an early match) and a check-raise opportunity and
                // a first action on the turn.
                if (HasOneMarkedAction(context) | earlyMatch && HasCheckRaiseOpportunity(context, 1, target, false, true) && FirstActionMatches(context, target, 2))
                {
                    aggression = 0.8;
                }
                if ((HasInitiative(context, context.Players[context.HeroName] as PlayerState, false) && HasPositionAdvantage(context, target, 1)) & firstAction2)
                {
                    aggression = 1d;
                }
                if (cheapCall1 | cheapCall2 | cheapCall3)
                {
                    aggression = 0d;
                }
            }

            // Keeps a settings entry when the hand's LookupTable tag, checked in either card
            // order, is at least the required street, or when the hand has no tag. For example, a
            // required 1 with tag 2 is kept, and a required 2 with tag 0 is dropped.
            Hashtable filtered = new Hashtable();
            foreach (string key in SettingsTable.Keys)
            {
                // Swaps the two-character cards, so each key must be four characters long.
                string reversedKey = key.Substring(2, 2) + key.Substring(0, 2);
                int level = -1;
                if (LookupTable.ContainsKey(key))
                {
                    level = (int)LookupTable[key];
                }
                else if (LookupTable.ContainsKey(reversedKey))
                {
                    level = (int)LookupTable[reversedKey];
                }
                int required = (int)SettingsTable[key];
                if (level >= required || level == -1)
                {
                    filtered.Add(key, required);
                }
            }
            // SettingsTable becomes the new filtered table, and ApplySummary reads the final
            // aggression and showdown values.
            SettingsTable = filtered;
            ApplySummary(context, aggression, action.Street, showdown, target);

            // The second pass replays run k with saved deck k and candidate k, so the hero, board
            // and target hands match the first pass.
            for (int run = 0; run < runs; run++)
            {
                if (targetHands.Count == 0)
                {
                    targetHands.Add("");
                }
                deck = savedDecks[run];
                int[] fullHand = new int[] { deck[0], deck[1], deck[2], deck[3], deck[4], deck[5], deck[6] };
                short heroValue = CardUtils.EvaluateSeven(fullHand);
                short heroFive = 0;
                short heroSix = 0;
                // On the flop, the five-card value is the current hand and the six-card value adds
                // the turn. On the turn, the six-card value is the current hand. Both feed the
                // draw tallies.
                if (street == 1)
                {
                    heroFive = CardUtils.EvaluateFive(fullHand);
                }
                if (street == 1 || street == 2)
                {
                    heroSix = CardUtils.EvaluateSix(fullHand);
                }
                int[] villainHand = new int[] { 0, 0, deck[2], deck[3], deck[4], deck[5], deck[6] };
                // 9999 starts above any evaluator value, so the first opponent sets each minimum.
                // A lower value counts as the stronger hand throughout.
                short bestValue = 9999;
                short bestFive = 9999;
                short bestSix = 9999;
                // These stay true only if every opponent's hand lies in the raise grid, the call
                // grid, or has nonzero combo weight.
                bool allRaise = true;
                bool allCall = true;
                bool allCombo = true;
                bool filteredOut = false;
                for (int index = 0; index < opponentCount; index++)
                {
                    // Non-target opponents take two dealt cards each from slot 7 up, so slot 0
                    // uses 7 and 8 and slot 2 uses 11 and 12. The target's dealt cards are
                    // replaced by its candidate hand.
                    villainHand[0] = deck[7 + index * 2];
                    villainHand[1] = deck[8 + index * 2];
                    if (index == targetIndex)
                    {
                        try
                        {
                            villainHand[0] = GetCard(targetHands[run].Substring(0, 2), deck);
                            villainHand[1] = GetCard(targetHands[run].Substring(2, 2), deck);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    short villainValue = CardUtils.EvaluateSeven(villainHand);
                    if (villainValue < bestValue)
                    {
                        bestValue = villainValue;
                    }
                    if (street == 1)
                    {
                        short villainFive = CardUtils.EvaluateFive(villainHand);
                        if (villainFive < bestFive)
                        {
                            bestFive = villainFive;
                        }
                    }
                    if (street == 1 || street == 2)
                    {
                        short villainSix = CardUtils.EvaluateSix(villainHand);
                        if (villainSix < bestSix)
                        {
                            bestSix = villainSix;
                        }
                    }
                    // Suited hands index [higher, lower] and offsuit hands [lower, higher],
                    // matching the two triangles filled from the preflop tables.
                    int high;
                    int low;
                    if (CardUtils.GetSuit(villainHand[0]) == CardUtils.GetSuit(villainHand[1]))
                    {
                        high = Math.Max(CardUtils.GetRank(villainHand[0]), CardUtils.GetRank(villainHand[1]));
                        low = Math.Min(CardUtils.GetRank(villainHand[0]), CardUtils.GetRank(villainHand[1]));
                    }
                    else
                    {
                        high = Math.Min(CardUtils.GetRank(villainHand[0]), CardUtils.GetRank(villainHand[1]));
                        low = Math.Max(CardUtils.GetRank(villainHand[0]), CardUtils.GetRank(villainHand[1]));
                    }
                    // Card index is the rank plus a block of 13 per suit: 8192 adds 0, 16384 adds
                    // 13, 32768 adds 26 and 4096 adds 39. For example, rank 5 with suit 32768
                    // gives 31. This must match the card order used to fill comboWeights.
                    int firstCard = CardUtils.GetRank(villainHand[0]);
                    int secondCard = CardUtils.GetRank(villainHand[1]);
                    switch (CardUtils.GetSuit(villainHand[0]))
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
                    switch (CardUtils.GetSuit(villainHand[1]))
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
                    if (!raiseRange[index, high, low])
                    {
                        allRaise = false;
                    }
                    if (!callRange[index, high, low])
                    {
                        allCall = false;
                    }
                    if (comboWeights[index, firstCard, secondCard] == 0f)
                    {
                        allCombo = false;
                    }
                    // The target's head-to-head result is tallied for every run, before any
                    // filtering, and feeds Weight.
                    if (index == targetIndex)
                    {
                        if (heroValue < villainValue)
                        {
                            targetWins += 2L;
                        }
                        else if (heroValue == villainValue)
                        {
                            targetWins++;
                        }
                        // The target run starts out filtered. It is kept when the hand is in
                        // SettingsTable, or when it matches a training label and has no
                        // LookupTable tag. A kept hand is listed once in ItemNames.
                        if (useTarget)
                        {
                            filteredOut = true;
                            string first = CardToString(villainHand[0], deck);
                            string second = CardToString(villainHand[1], deck);
                            string suitedMark;
                            if (first[0] != second[0])
                            {
                                suitedMark = first[1] == second[1] ? StringTable.Get(73278) : StringTable.Get(73272);
                            }
                            else
                            {
                                suitedMark = "";
                            }
                            string label = first[0].ToString() + second[0].ToString() + suitedMark;
                            string reversedMark;
                            if (first[0] != second[0])
                            {
                                reversedMark = first[1] == second[1] ? StringTable.Get(73290) : StringTable.Get(73284);
                            }
                            else
                            {
                                reversedMark = "";
                            }
                            string reversedLabel = second[0].ToString() + first[0].ToString() + reversedMark;
                            if (SettingsTable.ContainsKey(first + second) || SettingsTable.ContainsKey(second + first) || trainingHands.Contains(label) || trainingHands.Contains(reversedLabel))
                            {
                                // For example, a training hand with a LookupTable tag and no
                                // settings entry stays filtered out, while the same hand with a
                                // settings entry is kept.
                                filteredOut = (LookupTable.ContainsKey(first + second) || LookupTable.ContainsKey(second + first))
                                    && !SettingsTable.ContainsKey(first + second) && !SettingsTable.ContainsKey(second + first);
                                if (!filteredOut && !shownHands.ContainsKey(first + second) && !shownHands.ContainsKey(second + first))
                                {
                                    shownHands.Add(first + second, "");
                                    ItemNames.Add(first + second);
                                }
                            }
                        }
                        if (!filteredOut)
                        {
                            if (useTarget)
                            {
                                // Setting allCombo here makes every kept run count toward the
                                // combo tallies below.
                                allCombo = true;
                                targetComboCount++;
                                if (heroValue < villainValue)
                                {
                                    targetComboWins += 2L;
                                }
                                else if (heroValue == villainValue)
                                {
                                    targetComboWins++;
                                }
                            }
                            else
                            {
                                if (raiseRange[index, high, low])
                                {
                                    targetRaiseCount++;
                                    if (heroValue < villainValue)
                                    {
                                        targetRaiseWins += 2L;
                                    }
                                    else if (heroValue == villainValue)
                                    {
                                        targetRaiseWins++;
                                    }
                                }
                                if (callRange[index, high, low])
                                {
                                    targetCallCount++;
                                    if (heroValue < villainValue)
                                    {
                                        targetCallWins += 2L;
                                    }
                                    else if (heroValue == villainValue)
                                    {
                                        targetCallWins++;
                                    }
                                }
                                if (comboWeights[index, firstCard, secondCard] == 1f)
                                {
                                    targetComboCount++;
                                    if (heroValue < villainValue)
                                    {
                                        targetComboWins += 2L;
                                    }
                                    else if (heroValue == villainValue)
                                    {
                                        targetComboWins++;
                                    }
                                }
                            }
                        }
                    }
                }
                // Overall, raise, call and combo tallies use the best opponent value and count
                // only runs not filtered out.
                if (!filteredOut)
                {
                    if (heroValue < bestValue)
                    {
                        allWins += 2L;
                    }
                    else if (heroValue == bestValue)
                    {
                        allWins++;
                    }
                    if (allRaise)
                    {
                        raiseCount++;
                        if (heroValue < bestValue)
                        {
                            raiseWins += 2L;
                        }
                        else if (heroValue == bestValue)
                        {
                            raiseWins++;
                        }
                    }
                    if (allCall)
                    {
                        callCount++;
                        if (heroValue < bestValue)
                        {
                            callWins += 2L;
                        }
                        else if (heroValue == bestValue)
                        {
                            callWins++;
                        }
                    }
                    if (allCombo)
                    {
                        comboCount++;
                        if (heroValue < bestValue)
                        {
                            comboWins += 2L;
                        }
                        else if (heroValue == bestValue)
                        {
                            comboWins++;
                        }
                    }
                    // On the flop, a run where the hero trails on five cards counts as a draw and
                    // is scored on six cards. On the turn, trailing on six cards is scored on
                    // seven.
                    if (street == 1)
                    {
                        if (allCombo && heroFive > bestFive)
                        {
                            drawCount++;
                            if (heroSix < bestSix)
                            {
                                drawWins += 2L;
                            }
                            else if (heroSix == bestSix)
                            {
                                drawWins++;
                            }
                        }
                    }
                    else if (street == 2)
                    {
                        if (allCombo && heroSix > bestSix)
                        {
                            drawCount++;
                            if (heroValue < bestValue)
                            {
                                drawWins += 2L;
                            }
                            else if (heroValue == bestValue)
                            {
                                drawWins++;
                            }
                        }
                    }
                }
            }

            // Minimum holds raise-grid equity, Maximum call-grid equity, Variance combo equity and
            // StandardDeviation draw equity, each left at 0 when its count is zero. Average
            // divides by runs, so with no runs it becomes 0/0, which is NaN.
            result.Minimum = 0f;
            result.Maximum = 0f;
            result.Variance = 0f;
            result.StandardDeviation = 0f;
            result.Average = (float)(allWins / 2d / runs);
            if (raiseCount > 0L)
            {
                result.Minimum = (float)(raiseWins / 2d / raiseCount);
            }
            if (callCount > 0L)
            {
                result.Maximum = (float)(callWins / 2d / callCount);
            }
            if (comboCount > 0L)
            {
                result.Variance = (float)(comboWins / 2d / comboCount);
            }
            if (drawCount > 0L)
            {
                result.StandardDeviation = (float)(drawWins / 2d / drawCount);
            }
            // Target-only results follow the same mapping: LowerBound holds raise equity,
            // UpperBound holds call equity, and Total holds combo equity. Weight is the target
            // equity over all runs, tallied in the second pass.
            result.LowerBound = 0f;
            result.UpperBound = 0f;
            result.Total = 0f;
            // Weight divides target wins by all runs, including runs filtered out of the other
            // tallies.
            result.Weight = (float)(targetWins / 2d / runs);
            if (targetRaiseCount > 0L)
            {
                result.LowerBound = (float)(targetRaiseWins / 2d / targetRaiseCount);
            }
            if (targetCallCount > 0L)
            {
                result.UpperBound = (float)(targetCallWins / 2d / targetCallCount);
            }
            if (targetComboCount > 0L)
            {
                result.Total = (float)(targetComboWins / 2d / targetComboCount);
            }
            return result;
        }
    }
}
