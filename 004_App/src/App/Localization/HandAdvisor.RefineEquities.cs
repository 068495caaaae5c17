/*
 * Ranks two-card holdings against the board and estimates, action by action, how the acting
 * player's cards fare against the other players' ranges, then records results for the hero's
 * actions. RefineEquities is the entry point for one street: it calls RankHands to fill
 * context.HandRankings, then runs Refine for each action whose actor has known hole cards and
 * faces at least one live opponent. Refine writes equities into the shared ranges table, asks
 * ComputeStrategy for the following decision, and turns hero actions into result records in
 * context.Results. The remaining helpers read chip amounts, positions, board texture and holdings
 * straight from the action records. SimulateEquity and Equity sample random deals with
 * RandomSource. LookupTable and SettingsTable are emptied before each action, and RowLabels is
 * written per street.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using HandEvaluationResults;
using ActionModels;
using IntCards;
using Calculator;
using CardTables;
using Game;
using HandEquityResults;
using HandEvaluation;
using HandRecords;
using PlayerModels;
using Ranges;

namespace App.Localization
{
    /// <summary>
    /// The constructor, the postflop pass RefineEquities, and the helpers the other pieces call.
    /// An action's kind is read from its chips: it bets or raises when it puts in more than the
    /// call, calls when it puts in chips up to the call, checks or folds when it puts in none.
    /// </summary>
    internal partial class HandAdvisor
    {
        /// <summary>
        /// Starts every collection empty. The parameterless Random is not given a fixed seed, so
        /// sampled equities can differ from run to run for the same hand.
        /// </summary>
        public HandAdvisor()
        {
            ItemNames = new List<string>();
            Title = "";
            ChunkIndices = new List<List<int>>();
            GroupIndices = new List<List<int>>();
            // RowLabels starts with no inner lists. Refine indexes RowLabels[street], so a list
            // for each street must be added before a hero action is refined.
            RowLabels = new List<List<string>>();
            SettingsTable = new Hashtable();
            LookupTable = new Hashtable();
            RandomSource = new Random();
        }

        /// <summary>
        /// Postflop pass for one street (1 flop, 2 turn, 3 river): ranks every holding on the
        /// board so far, then for each action of the street estimates the actor's equity against
        /// the other ranges and the strategy that follows. Returns the ranges with their equities
        /// for the next street; a street that was not dealt returns them unchanged.
        /// </summary>
        public Hashtable RefineEquities(HandContext context, int street, Hashtable ranges)
        {
            // A street with no board cards, or with no actions, leaves the ranges table untouched
            // and skips ranking.
            if (context.BoardCards[street] == "" || context.StreetActions[street].Count == 0)
            {
                return ranges;
            }
            // Ranking runs before the action loop, so every Refine call on this street reads the
            // same context.HandRankings.
            RankHands(context, street);
            // One list is shared across the whole street's actions. Refine empties it only after a
            // hero record has copied it.
            List<string> advices = new List<string>();
            foreach (ActionRecord action in context.StreetActions[street])
            {
                // Equity needs the actor's cards: the hero's, or shown at the end.
                if (Player(context, action.PlayerName).HoleCards.Length == 4 && CountActivePlayers(context, action) >= 2)
                {
                    // Refine writes back into the same ranges table it reads, so a later action on
                    // the street sees the equities that earlier actions set.
                    Refine(context, street, ranges, action, advices);
                }
            }
            return ranges;
        }

        // One action's equity against the other ranges and the strategy that follows; the
        // hero's actions get a result record.
        private void Refine(HandContext context, int street, Hashtable ranges, ActionRecord action, List<string> advices)
        {
            // Both tables are emptied before each action, so nothing stored in them while one
            // action is evaluated is still there for the next.
            LookupTable.Clear();
            SettingsTable.Clear();
            HandEquityData equity = EvaluateRangeEquity(context, action, ranges, SpawnCount, street, false);
            (ranges[action.PlayerName] as EquityRecord).Equity = equity.Average;
            // The divisor is never zero here because RefineEquities calls Refine only when at
            // least two players are active.
            foreach (PlayerState opponent in GetOpponents(context, action, false))
            {
                (ranges[opponent.Name] as EquityRecord).Equity = (1 - equity.Average) / (CountActivePlayers(context, action) - 1);
            }
            // The advices list is handed to ComputeStrategy. Its contents are moved into a record
            // and cleared only on the hero's actions, so entries added while another player's
            // action is handled are still present at the next hero action.
            HandDetails.HandDetail detail = ComputeStrategy(context, action, ranges, 0, advices);
            if (action.PlayerName == context.HeroName)
            {
                // An empty string is stored when the detail has no title, so the row count still
                // matches the hero's actions on the street.
                RowLabels[street].Add(detail.Title ?? "");
                ItemClassification.ItemRecord record = new ItemClassification.ItemRecord();
                record.ActionIndex = action.Index;
                record.Code = action.ActionType;
                record.Title = detail.Title;
                record.Description = detail.Note;
                // Weight, Rating and Price arrive as fractions and are stored as percentages, so
                // 0.42 becomes 42.
                record.Weight = equity.Weight * 100;
                record.Rating = equity.Average * 100;
                record.Price = detail.Margin * 100;
                record.Amount = detail.SuggestedAmount;
                record.Ratio = detail.Ratio;
                record.Tags.AddRange(advices);
                // The tags are copied into the record before the list is cleared, so the record
                // keeps them.
                advices.Clear();
                context.Results.Add(record);
            }
        }

        // HandRankings for the board up to the street: each holding's share of all holdings that
        // make at least as strong a hand.
        private void RankHands(HandContext context, int street)
        {
            // Joins board entries 0 through street into one string of two-character cards, rank
            // followed by suit.
            string board = string.Concat(context.BoardCards.Take(street + 1));
            List<int> cards = new List<int>();
            for (int i = 0; i < board.Length / 2; i++)
            {
                // Each card is read from a rank character and the suit character after it.
                cards.Add(HandEvaluator.ParseCard(board[2 * i], board[2 * i + 1]));
            }
            List<KeyValuePair<string, int>> holdings = new List<KeyValuePair<string, int>>();
            // Visits each unordered pair of the 52 cards once, with a below b. Pairs that use a
            // board card are skipped.
            for (int a = 0; a < 52; a++)
            {
                for (int b = a + 1; b < 52; b++)
                {
                    string first = "" + RankTables.CardRanks[a] + RankTables.CardSuits[a];
                    string second = "" + RankTables.CardRanks[b] + RankTables.CardSuits[b];
                    int cardA = HandEvaluator.ParseCard(first[0], first[1]), cardB = HandEvaluator.ParseCard(second[0], second[1]);
                    if (cards.Contains(cardA) || cards.Contains(cardB))
                    {
                        continue;
                    }
                    List<int> hand = new List<int>(cards) { cardA, cardB };
                    // Each holding is scored together with the board cards through
                    // CardUtils.Evaluate over the combined list.
                    holdings.Add(new KeyValuePair<string, int>(first + second, CardUtils.Evaluate(hand, hand.Count)));
                }
            }
            // Sorting is ascending by score. Equity treats a lower score as the stronger hand, so
            // the strongest holdings come first.
            holdings.Sort((x, y) => x.Value.CompareTo(y.Value));
            context.HandRankings = new Hashtable();
            for (int i = 0; i < holdings.Count; i++)
            {
                int atLeast = i;
                // Moves atLeast to the last holding that shares this score, so equal hands all get
                // the same share. Scores of 10, 20 and 20 give shares 1/3, 1 and 1.
                while (atLeast + 1 < holdings.Count && holdings[atLeast + 1].Value == holdings[i].Value)
                {
                    atLeast++;
                }
                float share = (atLeast + 1) / (float)holdings.Count;
                string key = holdings[i].Key;
                context.HandRankings[key] = share;
                // The key is also stored with its two cards swapped, so a lookup works whichever
                // card is written first.
                context.HandRankings[key.Substring(2, 2) + key.Substring(0, 2)] = share;
            }
            // Holdings that use a board card cannot be held; they rank last.
            for (int a = 0; a < 52; a++)
            {
                for (int b = 0; b < 52; b++)
                {
                    string key = "" + RankTables.CardRanks[a] + RankTables.CardSuits[a] + RankTables.CardRanks[b] + RankTables.CardSuits[b];
                    if (a != b && !context.HandRankings.ContainsKey(key))
                    {
                        // Every ordered pair of distinct cards that is still missing uses a board
                        // card. Giving it 1, the largest share, places it after all holdings that
                        // can be held.
                        context.HandRankings[key] = 1f;
                    }
                }
            }
        }

        private static bool IsAggressive(ActionRecord action)
        {
            // An action counts as a bet or raise only when it puts in chips beyond the pending
            // call. Facing a call of 50, an amount of 150 qualifies and an amount of 50 does not.
            return action.Amount > action.PendingCall && action.Amount > 0;
        }

        private static bool IsCheck(ActionRecord action)
        {
            // A zero amount counts as a check only when nothing is owed. A zero amount against a
            // pending call fails this test.
            return action.Amount == 0 && action.PendingCall <= 0;
        }

        private static int Chips(Hashtable table, string name)
        {
            return (int)Convert.ToDouble(table[name]);
        }

        private static PlayerState Player(HandContext context, string name)
        {
            // A null name yields null. A name not in Players also yields null, through the as
            // cast.
            return name == null ? null : context.Players[name] as PlayerState;
        }

        // Postflop acting order: small blind 0, big blind 1, then the preflop order up to the button.
        private static int PostflopOrder(HandContext context, string name)
        {
            // Turns Position into an acting index. With six players, positions 4, 5 and 0 become
            // 0, 1 and 2.
            return (Player(context, name).Position + 2) % context.Players.Count;
        }

        private static string Board(HandContext context, int street)
        {
            // Skips entry 0 and takes at most three later entries, so street 1 gives the flop and
            // street 3 gives flop, turn and river. Streets below 1 give an empty string.
            return string.Concat(context.BoardCards.Skip(1).Take(Math.Max(0, Math.Min(street, 3))));
        }

        private static HandEvaluationResult EvaluateHolding(HandContext context, string holding, int street)
        {
            // The holding must be four characters, two per card.
            return HandEvaluator.EvaluateHand(context, street, holding.Substring(0, 2), holding.Substring(2, 2));
        }

        private string FormatNumber(double value, int digits, object provider)
        {
            // A provider that is not an IFormatProvider falls back to the current culture. Two
            // digits turn 3.14159 into "3.14".
            return value.ToString("F" + digits, provider as IFormatProvider ?? CultureInfo.CurrentCulture);
        }

        private int RandomInt(int minimum, int maximum)
        {
            // The upper bound is exclusive, as in Random.Next.
            return RandomSource.Next(minimum, maximum);
        }

        // ---- players and actions ----

        private bool HasPlayerStats(HandContext context, string name)
        {
            // LoadPlayerStats should be called only after this check. A missing name makes the
            // Hashtable indexer return null, which sets Statistics to null.
            return context.PlayerDatabase.ContainsKey(name);
        }

        // Loads the player's stats from the player database.
        private void LoadPlayerStats(HandContext context, string name)
        {
            Player(context, name).Statistics = context.PlayerDatabase[name] as PokerHandStatistics.HandStatistics;
        }

        private int CountActivePlayers(HandContext context, ActionRecord action)
        {
            // Counts the entries flagged true. Players who have folded stay in the table with
            // false.
            return action.ActivePlayers.Values.Cast<bool>().Count(active => active);
        }

        /// <summary>The players still in at the action, by position: the actor's opponents, or with includeActor everyone.</summary>
        private List<PlayerState> GetOpponents(HandContext context, ActionRecord action, bool includeActor)
        {
            List<PlayerState> opponents = new List<PlayerState>();
            foreach (string name in action.ActivePlayers.Keys)
            {
                // The actor is left out unless includeActor is set. Inactive players are always
                // left out.
                if ((bool)action.ActivePlayers[name] && (includeActor || name != action.PlayerName))
                {
                    opponents.Add(Player(context, name));
                }
            }
            // The result is sorted by raw Position, not by postflop order.
            return opponents.OrderBy(player => player.Position).ToList();
        }

        private IEnumerable<ActionRecord> GetPreviousActions(HandContext context, ActionRecord action)
        {
            // Returns the same street's actions that come before this one, matched by reference.
            // An action that is not in the list yields the whole street. ToList takes a copy at
            // the time of the call.
            return context.StreetActions[action.Street].TakeWhile(previous => previous != action).ToList();
        }

        private bool HasPositionOver(HandContext context, string name, string other)
        {
            // A strictly higher postflop index means the player acts later, so two players never
            // both have position over each other.
            return PostflopOrder(context, name) > PostflopOrder(context, other);
        }

        private bool HasPostedDeadMoney(HandContext context, string name)
        {
            // Only checks that the name is seated. Whenever there is dead money, every seated
            // player passes.
            return context.DeadMoney > 0 && context.Players.ContainsKey(name);
        }

        private int GetCallAmount(HandContext context, string name, ActionRecord action)
        {
            // The largest current bet minus the player's own bet. Bets of 100 and 40, with the
            // player on 40, give a call of 60. Bets must hold at least one entry for Max to
            // succeed.
            return action.Bets.Values.Cast<object>().Max(bet => (int)Convert.ToDouble(bet)) - Chips(action.Bets, name);
        }

        private int GetRemainingStack(HandContext context, string name, ActionRecord action)
        {
            // Stack is reduced by both earlier contributions and the current bet. A stack of 1000
            // with 200 contributed and 50 bet leaves 750.
            return Player(context, name).Stack - Chips(action.Contributions, name) - Chips(action.Bets, name);
        }

        // The most the player can put in: his chips behind, up to what the deepest live opponent has.
        private int GetMaxBet(HandContext context, string name, ActionRecord action)
        {
            // Each live opponent counts chips behind plus the current bet. With no live opponent
            // the default 0 wins, so GetMaxBet returns at most 0.
            int deepest = GetOpponents(context, action, false).Select(player => GetRemainingStack(context, player.Name, action) + Chips(action.Bets, player.Name)).DefaultIfEmpty(0).Max();
            // Caps the player's own total at the deepest opponent's. An own total of 800 against
            // opponents holding 500 and 1200 gives 800.
            return Math.Min(GetRemainingStack(context, name, action) + Chips(action.Bets, name), deepest);
        }

        private PlayerState GetAggressor(HandContext context, ActionRecord action)
        {
            // An empty LastRaiser is mapped to null before the lookup, so no raiser gives null.
            return Player(context, action.LastRaiser == "" ? null : action.LastRaiser);
        }

        private PlayerState FindStreetAggressor(HandContext context, ActionRecord action, int street)
        {
            // Finds the last bet or raise on the given street before this action. When the action
            // belongs to a different street, TakeWhile never meets it and the whole street is
            // searched.
            ActionRecord last = context.StreetActions[street].TakeWhile(previous => previous != action).LastOrDefault(IsAggressive);
            return last == null ? null : Player(context, last.PlayerName);
        }

        private PlayerState FindPreflopAggressor(HandContext context, ActionRecord action) { return FindStreetAggressor(context, action, 0); }

        private PlayerState FindFlopAggressor(HandContext context, ActionRecord action) { return FindStreetAggressor(context, action, 1); }

        private PlayerState FindTurnAggressor(HandContext context, ActionRecord action) { return FindStreetAggressor(context, action, 2); }

        private PlayerState FindRiverAggressor(HandContext context, ActionRecord action) { return FindStreetAggressor(context, action, 3); }

        /// <summary>Whether the player made the last bet or raise preflop (or, when laterStreets, of the hand so far).</summary>
        private bool HasInitiative(HandContext context, PlayerState player, bool laterStreets)
        {
            ActionRecord last = null;
            for (int street = 0; street <= (laterStreets ? 3 : 0); street++)
            {
                // The ?? keeps the earlier street's aggressor when a later street has no bet, so
                // the result is the last aggressor across the streets scanned. StreetActions must
                // hold index 3 when laterStreets is set.
                last = context.StreetActions[street].LastOrDefault(IsAggressive) ?? last;
            }
            return player != null && last != null && last.PlayerName == player.Name;
        }

        /// <summary>An earlier raiser preflop before this action: whether he sits behind the actor, and his raise.</summary>
        private bool TryFindOpener(HandContext context, ActionRecord action, out bool behind, out int amount)
        {
            // Looks for the first bet or raise in the hand's full action list before this action,
            // not only in the preflop list.
            ActionRecord opener = context.Actions.TakeWhile(previous => previous != action).FirstOrDefault(IsAggressive);
            behind = opener != null && HasPositionOver(context, opener.PlayerName, action.PlayerName);
            // The raise size adds the opener's own entry in his record's Bets table to the amount
            // he put in.
            amount = opener == null ? 0 : opener.Amount + Chips(opener.Bets, opener.PlayerName);
            return opener != null;
        }

        private bool HasActed(HandContext context, string name)
        {
            // Skips street 0, so only postflop actions count.
            return context.StreetActions.Skip(1).Any(list => list.Any(action => action.PlayerName == name));
        }

        private bool HasBetOnStreet(HandContext context, string name, int street)
        {
            return context.StreetActions[street].Any(action => action.PlayerName == name && IsAggressive(action));
        }

        private bool IsCheckedTo(HandContext context, ActionRecord action, bool includeActor)
        {
            // With includeActor false, the actor's own earlier actions on the street are ignored.
            // With no earlier actions, All returns true.
            return GetPreviousActions(context, action).All(previous => IsCheck(previous) || (!includeActor && previous.PlayerName == action.PlayerName));
        }

        private bool WasFlopCheckedThrough(HandContext context)
        {
            // An empty flop list returns false, so a flop that was never played is not treated as
            // checked through.
            return context.StreetActions[1].Count > 0 && context.StreetActions[1].All(IsCheck);
        }

        // ---- position ----

        /// <summary>The actor acts last postflop among the players still in at this action.</summary>
        private bool IsInPosition(HandContext context, ActionRecord action)
        {
            // With no live opponents, All returns true.
            return GetOpponents(context, action, false).All(player => HasPositionOver(context, action.PlayerName, player.Name));
        }

        /// <summary>The player acts after every opponent who saw the flop (or, when preflopOnly is false, who is in at the last action).</summary>
        private bool IsInPosition(HandContext context, PlayerState player, bool atFlop)
        {
            // Uses the first flop action when atFlop is set and the flop was played. Otherwise it
            // uses the last action of the last street that has any. At least one street must have
            // actions, or Last throws.
            ActionRecord reference = atFlop && context.StreetActions[1].Count > 0 ? context.StreetActions[1][0] : context.StreetActions.Last(list => list.Count > 0).Last();
            return reference.ActivePlayers.Keys.Cast<string>().Where(name => name != player.Name && (bool)reference.ActivePlayers[name]).All(name => HasPositionOver(context, player.Name, name));
        }

        private bool IsLastToAct(HandContext context, ActionRecord action)
        {
            return IsInPosition(context, action);
        }

        private bool IsHeadsUp(HandContext context)
        {
            List<ActionRecord> flop = context.StreetActions[1];
            // Counts the live players at the first flop action. Folds later in the flop do not
            // change the result.
            return flop.Count > 0 && CountActivePlayers(context, flop[0]) == 2;
        }

        private bool CanApplyAdvice(HandContext context, ActionRecord action)
        {
            return CountActivePlayers(context, action) == 2;
        }

        /// <summary>
        /// At the street's first action the effective stack (the hero's, or the first actor's,
        /// against the deepest live opponent) is at least the given percent of the pot.
        /// </summary>
        private bool IsDeepStacked(HandContext context, int percentOfPot, int street, bool hero)
        {
            if (context.StreetActions[street].Count == 0)
            {
                return false;
            }
            ActionRecord first = context.StreetActions[street][0];
            string name = hero ? context.HeroName : first.PlayerName;
            // The pot is the sum of earlier contributions and current bets over the players in
            // Contributions.
            int pot = first.Contributions.Keys.Cast<string>().Sum(player => Chips(first.Contributions, player) + Chips(first.Bets, player));
            // Includes the first actor among the opponents, then drops the chosen player. When
            // hero is set, the first actor can count as the deepest opponent.
            int deepest = GetOpponents(context, first, true).Where(p => p.Name != name).Select(p => GetRemainingStack(context, p.Name, first)).DefaultIfEmpty(0).Max();
            // The comparison uses long arithmetic so large stacks times percentages do not
            // overflow. A pot of 200, an effective stack of 150 and 75 percent give 15000 against
            // 15000, which is true.
            return Math.Min(GetRemainingStack(context, name, first), deepest) * 100L >= (long)percentOfPot * pot;
        }

        private bool MatchesBoardTexture(HandContext context, ActionRecord action, string[] playerTypes)
        {
            // Player types are lowercased before the lookup, so entries in playerTypes match only
            // when they are lowercase.
            return GetOpponents(context, action, false).Any(player => playerTypes.Contains(PlayerState.GetPlayerType(context.PlayerDatabase, player).ToLower()));
        }

        /// <summary>The actor's equity is above every live opponent's.</summary>
        private bool ShouldValueBet(ActionRecord action, HandContext context, Hashtable equities)
        {
            float own = (equities[action.PlayerName] as EquityRecord).Equity;
            // Equity must be strictly higher, so a tie with any opponent fails. With no live
            // opponents, All returns true.
            return GetOpponents(context, action, false).All(player => own > (equities[player.Name] as EquityRecord).Equity);
        }

        // ---- board ----

        private bool IsBoardPaired(HandContext context, int street)
        {
            // Evaluates the board alone. Any board rank other than kNoPair counts, so a board with
            // two pair or trips also counts.
            return HandEvaluator.EvaluateBoard(context, street, false).Rank != postflophand.kNoPair;
        }

        /// <summary>The board so far is paired; pairedOnFlop tells whether the flop itself was.</summary>
        private bool IsBoardPaired(HandContext context, out bool pairedOnFlop)
        {
            // Street 1 looks at the flop only and street 3 at the whole board, so pairedOnFlop can
            // be false while the return is true.
            pairedOnFlop = IsBoardPaired(context, 1);
            return IsBoardPaired(context, 3);
        }

        private bool IsFlushPossible(HandContext context, int street, bool draw)
        {
            string board = Board(context, street);
            // Odd positions in the board string are suits. A draw needs two cards of one suit and
            // a made flush needs three.
            return "shdc".Any(suit => board.Where((c, i) => i % 2 == 1 && c == suit).Count() >= (draw ? 2 : 3));
        }

        private bool IsStraightPossible(HandContext context, int street, bool draw)
        {
            string board = Board(context, street);
            HashSet<int> ranks = new HashSet<int>();
            for (int i = 0; i < board.Length; i += 2)
            {
                int rank = RankTables.RankOrder.IndexOf(board[i].ToString());
                ranks.Add(rank);
                // Rank index 12 is also entered as -1, so it can fill the low end of a window.
                if (rank == 12) ranks.Add(-1);
            }
            // Each window covers five consecutive indices starting at low. Rank indices 3, 4 and 6
            // fall in the window starting at 2, which holds three ranks.
            for (int low = -1; low <= 8; low++)
            {
                if (ranks.Count(rank => rank >= low && rank <= low + 4) >= (draw ? 2 : 3)) return true;
            }
            return false;
        }

        /// <summary>The flop allows draws; veryWet when it allows both kinds, or is one suit.</summary>
        private bool IsDrawHeavyBoard(HandContext context, out bool veryWet)
        {
            // The flush flag needs only two cards of a suit, while the straight flag needs three
            // ranks inside one window.
            bool flush = IsFlushPossible(context, 1, true), straight = IsStraightPossible(context, 1, false);
            veryWet = (flush && straight) || IsFlushPossible(context, 1, false);
            return flush || straight;
        }

        /// <summary>The turn pairs nothing, adds no flush card and comes below the flop's top card.</summary>
        private bool IsTurnBlank(HandContext context)
        {
            string flop = context.BoardCards[1], turn = context.BoardCards[2];
            // A turn entry shorter than a card means the turn was not dealt.
            if (turn.Length < 2)
            {
                return false;
            }
            // Finds the highest rank index among the three flop cards.
            int top = Enumerable.Range(0, 3).Max(i => RankTables.RankOrder.IndexOf(flop[2 * i].ToString()));
            // Rank characters sit at even positions and suits at odd ones. The turn must share
            // neither its rank nor its suit with any flop card and must rank below the top card.
            return !flop.Where((c, i) => i % 2 == 0).Contains(turn[0]) && !flop.Where((c, i) => i % 2 == 1).Contains(turn[1])
                && RankTables.RankOrder.IndexOf(turn[0].ToString()) < top;
        }

        /// <summary>The number of suits with two or more cards on the board so far.</summary>
        private int CountFlushCards(HandContext context)
        {
            string board = Board(context, 3);
            // A suit counts once however many cards it has beyond two, so a board with three
            // spades and two hearts gives 2.
            return "shdc".Count(suit => board.Where((c, i) => i % 2 == 1 && c == suit).Count() >= 2);
        }

        /// <summary>The rank-th highest card of the board up to the street, or null.</summary>
        private string FindBoardCard(HandContext context, int street, int rank)
        {
            string board = Board(context, street);
            // Cards are sorted by rank index, highest first. The stable sort keeps board order
            // between equal ranks.
            List<string> cards = Enumerable.Range(0, board.Length / 2).Select(i => board.Substring(2 * i, 2)).OrderByDescending(card => RankTables.RankOrder.IndexOf(card[0].ToString())).ToList();
            // Rank is 1-based, so 1 gives the highest card. Values outside the board's card count
            // give null.
            return rank >= 1 && rank <= cards.Count ? cards[rank - 1] : null;
        }

        // ---- holdings ----

        private bool HasDraw(HandContext context, string name, int street)
        {
            string cards = Player(context, name).HoleCards;
            // Without both hole cards known, the method reports no draw.
            if (cards.Length != 4) return false;
            HandEvaluationResult result = EvaluateHolding(context, cards, street);
            return result.HasFlushDraw || result.HasStraightDraw;
        }

        private bool HasOnlyOnePair(HandContext context, string first, string second, int street)
        {
            return EvaluateHolding(context, first + second, street).Rank == postflophand.kPair;
        }

        private bool HasTopPair(HandContext context, string first, string second, int street)
        {
            HandEvaluationResult result = EvaluateHolding(context, first + second, street);
            return result.Rank == postflophand.kPair && result.RankStrength == 1;
        }

        private bool HasOvercard(HandContext context, int street, string first, string second)
        {
            return EvaluateHolding(context, first + second, street).OverCards > 0;
        }

        /// <summary>A hole card pairs a board card up to the street; pairCard is its rank.</summary>
        private bool HasPairWithBoard(HandContext context, string first, string second, int street, bool firstOnly, bool topOnly, out string pairCard, bool secondOnly, bool pocketToo)
        {
            string board = Board(context, street);
            List<char> ranks = board.Where((c, i) => i % 2 == 0).ToList();
            pairCard = null;
            foreach (string card in new[] { first, second })
            {
                // firstOnly ignores the second card and secondOnly ignores the first.
                if ((firstOnly && card == second) || (secondOnly && card == first)) continue;
                // The top-card lookup runs only after a rank match, so the board cannot be empty
                // at that point.
                if (ranks.Contains(card[0]) && (!topOnly || card[0] == FindBoardCard(context, street, 1)[0]))
                {
                    pairCard = card[0].ToString();
                    return true;
                }
            }
            // A pocket pair counts only when pocketToo is set, and only after neither card paired
            // the board.
            if (pocketToo && first[0] == second[0])
            {
                pairCard = first[0].ToString();
                return true;
            }
            return false;
        }

        /// <summary>The holding draws to a flush or straight on the board so far.</summary>
        private bool IsDrawingHand(HandContext context, PlayerState target, string holding, PlayerState linked, bool secondMatch, bool thirdMatch, bool isAggressor, bool afterSecond, bool afterThird, bool aggressiveLine)
        {
            // Uses the flop when the turn is empty and the turn otherwise, so river cards are
            // never considered.
            int street = context.BoardCards[2] == "" ? 1 : 2;
            HandEvaluationResult result = EvaluateHolding(context, holding, street);
            return result.HasFlushDraw || result.HasStraightDraw;
        }

        /// <summary>The starting hands of the target's range: the best share of hands his range holds.</summary>
        private List<string> BuildTrainingHands(HandContext context, PlayerState target, PlayerState linked, bool secondMatch, bool thirdMatch, bool isAggressor, bool afterSecond, bool afterThird, bool aggressiveLine)
        {
            // Aggressors are ranked with the raise table and others with the call table.
            Hashtable table = isAggressor ? HandContext.RaiseRankTable : HandContext.CallRankTable;
            // Keeps hands whose table value is at most the target's range, with a floor of 0.01,
            // so a range of 0 still keeps the hands valued at 0.01 or less.
            return table.Keys.Cast<string>().Where(hand => (float)table[hand] <= Math.Max(target.Range, 0.01f)).ToList();
        }

        /// <summary>Every holding of the listed hands ("AKs", "AKo", "QQ" or "AhKd") that uses no known card.</summary>
        private List<string> ExpandHands(List<string> hands, HandContext context)
        {
            List<string> holdings = new List<string>();
            // A null list gives an empty result rather than an exception.
            if (hands == null) return holdings;
            // Dead cards are the hero's hole cards and the board through the river.
            string dead = (Player(context, context.HeroName).HoleCards ?? "") + Board(context, 3);
            foreach (string hand in hands)
            {
                foreach (string first in "shdc".Select(s => hand[0] + s.ToString()))
                {
                    foreach (string second in "shdc".Select(s => hand[1] + s.ToString()))
                    {
                        bool suited = first[1] == second[1];
                        // For a three-character hand, the suffix 's' keeps suited pairs of cards
                        // and any other suffix keeps offsuit ones. "AKs" yields four holdings and
                        // "AKo" twelve before dead cards are removed.
                        if (first == second || (hand.Length == 3 && suited != (hand[2] == 's')) || (hand.Length == 4 && first + second != hand.Substring(0, 2) + hand.Substring(2, 2)))
                            continue;
                        // For a pair, only one ordering of each two cards is kept. "QQ" yields six
                        // holdings, not twelve.
                        if (hand[0] == hand[1] && string.CompareOrdinal(first, second) > 0)
                            continue;
                        // Drops any holding that shares a card with the dead cards.
                        if (Enumerable.Range(0, dead.Length / 2).Any(i => dead.Substring(2 * i, 2) == first || dead.Substring(2 * i, 2) == second))
                            continue;
                        holdings.Add(first + second);
                    }
                }
            }
            return holdings;
        }

        private int GetCard(string card, int[] deck)
        {
            // Builds the card from the rank's value and a suit flag, which is 4096 shifted left by
            // the suit's index in "shdc".
            return CardUtils.MakeCard((int)RankTables.RankValues[card[0].ToString()], 4096 << "shdc".IndexOf(card[1]));
        }

        private string CardToString(int card, int[] deck)
        {
            // Reverses GetCard by dividing the suit flag by 4096 and taking log base 2 to get the
            // index into "shdc".
            return RankTables.RankNames[CardUtils.GetRank(card)] + "shdc"[(int)Math.Log(CardUtils.GetSuit(card) / 4096, 2)];
        }

        /// <summary>Traces the target's line summary: aggression, street, showdown and kept holdings.</summary>
        private void ApplySummary(HandContext context, double aggression, int street, bool showdown, PlayerState target)
        {
            // Invariant culture keeps the decimal separator the same whatever the current culture
            // is.
            ApplyChange(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4}", target == null ? "" : target.Name, aggression, street, showdown, SettingsTable.Count));
        }

        // ---- preflop decisions with ranges ----

        /// <summary>
        /// The decision after the first raise: the opening decision with its range frequencies
        /// narrowed to the tightest live opponent range and the discount of the folds so far.
        /// </summary>
        private HandRecord EvaluateAgainstRanges(HandContext context, ActionRecord action, Hashtable ranges, float discount)
        {
            HandRecord result = ComputeDecision(context, action);
            // Range values are read as numbers. With no live opponent the tightest range defaults
            // to 1.
            float tightest = GetOpponents(context, action, false).Select(player => (float)Convert.ToDouble(ranges[player.Name])).DefaultIfEmpty(1f).Min();
            // Caps the tightest range at 1 before applying the discount. A tightest range of 0.2
            // and a discount of 0.5 scale every frequency by 0.1.
            float factor = Math.Min(tightest, 1f) * discount;
            result.Pot *= factor;
            result.Stack *= factor;
            result.Bet *= factor;
            return result;
        }

        /// <summary>
        /// Deal-by-deal equity of the actor's cards against each live opponent's range (the best
        /// share of starting hands given in ranges). Average, Maximum and UpperBound are against
        /// the full ranges (all opponents, and the tightest opponent alone: Weight too); Minimum
        /// and LowerBound against their better half; Label names the tightest opponent.
        /// </summary>
        private HandEquityData SimulateEquity(HandContext context, ActionRecord action, Hashtable ranges, int runs, int street)
        {
            HandEquityData result = default(HandEquityData);
            result.Label = "";
            string hole = Player(context, action.PlayerName).HoleCards;
            List<PlayerState> opponents = GetOpponents(context, action, false);
            // Without the actor's cards, an opponent or a positive run count, the result stays
            // default and IsValid stays false.
            if (hole.Length != 4 || opponents.Count == 0 || runs <= 0)
            {
                return result;
            }
            // Label follows the smallest share seen so far and is cleared on a tie. Shares 0.3,
            // 0.2 and 0.2 leave it empty, while 0.2, 0.2 and 0.1 name the third opponent.
            float tightest = float.MaxValue;
            foreach (PlayerState opponent in opponents)
            {
                float share = (float)Convert.ToDouble(ranges[opponent.Name]);
                if (share < tightest)
                {
                    tightest = share;
                    result.Label = opponent.Name;
                }
                else if (share == tightest)
                {
                    result.Label = "";
                }
            }
            // When the tightest range is tied, the head-to-head figure uses the first opponent by
            // Position.
            string target = result.Label != "" ? result.Label : opponents[0].Name;
            string board = Board(context, street);
            float[] full = Equity(context, hole, board, opponents, ranges, 1f, runs, target);
            // The second pass halves each opponent's range share before sampling.
            float[] half = Equity(context, hole, board, opponents, ranges, 0.5f, runs, target);
            // The full-range pass fills several fields with the same two numbers, and the
            // half-range pass fills Minimum and LowerBound.
            result.Average = result.Maximum = result.Variance = full[0];
            result.Weight = result.UpperBound = result.Total = full[1];
            result.Minimum = half[0];
            result.LowerBound = half[1];
            result.IsValid = true;
            return result;
        }

        // [equity against all opponents, equity against the target alone]; wins count 1, ties 1/2.
        private float[] Equity(HandContext context, string hole, string board, List<PlayerState> opponents, Hashtable ranges, float scale, int runs, string target)
        {
            List<int> known = new List<int>();
            // Known cards are the hole cards first, then the board. Later steps rely on that
            // order: Take(2) gives the hole cards and Skip(2) gives the board.
            for (int i = 0; i < (hole + board).Length / 2; i++) known.Add(HandEvaluator.ParseCard((hole + board)[2 * i], (hole + board)[2 * i + 1]));
            Dictionary<string, List<string>> holdings = new Dictionary<string, List<string>>();
            foreach (PlayerState opponent in opponents)
            {
                // Ranges are floored at 0.01 after scaling, so a tiny share still yields some
                // hands.
                float share = Math.Max((float)Convert.ToDouble(ranges[opponent.Name]) * scale, 0.01f);
                // Opponent holdings always come from the call table, whatever their earlier
                // actions were.
                holdings[opponent.Name] = ExpandHands(HandContext.CallRankTable.Keys.Cast<string>().Where(hand => (float)HandContext.CallRankTable[hand] <= share).ToList(), context);
            }
            double all = 0, alone = 0;
            // The deck array is allocated once and refilled by FillDeck on each run.
            int[] deck = new int[52];
            for (int run = 0; run < runs; run++)
            {
                List<int> used = new List<int>(known);
                Dictionary<string, int[]> dealt = new Dictionary<string, int[]>();
                foreach (PlayerState opponent in opponents)
                {
                    List<string> list = holdings[opponent.Name];
                    // Up to 20 random picks are tried for a holding free of used cards. If none
                    // fits, that opponent is left out of this run.
                    for (int attempt = 0; attempt < 20 && list.Count > 0; attempt++)
                    {
                        string pick = list[RandomSource.Next(list.Count)];
                        int a = GetCard(pick.Substring(0, 2), deck), b = GetCard(pick.Substring(2, 2), deck);
                        if (!used.Contains(a) && !used.Contains(b))
                        {
                            used.Add(a);
                            used.Add(b);
                            dealt[opponent.Name] = new[] { a, b };
                            break;
                        }
                    }
                }
                CardUtils.FillDeck(deck);
                List<int> rest = deck.Where(card => !used.Contains(card)).ToList();
                // Starts from the known board cards and deals random unused cards until there are
                // five.
                List<int> fullBoard = known.Skip(2).ToList();
                while (fullBoard.Count < 5)
                {
                    int index = RandomSource.Next(rest.Count);
                    fullBoard.Add(rest[index]);
                    rest.RemoveAt(index);
                }
                // Scores the hole cards plus the five board cards. A lower score is the stronger
                // hand.
                short own = CardUtils.Evaluate(known.Take(2).Concat(fullBoard).ToList(), 7);
                short best = short.MaxValue;
                int tied = 0;
                foreach (KeyValuePair<string, int[]> hand in dealt)
                {
                    short value = CardUtils.Evaluate(hand.Value.Concat(fullBoard).ToList(), 7);
                    // A new best score resets the tie count, and the next line then counts that
                    // hand, so tied ends as the number of opponents on the best score.
                    if (value < best) { best = value; tied = 0; }
                    if (value == best) tied++;
                    // The head-to-head tally adds 1 for a win and 0.5 for a tie, and only in runs
                    // where the target was dealt a holding.
                    if (hand.Key == target) alone += own < value ? 1 : own == value ? 0.5 : 0;
                }
                // A tie with the best opponents earns an equal share. Tying two opponents adds
                // 1/3. With no opponent dealt, best stays at short.MaxValue and the run counts as
                // a win.
                all += own < best ? 1 : own == best ? 1.0 / (tied + 1) : 0;
            }
            // Both tallies are divided by the full run count, including runs in which the target
            // was not dealt.
            return new[] { (float)(all / runs), (float)(alone / runs) };
        }
    }
}
