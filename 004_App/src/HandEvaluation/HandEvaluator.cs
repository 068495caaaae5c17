using System;
using System.Collections.Generic;
using HandEvaluationResults;
using IntCards;
using Calculator;
using CardTables;
using Game;
using PlayerModels;

namespace HandEvaluation
{
    /// <summary>
    /// Evaluates hole cards on a board ("Ah" style cards, or the int cards of CardUtils) into a
    /// HandEvaluationResult: the made hand, whether the hole cards make it, and the draws.
    /// </summary>
    internal static class HandEvaluator
    {
        /// <summary>The int card for a rank and suit letter, or -1.</summary>
        public static int ParseCard(char rank, char suit)
        {
            object value = RankTables.RankValues[char.ToUpper(rank).ToString()];
            int suitBit = "shdc".IndexOf(char.ToLower(suit));
            if (value == null || suitBit < 0)
            {
                return -1;
            }
            return CardUtils.MakeCard((int)value, 4096 << suitBit);
        }

        /// <summary>Five board cards (turn and river may be null), then the two hole cards.</summary>
        public static HandEvaluationResult Evaluate(string board1, string board2, string board3, string board4, string board5, string hole1, string hole2)
        {
            HandEvaluationResult result = new HandEvaluationResult();
            Evaluate(Parse(hole1), Parse(hole2), Parse(board1), Parse(board2), Parse(board3), Parse(board4), Parse(board5), result);
            return result;
        }

        /// <summary>The hero's hand (or the board alone) on the board up to the street.</summary>
        public static HandEvaluationResult Evaluate(HandContext context, int street, bool withHole)
        {
            string hole = (context.Players[context.HeroName] as PlayerState).HoleCards;
            return withHole ? EvaluateHand(context, street, hole.Substring(0, 2), hole.Substring(2, 2)) : EvaluateBoard(context, street, false);
        }

        public static HandEvaluationResult EvaluateBoard(HandContext context, int street, bool withKicker)
        {
            return EvaluateHand(context, street, null, null);
        }

        public static HandEvaluationResult EvaluateWithKicker(HandContext context, int street, bool withKicker, string first, string second)
        {
            return EvaluateHand(context, street, first, second);
        }

        public static HandEvaluationResult EvaluateHand(HandContext context, int street, string first, string second)
        {
            string board = "";
            for (int i = 1; i <= street && i < context.BoardCards.Length; i++)
            {
                board += context.BoardCards[i];
            }
            int[] cards = { -1, -1, -1, -1, -1 };
            for (int i = 0; i < board.Length / 2 && i < 5; i++)
            {
                cards[i] = ParseCard(board[2 * i], board[2 * i + 1]);
            }
            HandEvaluationResult result = new HandEvaluationResult();
            Evaluate(Parse(first), Parse(second), cards[0], cards[1], cards[2], cards[3], cards[4], result);
            return result;
        }

        private static int Parse(string card)
        {
            return card == null || card.Length < 2 ? -1 : ParseCard(card[0], card[1]);
        }

