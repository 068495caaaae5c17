namespace LeakBuster.BL
{
    public partial class HM2PlayerHand_DB
    {
        /// <summary>
        /// Linear scan that stops at the first match. An empty array gives false, and a null array
        /// throws NullReferenceException.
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
        /// Sorts the hand on one street into a category. Street 1 reads the flop fields and 2 the
        /// turn fields; any other value, including 0 or negative, reads the river fields. The first
        /// test that matches wins, and Unknown means none matched.
        /// </summary>
        private MadeHandType GetMadeHandType(int street)
        {
            // Each of the seven blocks below picks one field for the same street. Keep them in
            // step when a street or a field is added, or the tests will mix streets.
            bool flag;
            if (street != 2)
            {
                if (street != 1)
                {
                    flag = this.flg_r_highcard;
                }
                else
                {
                    flag = this.flg_f_highcard;
                }
            }
            else
            {
                flag = this.flg_t_highcard;
            }
            bool flag2 = flag;
            int num;
            if (street != 2)
            {
                if (street != 1)
                {
                    num = this.id_r_hand_strength;
                }
                else
                {
                    num = this.id_f_hand_strength;
                }
            }
            else
            {
                num = this.id_t_hand_strength;
            }
            int num2 = num;
            int num3;
            if (street != 2)
            {
                if (street != 1)
                {
                    num3 = this.val_r_hole_cards_used;
                }
                else
                {
                    num3 = this.val_f_hole_cards_used;
                }
            }
            else
            {
                num3 = this.val_t_hole_cards_used;
            }
            int num4 = num3;
            bool flag3;
            if (street != 2)
            {
                if (street != 1)
                {
                    flag3 = this.flg_r_1pair;
                }
                else
                {
                    flag3 = this.flg_f_1pair;
                }
            }
            else
            {
                flag3 = this.flg_t_1pair;
            }
            bool flag4 = flag3;
            bool flag5;
            if (street != 2)
            {
                if (street != 1)
                {
                    flag5 = this.flg_r_2pair;
                }
                else
                {
                    flag5 = this.flg_f_2pair;
                }
            }
            else
            {
                flag5 = this.flg_t_2pair;
            }
            bool flag6 = flag5;
            int num5;
            if (street != 2)
            {
                if (street != 1)
                {
                    num5 = this.id_r_kicker_strength;
                }
                else
                {
                    num5 = this.id_f_kicker_strength;
                }
            }
            else
            {
                num5 = this.id_t_kicker_strength;
            }
            int num6 = num5;
            bool flag7;
            if (street != 2)
            {
                if (street != 1)
                {
                    flag7 = this.flg_r_threeoak;
                }
                else
                {
                    flag7 = this.flg_f_threeoak;
                }
            }
            else
            {
                flag7 = this.flg_t_threeoak;
            }
            bool flag8 = flag7;
            // High-card hands with strength 0, 1 or 2 are settled here. Any other high-card
            // strength falls through to the pair tests.
            if (flag2 && num2 == 0)
            {
                return MadeHandType.NoOvercards;
            }
            if (flag2 && num2 == 2)
            {
                return MadeHandType.TwoOvercards;
            }
            if (flag2 && num2 == 1)
            {
                return MadeHandType.OneOvercard;
            }
            if ((flag4 && num4 == 2 && num2 == 6))
            {
                return MadeHandType.OverPair;
            }
            if ((flag4 && num4 == 2 && (num2 == 5 || num2 == 4)))
            {
                return MadeHandType.SecondPocketPair;
            }
            if ((flag4 && num4 == 2 && num2 == 0))
            {
                return MadeHandType.LowPocketPair;
            }
            if ((flag4 && num4 == 1 && num2 == 3 && flag4 && num4 == 1 && num6 == 1))
            {
                return MadeHandType.TopPairTopKicker;
            }
            if ((flag4 && num4 == 1 && num2 == 3 && flag4 && num4 == 1 && num6 == 2))
            {
                return MadeHandType.TopPairGoodKicker;
            }
            if ((flag4 && num4 == 1 && num2 == 3 && flag4 && num4 == 1 && num6 >= 3))
            {
                return MadeHandType.TopPairWeakKicker;
            }
            // A two-pair hand using one hole card at strength 3 skips the pocket-pair test. It
            // goes on to the board and trips tests.
            if (!flag6 || num4 != 1 || num2 != 3)
            {
                if (flag6 && num4 == 2 && (num2 == 5 || num2 == 4))
                {
                    return MadeHandType.PocketPairPlusLowerPairedBoard;
                }
            }
            // Two pair made only from board cards, with no hole cards used, and a kicker strength
            // of at least 1.
            if (flag6 && num4 == 0 && num6 >= 1)
            {
                return MadeHandType.TwoPairsOnBoard;
            }
            if ((flag8 && num4 == 2 && num2 == 6))
            {
                return MadeHandType.HighSet;
            }
            if ((flag8 && num4 == 2 && num2 == 5))
            {
                return MadeHandType.SecondSet;
            }
            if ((flag8 && num4 == 2 && num2 == 4))
            {
                return MadeHandType.LowSet;
            }
            if ((flag8 && num4 == 1 && num2 == 3 && flag8 && num4 == 1 && num2 >= 1 && num2 <= 3 && num6 == 1))
            {
                return MadeHandType.HighTripsHighKicker;
            }
            if ((flag8 && num4 == 1 && num2 == 3))
            {
                return MadeHandType.HighTripsLowKicker;
            }
            if ((flag8 && num4 == 1 && num2 == 2))
            {
                return MadeHandType.SecondTripsHighKicker;
            }
            if ((flag8 && num4 == 1 && num2 == 2 && flag8 && num4 == 1 && num2 >= 1 && num2 <= 3 && num6 >= 3))
            {
                return MadeHandType.SecondTripsLowKicker;
            }
            if ((flag8 && num4 == 1 && num2 == 1 && flag8 && num4 == 1 && num2 >= 1 && num2 <= 3 && num6 == 1))
            {
                return MadeHandType.LowTripsHighKicker;
            }
            if ((flag8 && num4 == 1 && num2 == 1 && flag8 && num4 == 1 && num2 >= 1 && num2 <= 3 && num6 >= 3))
            {
                return MadeHandType.LowTripsLowKicker;
            }
            // Trips using no hole cards at strength 0 means the board alone holds the three of a
            // kind.
            if (flag8 && num4 == 0 && num2 == 0)
            {
                return MadeHandType.TripsOnBoard;
            }
            // Reached when no test above matched, for example straights or better, or an unlisted
            // strength value.
            return MadeHandType.Unknown;
        }
    }
}
