/*
 * Wraps the hand advisor behind static entry points. Each public method checks a table key, then
 * either parses a hand text and runs the equity pipeline, or evaluates individual cards.
 * RunCalculation initializes the shared tables once per process, parses the hand into a fresh
 * HandContext, and runs ComputeEquities followed by three RefineEquities stages. Callers read only
 * the last record in the results.
 */
using System;
using System.Collections.Generic;
using Ranges;
using ItemClassification;
using Tuning;
using CardTables;
using Game;
using HandEvaluation;
using App.Localization;
using SwhgXoAbe4fFDBcub5V;
using System.Collections;

namespace PokerOddsCalculation
{
    class OddsCalculator
    {
        /// <summary>
        /// Static and shared by all calls; it is cleared only after all three table initializers
        /// have returned.
        /// </summary>
        private static bool needsInitialization = true;
        public static double[] CalculateEquity(string hand, string tableKey, out List<string> report, out string details)
        {
            // The hand text must contain a fixed marker from the string table, or a plain
            // Exception is thrown before any work is done.
            if (!hand.Contains(StringTable.Get(259448)))
            {
                throw new Exception();
            }
            List<ItemRecord> records = RunCalculation(hand, tableKey, out report, out details);
            if (records.Count > 0)
            {
                // Returns the Weight and Rating of the last record; with no records, the new array
                // holds {0, 0}.
                return new double[]{records[records.Count - 1].Weight,	records[records.Count - 1].Rating
		        };
            }
            else
            {
                return new double[2];
            }
        }

        /// <summary>
        /// Narrows each value to float and stores it in a static HandAdvisor field, so every later
        /// advisor run in the process uses it. The parameter order differs from the assignment
        /// order, but each value goes to the field with the matching name.
        /// </summary>
        public static void CopyResultValues(double dampingFactor, double gravityScale, double opponentResultFactor, double turnRate, double moveSpeed, double winConfidenceFactor)
        {
            HandAdvisor.OpponentResultFactor = (float)opponentResultFactor;
            HandAdvisor.DampingFactor = (float)dampingFactor;
            HandAdvisor.GravityScale = (float)gravityScale;
            HandAdvisor.TurnRate = (float)turnRate;
            HandAdvisor.MoveSpeed = (float)moveSpeed;
            HandAdvisor.WinConfidenceFactor = (float)winConfidenceFactor;
        }

        public static object[] GetHandSummary(string hand, string tableKey)
        {
            ValidateTableKey(tableKey);
            List<string> report = new List<string>();
            string details = null;
            List<ItemRecord> records = RunCalculation(hand, tableKey, out report, out details);
            if (records.Count > 0)
            {
                // Amount is scaled down by 100 and rounded half to even. For example, 250 gives 2
                // and 350 gives 4. When the result is 0, LossAmount is used the same way.
                double denominator = Math.Round(records[records.Count - 1].Amount / 100.0);
                if (denominator == 0.0)
                {
                    denominator = Math.Round(records[records.Count - 1].LossAmount / 100.0);
                }
                // Returns the type name, the rounded amount and whether the lowercased description
                // contains a fixed string-table term.
                return new object[]{records[records.Count - 1].TypeName,denominator,
			
			records[records.Count - 1].Description.ToLower().Contains(StringTable.Get(259466))
		};
            }
            else
            {
                // Fallback when the calculation yields no records.
                return new object[]{	StringTable.Get(259478),	0.0,	false
		};
            }
        }

