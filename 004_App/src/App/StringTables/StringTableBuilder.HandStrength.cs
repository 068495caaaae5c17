/*
 * Reads a hand's recorded actions and board cards to answer yes/no questions about betting on one
 * street, pick out board ranks, and score a holding. The action helpers walk
 * `context.StreetActions[street]` (or `context.Actions` for the whole hand) in order and compare
 * `ActionType` against exact lowercase strings. The board helpers take the flop from the
 * six-character `BoardCards[1]`, add the turn from `BoardCards[2]` and the river from
 * `BoardCards[3]`, and compare ranks by the position of each card's first character in
 * `CardTables.RankTables.rank`. `MedianRankMatches` and `TopRankMatches` build on the board
 * helpers, and `CalculateHandScore` turns an evaluator result into a score from 0 to 21.
 */
using System;
using System.Collections.Generic;

namespace App.StringTables
{
    internal partial class StringTableBuilder
    {
        /// <summary>
        /// Returns true as soon as any action on the street is a "bet" made by someone whose name
        /// differs from the player's; the player's own bets are ignored.
        /// </summary>
        private bool HasOtherPlayerAction(Game.HandContext context, PlayerModels.PlayerState player, int street)
        {
            foreach (ActionModels.ActionRecord action in context.StreetActions[street])
                if (!player.Name.Equals(action.PlayerName) && action.ActionType.Equals("bet"))
                    return true;
            return false;
        }

        /// <summary>
        /// Returns true once a "call" follows at least two "crbet" actions on the street; calls
        /// seen before the second crbet do not count. For example, crbet, call, crbet, call returns
        /// true at the fourth action.
        /// </summary>
        private bool HasBetBetCall(Game.HandContext context, int street)
        {
            bool bHand1 = false;
            bool bHand2 = false;

            foreach (ActionModels.ActionRecord action in context.StreetActions[street])
            {
                if (action.ActionType.Equals("crbet"))
                {
                    // The first crbet sets `bHand1` and any later one sets `bHand2`, so `bHand2`
                    // means two or more have been seen.
                    if (bHand1)
                        bHand2 = true;
                    else
                        bHand1 = true;

                }

                else if (action.ActionType.Equals("call"))
                    if (bHand2)
                        return true;
            }
            return false;
        }

