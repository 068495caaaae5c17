/*
 * Classifies the player's made hand on one street into a MadeHandType using that street's stored
 * flags and ranking values from this partial class's fields. GetMadeHandType first picks the
 * street's highcard, one-pair, two-pair and three-of-a-kind flags, plus its hand strength, kicker
 * strength and hole-cards-used values. It then tests them against an ordered chain of conditions
 * and returns the first match, or Unknown when none fits. IsOneOf is a small membership helper
 * over an int array.
 */
namespace LeakBuster.BL
{
    public partial class HM2PlayerHand_DB
    {
        /// <summary>
        /// Linear scan that returns true at the first element equal to value. An empty array gives
        /// false, and a null array throws when the foreach starts.
        /// </summary>
        private bool IsOneOf(int value, int[] values)
        {
            foreach (int i in values)
            {
                if (value == i)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Street 2 selects the flg_t_, id_t_ and val_t_ fields and street 1 the _f_ ones. Every
        /// other value, including 0 or a negative, falls to the _r_ fields, so an out-of-range
        /// street is not rejected.
        /// </summary>
        private MadeHandType GetMadeHandType(int street)
        {
            bool highCard;
            if (street != 2)
            {
                if (street != 1)
                {
                    highCard = this.flg_r_highcard;
                }
                else
                {
                    highCard = this.flg_f_highcard;
                }
            }
            else
            {
                highCard = this.flg_t_highcard;
            }
            int handStrength;
            if (street != 2)
            {
                if (street != 1)
                {
                    handStrength = this.id_r_hand_strength;
                }
                else
                {
                    handStrength = this.id_f_hand_strength;
                }
            }
            else
            {
                handStrength = this.id_t_hand_strength;
            }
            int holeCardsUsed;
            if (street != 2)
            {
                if (street != 1)
                {
                    holeCardsUsed = this.val_r_hole_cards_used;
                }
                else
                {
                    holeCardsUsed = this.val_f_hole_cards_used;
                }
            }
            else
            {
                holeCardsUsed = this.val_t_hole_cards_used;
            }
            bool onePair;
            if (street != 2)
            {
                if (street != 1)
                {
                    onePair = this.flg_r_1pair;
                }
                else
                {
                    onePair = this.flg_f_1pair;
                }
            }
            else
            {
                onePair = this.flg_t_1pair;
            }
            bool twoPair;
            if (street != 2)
            {
                if (street != 1)
                {
                    twoPair = this.flg_r_2pair;
                }
                else
                {
                    twoPair = this.flg_f_2pair;
                }
            }
            else
            {
                twoPair = this.flg_t_2pair;
            }
            int kickerStrength;
            if (street != 2)
            {
                if (street != 1)
                {
                    kickerStrength = this.id_r_kicker_strength;
                }
                else
                {
                    kickerStrength = this.id_f_kicker_strength;
                }
            }
            else
            {
                kickerStrength = this.id_t_kicker_strength;
            }
            bool threeOfAKind;
            if (street != 2)
            {
                if (street != 1)
                {
                    threeOfAKind = this.flg_r_threeoak;
                }
                else
                {
                    threeOfAKind = this.flg_f_threeoak;
                }
            }
            else
            {
                threeOfAKind = this.flg_t_threeoak;
            }
            // Checks run top to bottom and the first true one wins, so a hand with both highCard
            // and onePair set is reported by its highcard branch. For example, highCard with
            // handStrength 2 returns TwoOvercards before any pair test.
            if (highCard && handStrength == 0)
            {
                return MadeHandType.NoOvercards;
            }
            if (highCard && handStrength == 2)
            {
                return MadeHandType.TwoOvercards;
            }
            if (highCard && handStrength == 1)
            {
                return MadeHandType.OneOvercard;
            }
            // Pocket pair cases need onePair with holeCardsUsed 2: handStrength 6 gives OverPair,
            // 5 or 4 gives SecondPocketPair, and 0 gives LowPocketPair. Values 1 to 3 match none
            // of these and fall through to the later tests.
            if ((onePair && holeCardsUsed == 2 && handStrength == 6))
            {
                return MadeHandType.OverPair;
            }
            if ((onePair && holeCardsUsed == 2 && (handStrength == 5 || handStrength == 4)))
            {
                return MadeHandType.SecondPocketPair;
            }
            if ((onePair && holeCardsUsed == 2 && handStrength == 0))
            {
                return MadeHandType.LowPocketPair;
            }
            // Top pair needs one hole card and handStrength 3, and is split by kickerStrength: 1
            // is top, 2 is good, 3 or more is weak. Trace: onePair, holeCardsUsed 1, handStrength
            // 3 and kickerStrength 2 gives TopPairGoodKicker. With kickerStrength 0 it matches
            // none of the three and ends at Unknown unless another flag is set.
            if ((onePair && holeCardsUsed == 1 && handStrength == 3 && onePair && holeCardsUsed == 1 && kickerStrength == 1))
            {
                return MadeHandType.TopPairTopKicker;
            }
            if ((onePair && holeCardsUsed == 1 && handStrength == 3 && onePair && holeCardsUsed == 1 && kickerStrength == 2))
            {
                return MadeHandType.TopPairGoodKicker;
            }
            if ((onePair && holeCardsUsed == 1 && handStrength == 3 && onePair && holeCardsUsed == 1 && kickerStrength >= 3))
            {
                return MadeHandType.TopPairWeakKicker;
            }
            // PocketPairPlusLowerPairedBoard needs twoPair with both hole cards used and
            // handStrength 5 or 4. The outer test skips this block only for twoPair with one hole
            // card and handStrength 3.
            if (!twoPair || holeCardsUsed != 1 || handStrength != 3)
            {
                if (twoPair && holeCardsUsed == 2 && (handStrength == 5 || handStrength == 4))
                {
                    return MadeHandType.PocketPairPlusLowerPairedBoard;
                }
            }
            // Two pairs formed entirely from the board are recognised by holeCardsUsed 0 and a
            // kickerStrength of 1 or more. With kickerStrength 0 this case is passed over.
            if (twoPair && holeCardsUsed == 0 && kickerStrength >= 1)
            {
                return MadeHandType.TwoPairsOnBoard;
            }
            // threeOfAKind with holeCardsUsed 2 is split by handStrength: 6 gives HighSet, 5 gives
            // SecondSet and 4 gives LowSet.
            if ((threeOfAKind && holeCardsUsed == 2 && handStrength == 6))
            {
                return MadeHandType.HighSet;
            }
            if ((threeOfAKind && holeCardsUsed == 2 && handStrength == 5))
            {
                return MadeHandType.SecondSet;
            }
            if ((threeOfAKind && holeCardsUsed == 2 && handStrength == 4))
            {
                return MadeHandType.LowSet;
            }
            // One hole card with handStrength 3 and kickerStrength 1 gives HighTripsHighKicker.
            // The next test then returns HighTripsLowKicker for handStrength 3 with any other
            // kickerStrength.
            if ((threeOfAKind && holeCardsUsed == 1 && handStrength == 3 && threeOfAKind && holeCardsUsed == 1 && handStrength >= 1 && handStrength <= 3 && kickerStrength == 1))
            {
                return MadeHandType.HighTripsHighKicker;
            }
            if ((threeOfAKind && holeCardsUsed == 1 && handStrength == 3))
            {
                return MadeHandType.HighTripsLowKicker;
            }
            // Returns SecondTripsHighKicker for every one-hole-card trips with handStrength 2,
            // whatever kickerStrength is.
            if ((threeOfAKind && holeCardsUsed == 1 && handStrength == 2))
            {
                return MadeHandType.SecondTripsHighKicker;
            }
            if ((threeOfAKind && holeCardsUsed == 1 && handStrength == 2 && threeOfAKind && holeCardsUsed == 1 && handStrength >= 1 && handStrength <= 3 && kickerStrength >= 3))
            {
                return MadeHandType.SecondTripsLowKicker;
            }
            // Trips with handStrength 1 are split by kickerStrength: 1 gives LowTripsHighKicker, 3
            // or more gives LowTripsLowKicker, and 2 matches neither.
            if ((threeOfAKind && holeCardsUsed == 1 && handStrength == 1 && threeOfAKind && holeCardsUsed == 1 && handStrength >= 1 && handStrength <= 3 && kickerStrength == 1))
            {
                return MadeHandType.LowTripsHighKicker;
            }
            if ((threeOfAKind && holeCardsUsed == 1 && handStrength == 1 && threeOfAKind && holeCardsUsed == 1 && handStrength >= 1 && handStrength <= 3 && kickerStrength >= 3))
            {
                return MadeHandType.LowTripsLowKicker;
            }
            // Trips lying wholly on the board need holeCardsUsed 0 and handStrength 0. Anything
            // still unmatched returns Unknown.
            if (threeOfAKind && holeCardsUsed == 0 && handStrength == 0)
            {
                return MadeHandType.TripsOnBoard;
            }
            return MadeHandType.Unknown;
        }
    }
}