        /// <summary>
        /// Every entry point calls this first; any key other than the one fixed string throws.
        /// </summary>
        private static void ValidateTableKey(string tableKey)
        {
            if (!tableKey.Equals(StringTable.Get(259490)))
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// Returns true for a paired hand whose highest rank, among the hole cards and the first
        /// two board cards, is matched by board card 3 or 4. It also returns true when cards 3 and
        /// 4 share a rank above it. Otherwise it returns true only when allowMadeHands is set and
        /// the hand is two pair or better.
        /// </summary>
        public static bool HasWinningDraw(string holeCard1, string holeCard2, string holeCard3, string boardCard1, string boardCard2, string boardCard3, string boardCard4, bool allowMadeHands, string tableKey)
        {
            ValidateTableKey(tableKey);
            HandEvaluationResults.HandEvaluationResult evaluation = HandEvaluator.Evaluate(holeCard1, holeCard2, holeCard3, boardCard1, boardCard2, boardCard3, boardCard4);
            if (evaluation.Rank == Calculator.postflophand.kPair && evaluation.RankStrength > 0)
            {
                List<string> knownCards = new List<string>();

                // A non-null first hole card means holeCard2 and holeCard3 must also be non-null.
                if (holeCard1 != null)
                {

                    knownCards.Add(holeCard1.ToString());
                    knownCards.Add(holeCard2.ToString());
                    knownCards.Add(holeCard3.ToString());
                }

                if (boardCard1 != null)
                {

                    knownCards.Add(boardCard1);
                }



                if (boardCard2 != null)
                {

                    knownCards.Add(boardCard2);
                }



                // A card's rank is its first character's position in RankOrder; a character not
                // found gives -1.
                List<string> rankOrder = new List<string>(RankTables.RankOrder);

                int highestIndex = -1;
                foreach (string card in knownCards)
                {
                    if (rankOrder.IndexOf(card[0].ToString()) > highestIndex)
                    {
                        highestIndex = rankOrder.IndexOf(card[0].ToString());
                    }
                }



                int thirdBoardIndex = rankOrder.IndexOf(boardCard3[0].ToString());
                int fourthBoardIndex = rankOrder.IndexOf(boardCard4[0].ToString());

                // For example, with a highest index of 7, board card 3 at 7 matches. Board cards 3
                // and 4 both at 10 also match, as a pair above every known card. boardCard3 and
                // boardCard4 must be non-null here.
                if (highestIndex == thirdBoardIndex | highestIndex == fourthBoardIndex | ((thirdBoardIndex > highestIndex) & (thirdBoardIndex == fourthBoardIndex)))
                {
                    return true;
                }

            }


            // A pair that fails the test above, or a hand weaker than a pair, ends here when made
            // hands are not allowed.
            if (!allowMadeHands)
            {
                return false;
            }
            else
            {
                // Lists every rank from two pair upward; kPair and high-card ranks return false.
                return (evaluation.Rank == Calculator.postflophand.k2Pair | evaluation.Rank == Calculator.postflophand.k3ofKind | evaluation.Rank == Calculator.postflophand.k4ofKind | evaluation.Rank == Calculator.postflophand.kFlush | evaluation.Rank == Calculator.postflophand.kFullHouse | evaluation.Rank == Calculator.postflophand.kStraight | evaluation.Rank == Calculator.postflophand.kStraightFlush) && evaluation.RankStrength > 0;
            }

        }

        private static List<ItemRecord> RunCalculation(string hand, string tableKey, out List<string> report, out string details)
        {
            ValidateTableKey(tableKey);
            report = new List<string>();

            details = null;

            // The three initializers run in this order. If one throws, the flag stays set and the
            // next call retries them all.
            if (needsInitialization)
            {

                TuningParams.Initialize();

                HandContext.Initialize();

                RankTables.Initialize();

                needsInitialization = false;
            }

            HandAdvisor advisor = new HandAdvisor();
            HandContext context = new HandContext();
            context.HandText = hand;
            // A new advisor and context on every call keep per-hand state apart between calls;
            // only the static tables and tuning values are shared.
            context.Parse();

            Hashtable equities = advisor.ComputeEquities(context);
            Hashtable records = new Hashtable();


            // Each equity value becomes an EquityRecord with its value converted to float as
            // RangeFraction, under the same key.
            foreach (string key in equities.Keys)
            {
                records.Add(key, new EquityRecord());
                (records[key] as EquityRecord).RangeFraction = (float)Convert.ToDouble(equities[key]);
            }

            // The refinement stages run in order 1, 2, 3, and each receives the table the previous
            // stage returned.
            records = advisor.RefineEquities(context, 1, records);

            records = advisor.RefineEquities(context, 2, records);
            records = advisor.RefineEquities(context, 3, records);


            // The report list and title come from the advisor after refinement and replace the
            // placeholders set at the start.
            report = advisor.ItemNames;
            details = advisor.Title;
            return context.Results;
        }
    }
}