        /// <summary>
        /// Only the player's own actions are scanned, so other players acting between the check and
        /// the bet do not reset the flag.
        /// </summary>
        private bool PlayerCheckedThenBet(Game.HandContext context, PlayerModels.PlayerState player, int street)
        {
            bool check = false;

            foreach (ActionModels.ActionRecord action in context.StreetActions[street])
            {
                if (action.PlayerName.Equals(player.Name))
                {
                    if (action.ActionType.Equals("check"))
                        check = true;
                    else
                    {
                        if (check && action.ActionType.Equals("bet"))
                            return true;
                        // Any non-check action by the player clears the flag, so check, call, bet
                        // returns false, while check, check, bet returns true.
                        check = false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// `NumberOfcards` 1 uses the flop only, 2 or more adds `BoardCards[2]`, and 3 or more also
        /// adds `BoardCards[3]`. The turn and river strings are added whole rather than cut to two
        /// characters.
        /// </summary>
        private string GetHighestRank(Game.HandContext context, int NumberOfcards)
        {
            string Card = null;
            // The flop is one string with two characters per card and the rank character first, so
            // cards sit at offsets 0, 2 and 4.
            string Card1 = context.BoardCards[1].Substring(0, 2);
            string Card2 = context.BoardCards[1].Substring(2, 2);
            string Card3 = context.BoardCards[1].Substring(4, 2);
            string Card4 = (NumberOfcards >= 2) ? context.BoardCards[2] : null;
            string Card5 = (NumberOfcards >= 3) ? context.BoardCards[3] : null;
            List<string> cards = new List<string>();
            cards.Add(Card1);
            cards.Add(Card2);
            cards.Add(Card3);

            if (Card4 != null)
                cards.Add(Card4);

            if (Card5 != null)
                cards.Add(Card5);

            foreach (string card in cards)
            {
                // The first card seeds the result, and a later card replaces it only when its rank
                // has a strictly larger index in the rank table, so on a tie the earlier card is
                // kept.
                if (Card == null)
                    Card = card;
                else if (CardTables.RankTables.rank.IndexOf(card[0].ToString()) > CardTables.RankTables.rank.IndexOf(Card[0].ToString()))
                    Card = card;
            }
            return Card;
        }

        /// <summary>
        /// True when the player has a "bet" on the street whose `Amount` is at least the value
        /// `GetAmountToCall` gives for that player and action.
        /// </summary>
        private bool HasPotOddsCall(Game.HandContext context, PlayerModels.PlayerState player, int street)
        {
            foreach (ActionModels.ActionRecord action in context.StreetActions[street])
                if (action.PlayerName.Equals(player.Name) && action.ActionType.Equals("bet") && GetAmountToCall(context, player.Name, action) <= action.Amount)
                    return true;
            return false;
        }

        /// <summary>
        /// Returns true as soon as any action of type "fold" appears on the street, from any
        /// player.
        /// </summary>
        private bool HasAllInAction(Game.HandContext context, PlayerModels.PlayerState player, int street)
        {
            foreach (ActionModels.ActionRecord action in context.StreetActions[street])
                if (action.ActionType.Equals("fold"))
                    return true;
            return false;
        }

        /// <summary>
        /// Counts every "bet" and "call" on the street regardless of who made it. Two or more gives
        /// true, so bet then call qualifies but a lone bet does not.
        /// </summary>
        private bool HasMultipleRaises(Game.HandContext context, int street)
        {
            int nCalPlusBet = 0;
            foreach (ActionModels.ActionRecord action in context.StreetActions[street])
                if (action.ActionType.Equals("bet") || action.ActionType.Equals("call"))
                    nCalPlusBet++;

            return nCalPlusBet > 1;
        }

        /// <summary>
        /// Collects the board cards up to `street` (2 adds the turn, 3 adds the river), keeps the
        /// card whose rank has the lowest rank-table index, and returns it only if no other board
        /// card shares that rank.
        /// </summary>
        private string GetUniqueTopRank(Game.HandContext context, int street)
        {
            List<string> cards = new List<string>();
            cards.Add(context.BoardCards[1].Substring(0, 2));
            cards.Add(context.BoardCards[1].Substring(2, 2));
            cards.Add(context.BoardCards[1].Substring(4, 2));
            if (street >= 2)
                cards.Add(context.BoardCards[2].Substring(0, 2));

            if (street >= 3)
                cards.Add(context.BoardCards[3].Substring(0, 2));

            string sHigh = cards[0];
            foreach (string card in cards)
            {
                int ind1 = CardTables.RankTables.rank.IndexOf(card[0].ToString());
                int ind2 = CardTables.RankTables.rank.IndexOf(sHigh[0].ToString());
                // The comparison is strict, so on equal ranks the earlier card stays in `sHigh`;
                // the count below then turns that tie into null.
                if (ind1 < ind2)
                    sHigh = card;
            }
            int nCount = 0;
            foreach (string card in cards)
                if (card[0].Equals(sHigh[0]))
                    nCount++;
            if (nCount == 1)
                return sHigh;
            else
                return null;
        }

        /// <summary>
        /// Sorts the board's distinct ranks by rank-table index, drops the first and the last, and
        /// keeps only those middle ranks that appear once on the board. Five distinct ranks r1 to
        /// r5 give r2, r3 and r4.
        /// </summary>
        private List<string> GetKickerRanks(Game.HandContext context, int street)
        {
            List<string> cards = new List<string>();
            cards.Add(context.BoardCards[1].Substring(0, 2));
            cards.Add(context.BoardCards[1].Substring(2, 2));
            cards.Add(context.BoardCards[1].Substring(4, 2));
            if (street >= 2)
                cards.Add(context.BoardCards[2].Substring(0, 2));

            if (street >= 3)
                cards.Add(context.BoardCards[3].Substring(0, 2));

            List<string> signs = new List<string>();

            // `signs` holds each rank character once, in the order the ranks first appear on the
            // board.
            foreach (string card in cards)
                if (!signs.Contains(card[0].ToString()))
                    signs.Add(card[0].ToString());

            // A selection sort orders `signs` by ascending rank-table index; each pass swaps the
            // smallest remaining rank into slot i.
            for (int i = 0; i < signs.Count - 1; i++)
            {
                int minIndex = i;
                for (int j = i + 1; j < signs.Count; j++)
                    if (CardTables.RankTables.rank.IndexOf(signs[j]) < CardTables.RankTables.rank.IndexOf(signs[minIndex]))
                        minIndex = j;
                if (minIndex != i)
                {
                    string temp = signs[minIndex];
                    signs[minIndex] = signs[i];
                    signs[i] = temp;
                }
            }

            List<string> values = new List<string>();
            // With two or fewer distinct ranks there is no middle rank, so an empty list is
            // returned.
            if (signs.Count <= 2)
                return new List<string>();
            for (int i = 1; i < signs.Count - 1; i++)
                values.Add(signs[i]);

            // A rank counted on more than one board card is removed. The `i--` after `RemoveAt`
            // keeps the loop from skipping the rank that shifts into slot i.
            for (int i = 0; i < values.Count; i++)
            {
                string card = values[i];
                int nCount = 0;
                foreach (string card2 in cards)
                    if (card2[0].Equals(card[0]))
                        nCount++;
                if (nCount > 1)
                {
                    values.RemoveAt(i);
                    i--;
                }
            }

            return values;
        }

        /// <summary>
        /// Flop-only variant of the rank sort above: it keeps every sorted distinct rank except the
        /// one with the highest index, then drops any rank that appears on more than one flop card.
        /// Three distinct ranks a, b, c in sorted order give a and b.
        /// </summary>
        private List<string> GetFlopKickers(Game.HandContext context)
        {
            List<string> cards = new List<string>();
            cards.Add(context.BoardCards[1].Substring(0, 2));
            cards.Add(context.BoardCards[1].Substring(2, 2));
            cards.Add(context.BoardCards[1].Substring(4, 2));

            List<string> signs = new List<string>();

            foreach (string card in cards)
                if (!signs.Contains(card[0].ToString()))
                    signs.Add(card[0].ToString());

            for (int i = 0; i < signs.Count - 1; i++)
            {
                int minIndex = i;
                for (int j = i + 1; j < signs.Count; j++)
                    if (CardTables.RankTables.rank.IndexOf(signs[j]) < CardTables.RankTables.rank.IndexOf(signs[minIndex]))
                        minIndex = j;
                if (minIndex != i)
                {
                    string temp = signs[minIndex];
                    signs[minIndex] = signs[i];
                    signs[i] = temp;
                }
            }

            List<string> values = new List<string>();
            if (signs.Count < 1)
                return new List<string>();
            for (int i = 0; i < signs.Count - 1; i++)
                values.Add(signs[i]);

            for (int i = 0; i < values.Count; i++)
            {
                string card = values[i];
                int nCount = 0;
                foreach (string card2 in cards)
                    if (card2[0].Equals(card[0]))
                        nCount++;
                if (nCount > 1)
                {
                    values.RemoveAt(i);
                    i--;
                }
            }

            return values;
        }

        /// <summary>
        /// Sorts the board's distinct ranks as the helpers above do and takes the one at index
        /// floor(count / 2). It returns the board card of that rank only if exactly one card has
        /// it, and otherwise null.
        /// </summary>
        private string GetMedianUniqueCard(Game.HandContext context, int street)
        {
            List<string> cards = new List<string>();
            cards.Add(context.BoardCards[1].Substring(0, 2));
            cards.Add(context.BoardCards[1].Substring(2, 2));
            cards.Add(context.BoardCards[1].Substring(4, 2));
            if (street >= 2)
                cards.Add(context.BoardCards[2].Substring(0, 2));

            if (street >= 3)
                cards.Add(context.BoardCards[3].Substring(0, 2));

            List<string> signs = new List<string>();

            foreach (string card in cards)
                if (!signs.Contains(card[0].ToString()))
                    signs.Add(card[0].ToString());

            for (int i = 0; i < signs.Count - 1; i++)
            {
                int minIndex = i;
                for (int j = i + 1; j < signs.Count; j++)
                    if (CardTables.RankTables.rank.IndexOf(signs[j]) < CardTables.RankTables.rank.IndexOf(signs[minIndex]))
                        minIndex = j;
                if (minIndex != i)
                {
                    string temp = signs[minIndex];
                    signs[minIndex] = signs[i];
                    signs[i] = temp;
                }
            }

            // Three distinct ranks give index 1, the true middle. Four give index 2, the later of
            // the two middle ranks, and one gives index 0.
            string sMiddle = signs[(int)Math.Floor((decimal)signs.Count / 2)];
            string sMiddleCard = null;
            int nCount = 0;
            // `sMiddleCard` keeps the last matching card, but it is returned only when the count
            // shows a single match.
            foreach (string card in cards)
                if (card[0].Equals(sMiddle[0]))
                {
                    sMiddleCard = card;
                    nCount++;
                }
            if (nCount == 1)
                return sMiddleCard;
            else
                return null;
        }

        /// <summary>
        /// Counts "deal" actions over the whole hand rather than one street, and is true only when
        /// there is exactly one.
        /// </summary>
        private bool HasSingleDeal(Game.HandContext context)
        {
            int nCount = 0;
            foreach (ActionModels.ActionRecord action in context.Actions)
                if (action.ActionType.Equals("deal"))
                    nCount++;
            return nCount == 1;
        }

        /// <summary>
        /// Only the player's first action on the street decides the result: "call" or "bet" gives
        /// true, and anything else gives false. No action by the player on that street also gives
        /// false.
        /// </summary>
        private bool PlayerCalledOrRaised(Game.HandContext context, PlayerModels.PlayerState player, int street)
        {
            foreach (ActionModels.ActionRecord action in context.StreetActions[street])
                if (action.PlayerName.Equals(player.Name))
                    return action.ActionType.Equals("call") || action.ActionType.Equals("bet");
            return false;
        }

        /// <summary>
        /// Returns true if the player has a "check" and any later "fold" on the street. Once set,
        /// the flag is never cleared, so other actions in between do not matter.
        /// </summary>
        private bool PlayerBetThenCalled(Game.HandContext context, PlayerModels.PlayerState player, int street)
        {
            bool bChecked = false;
            foreach (ActionModels.ActionRecord action in context.StreetActions[street])
                if (action.PlayerName.Equals(player.Name))
                {
                    if (action.ActionType.Equals("check"))
                        bChecked = true;
                    if (bChecked && action.ActionType.Equals("fold"))
                        return true;
                }
            return false;
        }

        /// <summary>
        /// Looks only at the player's first action on the street and is true when it is "bet"; a
        /// player with no action gives false.
        /// </summary>
        private bool PlayerFirstActionIs(Game.HandContext context, PlayerModels.PlayerState player, int street)
        {
            foreach (ActionModels.ActionRecord action in context.StreetActions[street])
                if (action.PlayerName.Equals(player.Name))
                    return action.ActionType.Equals("bet");
            return false;
        }

        /// <summary>
        /// Keeps the name from the last "deal" action in the hand. The result is false when there
        /// is no deal, and otherwise true only if that name equals the player's.
        /// </summary>
        private bool LastActorIsPlayer(Game.HandContext context, PlayerModels.PlayerState player)
        {
            string name = null;
            foreach (ActionModels.ActionRecord action in context.Actions)
                if (action.ActionType.Equals("deal"))
                    name = action.PlayerName;
            return name != null && name.Equals(player.Name);
        }

        /// <summary>
        /// Tracks whether the hero's latest action and the player's latest action on the street are
        /// each "fold", and returns true the first time both are. If the player is the hero, every
        /// one of their actions goes through the hero branch, `fromOpp` is never set, and the
        /// result is false.
        /// </summary>
        private bool HasBetCallPattern(Game.HandContext context, PlayerModels.PlayerState player, int street)
        {
            bool fromHero = false;
            bool fromOpp = false;

            foreach (ActionModels.ActionRecord action in context.StreetActions[street])
            {
                if (action.PlayerName.Equals(context.HeroName))
                {
                    fromHero = action.ActionType.Equals("fold");
                    if (!(fromHero && fromOpp))
                        continue;
                    return true;
                }
                if (action.PlayerName.Equals(player.Name))
                {
                    fromOpp = action.ActionType.Equals("fold");
                    if (fromHero && fromOpp)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when either hole card's rank character equals the rank of the card from
        /// `GetMedianUniqueCard`; a null from that helper gives false.
        /// </summary>
        private bool MedianRankMatches(Game.HandContext context, int street, string card1, string card2)
        {
            string top;
            if ((top = GetMedianUniqueCard(context, street)) != null && (card1[0].Equals(top[0]) || card2[0].Equals(top[0])))
                return true;
            return false;
        }

        /// <summary>
        /// Same test as `MedianRankMatches`, but against the single board card returned by
        /// `GetUniqueTopRank`.
        /// </summary>
        private bool TopRankMatches(Game.HandContext context, int street, string card1, string card2)
        {
            string high;
            if ((high = GetUniqueTopRank(context, street)) != null && (card1[0].Equals(high[0]) || card2[0].Equals(high[0])))
                return true;
            return false;
        }

        /// <summary>
        /// Only the hero's and the player's actions on street i are considered. With `heroBefore`
        /// true, the result is true when the hero calls right after the player's "crcall", or
        /// "crbet" when `countCheck` is set. With `heroBefore` false, it is true when the player
        /// calls right after the hero's "bet", or "check" when `countCheck` is set.
        /// </summary>
        private bool IsCalledAfterAction(Game.HandContext context, int i, PlayerModels.PlayerState player, bool heroBefore, bool countCheck)
        {
            bool flop_b = false, flop_x = false;
            foreach (ActionModels.ActionRecord action in context.StreetActions[i])
                if (action.PlayerName.Equals(context.HeroName) || action.PlayerName.Equals(player.Name))
                {
                    string type = action.ActionType;
                    // Both call tests run before the flags are updated, so each sees only the
                    // action just before it. For example, hero bet then player call, with
                    // `heroBefore` false, returns true at the call.
                    if (flop_x && action.PlayerName.Equals(context.HeroName) && type.Equals("call") && heroBefore)
                        return true;
                    if (flop_b && action.PlayerName.Equals(player.Name) && type.Equals("call") && !heroBefore)
                        return true;

                    if (action.PlayerName.Equals(context.HeroName))
                    {
                        // Each action by one side clears the other side's flag, so the pattern
                        // must be the two actions back to back among these two players.
                        flop_b = type.Equals("bet") || (countCheck && type.Equals("check"));
                        flop_x = false;
                    }
                    else
                    {
                        flop_x = type.Equals("crcall") || (countCheck && type.Equals("crbet"));
                        flop_b = false;
                    }
                }
            return false;
        }

        public List<string> GetSuggestedHands(Game.HandContext context, int i)
        {
            List<string> SplitUni = new List<string>();
            return SplitUni;
        }

        /// <summary>
        /// Converts the two hole cards (four characters) and the flop, or the flop plus the turn,
        /// into evaluator indexes. Any street other than 1 or 2 scores 0.
        /// </summary>
        private int CalculateHandScore(string board, string holeCards, int street)
        {
            Evaluation.BoardAnalysis PostFlop = new Evaluation.BoardAnalysis();
            int[] hero = new int[2];
            int[] boardCards = new int[5];
            hero[0] = HandEvaluation.HandEvaluator.CardIndex(holeCards[0], holeCards[1]);
            hero[1] = HandEvaluation.HandEvaluator.CardIndex(holeCards[2], holeCards[3]);
            if (street == 1)
            {
                if (board != null && board.Length >= 1)
                    boardCards[0] = HandEvaluation.HandEvaluator.CardIndex(board[0], board[1]);
                if (board != null && board.Length >= 3)
                    boardCards[1] = HandEvaluation.HandEvaluator.CardIndex(board[2], board[3]);
                if (board != null && board.Length >= 5)
                    boardCards[2] = HandEvaluation.HandEvaluator.CardIndex(board[4], board[5]);
                // Slots for cards not yet dealt are set to -1. Slots whose board characters are
                // absent keep the array default of 0.
                boardCards[3] = -1;
                boardCards[4] = -1;
            }
            else if (street == 2)
            {
                if (board != null && board.Length >= 1)
                    boardCards[0] = HandEvaluation.HandEvaluator.CardIndex(board[0], board[1]);
                if (board != null && board.Length >= 3)
                    boardCards[1] = HandEvaluation.HandEvaluator.CardIndex(board[2], board[3]);
                if (board != null && board.Length >= 5)
                    boardCards[2] = HandEvaluation.HandEvaluator.CardIndex(board[4], board[5]);
                if (board != null && board.Length >= 7)
                    boardCards[3] = HandEvaluation.HandEvaluator.CardIndex(board[6], board[7]);
                boardCards[4] = -1;
            }
            else
                return 0;
            // A hole card whose index equals one of the board slots ends scoring with 0 before the
            // evaluator runs.
            if (hero[0] == boardCards[0] || hero[0] == boardCards[1] || hero[0] == boardCards[2] || hero[0] == boardCards[3] ||
                hero[1] == boardCards[0] || hero[1] == boardCards[1] || hero[1] == boardCards[2] || hero[1] == boardCards[3])
                return 0;
            // `Evaluate` fills `PostFlop`, and every bonus below is read from its fields.
            HandEvaluation.HandEvaluator.Evaluate(hero[0], hero[1], boardCards[0], boardCards[1], boardCards[2], boardCards[3], boardCards[4], PostFlop);
            int repreHandBonus = 0;
            int strDraw = 0;
            int flushDraw = 0;
            int kicker = 0;
            // The `else` binds to the inner `if`, so both the three-of-a-kind bonus (7 on the
            // flop, 10 on the turn) and the two-pair bonus of 4 need `PairOuts` of at least 3 or a
            // monotone board.
            if (PostFlop.PairOuts >= 3 || PostFlop.IsMonotone)
                if (PostFlop.Rank == Calculator.postflophand.k3ofKind)
                {
                    if (street == 1)
                        repreHandBonus = 7;
                    else if (street == 2)
                        repreHandBonus = 10;
                }
                else if (PostFlop.Rank == Calculator.postflophand.k2Pair)
                    repreHandBonus = 4;

            // Draw points are skipped when the rank is Nothing, quads, a full house or a flush, or
            // when `PairOuts` is 4 or more.
            if (PostFlop.Rank != Calculator.postflophand.Nothing
                && PostFlop.Rank != Calculator.postflophand.k4ofKind && PostFlop.Rank != Calculator.postflophand.kFullHouse
                && PostFlop.Rank != Calculator.postflophand.kFlush && PostFlop.PairOuts < 4)
            {
                // Each of the first two branches gives `strDraw` 9. The extra `flushDraw` is 6
                // when `BackdoorStraightOuts` is not 2 and 3 when it is, and it is withheld for a
                // straight or when `PairOuts` is 3 or more.
                if ((PostFlop.HasFlushDraw && PostFlop.BackdoorStraightOuts != 2) ||
                    (PostFlop.HasStraightDraw && PostFlop.OuterCards == 1 && PostFlop.IsPaired && PostFlop.BackdoorStraightOuts != 2))
                {
                    strDraw = 9;
                    if (PostFlop.Rank != Calculator.postflophand.kStraight && PostFlop.PairOuts < 3)
                        flushDraw = 6;
                }
                else if ((PostFlop.HasFlushDraw && PostFlop.BackdoorStraightOuts == 2) ||
                    (PostFlop.HasStraightDraw && PostFlop.OuterCards == 1 && PostFlop.IsPaired && PostFlop.BackdoorStraightOuts == 2))
                {
                    strDraw = 9;
                    if (PostFlop.Rank != Calculator.postflophand.kStraight && PostFlop.PairOuts < 3)
                        flushDraw = 3;
                }
                else if (PostFlop.HasStraightDraw && PostFlop.OuterCards == 1)
                    strDraw = 9;
                else if (PostFlop.IsPaired && PostFlop.BackdoorStraightOuts != 2 && PostFlop.Rank != Calculator.postflophand.kStraight && PostFlop.PairOuts < 3)
                    flushDraw = 8;
                else if (PostFlop.IsPaired && PostFlop.BackdoorStraightOuts == 2 && PostFlop.Rank != Calculator.postflophand.kStraight && PostFlop.PairOuts < 3)
                    flushDraw = 4;
            }
            // Kicker points: a pair scores 2 at `RankStrength` 2 and 5 at `RankStrength` 1. No
            // pair scores 6 when both `HighCardValue` and `FourOfKindValue` are 0, and 3 when only
            // one of them is.
            if (PostFlop.Rank == Calculator.postflophand.kPair)
            {
                if (PostFlop.RankStrength == 2)
                    kicker = 2;
                else if (PostFlop.RankStrength == 1)
                    kicker = 5;
            }
            else if (PostFlop.Rank == Calculator.postflophand.kNoPair)
            {
                if (PostFlop.HighCardValue == 0 && PostFlop.FourOfKindValue == 0)
                    kicker = 6;
                else if (PostFlop.HighCardValue == 0 || PostFlop.FourOfKindValue == 0)
                    kicker = 3;
            }
            // `PairOuts` of 4 zeroes the kicker, 3 subtracts 2 and 2 subtracts 1, and a monotone
            // board costs one more. For example, a pair at `RankStrength` 1 with `PairOuts` 2, no
            // draws and a non-monotone board scores 5 - 1 = 4.
            if (PostFlop.PairOuts == 4)
                kicker = 0;
            else if (PostFlop.PairOuts == 3)
                kicker -= 2;
            else if (PostFlop.PairOuts == 2)
                kicker -= 1;
            if (PostFlop.IsMonotone)
                kicker -= 1;
            // Keeps the penalties from taking the kicker below zero. On the flop, three of a kind
            // with `PairOuts` 3 and no draws scores 7 + 0 = 7.
            if (kicker < 0)
                kicker = 0;
            // The components are summed and capped at 21.
            return Math.Min(repreHandBonus + strDraw + flushDraw + kicker, 21);
        }
    }
}
