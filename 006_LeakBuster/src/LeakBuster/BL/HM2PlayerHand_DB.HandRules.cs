/*
 * Builds a set of labelled true/false filter results for one hand and stores them in the hand's
 * Step8Filters. The inputs are the board card numbers, plus the per-hand flag, count, strength,
 * amount and action-string fields on this partial class. First the board cards are split into suit
 * and rank numbers. Those feed texture booleans for three, four and five board cards, alongside
 * hand-strength booleans built from the f, t and r field groups. Each rule then combines these
 * with betting flags and action-string prefixes into one result, labelled by a
 * ResourceStrings.Messages id. Every field must hold the current hand's values before
 * BuildHandRuleResults runs, since it reads them directly.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Npgsql;

namespace LeakBuster.BL
{
    public partial class HM2PlayerHand_DB
    {
        /// <summary>
        /// NoInlining keeps the JIT from inlining this method into its caller. The method evaluates
        /// every rule into a local list and only at the very end copies that list into
        /// hand.Step8Filters, so hand is not touched until all rules have been computed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BuildHandRuleResults(HM2PlayerHand hand)
        {
            // Label/result pairs in rule order; several rules reuse the same intermediate
            // booleans, so those are computed once below.
            List<KeyValuePair<string, bool>> l = new List<KeyValuePair<string, bool>>();

            // Suit is the first card number of the card's block of 13: cards 1–13 give 1, cards
            // 14–26 give 14, so card 20 gives 20 - 6 = 14. A missing card stored as 0 gives 0 -
            // (-1) = 1, because the C# remainder keeps the sign of the dividend. That is the same
            // value as the 1–13 block, so the comCardN > 0 tests in the rules are what tell an
            // absent card from a real one.
            int suit1 = comCard1 - (comCard1 - 1) % 13;
            int suit2 = comCard2 - (comCard2 - 1) % 13;
            int suit3 = comCard3 - (comCard3 - 1) % 13;
            int suit4 = comCard4 - (comCard4 - 1) % 13;
            int suit5 = comCard5 - (comCard5 - 1) % 13;
            // Rank is 1–12 for the first twelve cards of a block and 0 for the thirteenth: card 13
            // and card 26 give 0, card 14 gives 1. A missing card also gives 0. In the run
            // patterns below, rank 0 completes both the low run 0–4 and the high run 9–12.
            int rank1 = comCard1 % 13;
            int rank2 = comCard2 % 13;
            int rank3 = comCard3 % 13;
            int rank4 = comCard4 % 13;
            int rank5 = comCard5 % 13;
            // rankIndex runs 0–12 in block order, so it is rank - 1 except for the thirteenth
            // card, where rank is 0 and rankIndex is 12 (card 13: rank 0, rankIndex 12). It is
            // only built for the three flop cards; a missing card gives -1.
            int rankIndex1 = (comCard1 - 1) % 13;
            int rankIndex2 = (comCard2 - 1) % 13;
            int rankIndex3 = (comCard3 - 1) % 13;

            // Rank sets for three, four and five board cards. The longer sets include rank4 and
            // rank5 even when those cards are absent, in which case they contribute rank 0.
            int[] flopRanks = new int[] { rank1, rank2, rank3 };
            int[] turnRanks = new int[] { rank1, rank2, rank3, rank4 };
            int[] riverRanks = new int[] { rank1, rank2, rank3, rank4, rank5 };
            // Float copies of the same ranks, for ContainsAllValues, which takes float arrays.
            float[] turnRankValues = new float[] { rank1, rank2, rank3, rank4 };
            float[] riverRankValues = new float[] { rank1, rank2, rank3, rank4, rank5 };
            // Each turnOthersN holds the turn ranks minus card N. Testing card N's rank against it
            // finds a pair; testing rank + 1, + 2, + 3 finds a run starting at card N.
            int[] turnOthers1 = new int[] { rank2, rank3, rank4 };
            int[] turnOthers2 = new int[] { rank1, rank3, rank4 };
            int[] turnOthers3 = new int[] { rank2, rank1, rank4 };
            int[] turnOthers4 = new int[] { rank2, rank3, rank1 };
            // The same leave-one-out sets for the five river ranks.
            int[] riverOthers1 = new int[] { rank2, rank3, rank4, rank5 };
            int[] riverOthers2 = new int[] { rank1, rank3, rank4, rank5 };
            int[] riverOthers3 = new int[] { rank2, rank1, rank4, rank5 };
            int[] riverOthers4 = new int[] { rank2, rank3, rank1, rank5 };
            int[] riverOthers5 = new int[] { rank2, rank3, rank4, rank1 };
            // Strength ids that noSetOrFullHouse tests the full-house strength fields against.
            int[] fullHouseStrengths = new int[] { 1, 2, 3, 8, 9 };
            // topHoleCards is premiumHoleCards without its first id; both are compared with
            // id_holecard.
            int[] premiumHoleCards = new int[] { 134, 145, 154, 161, 166, 169 };
            int[] topHoleCards = new int[] { 145, 154, 161, 166, 169 };
            // Hole-card ids read by a single rule below, together with id_gametype == 1.
            int[] marginalHoleCards = new int[] { 10, 12, 14, 16, 31, 33, 35, 37, 39, 41, 43, 45, 47, 54, 56, 58, 60, 62, 64, 66, 68, 75, 77, 79, 81, 83, 85, 87, 32, 94, 96, 98, 100, 102, 104, 11, 34, 55, 111, 113, 115, 117, 119, 13, 36, 57, 76, 93, 126, 128, 130, 132, 15, 38, 59, 78, 95, 110, 139, 141, 143, 17, 40, 61, 80, 97, 112, 125, 150, 152, 19, 42, 63, 82, 99, 114, 127, 138, 155, 157, 159, 21, 44, 65, 84, 101, 116, 129, 140, 149, 156, 162, 164, 23, 46, 67, 86, 103, 118, 131, 142, 151, 158, 163, 167, 25, 48, 69, 88, 105, 120, 133, 144, 153, 160, 165, 168 };

            // The three field groups are tested independently, so one qualifying group is enough.
            // The group needs a 1pair flag, plus either strength 6 with two hole cards used or
            // strength 3 with one.
            bool strongOnePair = (flg_f_1pair && val_f_hole_cards_used == 2 && id_f_hand_strength == 6) || (flg_t_1pair && val_t_hole_cards_used == 2 && id_t_hand_strength == 6) || (flg_r_1pair && val_r_hole_cards_used == 2 && id_r_hand_strength == 6) || (flg_f_1pair && val_f_hole_cards_used == 1 && id_f_hand_strength == 3) || (flg_t_1pair && val_t_hole_cards_used == 1 && id_t_hand_strength == 3) || (flg_r_1pair && val_r_hole_cards_used == 1 && id_r_hand_strength == 3);
            // Same shape as strongOnePair, with strength 4–5 for two hole cards and 2 for one.
            bool mediumOnePair = (flg_f_1pair && val_f_hole_cards_used == 2 && IsInRange(id_f_hand_strength, 4f, 5f)) || (flg_t_1pair && val_t_hole_cards_used == 2 && IsInRange(id_t_hand_strength, 4f, 5f)) || (flg_r_1pair && val_r_hole_cards_used == 2 && IsInRange(id_r_hand_strength, 4f, 5f)) || (flg_f_1pair && val_f_hole_cards_used == 1 && id_f_hand_strength == 2) || (flg_t_1pair && val_t_hole_cards_used == 1 && id_t_hand_strength == 2) || (flg_r_1pair && val_r_hole_cards_used == 1 && id_r_hand_strength == 2);
            // Extends mediumOnePair with one-hole-card pairs whose strength is 1 or lower, which
            // also admits 0 and negatives.
            bool mediumOrWeakOnePair = mediumOnePair || (flg_f_1pair && val_f_hole_cards_used == 1 && id_f_hand_strength <= 1) || (flg_t_1pair && val_t_hole_cards_used == 1 && id_t_hand_strength <= 1) || (flg_r_1pair && val_r_hole_cards_used == 1 && id_r_hand_strength <= 1);
            // Any threeoak flag alone makes this true, whatever the hole-card count or strength.
            // The other route is a 2pair using both hole cards at strength 7 or more.
            bool strongMadeHand = (flg_f_2pair && val_f_hole_cards_used == 2 && id_f_hand_strength >= 7) || (flg_t_2pair && val_t_hole_cards_used == 2 && id_t_hand_strength >= 7) || (flg_r_2pair && val_r_hole_cards_used == 2 && id_r_hand_strength >= 7) || flg_f_threeoak || flg_t_threeoak || flg_r_threeoak || (flg_f_threeoak && val_f_hole_cards_used == 2 && id_f_hand_strength >= 4) || (flg_t_threeoak && val_t_hole_cards_used == 2 && id_t_hand_strength >= 4) || (flg_r_threeoak && val_r_hole_cards_used == 2 && id_r_hand_strength >= 4);
            // Written as negations, so it is true only if every group passes. For example, a t
            // group with threeoak, two hole cards and strength 5 fails the second clause and makes
            // the whole value false. A fullhouse flag fails only when its strength is one of
            // fullHouseStrengths.
            bool noSetOrFullHouse = (!flg_f_threeoak || val_f_hole_cards_used != 2 || id_f_hand_strength < 4) && (!flg_t_threeoak || val_t_hole_cards_used != 2 || id_t_hand_strength < 4) && (!flg_r_threeoak || val_r_hole_cards_used != 2 || id_r_hand_strength < 4) && (!flg_f_fullhouse || !IsOneOf(id_f_hand_strength, fullHouseStrengths)) && (!flg_t_fullhouse || !IsOneOf(id_t_hand_strength, fullHouseStrengths)) && (!flg_r_fullhouse || !IsOneOf(id_r_hand_strength, fullHouseStrengths));
            // False as soon as any group has a straight flag with 1 to 2 hole cards used.
            bool noStraightWithHoleCards = (!flg_f_straight || !IsInRange(val_f_hole_cards_used, 1f, 2f)) && (!flg_t_straight || !IsInRange(val_t_hole_cards_used, 1f, 2f)) && (!flg_r_straight || !IsInRange(val_r_hole_cards_used, 1f, 2f));

            // Only this texture test checks that the first board card exists. Without that check,
            // an empty board gives three suits of 1 and would count as monotone.
            bool flopMonotone = comCard1 > 0 && suit1 == suit2 && suit2 == suit3;
            // Exactly two of the three flop suits match: each branch pairs two cards and requires
            // the third to differ.
            bool flopTwoSuited = (suit1 == suit2 && suit2 != suit3) || (suit1 == suit3 && suit2 != suit3) || (suit3 == suit2 && suit1 != suit3);
            bool flopRanksDistinct = rank1 != rank2 && rank1 != rank3 && rank2 != rank3;
            // && binds tighter than ||, so this reads A || (B && C). A is "no rank 0 on the flop".
            // B is "no rank 12, or some rank in 9–11". C fails only when all three ranks are 1 and
            // none is in 2–4. For example, ranks {0,12,5} give false, while {0,12,10} pass B
            // through the 10.
            bool flopHighCardCheck = (rank1 != 0 && rank2 != 0 && rank3 != 0) || ((rank1 != 12 && rank2 != 12 && rank3 != 12) || IsInRange(rank1, 9f, 11f) || IsInRange(rank2, 9f, 11f) || IsInRange(rank3, 9f, 11f)) && (rank1 != 1 || rank2 != 1 || rank3 != 1 || IsInRange(rank1, 2f, 4f) || IsInRange(rank2, 2f, 4f) || IsInRange(rank3, 2f, 4f));
            // Each line covers one ordered pair where one flop rank is exactly one above another.
            // The third card must then lie one to three below the lower rank, or its rankIndex one
            // to three above the higher card's rankIndex. For example, ranks 6,5,12: the first
            // line applies; 12 is not in 2–4, and rankIndex 11 is not in 6–8, so the result is
            // false.
            bool flopGapCheck = (rank1 != rank2 + 1 || IsInRange(rank3, rank2 - 3, rank2 - 1) || IsInRange(rankIndex3, rankIndex1 + 1, rankIndex1 + 3))
                && (rank1 != rank3 + 1 || IsInRange(rank2, rank3 - 3, rank3 - 1) || IsInRange(rankIndex2, rankIndex1 + 1, rankIndex1 + 3))
                && (rank2 != rank1 + 1 || IsInRange(rank3, rank1 - 3, rank1 - 1) || IsInRange(rankIndex3, rankIndex2 + 1, rankIndex2 + 3))
                && (rank2 != rank3 + 1 || IsInRange(rank1, rank3 - 3, rank3 - 1) || IsInRange(rankIndex1, rankIndex2 + 1, rankIndex2 + 3))
                && (rank3 != rank1 + 1 || IsInRange(rank2, rank1 - 3, rank1 - 1) || IsInRange(rankIndex2, rankIndex3 + 1, rankIndex3 + 3))
                && (rank3 != rank2 + 1 || IsInRange(rank1, rank2 - 3, rank2 - 1) || IsInRange(rankIndex1, rankIndex3 + 1, rankIndex3 + 3));
            // Again A || (B && C). It is true when there is no rank 0. Otherwise it is false only
            // if all three ranks sit in 0–4 or all three rankIndex values sit in 8–12.
            bool flopWheelCheck = (rank1 != 0 && rank2 != 0 && rank3 != 0) || (!IsInRange(rank1, 0f, 4f) || !IsInRange(rank2, 0f, 4f) || !IsInRange(rank3, 0f, 4f)) && (!IsInRange(rankIndex1, 8f, 12f) || !IsInRange(rankIndex2, 8f, 12f) || !IsInRange(rankIndex3, 8f, 12f));
            // True for any paired flop. Otherwise the flop must pass a rank-0 edge test, and no
            // card may have both other ranks within one of its own rank, so 5,6,7 fails through
            // the 6.
            bool flopPairedOrUnconnected = rank1 == rank2 || rank1 == rank3 || rank2 == rank3
                || ((rank1 != 0 && rank2 != 0 && rank3 != 0) || ((rank1 != 1 && rank2 != 1 && rank3 != 1) || (rank1 != 2 && rank2 != 2 && rank3 != 2)) && ((rank1 != 12 && rank2 != 12 && rank3 != 12) || (rank1 != 11 && rank2 != 11 && rank3 != 11)))
                    && (!IsInRange(rank2, rank1 - 1, rank1 + 1) || !IsInRange(rank3, rank1 - 1, rank1 + 1))
                    && (!IsInRange(rank1, rank2 - 1, rank2 + 1) || !IsInRange(rank3, rank2 - 1, rank2 + 1))
                    && (!IsInRange(rank2, rank3 - 1, rank3 + 1) || !IsInRange(rank1, rank3 - 1, rank3 + 1));
            // The three branches mirror the ways flatFlopCall's texture clause can be met, minus
            // its wheel branch.
            bool flopTextureCheck = !flopPairedOrUnconnected || !flopHighCardCheck || (!IsOneOf(0, flopRanks) && !flopGapCheck);

            // There is no comCard4 test here. An absent turn card has suit 1, so the rules that
            // use this value test comCard4 > 0 themselves.
            bool turnFourSuited = suit1 == suit2 && suit2 == suit3 && suit3 == suit4;
            // Each branch has the turn card join a two-suited flop pair. A monotone flop with an
            // off-suit turn matches none of them.
            bool turnThreeSuited = (suit1 == suit2 && suit2 != suit3 && suit1 == suit4) || (suit1 == suit3 && suit2 != suit3 && suit3 == suit4) || (suit3 == suit2 && suit1 != suit3 && suit2 == suit4);
            // The first part takes rank 0 with 1,2,3 or with 12,11,10. The rest look for any card
            // whose rank + 1, + 2 and + 3 appear among the other three. Since ranks stop at 12,
            // runs through the top edge are found only by the rank-0 branch.
            bool turnFourStraight = IsOneOf(0, turnRanks) && ((IsOneOf(1, turnRanks) && IsOneOf(2, turnRanks) && IsOneOf(3, turnRanks)) || (IsOneOf(12, turnRanks) && IsOneOf(11, turnRanks) && IsOneOf(10, turnRanks)))
                || (IsOneOf(rank1 + 1, turnOthers1) && IsOneOf(rank1 + 2, turnOthers1) && IsOneOf(rank1 + 3, turnOthers1))
                || (IsOneOf(rank2 + 1, turnOthers2) && IsOneOf(rank2 + 2, turnOthers2) && IsOneOf(rank2 + 3, turnOthers2))
                || (IsOneOf(rank3 + 1, turnOthers3) && IsOneOf(rank3 + 2, turnOthers3) && IsOneOf(rank3 + 3, turnOthers3))
                || (IsOneOf(rank4 + 1, turnOthers4) && IsOneOf(rank4 + 2, turnOthers4) && IsOneOf(rank4 + 3, turnOthers4));
            // The fourth rank needs no check of its own, because any pair it forms also involves
            // one of the first three, and that card's check finds it.
            bool turnNoPair = !IsOneOf(rank1, turnOthers1) && !IsOneOf(rank2, turnOthers2) && !IsOneOf(rank3, turnOthers3);
            // Rank 0 is matched with a 9 or a 4 against the two edge runs. Otherwise some card
            // needs rank + 4 on the board, and the in-between ranks are passed to
            // ContainsAllValues.
            bool turnStraightComplete = IsOneOf(0, turnRanks) && ((IsOneOf(9, turnRanks) && ContainsAllValues(new float[] { 0f, 9f, 10f, 11f, 12f }, turnRankValues)) || (IsOneOf(4, turnRanks) && ContainsAllValues(new float[] { 0f, 1f, 2f, 3f, 4f }, turnRankValues)))
                || (IsOneOf(rank1 + 4, turnOthers1) && ContainsAllValues(new float[] { rank1 + 1, rank1 + 2, rank1 + 3, rank1 + 4 }, new float[] { rank2, rank3, rank4 }))
                || (IsOneOf(rank2 + 4, turnOthers2) && ContainsAllValues(new float[] { rank2 + 1, rank2 + 2, rank2 + 3, rank2 + 4 }, new float[] { rank1, rank3, rank4 }))
                || (IsOneOf(rank3 + 4, turnOthers3) && ContainsAllValues(new float[] { rank3 + 1, rank3 + 2, rank3 + 3, rank3 + 4 }, new float[] { rank2, rank1, rank4 }))
                || (IsOneOf(rank4 + 4, turnOthers4) && ContainsAllValues(new float[] { rank4 + 1, rank4 + 2, rank4 + 3, rank4 + 4 }, new float[] { rank2, rank3, rank1 }));

            // As with the turn, none of the river suit tests checks comCard5 itself; the rules add
            // comCard5 > 0.
            bool riverFiveSuited = suit1 == suit2 && suit2 == suit3 && suit3 == suit4 && suit4 == suit5;
            // One branch for each possible odd card out among five, so it is true when exactly
            // four suits match.
            bool riverFourSuited = (suit1 == suit2 && suit2 == suit3 && suit3 == suit4 && suit4 != suit5)
                || (suit1 != suit2 && suit2 == suit3 && suit3 == suit4 && suit4 == suit5)
                || (suit1 != suit2 && suit1 == suit3 && suit3 == suit4 && suit4 == suit5)
                || (suit1 == suit2 && suit2 != suit3 && suit2 == suit4 && suit4 == suit5)
                || (suit1 == suit2 && suit2 == suit3 && suit3 != suit4 && suit3 == suit5);
            // Ten branches, one per choice of three cards from five, each keeping the other two
            // out of that suit.
            bool riverThreeSuited = (suit1 == suit2 && suit2 == suit3 && suit3 != suit4 && suit3 != suit5)
                || (suit1 == suit2 && suit2 == suit4 && suit3 != suit4 && suit4 != suit5)
                || (suit1 == suit2 && suit2 == suit5 && suit3 != suit2 && suit4 != suit5)
                || (suit1 != suit2 && suit1 == suit3 && suit1 == suit4 && suit4 != suit5)
                || (suit1 != suit2 && suit1 == suit3 && suit1 != suit4 && suit1 == suit5)
                || (suit1 != suit2 && suit1 != suit3 && suit1 == suit4 && suit1 == suit5)
                || (suit1 != suit2 && suit2 == suit3 && suit3 == suit4 && suit2 != suit5)
                || (suit1 != suit2 && suit2 == suit3 && suit2 != suit4 && suit2 == suit5)
                || (suit1 != suit2 && suit2 != suit3 && suit2 == suit4 && suit2 == suit5)
                || (suit1 != suit3 && suit2 != suit3 && suit3 == suit4 && suit3 == suit5);
            // Ten branches, one per pair of cards. Each requires that pair to share a suit and the
            // other three suits to differ from it and from each other, so exactly one suit
            // repeats, and only twice.
            bool riverTwoOfSuit = (suit1 == suit2 && suit1 != suit3 && suit1 != suit4 && suit1 != suit5 && suit3 != suit4 && suit3 != suit5 && suit4 != suit5)
                || (suit1 == suit3 && suit1 != suit2 && suit1 != suit4 && suit1 != suit5 && suit2 != suit4 && suit2 != suit5 && suit4 != suit5)
                || (suit1 == suit4 && suit1 != suit2 && suit1 != suit3 && suit1 != suit5 && suit3 != suit2 && suit3 != suit5 && suit2 != suit5)
                || (suit1 == suit5 && suit1 != suit3 && suit1 != suit4 && suit1 != suit2 && suit3 != suit4 && suit3 != suit2 && suit4 != suit2)
                || (suit2 == suit3 && suit2 != suit1 && suit2 != suit4 && suit2 != suit5 && suit1 != suit4 && suit1 != suit5 && suit4 != suit5)
                || (suit2 == suit4 && suit1 != suit2 && suit2 != suit3 && suit2 != suit5 && suit3 != suit1 && suit1 != suit5 && suit3 != suit5)
                || (suit5 == suit2 && suit1 != suit2 && suit2 != suit3 && suit2 != suit4 && suit3 != suit1 && suit1 != suit4 && suit4 != suit3)
                || (suit3 == suit4 && suit1 != suit3 && suit3 != suit2 && suit3 != suit5 && suit1 != suit2 && suit1 != suit5 && suit2 != suit5)
                || (suit3 == suit5 && suit1 != suit3 && suit3 != suit2 && suit3 != suit4 && suit1 != suit2 && suit1 != suit4 && suit4 != suit2)
                || (suit4 == suit5 && suit1 != suit4 && suit2 != suit4 && suit4 != suit3 && suit1 != suit2 && suit1 != suit3 && suit2 != suit3);
            // Rank 0 counts when two more ranks come from 1–4 or from 9–12. Otherwise some card
            // needs another card 2, 3 or 4 ranks above it, with a further card strictly between.
            // For example, ranks 4,6,7 pass through card 4: 7 is 4 + 3 and 6 lies in 5–6.
            bool riverStraightDraw = IsOneOf(0, riverRanks) && ((IsOneOf(1, riverRanks) && (IsOneOf(2, riverRanks) || IsOneOf(3, riverRanks) || IsOneOf(4, riverRanks))) || (IsOneOf(2, riverRanks) && (IsOneOf(3, riverRanks) || IsOneOf(4, riverRanks))) || (IsOneOf(3, riverRanks) && IsOneOf(4, riverRanks)) || (IsOneOf(12, riverRanks) && (IsOneOf(11, riverRanks) || IsOneOf(10, riverRanks) || IsOneOf(9, riverRanks))) || (IsOneOf(11, riverRanks) && (IsOneOf(10, riverRanks) || IsOneOf(9, riverRanks))) || (IsOneOf(10, riverRanks) && IsOneOf(9, riverRanks)))
                || (IsOneOf(rank1 + 4, riverOthers1) && (IsInRange(rank2, rank1 + 1, rank1 + 3) || IsInRange(rank3, rank1 + 1, rank1 + 3) || IsInRange(rank4, rank1 + 1, rank1 + 3) || IsInRange(rank5, rank1 + 1, rank1 + 3)))
                || (IsOneOf(rank1 + 3, riverOthers1) && (IsInRange(rank2, rank1 + 1, rank1 + 2) || IsInRange(rank3, rank1 + 1, rank1 + 2) || IsInRange(rank4, rank1 + 1, rank1 + 2) || IsInRange(rank5, rank1 + 1, rank1 + 2)))
                || (IsOneOf(rank1 + 2, riverOthers1) && (rank2 == rank1 + 1 || rank3 == rank1 + 1 || rank4 == rank1 + 1 || rank5 == rank1 + 1))
                || (IsOneOf(rank2 + 4, riverOthers2) && (IsInRange(rank1, rank2 + 1, rank2 + 3) || IsInRange(rank3, rank2 + 1, rank2 + 3) || IsInRange(rank4, rank2 + 1, rank2 + 3) || IsInRange(rank5, rank2 + 1, rank2 + 3)))
                || (IsOneOf(rank2 + 3, riverOthers2) && (IsInRange(rank1, rank2 + 1, rank2 + 2) || IsInRange(rank3, rank2 + 1, rank2 + 2) || IsInRange(rank4, rank2 + 1, rank2 + 2) || IsInRange(rank5, rank2 + 1, rank2 + 2)))
                || (IsOneOf(rank2 + 2, riverOthers2) && (rank1 == rank2 + 1 || rank3 == rank2 + 1 || rank4 == rank2 + 1 || rank5 == rank2 + 1))
                || (IsOneOf(rank3 + 4, riverOthers3) && (IsInRange(rank2, rank3 + 1, rank3 + 3) || IsInRange(rank1, rank3 + 1, rank3 + 3) || IsInRange(rank4, rank3 + 1, rank3 + 3) || IsInRange(rank5, rank3 + 1, rank3 + 3)))
                || (IsOneOf(rank3 + 3, riverOthers3) && (IsInRange(rank2, rank3 + 1, rank3 + 2) || IsInRange(rank1, rank3 + 1, rank3 + 2) || IsInRange(rank4, rank3 + 1, rank3 + 2) || IsInRange(rank5, rank3 + 1, rank3 + 2)))
                || (IsOneOf(rank3 + 2, riverOthers3) && (rank2 == rank3 + 1 || rank1 == rank3 + 1 || rank4 == rank3 + 1 || rank5 == rank3 + 1))
                || (IsOneOf(rank4 + 4, riverOthers4) && (IsInRange(rank2, rank4 + 1, rank4 + 3) || IsInRange(rank3, rank4 + 1, rank4 + 3) || IsInRange(rank1, rank4 + 1, rank4 + 3) || IsInRange(rank5, rank4 + 1, rank4 + 3)))
                || (IsOneOf(rank4 + 3, riverOthers4) && (IsInRange(rank2, rank4 + 1, rank4 + 2) || IsInRange(rank3, rank4 + 1, rank4 + 2) || IsInRange(rank1, rank4 + 1, rank4 + 2) || IsInRange(rank5, rank4 + 1, rank4 + 2)))
                || (IsOneOf(rank4 + 2, riverOthers4) && (rank2 == rank4 + 1 || rank3 == rank4 + 1 || rank1 == rank4 + 1 || rank5 == rank4 + 1))
                || (IsOneOf(rank5 + 4, riverOthers5) && (IsInRange(rank2, rank5 + 1, rank5 + 3) || IsInRange(rank3, rank5 + 1, rank5 + 3) || IsInRange(rank4, rank5 + 1, rank5 + 3) || IsInRange(rank1, rank5 + 1, rank5 + 3)))
                || (IsOneOf(rank5 + 3, riverOthers5) && (IsInRange(rank2, rank5 + 1, rank5 + 2) || IsInRange(rank3, rank5 + 1, rank5 + 2) || IsInRange(rank4, rank5 + 1, rank5 + 2) || IsInRange(rank1, rank5 + 1, rank5 + 2)))
                || (IsOneOf(rank5 + 2, riverOthers5) && (rank2 == rank5 + 1 || rank3 == rank5 + 1 || rank4 == rank5 + 1 || rank1 == rank5 + 1));
            // The four-card run test of the turn, repeated over five ranks with the leave-one-out
            // sets.
            bool riverFourStraight = IsOneOf(0, riverRanks) && ((IsOneOf(1, riverRanks) && IsOneOf(2, riverRanks) && IsOneOf(3, riverRanks)) || (IsOneOf(12, riverRanks) && IsOneOf(11, riverRanks) && IsOneOf(10, riverRanks)))
                || (IsOneOf(rank1 + 1, riverOthers1) && IsOneOf(rank1 + 2, riverOthers1) && IsOneOf(rank1 + 3, riverOthers1))
                || (IsOneOf(rank2 + 1, riverOthers2) && IsOneOf(rank2 + 2, riverOthers2) && IsOneOf(rank2 + 3, riverOthers2))
                || (IsOneOf(rank3 + 1, riverOthers3) && IsOneOf(rank3 + 2, riverOthers3) && IsOneOf(rank3 + 3, riverOthers3))
                || (IsOneOf(rank4 + 1, riverOthers4) && IsOneOf(rank4 + 2, riverOthers4) && IsOneOf(rank4 + 3, riverOthers4))
                || (IsOneOf(rank5 + 1, riverOthers5) && IsOneOf(rank5 + 2, riverOthers5) && IsOneOf(rank5 + 3, riverOthers5));
            // True when none of the ten five-rank runs, including {0,9,10,11,12}, is present on
            // the river board.
            bool riverNoMadeStraight = !ContainsAllValues(riverRankValues, new float[] { 0f, 1f, 2f, 3f, 4f }) && !ContainsAllValues(riverRankValues, new float[] { 1f, 2f, 3f, 4f, 5f }) && !ContainsAllValues(riverRankValues, new float[] { 2f, 3f, 4f, 5f, 6f }) && !ContainsAllValues(riverRankValues, new float[] { 3f, 4f, 5f, 6f, 7f }) && !ContainsAllValues(riverRankValues, new float[] { 4f, 5f, 6f, 7f, 8f }) && !ContainsAllValues(riverRankValues, new float[] { 5f, 6f, 7f, 8f, 9f }) && !ContainsAllValues(riverRankValues, new float[] { 6f, 7f, 8f, 9f, 10f }) && !ContainsAllValues(riverRankValues, new float[] { 7f, 8f, 9f, 10f, 11f }) && !ContainsAllValues(riverRankValues, new float[] { 8f, 9f, 10f, 11f, 12f }) && !ContainsAllValues(riverRankValues, new float[] { 0f, 9f, 10f, 11f, 12f });
            // True when none, or exactly one, of the first four ranks also appears among the other
            // four river ranks.
            bool riverAtMostOnePair = (!IsOneOf(rank1, riverOthers1) && !IsOneOf(rank2, riverOthers2) && !IsOneOf(rank3, riverOthers3) && !IsOneOf(rank4, riverOthers4))
                || (IsOneOf(rank1, riverOthers1) && !IsOneOf(rank2, riverOthers2) && !IsOneOf(rank3, riverOthers3) && !IsOneOf(rank4, riverOthers4))
                || (!IsOneOf(rank1, riverOthers1) && IsOneOf(rank2, riverOthers2) && !IsOneOf(rank3, riverOthers3) && !IsOneOf(rank4, riverOthers4))
                || (!IsOneOf(rank1, riverOthers1) && !IsOneOf(rank2, riverOthers2) && IsOneOf(rank3, riverOthers3) && !IsOneOf(rank4, riverOthers4))
                || (!IsOneOf(rank1, riverOthers1) && !IsOneOf(rank2, riverOthers2) && !IsOneOf(rank3, riverOthers3) && IsOneOf(rank4, riverOthers4));
            // The five-card form of turnStraightComplete; branch order does not matter inside the
            // ||.
            bool riverStraightComplete = IsOneOf(0, riverRanks) && ((IsOneOf(4, riverRanks) && ContainsAllValues(new float[] { 0f, 1f, 2f, 3f, 4f }, riverRankValues)) || (IsOneOf(9, riverRanks) && ContainsAllValues(new float[] { 0f, 9f, 10f, 11f, 12f }, riverRankValues)))
                || (IsOneOf(rank1 + 4, riverOthers1) && ContainsAllValues(new float[] { rank1 + 1, rank1 + 2, rank1 + 3, rank1 + 4 }, new float[] { rank2, rank3, rank4, rank5 }))
                || (IsOneOf(rank2 + 4, riverOthers2) && ContainsAllValues(new float[] { rank2 + 1, rank2 + 2, rank2 + 3, rank2 + 4 }, new float[] { rank1, rank3, rank4, rank5 }))
                || (IsOneOf(rank5 + 4, riverOthers5) && ContainsAllValues(new float[] { rank5 + 1, rank5 + 2, rank5 + 3, rank5 + 4 }, new float[] { rank1, rank3, rank4, rank2 }))
                || (IsOneOf(rank3 + 4, riverOthers3) && ContainsAllValues(new float[] { rank3 + 1, rank3 + 2, rank3 + 3, rank3 + 4 }, new float[] { rank2, rank1, rank4, rank5 }))
                || (IsOneOf(rank4 + 4, riverOthers4) && ContainsAllValues(new float[] { rank4 + 1, rank4 + 2, rank4 + 3, rank4 + 4 }, new float[] { rank2, rank3, rank1, rank5 }));

            // checkedThreeSuitedRiver and checkedOtherRiver split on riverThreeSuited and its
            // negation. Together they therefore reduce to flg_t_check && flg_r_check &&
            // strongOnePair, and checkedConnectedRiver adds no further case.
            bool checkedThreeSuitedRiver = flg_t_check && flg_r_check && comCard5 > 0 && riverThreeSuited && strongOnePair;
            bool checkedOtherRiver = flg_t_check && flg_r_check && (comCard5 <= 0 || !riverThreeSuited) && strongOnePair;
            bool checkedConnectedRiver = flg_t_check && flg_r_check && strongOnePair && comCard5 > 0 && riverStraightDraw;
            l.Add(new KeyValuePair<string, bool>(ResourceStrings.Messages.GetString(11988), checkedThreeSuitedRiver || checkedOtherRiver || checkedConnectedRiver));

            // Needs flg_f_bet, flg_t_check and flg_r_bet, plus at least one river texture. Every
            // texture branch requires comCard5 > 0. The remaining clauses rule out a set of made
            // hands in every group: flushes, sets and listed full houses, strong pairs and two
            // pairs, and any straight.
            l.Add(new KeyValuePair<string, bool>(ResourceStrings.Messages.GetString(12118), flg_f_bet && flg_t_check && flg_r_bet
                && ((comCard5 > 0 && riverFiveSuited)
                    || (comCard5 > 0 && riverFourSuited)
                    || (comCard5 > 0 && riverThreeSuited)
                    || (comCard5 > 0 && riverStraightDraw)
                    || (comCard5 > 0 && riverFourStraight && riverNoMadeStraight)
                    || (comCard5 > 0 && !ContainsAllValues(riverRankValues, new float[] { 0f, 1f, 2f, 3f, 4f }) && !ContainsAllValues(riverRankValues, new float[] { 0f, 9f, 10f, 11f, 12f }) && riverAtMostOnePair && riverStraightComplete))
                && !flg_f_flush && !flg_t_flush && !flg_r_flush
                && noSetOrFullHouse
                && (!flg_f_fullhouse || !IsInRange(id_f_hand_strength, 6f, 7f)) && (!flg_t_fullhouse || !IsInRange(id_t_hand_strength, 6f, 7f)) && (!flg_r_fullhouse || !IsInRange(id_r_hand_strength, 6f, 7f))
                && !strongOnePair
                && (!flg_f_2pair || val_f_hole_cards_used != 2 || id_f_hand_strength < 7) && (!flg_t_2pair || val_t_hole_cards_used != 2 || id_t_hand_strength < 7) && (!flg_r_2pair || val_r_hole_cards_used != 2 || id_r_hand_strength < 7)
                && (!flg_f_2pair || val_f_hole_cards_used != 2 || !IsInRange(id_f_hand_strength, 4f, 6f)) && (!flg_t_2pair || val_t_hole_cards_used != 2 || !IsInRange(id_t_hand_strength, 4f, 6f)) && (!flg_r_2pair || val_r_hole_cards_used != 2 || !IsInRange(id_r_hand_strength, 4f, 6f))
                && (!flg_f_2pair || val_f_hole_cards_used != 1 || !IsInRange(id_f_hand_strength, 1f, 3f)) && (!flg_t_2pair || val_t_hole_cards_used != 1 || !IsInRange(id_t_hand_strength, 1f, 3f)) && (!flg_r_2pair || val_r_hole_cards_used != 1 || !IsInRange(id_r_hand_strength, 1f, 3f))
                && (!flg_f_threeoak || val_f_hole_cards_used != 1 || !IsInRange(id_f_hand_strength, 1f, 3f)) && (!flg_t_threeoak || val_t_hole_cards_used != 1 || !IsInRange(id_t_hand_strength, 1f, 3f)) && (!flg_r_threeoak || val_r_hole_cards_used != 1 || !IsInRange(id_r_hand_strength, 1f, 3f))
                && noStraightWithHoleCards
                && !flg_f_straight && !flg_t_straight && !flg_r_straight
                && (!flg_f_bstraight_draw || !flg_r_flush)));

            // Both cases need a hole-card id in premiumHoleCards, flg_f_check and a positive
            // amt_f_bet_facing. They differ in the enum_p_3bet_action value and flop prefixes they
            // match; this one also needs a two-suited flop.
            bool threeBetFlopCall = IsOneOf(id_holecard, premiumHoleCards) && enum_p_3bet_action.Equals(ResourceStrings.Messages.GetString(12234)) && flopTwoSuited && flg_f_check && amt_f_bet_facing > 0f && (actionFlop.StartsWith(ResourceStrings.Messages.GetString(12240)) || actionFlop.StartsWith(ResourceStrings.Messages.GetString(12246)));
            // Here the flop texture is limited instead: a high-card or gap condition, or three
            // distinct ranks that either fail the wheel test or sit within four ranks above one of
            // the cards.
            bool flatFlopCall = IsOneOf(id_holecard, premiumHoleCards) && enum_p_3bet_action.Equals(ResourceStrings.Messages.GetString(12254)) && flg_f_check && amt_f_bet_facing > 0f && (actionFlop.StartsWith(ResourceStrings.Messages.GetString(12260)) || actionFlop.StartsWith(ResourceStrings.Messages.GetString(12266)))
                && (!flopHighCardCheck || (!IsOneOf(0, flopRanks) && !flopGapCheck) || (flopRanksDistinct && (!flopWheelCheck || (IsInRange(rank2, rank1 + 1, rank1 + 4) && IsInRange(rank3, rank1 + 1, rank1 + 4)) || (IsInRange(rank1, rank2 + 1, rank2 + 4) && IsInRange(rank3, rank2 + 1, rank2 + 4)) || (IsInRange(rank2, rank3 + 1, rank3 + 4) && IsInRange(rank1, rank3 + 1, rank3 + 4)))));
            // Labels and action prefixes are looked up by id at each evaluation, so changing the
            // resource text changes what StartsWith matches.
            l.Add(new KeyValuePair<string, bool>(ResourceStrings.Messages.GetString(12276), threeBetFlopCall || flatFlopCall));

            // The Length < 4 test keeps Substring(3, 1) in range. int.Parse then reads the
            // character at index 3 and compares it with position; a non-digit there makes
            // int.Parse throw a FormatException.
            bool strongHandTwoSuitedFlopBet = strongMadeHand && flopTwoSuited && IsInRange(val_f_bet_made_pct, 0.01f, 59f) && flg_p_first_raise && !flg_p_3bet && (str_aggressors_p.Length < 4 || int.Parse(str_aggressors_p.Substring(3, 1)) != position);
            // Same preflop and bet-size conditions as the two-suited case, with the flop texture
            // test in place of flopTwoSuited.
            bool strongHandDryFlopBet = strongMadeHand && IsInRange(val_f_bet_made_pct, 0.01f, 59f) && flg_p_first_raise && !flg_p_3bet && (str_aggressors_p.Length < 4 || int.Parse(str_aggressors_p.Substring(3, 1)) != position) && flopTextureCheck;
            l.Add(new KeyValuePair<string, bool>(ResourceStrings.Messages.GetString(12398), strongHandTwoSuitedFlopBet || strongHandDryFlopBet));

            // These four rules share the base condition (no set, listed full house or hole-card
            // straight; checked, then facing a flop bet with a matching action prefix; a medium or
            // weak pair). Each one adds preflop or texture limits on top.
            l.Add(new KeyValuePair<string, bool>(ResourceStrings.Messages.GetString(12456), noSetOrFullHouse && noStraightWithHoleCards && flg_f_check && amt_f_bet_facing > 0f && (actionFlop.StartsWith(ResourceStrings.Messages.GetString(12512)) || actionFlop.StartsWith(ResourceStrings.Messages.GetString(12518))) && mediumOrWeakOnePair));
            l.Add(new KeyValuePair<string, bool>(ResourceStrings.Messages.GetString(12526), noSetOrFullHouse && noStraightWithHoleCards && flg_f_check && amt_f_bet_facing > 0f && (actionFlop.StartsWith(ResourceStrings.Messages.GetString(12582)) || actionFlop.StartsWith(ResourceStrings.Messages.GetString(12588))) && mediumOrWeakOnePair && flg_p_first_raise));
            l.Add(new KeyValuePair<string, bool>(ResourceStrings.Messages.GetString(12596), noSetOrFullHouse && noStraightWithHoleCards && flg_f_check && amt_f_bet_facing > 0f && (actionFlop.StartsWith(ResourceStrings.Messages.GetString(12652)) || actionFlop.StartsWith(ResourceStrings.Messages.GetString(12658))) && mediumOrWeakOnePair && !flg_p_first_raise && !flg_p_3bet));
            // The last of these four adds a texture requirement: monotone, two-suited or passing
            // flopTextureCheck.
            l.Add(new KeyValuePair<string, bool>(ResourceStrings.Messages.GetString(12666), noSetOrFullHouse && noStraightWithHoleCards && flg_f_check && amt_f_bet_facing > 0f && (actionFlop.StartsWith(ResourceStrings.Messages.GetString(12722)) || actionFlop.StartsWith(ResourceStrings.Messages.GetString(12728))) && mediumOrWeakOnePair && !flg_p_first_raise && !flg_p_3bet && (flopMonotone || flopTwoSuited || flopTextureCheck)));

            // Medium pair, checked and then facing a bet on both flop and turn. The next two rules
            // add a three-suited turn, or preflop conditions with marginalHoleCards.
            l.Add(new KeyValuePair<string, bool>(ResourceStrings.Messages.GetString(12736), mediumOnePair && flg_f_check && amt_f_bet_facing > 0f && (actionFlop.StartsWith(ResourceStrings.Messages.GetString(12792)) || actionFlop.StartsWith(ResourceStrings.Messages.GetString(12798))) && flg_t_check && amt_t_bet_facing > 0f && (actionTurn.StartsWith(ResourceStrings.Messages.GetString(12806)) || actionTurn.StartsWith(ResourceStrings.Messages.GetString(12812)))));
            l.Add(new KeyValuePair<string, bool>(ResourceStrings.Messages.GetString(12820), mediumOnePair && flg_f_check && amt_f_bet_facing > 0f && (actionFlop.StartsWith(ResourceStrings.Messages.GetString(12876)) || actionFlop.StartsWith(ResourceStrings.Messages.GetString(12882))) && flg_t_check && amt_t_bet_facing > 0f && (actionTurn.StartsWith(ResourceStrings.Messages.GetString(12890)) || actionTurn.StartsWith(ResourceStrings.Messages.GetString(12896))) && comCard4 > 0 && turnThreeSuited));
            // The preflop clause is grouped as (not limped and first prefix) or second prefix, so
            // the second prefix alone is enough.
            l.Add(new KeyValuePair<string, bool>(ResourceStrings.Messages.GetString(12904), mediumOnePair && flg_f_check && amt_f_bet_facing > 0f && (actionFlop.StartsWith(ResourceStrings.Messages.GetString(12960)) || actionFlop.StartsWith(ResourceStrings.Messages.GetString(12966))) && flg_t_check && amt_t_bet_facing > 0f && (actionTurn.StartsWith(ResourceStrings.Messages.GetString(12974)) || actionTurn.StartsWith(ResourceStrings.Messages.GetString(12980))) && amt_p_2bet_facing > 0f && ((!flg_p_limp && actionPreflop.StartsWith(ResourceStrings.Messages.GetString(12988))) || actionPreflop.StartsWith(ResourceStrings.Messages.GetString(12996))) && id_gametype == 1 && IsOneOf(id_holecard, marginalHoleCards)));

            // Needs both turn suit tests to fail or the turn card to be absent; the next rule
            // instead needs one of four turn textures with the turn card present.
            l.Add(new KeyValuePair<string, bool>(ResourceStrings.Messages.GetString(13004), flg_t_check && amt_t_bet_facing > 0f && (actionTurn.StartsWith(ResourceStrings.Messages.GetString(13060)) || actionTurn.StartsWith(ResourceStrings.Messages.GetString(13066))) && id_gametype == 1 && IsOneOf(id_holecard, topHoleCards) && noSetOrFullHouse && (comCard4 <= 0 || !turnFourSuited) && (comCard4 <= 0 || !turnThreeSuited)));
            l.Add(new KeyValuePair<string, bool>(ResourceStrings.Messages.GetString(13074), flg_t_check && amt_t_bet_facing > 0f && (actionTurn.StartsWith(ResourceStrings.Messages.GetString(13130)) || actionTurn.StartsWith(ResourceStrings.Messages.GetString(13136))) && id_gametype == 1 && IsOneOf(id_holecard, topHoleCards) && noSetOrFullHouse
                && ((comCard4 > 0 && turnFourSuited) || (comCard4 > 0 && turnThreeSuited) || (comCard4 > 0 && turnFourStraight) || (comCard4 > 0 && turnNoPair && turnStraightComplete))
                && noStraightWithHoleCards));
            // Adds a checked flop facing a bet to the shared turn conditions.
            l.Add(new KeyValuePair<string, bool>(ResourceStrings.Messages.GetString(13144), flg_t_check && amt_t_bet_facing > 0f && (actionTurn.StartsWith(ResourceStrings.Messages.GetString(13200)) || actionTurn.StartsWith(ResourceStrings.Messages.GetString(13206))) && id_gametype == 1 && IsOneOf(id_holecard, topHoleCards) && noSetOrFullHouse && noStraightWithHoleCards && flg_f_check && amt_f_bet_facing > 0f && (actionFlop.StartsWith(ResourceStrings.Messages.GetString(13214)) || actionFlop.StartsWith(ResourceStrings.Messages.GetString(13220)))));

            // flg_f_flush_draw with flg_f_first; the next rule adds a checked river whose suits
            // match riverTwoOfSuit.
            l.Add(new KeyValuePair<string, bool>(ResourceStrings.Messages.GetString(13228), flg_f_flush_draw && flg_f_check && amt_f_bet_facing > 0f && (actionFlop.StartsWith(ResourceStrings.Messages.GetString(13284)) || actionFlop.StartsWith(ResourceStrings.Messages.GetString(13290))) && flg_f_first));
            l.Add(new KeyValuePair<string, bool>(ResourceStrings.Messages.GetString(13298), flg_f_flush_draw && flg_f_check && amt_f_bet_facing > 0f && (actionFlop.StartsWith(ResourceStrings.Messages.GetString(13354)) || actionFlop.StartsWith(ResourceStrings.Messages.GetString(13360))) && flg_f_first && flg_r_check && comCard5 > 0 && riverTwoOfSuit));
            // Turn versions keyed on flg_f_first and a checked turn facing a bet, with a flush
            // draw or, for id_gametype 1, a straight or double-gutshot draw.
            l.Add(new KeyValuePair<string, bool>(ResourceStrings.Messages.GetString(13368), flg_f_first && flg_t_check && amt_t_bet_facing > 0f && (actionTurn.StartsWith(ResourceStrings.Messages.GetString(13424)) || actionTurn.StartsWith(ResourceStrings.Messages.GetString(13430))) && flg_t_flush_draw && comCard4 > 0));
            l.Add(new KeyValuePair<string, bool>(ResourceStrings.Messages.GetString(13438), flg_f_first && flg_t_check && amt_t_bet_facing > 0f && (actionTurn.StartsWith(ResourceStrings.Messages.GetString(13494)) || actionTurn.StartsWith(ResourceStrings.Messages.GetString(13500))) && id_gametype == 1 && (flg_t_straight_draw || flg_t_2gutshot_draw)));

            // No draw flags at all among the listed f and t draw fields.
            bool noDraws = !flg_f_bstraight_draw && !flg_f_straight_draw && !flg_f_gutshot_draw && !flg_f_2gutshot_draw && !flg_t_straight_draw && !flg_t_gutshot_draw && !flg_t_2gutshot_draw;
            // Any one of the listed made hands in any group is enough; it repeats strongOnePair
            // and adds quads, strong two pairs and sets, full houses, straights and flushes using
            // hole cards.
            bool madeHandOnRiver = strongOnePair
                || (flg_f_fouroak && IsInRange(val_f_hole_cards_used, 1f, 2f)) || (flg_t_fouroak && IsInRange(val_t_hole_cards_used, 1f, 2f)) || (flg_r_fouroak && IsInRange(val_r_hole_cards_used, 1f, 2f))
                || (flg_f_2pair && val_f_hole_cards_used == 2 && id_f_hand_strength >= 7) || (flg_t_2pair && val_t_hole_cards_used == 2 && id_t_hand_strength >= 7) || (flg_r_2pair && val_r_hole_cards_used == 2 && id_r_hand_strength >= 7)
                || (flg_f_threeoak && val_f_hole_cards_used == 2 && id_f_hand_strength >= 4) || (flg_t_threeoak && val_t_hole_cards_used == 2 && id_t_hand_strength >= 4) || (flg_r_threeoak && val_r_hole_cards_used == 2 && id_r_hand_strength >= 4)
                || (flg_f_threeoak && val_f_hole_cards_used == 1 && IsInRange(id_f_hand_strength, 1f, 3f)) || (flg_t_threeoak && val_t_hole_cards_used == 1 && IsInRange(id_t_hand_strength, 1f, 3f)) || (flg_r_threeoak && val_r_hole_cards_used == 1 && IsInRange(id_r_hand_strength, 1f, 3f))
                || (flg_f_fullhouse && IsInRange(id_f_hand_strength, 6f, 7f)) || (flg_t_fullhouse && IsInRange(id_t_hand_strength, 6f, 7f)) || (flg_r_fullhouse && IsInRange(id_r_hand_strength, 6f, 7f))
                || (flg_f_straight && val_f_hole_cards_used == 2) || (flg_t_straight && val_t_hole_cards_used == 2) || (flg_r_straight && val_r_hole_cards_used == 2)
                || (flg_f_straight && val_f_hole_cards_used == 1) || (flg_t_straight && val_t_hole_cards_used == 1) || (flg_r_straight && val_r_hole_cards_used == 1)
                || (flg_f_flush && val_f_hole_cards_used == 2) || (flg_t_flush && val_t_hole_cards_used == 2) || (flg_r_flush && val_r_hole_cards_used == 2)
                || (flg_f_flush && val_f_hole_cards_used == 1) || (flg_t_flush && val_t_hole_cards_used == 1) || (flg_r_flush && val_r_hole_cards_used == 1);
            // River bet of 1 to 34 on val_r_bet_made_pct, a river card present with exactly one
            // suit repeated, no draws, and a made hand.
            l.Add(new KeyValuePair<string, bool>(ResourceStrings.Messages.GetString(13508), IsInRange(val_r_bet_made_pct, 1f, 34f) && comCard5 > 0 && riverTwoOfSuit && noDraws && madeHandOnRiver));
            // Written through the indexer, so each label set here replaces any value already
            // stored under it; if two rules share a label, the later one wins.
            foreach (KeyValuePair<string, bool> rule in l)
                hand.Step8Filters[rule.Key] = rule.Value;
        }
    }
}
