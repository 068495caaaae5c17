/*
 * Maps one DataRow of hand data from a query result into a new HM2PlayerHand_DB, one field per
 * column, fetching each column name from ResourceStrings.Messages by numeric key. The single
 * static method reads the columns in a fixed order and updates a `step` label before each read, so
 * a failure can be reported with the point it reached. Most early columns are required and read
 * with hard casts that throw when the value is DBNull or of another type. Most later columns are
 * optional and use `as` with `??`, falling back to 0, false or an empty string. On any exception
 * the method logs the exception text and the current label through Logger, then rethrows.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Npgsql;
using NpgsqlTypes;
using System.Runtime.CompilerServices;

namespace LeakBuster.BL
{
    public partial class HM2PlayerHand_DB
    {
        /// <summary>
        /// Builds one HM2PlayerHand_DB from dr and returns it. dr must be non-null and must carry
        /// every column the method asks for, or the indexer throws and control passes to the catch
        /// block. The attribute stops the JIT from inlining the method, so it keeps its own frame
        /// in stack traces. The result is either a fully populated object or an exception; the
        /// method never returns null or a partly filled instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HM2PlayerHand_DB GetHandFromReaderPokerTracker(DataRow dr)
        {
            // Holds the label of the read currently in progress. It starts empty, so a failure
            // before the first label is set, in the constructor or the first resource lookup, is
            // logged with nothing appended.
            String step = "";
            // The try covers the constructor and every read. A missing column (ArgumentException
            // from the DataRow indexer), a wrong type (InvalidCastException) and a failing
            // resource lookup therefore all go through the one catch below.
            try
            {
                // The object stays local and is returned only at the end, so when a read throws,
                // the caller never receives a partly filled instance.
                HM2PlayerHand_DB curRow = new HM2PlayerHand_DB();
                // Each label is assigned before the read it describes, so when a read throws, step
                // still holds the label set just before it. Labels and reads are paired by order
                // alone: moving or deleting a read without its label shifts the location reported
                // in the log.
                step = ResourceStrings.Messages.GetString(2982);

                // ToString makes this read tolerant. A DBNull becomes an empty string and a
                // numeric value becomes its text, unlike the hard casts that follow.
                curRow.hand_no = dr[ResourceStrings.Messages.GetString(3000)].ToString();
                step = ResourceStrings.Messages.GetString(3018);
                // Direct unboxing needs the boxed value to be exactly int. A DBNull, a long or a
                // short in this column throws InvalidCastException instead of converting.
                curRow.id_hand = (int)dr[ResourceStrings.Messages.GetString(3036)];

                // The blank-line groupings have no effect on behaviour; only the label-then-read
                // order matters for error reporting.
                step = ResourceStrings.Messages.GetString(3054);

                // `as string` turns DBNull or a non-string value into null, and `??` then stores
                // an empty string, so hole_cards is never null after this line.
                curRow.hole_cards = dr[ResourceStrings.Messages.GetString(3078)] as string ?? "";
                step = ResourceStrings.Messages.GetString(3102);
                // Two casts are needed because a boxed decimal can only be unboxed as decimal; the
                // outer cast then converts it to float, and unboxing straight to float would
                // throw. Float keeps only about seven significant digits, so 12345.678901 is
                // stored as roughly 12345.679.
                curRow.amt_won = (float)(decimal)dr[ResourceStrings.Messages.GetString(3120)];
                step = ResourceStrings.Messages.GetString(3138);
                // Same decimal-then-float conversion. There is no fallback, so a DBNull here
                // throws.
                curRow.amt_bb = (float)(decimal)dr[ResourceStrings.Messages.GetString(3154)];
                step = ResourceStrings.Messages.GetString(3170);
                // The four street action strings use hard casts, so each column must hold a
                // non-null string. A DBNull throws InvalidCastException and aborts the whole
                // mapping.
                curRow.actionPreflop = (string)dr[ResourceStrings.Messages.GetString(3200)];
                step = ResourceStrings.Messages.GetString(3230);
                curRow.actionFlop = (string)dr[ResourceStrings.Messages.GetString(3254)];
                step = ResourceStrings.Messages.GetString(3278);
                curRow.actionTurn = (string)dr[ResourceStrings.Messages.GetString(3302)];
                step = ResourceStrings.Messages.GetString(3326);
                curRow.actionRiver = (string)dr[ResourceStrings.Messages.GetString(3352)];
                step = ResourceStrings.Messages.GetString(3378);
                // This is also a hard string cast, so the column must hold a string for every row
                // or the mapping fails here.
                curRow.winningplayer_name = (string)dr[ResourceStrings.Messages.GetString(3418)];
                step = ResourceStrings.Messages.GetString(3458);
                // Unlike amt_won, this amount has a fallback. A DBNull gives a null decimal?, `??`
                // supplies 0, and the result is converted to float, so a missing value reads as
                // 0.0 and cannot be told apart from a real zero.
                curRow.winningplayer_amt_won = (float)(dr[ResourceStrings.Messages.GetString(3504)] as decimal? ?? 0);
                step = ResourceStrings.Messages.GetString(3550);

                // `as short?` succeeds only when the boxed value is exactly short. DBNull or any
                // other type yields null, and the card is stored as 0. For example, a boxed int 12
                // also becomes 0, not 12, because `as` does no numeric conversion.
                curRow.winningplayer_card1 = dr[ResourceStrings.Messages.GetString(3592)] as short? ?? 0;
                step = ResourceStrings.Messages.GetString(3634);
                curRow.winningplayer_card2 = dr[ResourceStrings.Messages.GetString(3676)] as short? ?? 0;
                step = ResourceStrings.Messages.GetString(3718);
                // The player's own two cards use hard short casts and are therefore required,
                // whereas the winning player's cards just above default to 0.
                curRow.holecard_1 = (short)dr[ResourceStrings.Messages.GetString(3742)];
                step = ResourceStrings.Messages.GetString(3766);
                curRow.holecard_2 = (short)dr[ResourceStrings.Messages.GetString(3790)];
                step = ResourceStrings.Messages.GetString(3814);

                // Game type, date and limit id use hard casts, so these columns must be non-null
                // and exactly short or DateTime.
                curRow.id_gametype = (short)dr[ResourceStrings.Messages.GetString(3840)];
                step = ResourceStrings.Messages.GetString(3866);
                // The DateTime is unboxed as is; this method does no time-zone or kind conversion.
                curRow.date_played = (DateTime)dr[ResourceStrings.Messages.GetString(3892)];
                step = ResourceStrings.Messages.GetString(3918);
                curRow.id_limit = (short)dr[ResourceStrings.Messages.GetString(3938)];
                step = ResourceStrings.Messages.GetString(3958);
                // Currency and limit name are required strings; a DBNull in either throws.
                curRow.limit_currency = (string)dr[ResourceStrings.Messages.GetString(3990)];
                step = ResourceStrings.Messages.GetString(4022);
                curRow.limit_name = (string)dr[ResourceStrings.Messages.GetString(4046)];
                step = ResourceStrings.Messages.GetString(4070);

                // enum_allin and str_aggressors_p are stored as raw strings, with no parsing or
                // validation here.
                curRow.enum_allin = (string)dr[ResourceStrings.Messages.GetString(4094)];
                step = ResourceStrings.Messages.GetString(4118);
                curRow.str_aggressors_p = (string)dr[ResourceStrings.Messages.GetString(4154)];
                step = ResourceStrings.Messages.GetString(4190);
                //Community cards
                curRow.comCard1 = (short)dr[ResourceStrings.Messages.GetString(4210)];
                // All five community card columns use hard short casts, so every slot must hold a
                // short value; a DBNull in any of them throws.
                step = ResourceStrings.Messages.GetString(4230);
                curRow.comCard2 = (short)dr[ResourceStrings.Messages.GetString(4250)];
                step = ResourceStrings.Messages.GetString(4270);
                curRow.comCard3 = (short)dr[ResourceStrings.Messages.GetString(4290)];
                step = ResourceStrings.Messages.GetString(4310);
                curRow.comCard4 = (short)dr[ResourceStrings.Messages.GetString(4330)];
                step = ResourceStrings.Messages.GetString(4350);
                curRow.comCard5 = (short)dr[ResourceStrings.Messages.GetString(4370)];
                step = ResourceStrings.Messages.GetString(4390);

                // The preflop flags in this block use hard bool casts. Each column must be a
                // non-null boolean or the read throws.
                curRow.flg_p_open_opp = (bool)dr[ResourceStrings.Messages.GetString(4422)];
                step = ResourceStrings.Messages.GetString(4454);
                curRow.flg_p_3bet_def_opp = (bool)dr[ResourceStrings.Messages.GetString(4494)];
                step = ResourceStrings.Messages.GetString(4534);
                curRow.flg_p_4bet_def_opp = (bool)dr[ResourceStrings.Messages.GetString(4574)];
                step = ResourceStrings.Messages.GetString(4614);
                curRow.flg_p_3bet = (bool)dr[ResourceStrings.Messages.GetString(4638)];
                step = ResourceStrings.Messages.GetString(4662);
                curRow.flg_p_4bet = (bool)dr[ResourceStrings.Messages.GetString(4686)];
                step = ResourceStrings.Messages.GetString(4710);
                curRow.flg_p_face_raise = (bool)dr[ResourceStrings.Messages.GetString(4746)];
                step = ResourceStrings.Messages.GetString(4782);
                curRow.flg_p_squeeze = (bool)dr[ResourceStrings.Messages.GetString(4812)];
                step = ResourceStrings.Messages.GetString(4842);
                curRow.flg_p_squeeze_opp = (bool)dr[ResourceStrings.Messages.GetString(4880)];
                step = ResourceStrings.Messages.GetString(4918);

                // Counts are unboxed as short and stored without any range check.
                curRow.cnt_p_raise = (short)dr[ResourceStrings.Messages.GetString(4944)];
                step = ResourceStrings.Messages.GetString(4970);
                curRow.cnt_p_call = (short)dr[ResourceStrings.Messages.GetString(4994)];
                step = ResourceStrings.Messages.GetString(5018);
                curRow.flg_p_limp = (bool)dr[ResourceStrings.Messages.GetString(5042)];
                step = ResourceStrings.Messages.GetString(5066);
                curRow.flg_p_first_raise = (bool)dr[ResourceStrings.Messages.GetString(5104)];
                step = ResourceStrings.Messages.GetString(5142);
                curRow.flg_showdown = (bool)dr[ResourceStrings.Messages.GetString(5170)];
                step = ResourceStrings.Messages.GetString(5198);
                curRow.flg_f_saw = (bool)dr[ResourceStrings.Messages.GetString(5220)];
                step = ResourceStrings.Messages.GetString(5242);
                curRow.flg_t_saw = (bool)dr[ResourceStrings.Messages.GetString(5264)];
                step = ResourceStrings.Messages.GetString(5286);
                curRow.flg_r_saw = (bool)dr[ResourceStrings.Messages.GetString(5308)];
                step = ResourceStrings.Messages.GetString(5330);
                curRow.flg_won_hand = (bool)dr[ResourceStrings.Messages.GetString(5358)];
                step = ResourceStrings.Messages.GetString(5386);

                curRow.flg_p_3bet_opp = (bool)dr[ResourceStrings.Messages.GetString(5418)];
                step = ResourceStrings.Messages.GetString(5450);
                // Stored as the raw string from the row, with no mapping to other values.
                curRow.enum_p_3bet_action = (string)dr[ResourceStrings.Messages.GetString(5490)];
                step = ResourceStrings.Messages.GetString(5530);

                // position and cnt_players are required shorts. Nothing here checks that position
                // lies within cnt_players.
                curRow.position = (short)dr[ResourceStrings.Messages.GetString(5550)];
                step = ResourceStrings.Messages.GetString(5570);
                curRow.cnt_players = (short)dr[ResourceStrings.Messages.GetString(5596)];
                step = ResourceStrings.Messages.GetString(5622);
                curRow.flg_f_fold = (bool)dr[ResourceStrings.Messages.GetString(5646)];
                step = ResourceStrings.Messages.GetString(5670);

                curRow.flg_t_fold = (bool)dr[ResourceStrings.Messages.GetString(5694)];
                step = ResourceStrings.Messages.GetString(5718);
                curRow.flg_r_fold = (bool)dr[ResourceStrings.Messages.GetString(5742)];
                step = ResourceStrings.Messages.GetString(5766);
                curRow.flg_f_bet = (bool)dr[ResourceStrings.Messages.GetString(5788)];
                step = ResourceStrings.Messages.GetString(5810);
                curRow.flg_t_bet = (bool)dr[ResourceStrings.Messages.GetString(5832)];
                step = ResourceStrings.Messages.GetString(5854);
                curRow.flg_r_bet = (bool)dr[ResourceStrings.Messages.GetString(5876)];
                step = ResourceStrings.Messages.GetString(5898);
                curRow.cnt_f_call = (short)dr[ResourceStrings.Messages.GetString(5922)];
                step = ResourceStrings.Messages.GetString(5946);
                curRow.cnt_t_call = (short)dr[ResourceStrings.Messages.GetString(5970)];
                step = ResourceStrings.Messages.GetString(5994);
                curRow.cnt_r_call = (short)dr[ResourceStrings.Messages.GetString(6018)];
                step = ResourceStrings.Messages.GetString(6042);
                curRow.cnt_f_raise = (short)dr[ResourceStrings.Messages.GetString(6068)];
                step = ResourceStrings.Messages.GetString(6094);
                curRow.cnt_t_raise = (short)dr[ResourceStrings.Messages.GetString(6120)];
                step = ResourceStrings.Messages.GetString(6146);
                curRow.cnt_r_raise = (short)dr[ResourceStrings.Messages.GetString(6172)];
                step = ResourceStrings.Messages.GetString(6198);
                curRow.flg_f_cbet = (bool)dr[ResourceStrings.Messages.GetString(6222)];
                step = ResourceStrings.Messages.GetString(6246);
                curRow.flg_t_cbet = (bool)dr[ResourceStrings.Messages.GetString(6270)];
                step = ResourceStrings.Messages.GetString(6294);
                curRow.flg_r_cbet = (bool)dr[ResourceStrings.Messages.GetString(6318)];
                step = ResourceStrings.Messages.GetString(6342);
                curRow.flg_f_cbet_opp = (bool)dr[ResourceStrings.Messages.GetString(6374)];
                step = ResourceStrings.Messages.GetString(6406);
                curRow.flg_t_cbet_opp = (bool)dr[ResourceStrings.Messages.GetString(6438)];
                step = ResourceStrings.Messages.GetString(6470);
                curRow.flg_r_cbet_opp = (bool)dr[ResourceStrings.Messages.GetString(6502)];
                step = ResourceStrings.Messages.GetString(6534);
                curRow.flg_f_face_raise = (bool)dr[ResourceStrings.Messages.GetString(6570)];
                step = ResourceStrings.Messages.GetString(6606);
                curRow.enum_f_cbet_action = (string)dr[ResourceStrings.Messages.GetString(6646)];
                step = ResourceStrings.Messages.GetString(6686);
                curRow.flg_f_cbet_def_opp = (bool)dr[ResourceStrings.Messages.GetString(6726)];
                step = ResourceStrings.Messages.GetString(6766);
                curRow.flg_steal_att = (bool)dr[ResourceStrings.Messages.GetString(6796)];
                step = ResourceStrings.Messages.GetString(6826);
                curRow.flg_steal_opp = (bool)dr[ResourceStrings.Messages.GetString(6856)];
                step = ResourceStrings.Messages.GetString(6886);
                curRow.flg_blind_s = (bool)dr[ResourceStrings.Messages.GetString(6912)];
                step = ResourceStrings.Messages.GetString(6938);
                curRow.flg_blind_b = (bool)dr[ResourceStrings.Messages.GetString(6964)];
                step = ResourceStrings.Messages.GetString(6990);
                // Amounts from here through amt_bet_r use the same decimal-to-float conversion and
                // have no null fallback, so each column must hold a non-null decimal.
                curRow.amt_r_bet_made = (float)(decimal)dr[ResourceStrings.Messages.GetString(7022)];
                step = ResourceStrings.Messages.GetString(7054);
                curRow.amt_r_raise_made = (float)(decimal)dr[ResourceStrings.Messages.GetString(7090)];
                step = ResourceStrings.Messages.GetString(7126);
                curRow.amt_f_bet_facing = (float)(decimal)dr[ResourceStrings.Messages.GetString(7162)];
                step = ResourceStrings.Messages.GetString(7198);
                curRow.amt_p_2bet_facing = (float)(decimal)dr[ResourceStrings.Messages.GetString(7236)];
                step = ResourceStrings.Messages.GetString(7274);
                curRow.amt_t_bet_facing = (float)(decimal)dr[ResourceStrings.Messages.GetString(7310)];
                step = ResourceStrings.Messages.GetString(7346);
                curRow.amt_pot = (float)(decimal)dr[ResourceStrings.Messages.GetString(7364)];
                step = ResourceStrings.Messages.GetString(7382);
                curRow.amt_rake = (float)(decimal)dr[ResourceStrings.Messages.GetString(7402)];
                step = ResourceStrings.Messages.GetString(7422);
                curRow.amt_bet_r = (float)(decimal)dr[ResourceStrings.Messages.GetString(7444)];
                step = ResourceStrings.Messages.GetString(7466);
                curRow.flg_blind_def_opp = (bool)dr[ResourceStrings.Messages.GetString(7504)];
                step = ResourceStrings.Messages.GetString(7542);
                curRow.flg_sb_steal_fold = (bool)dr[ResourceStrings.Messages.GetString(7580)];
                step = ResourceStrings.Messages.GetString(7618);
                curRow.flg_bb_steal_fold = (bool)dr[ResourceStrings.Messages.GetString(7656)];
                step = ResourceStrings.Messages.GetString(7694);
                // Required decimal read converted to float; DBNull throws.
                curRow.amt_p_effective_stack = (float)(decimal)dr[ResourceStrings.Messages.GetString(7740)];
                step = ResourceStrings.Messages.GetString(7786);
                curRow.flg_f_check_raise = (bool)dr[ResourceStrings.Messages.GetString(7824)];
                step = ResourceStrings.Messages.GetString(7862);
                curRow.flg_f_check = (bool)dr[ResourceStrings.Messages.GetString(7888)];
                step = ResourceStrings.Messages.GetString(7914);
                // The equity value and the three bet-size percentages that follow are also
                // required decimals converted to float, with the same precision loss.
                curRow.val_equity = (float)(decimal)dr[ResourceStrings.Messages.GetString(7938)];
                step = ResourceStrings.Messages.GetString(7962);
                curRow.val_f_bet_made_pct = (float)(decimal)dr[ResourceStrings.Messages.GetString(8002)];
                step = ResourceStrings.Messages.GetString(8042);
                curRow.val_t_bet_made_pct = (float)(decimal)dr[ResourceStrings.Messages.GetString(8082)];
                step = ResourceStrings.Messages.GetString(8122);
                curRow.val_r_bet_made_pct = (float)(decimal)dr[ResourceStrings.Messages.GetString(8162)];
                step = ResourceStrings.Messages.GetString(8202);

                curRow.flg_f_has_position = (bool)dr[ResourceStrings.Messages.GetString(8242)];
                step = ResourceStrings.Messages.GetString(8282);
                curRow.flg_vpip = (bool)dr[ResourceStrings.Messages.GetString(8302)];
                step = ResourceStrings.Messages.GetString(8322);

                curRow.flg_p_4bet_opp = (bool)dr[ResourceStrings.Messages.GetString(8354)];
                step = ResourceStrings.Messages.GetString(8386);
                curRow.flg_p_fold = (bool)dr[ResourceStrings.Messages.GetString(8410)];
                step = ResourceStrings.Messages.GetString(8434);
                curRow.flg_p_open = (bool)dr[ResourceStrings.Messages.GetString(8458)];
                step = ResourceStrings.Messages.GetString(8482);
                curRow.flg_p_ccall = (bool)dr[ResourceStrings.Messages.GetString(8508)];
                step = ResourceStrings.Messages.GetString(8534);

                // From here on the reads use the `as`/`??` pattern. DBNull or an unexpected type
                // becomes false for flags and 0 for short-based values, so these columns can be
                // null without failing the mapping.
                curRow.flg_f_highcard = dr[ResourceStrings.Messages.GetString(8566)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(8598);

                // Read as short? and then widened to int, which cannot overflow. A DBNull or a
                // boxed value of any other type gives 0.
                curRow.id_f_hand_strength = (int)(dr[ResourceStrings.Messages.GetString(8638)] as short? ?? 0);
                step = ResourceStrings.Messages.GetString(8678);

                curRow.flg_f_1pair = dr[ResourceStrings.Messages.GetString(8704)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(8730);
                // Same short-to-int widening with 0 as the fallback. A stored 0 and a missing
                // value look the same after mapping.
                curRow.val_f_hole_cards_used = (int)(dr[ResourceStrings.Messages.GetString(8776)] as short? ?? 0);
                step = ResourceStrings.Messages.GetString(8822);

                curRow.id_f_kicker_strength = (int)(dr[ResourceStrings.Messages.GetString(8866)] as short? ?? 0);
                step = ResourceStrings.Messages.GetString(8910);

                curRow.flg_f_threeoak = dr[ResourceStrings.Messages.GetString(8942)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(8974);
                curRow.flg_f_2pair = dr[ResourceStrings.Messages.GetString(9000)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(9026);
                curRow.flg_t_highcard = dr[ResourceStrings.Messages.GetString(9058)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(9090);
                curRow.id_t_hand_strength = (int)(dr[ResourceStrings.Messages.GetString(9130)] as short? ?? 0);
                step = ResourceStrings.Messages.GetString(9170);
                curRow.flg_t_1pair = dr[ResourceStrings.Messages.GetString(9196)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(9222);
                curRow.val_t_hole_cards_used = (int)(dr[ResourceStrings.Messages.GetString(9268)] as short? ?? 0);
                step = ResourceStrings.Messages.GetString(9314);
                curRow.id_t_kicker_strength = (int)(dr[ResourceStrings.Messages.GetString(9358)] as short? ?? 0);
                step = ResourceStrings.Messages.GetString(9402);
                curRow.flg_t_threeoak = dr[ResourceStrings.Messages.GetString(9434)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(9466);
                curRow.flg_t_2pair = dr[ResourceStrings.Messages.GetString(9492)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(9518);
                curRow.flg_r_highcard = dr[ResourceStrings.Messages.GetString(9550)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(9582);

                curRow.id_r_hand_strength = (int)(dr[ResourceStrings.Messages.GetString(9622)] as short? ?? 0);
                step = ResourceStrings.Messages.GetString(9662);
                curRow.flg_r_1pair = dr[ResourceStrings.Messages.GetString(9688)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(9714);
                curRow.val_r_hole_cards_used = (int)(dr[ResourceStrings.Messages.GetString(9760)] as short? ?? 0);
                step = ResourceStrings.Messages.GetString(9806);
                curRow.id_r_kicker_strength = (int)(dr[ResourceStrings.Messages.GetString(9850)] as short? ?? 0);
                step = ResourceStrings.Messages.GetString(9894);
                curRow.flg_r_threeoak = dr[ResourceStrings.Messages.GetString(9926)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(9958);
                curRow.flg_r_2pair = dr[ResourceStrings.Messages.GetString(9984)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(10010);
                // Same short-to-int pattern. A missing count reads as 0, not as unknown.
                curRow.cnt_players_f = (int)(dr[ResourceStrings.Messages.GetString(10040)] as short? ?? 0);
                step = ResourceStrings.Messages.GetString(10070);

                curRow.flg_f_straight_draw = dr[ResourceStrings.Messages.GetString(10112)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(10154);
                curRow.flg_t_straight_draw = dr[ResourceStrings.Messages.GetString(10196)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(10238);
                curRow.flg_f_fouroak = dr[ResourceStrings.Messages.GetString(10268)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(10298);
                curRow.flg_t_fouroak = dr[ResourceStrings.Messages.GetString(10328)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(10358);
                curRow.flg_r_fouroak = dr[ResourceStrings.Messages.GetString(10388)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(10418);
                curRow.flg_f_straight = dr[ResourceStrings.Messages.GetString(10450)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(10482);
                curRow.flg_t_straight = dr[ResourceStrings.Messages.GetString(10514)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(10546);
                curRow.flg_r_straight = dr[ResourceStrings.Messages.GetString(10578)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(10610);
                // Same short-to-int pattern with 0 as the fallback.
                curRow.id_holecard = (int)(dr[ResourceStrings.Messages.GetString(10636)] as short? ?? 0);
                step = ResourceStrings.Messages.GetString(10662);
                curRow.flg_f_2gutshot_draw = dr[ResourceStrings.Messages.GetString(10704)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(10746);
                curRow.flg_f_flush = dr[ResourceStrings.Messages.GetString(10772)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(10798);
                curRow.flg_f_bstraight_draw = dr[ResourceStrings.Messages.GetString(10842)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(10886);
                curRow.flg_f_fullhouse = dr[ResourceStrings.Messages.GetString(10920)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(10954);
                curRow.flg_t_fullhouse = dr[ResourceStrings.Messages.GetString(10988)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(11022);
                curRow.flg_r_fullhouse = dr[ResourceStrings.Messages.GetString(11056)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(11090);
                curRow.flg_t_flush = dr[ResourceStrings.Messages.GetString(11116)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(11142);
                curRow.flg_r_flush = dr[ResourceStrings.Messages.GetString(11168)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(11194);
                curRow.flg_f_flush_draw = dr[ResourceStrings.Messages.GetString(11230)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(11266);
                curRow.flg_f_bflush_draw = dr[ResourceStrings.Messages.GetString(11304)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(11342);
                curRow.flg_f_gutshot_draw = dr[ResourceStrings.Messages.GetString(11382)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(11422);
                curRow.flg_t_2gutshot_draw = dr[ResourceStrings.Messages.GetString(11464)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(11506);
                curRow.flg_t_check = dr[ResourceStrings.Messages.GetString(11532)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(11558);
                curRow.flg_f_first = dr[ResourceStrings.Messages.GetString(11584)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(11610);
                curRow.flg_r_check = dr[ResourceStrings.Messages.GetString(11636)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(11662);
                curRow.flg_t_flush_draw = dr[ResourceStrings.Messages.GetString(11698)] as bool? ?? false;
                step = ResourceStrings.Messages.GetString(11734);
                curRow.flg_t_gutshot_draw = dr[ResourceStrings.Messages.GetString(11774)] as bool? ?? false;
                // Reached only when every read has succeeded, so the returned object is fully
                // populated.
                return curRow;
            }
            catch (Exception ex)
            {
                // Logs the full exception text, then a resource string, then the current step
                // label, so the log entry records how far through the read sequence the failure
                // came.
                Logger.Log(ex.ToString() + ResourceStrings.Messages.GetString(11814) + step);
                // The exception is rethrown after logging, so the caller still sees the failure
                // and must handle it; the method neither swallows errors nor returns a default.
                throw ex;
            }
        }//GetHandFromReaderPokerTracker
    }//class HM2PlayerHand_DB 
} //namespace
