/*
 * Estimates the hero's equity by walking five-card boards drawn from the cards left once every
 * player's hole cards are removed, scoring each player on each board and splitting the board's
 * credit among tied best hands. Run itself only passes fixed strings to
 * OddsCalculator.CalculateEquity. The running total and the board count are static fields, so
 * repeated walks keep adding to them.
 */
using System;
using System.Collections.Generic;
using CardTables;
using Game;
using PlayerModels;
using HandEvaluation;
using PokerOddsCalculation;
using SwhgXoAbe4fFDBcub5V;
using Combinatorics;

namespace EquitySimulation
{
    class EquityCalculator
    {
        /// <summary>
        /// The hero's wins summed over boards, where a tie among k best hands adds 1/k; debugCount
        /// counts the boards.
        /// </summary>
        static double debugSum = 0;
        static int debugCount = 0;

        internal static void Run()
        {
            string hand = StringTable.YRbBRh3si7(259796);
            List<string> results;
            string output;
            OddsCalculator.CalculateEquity(hand, StringTable.YRbBRh3si7(263224), out results, out output);
        }

        private static void DrawEv_Mc_Monte(Object b)
        {
            List<String> deck = new List<String>();
            for (int i = 0; i < RankTables.CardRanks.Length; i++)
            {
                deck.Add(RankTables.CardRanks[i].ToString().ToUpper() + RankTables.CardSuits[i].ToString());
            }

            PlayerState DX = null;
            HandContext A = b as HandContext;

            foreach (string m in A.Players.Keys)
            {
                PlayerState d = (A.Players[m] as PlayerState);
                // HoleCards holds two two-character codes back to back, and removing both keeps
                // any board from reusing a dealt card.
                deck.Remove(d.HoleCards.Substring(0, 2));
                deck.Remove(d.HoleCards.Substring(2, 2));
            }

            DX = (A.Players[A.HeroName] as PlayerState);

            // Shuffling first means the capped walk below takes its boards in random order instead
            // of always the same leading combinations.
            deck = getPairs(deck);
            string[] cardCombos = deck.ToArray();
            // Walks the 5-card combinations of deck positions, and the loop ends once Next yields
            // null.
            CombinationWalker util = new CombinationWalker((deck.Count), 5);
            string[] set = new string[5];
            int debugcounter = 0;
            while (util != null)
            {
                set = util.PickFrom(cardCombos);

                foreach (string m in A.Players.Keys)
                {
                    PlayerState d = (A.Players[m] as PlayerState);
                    d.BoardScore = HandEvaluator.Evaluate(set[0], set[1], set[2], set[3], set[4],
                                                                    d.HoleCards.Substring(0, 2), d.HoleCards.Substring(2, 2)).HandStrengthScore;
                }

                // The maximum starts from the hero's score, and the scan then covers all players,
                // the hero included.
                int theircompclass = DX.BoardScore;

                foreach (string m in A.Players.Keys)
                {
                    PlayerState d = (A.Players[m] as PlayerState);
                    theircompclass = Math.Max(theircompclass, d.BoardScore);
                }
                int customCount = 0;
                foreach (string m in A.Players.Keys)
                {
                    if ((A.Players[m] as PlayerState).BoardScore == theircompclass)
                    {
                        customCount++;
                    }
                }

                foreach (string m in A.Players.Keys)
                {
                    PlayerState d = (A.Players[m] as PlayerState);

                    // With three players where the hero and one other tie for the top score,
                    // customCount is 2 and the hero gains 0.5 for this board.
                    if (theircompclass == d.BoardScore && d == DX)
                    {
                        debugSum = debugSum + (1.0d / customCount);
                    }
                }


                debugCount++;
                util = util.Next();
                debugcounter += 1;

                // debugcounter is incremented before this check, so the walk stops after 10001
                // boards.
                if (debugcounter > 10000)
                    break;
            }
        }

        /// <summary>
        /// Returns a new list holding the same items in random order and leaves the list passed in
        /// empty.
        /// </summary>
        private static List<F> getPairs<F>(List<F> inputList)
        {
            List<F> randomList = new List<F>();
            Random r = new Random();
            int randomIndex = 0;
            while (inputList.Count > 0)
            {
                randomIndex = r.Next(0, inputList.Count); //Choose a random object in the list
                randomList.Add(inputList[randomIndex]); //add it to the new, random list
                inputList.RemoveAt(randomIndex); //remove to avoid duplicates
            }

            return randomList; //return the new random list
        }
    }
}