        /// <summary>
        /// Fills the result from two hole cards and up to five board cards; -1 marks a missing
        /// card. Draws are counted only while cards are still to come.
        /// </summary>
        public static void Evaluate(int hole1, int hole2, int board1, int board2, int board3, int board4, int board5, HandEvaluationResult result)
        {
            List<int> hole = new List<int>();
            List<int> board = new List<int>();
            foreach (int card in new[] { hole1, hole2 }) if (card != -1) hole.Add(card);
            foreach (int card in new[] { board1, board2, board3, board4, board5 }) if (card != -1) board.Add(card);
            List<int> all = new List<int>(board);
            all.AddRange(hole);

            postflophand boardRank = Category(board);
            result.Rank = Category(all);
            result.BoardValue = 8 - (int)boardRank;
            result.HandStrengthScore = all.Count >= 5 ? Math.Max(7463 - CardUtils.Evaluate(all, all.Count), 0) : 0;

            int[] boardCounts = RankCounts(board);
            int[] allCounts = RankCounts(all);
            int boardTop = -1;
            for (int rank = 12; rank >= 0 && boardTop < 0; rank--) if (boardCounts[rank] > 0) boardTop = rank;
            result.HighCardValue = HighestRank(all) + 1;
            result.BoardRankCount = 0;
            foreach (int count in boardCounts)
            {
                if (count > 0) result.BoardRankCount++;
                if (count >= 2) result.BoardPairCount++;
            }
            result.IsPaired = result.BoardPairCount > 0;
            result.BoardSuitCount = MaxSuitCount(board, out int boardSuit);
            result.PairOuts = result.BoardSuitCount;
            result.IsMonotone = board.Count >= 3 && CardUtils.GetSuit(board[0]) == CardUtils.GetSuit(board[1]) && CardUtils.GetSuit(board[1]) == CardUtils.GetSuit(board[2]);
            for (int rank = 1; rank < 13; rank++)
            {
                if (boardCounts[rank] > 0 && (boardCounts[rank - 1] > 0 || (rank == 12 && boardCounts[0] > 0))) result.IsConnected = true;
            }

            // Which pairs the hand holds, highest first; hole cards that pair nothing are kickers.
            List<int> pairs = new List<int>();
            for (int rank = 12; rank >= 0; rank--) if (allCounts[rank] >= 2) pairs.Add(rank);
            result.TopPairValue = pairs.Count > 0 ? pairs[0] + 1 : 0;
            result.SecondPairValue = pairs.Count > 1 ? pairs[1] + 1 : 0;
            for (int rank = 12; rank >= 0; rank--) if (allCounts[rank] == 4) result.FourOfKindValue = rank + 1;
            foreach (int card in hole)
            {
                int rank = CardUtils.GetRank(card);
                if (allCounts[rank] == 1 && rank + 1 > result.KickerValue) result.KickerValue = rank + 1;
                if (rank > boardTop) result.OverCards++;
            }
            result.PairValue = result.Rank == postflophand.kPair ? result.TopPairValue : 0;

            // The hole cards make the hand when they lift it above the board alone; a pair
            // ranked at or above the board's top card (top pair, overpair) is the strongest kind.
            if (hole.Count > 0 && result.Rank < boardRank)
            {
                result.RankStrength = result.Rank == postflophand.kPair && pairs.Count > 0 && pairs[0] < boardTop ? 2 : 1;
            }

            if (board.Count >= 5 || hole.Count == 0)
            {
                return;
            }
            // Flush draw: four of a suit with a hole card among them; backdoor: three on the flop.
            int suitCount = MaxSuitCount(all, out int suit);
            bool holeInSuit = hole.Exists(card => CardUtils.GetSuit(card) == suit);
            if (result.Rank > postflophand.kFlush && holeInSuit)
            {
                result.HasFlushDraw = suitCount == 4;
                result.FlushDrawOuts = suitCount == 4 ? 9 : 0;
                result.BackdoorFlushOuts = suitCount == 3 && board.Count == 3 ? 1 : 0;
            }
            // Straight draw: the ranks that would complete a straight that uses a hole card.
            if (result.Rank > postflophand.kStraight)
            {
                for (int rank = 0; rank < 13; rank++)
                {
                    if (allCounts[rank] > 0) continue;
                    allCounts[rank]++;
                    if (StraightUsesHole(allCounts, hole)) result.OuterCards++;
                    allCounts[rank]--;
                }
                result.HasStraightDraw = result.OuterCards > 0;
                result.StraightDrawOuts = 4 * result.OuterCards;
                if (!result.HasStraightDraw && board.Count == 3)
                {
                    result.BackdoorStraightOuts = StraightWindowCount(allCounts, hole) >= 3 ? 1 : 0;
                }
            }
        }

        private static postflophand Category(List<int> cards)
        {
            if (cards.Count >= 5)
            {
                int value = CardUtils.Evaluate(cards, cards.Count);
                // Values by category: 10 straight flushes, 156 quads, 156 full houses, 1277
                // flushes, 10 straights, 858 trips, 858 two pair, 2860 pairs, 1277 high cards.
                int[] limits = { 10, 166, 322, 1599, 1609, 2467, 3325, 6185, 7462 };
                int category = 0;
                while (category < 8 && value > limits[category]) category++;
                return (postflophand)category;
            }
            int[] counts = RankCounts(cards);
            int pairs = 0, trips = 0;
            foreach (int count in counts)
            {
                if (count == 4) return postflophand.k4ofKind;
                if (count == 3) trips++;
                if (count == 2) pairs++;
            }
            return trips > 0 ? postflophand.k3ofKind : pairs > 1 ? postflophand.k2Pair : pairs == 1 ? postflophand.kPair : postflophand.kNoPair;
        }

        private static int[] RankCounts(List<int> cards)
        {
            int[] counts = new int[13];
            foreach (int card in cards) counts[CardUtils.GetRank(card)]++;
            return counts;
        }

        private static int HighestRank(List<int> cards)
        {
            int high = -1;
            foreach (int card in cards) high = Math.Max(high, CardUtils.GetRank(card));
            return high;
        }

        private static int MaxSuitCount(List<int> cards, out int suit)
        {
            int best = 0;
            suit = 0;
            foreach (int bit in new[] { 4096, 8192, 16384, 32768 })
            {
                int count = cards.FindAll(card => CardUtils.GetSuit(card) == bit).Count;
                if (count > best)
                {
                    best = count;
                    suit = bit;
                }
            }
            return best;
        }

        // Ranks of the five-rank window ending at top (top 3 is the wheel, with the ace below).
        private static IEnumerable<int> Window(int top)
        {
            for (int i = 0; i < 5; i++) yield return top - i < 0 ? 12 : top - i;
        }

        private static bool StraightUsesHole(int[] counts, List<int> hole)
        {
            for (int top = 3; top < 13; top++)
            {
                bool complete = true;
                foreach (int rank in Window(top)) complete &= counts[rank] > 0;
                if (complete && hole.Exists(card => new List<int>(Window(top)).Contains(CardUtils.GetRank(card)))) return true;
            }
            return false;
        }

        private static int StraightWindowCount(int[] counts, List<int> hole)
        {
            int best = 0;
            for (int top = 3; top < 13; top++)
            {
                List<int> window = new List<int>(Window(top));
                if (!hole.Exists(card => window.Contains(CardUtils.GetRank(card)))) continue;
                int present = 0;
                foreach (int rank in window) if (counts[rank] > 0) present++;
                best = Math.Max(best, present);
            }
            return best;
        }
    }
}
