/*
 * Holds the values of one hand, as played by one player, in a flat set of public fields, with no
 * methods beyond a parameterless constructor. Callers create an instance, assign whichever fields
 * they have and read them back. There is no shared state, no required call order and no check on
 * any value, so the object holds whatever was last assigned.
 */
using System;
using System.Data.SqlClient;
using Npgsql;


namespace LeakBuster.BL
{
	#region DB Class: HM2PlayerHand_DB
	/// <summary>
	/// Class holding the data of a single hand played by a player
	/// </summary>
	public partial class HM2PlayerHand_DB 
	{
		
		/// <summary>
		/// Sets nothing itself, so every field keeps its language default until assigned: strings
		/// are null, numbers are 0, bools are false and date_played is DateTime.MinValue. A reader
		/// can't tell an unset field from one set to that default.
		/// </summary>
		public HM2PlayerHand_DB(){} //default constructor
		
		/// <summary>
		/// The string fields may be null when unset, so callers that concatenate or parse them must
		/// allow for null.
		/// </summary>
		public string history;
		public string hand_no;
		public int id_hand;
		public int id_gametype;
		public string hole_cards;
		/// <summary>
		/// The amount fields are single-precision floats, which keep about seven significant
		/// digits; a value such as 12345.678 is stored only approximately.
		/// </summary>
		public float amt_won;
		public float amt_bb;
		public string actionPreflop;
		public string actionFlop;
		public string actionTurn;
		public string actionRiver;
		public string winningplayer_name;
		public float winningplayer_amt_won;
		/// <summary>
		/// The card fields are Int16, so any value from -32768 to 32767 is accepted. This type
		/// gives no mapping from number to card.
		/// </summary>
		public Int16 winningplayer_card1;
		public Int16 winningplayer_card2;
		public Int16 holecard_1;
		public Int16 holecard_2;
		public DateTime date_played;
		public int id_limit;
		public string limit_currency;
		public string limit_name;
		public string enum_allin;
		public string str_aggressors_p;
		public Int16 comCard1;
		public Int16 comCard2;
		public Int16 comCard3;
		public Int16 comCard4;
		public Int16 comCard5;
		/// <summary>
		/// By the shown declarations, every field whose name starts with flg_ is a bool.
		/// </summary>
		public bool flg_p_open_opp;
		public bool flg_p_3bet_def_opp;
		public bool flg_p_4bet_def_opp;
		public bool flg_p_3bet;
		public bool flg_p_4bet;
		public bool flg_p_face_raise;
		public bool flg_p_squeeze;
		public bool flg_p_squeeze_opp;
		/// <summary>
		/// By the shown declarations, every cnt_ field is an int.
		/// </summary>
		public int cnt_p_raise;
		public int cnt_p_call;
		public bool flg_p_limp;
		public bool flg_p_first_raise;
		public bool flg_showdown;
		public bool flg_f_saw;
		public bool flg_t_saw;
		public bool flg_r_saw;
		public bool flg_won_hand;
		public bool flg_p_3bet_opp;
		public string enum_p_3bet_action;
		public int position;
		public int cnt_players;
		public bool flg_f_fold;
		public bool flg_t_fold;
		public bool flg_r_fold;
		public bool flg_f_bet;
		public bool flg_t_bet;
		public bool flg_r_bet;
		public int cnt_f_call;
		public int cnt_t_call;
		public int cnt_r_call;
		public int cnt_f_raise;
		public int cnt_t_raise;
		public int cnt_r_raise;
		public bool flg_f_cbet;
		public bool flg_t_cbet;
		public bool flg_r_cbet;
		public bool flg_f_cbet_opp;
		public bool flg_t_cbet_opp;
		public bool flg_r_cbet_opp;
		public bool flg_f_face_raise;
		public string enum_f_cbet_action;
		public bool flg_f_cbet_def_opp;
		public bool flg_steal_att;
		public bool flg_steal_opp;
		public bool flg_blind_s;
		public bool flg_blind_b;
		public float amt_r_bet_made;
		public float amt_r_raise_made;
		public float amt_f_bet_facing;
		public float amt_p_2bet_facing;
		public float amt_t_bet_facing;
		public float amt_pot;
		public float amt_rake;
		public float amt_bet_r;
		public bool flg_blind_def_opp;
		public bool flg_sb_steal_fold;
		public bool flg_bb_steal_fold;
		public float amt_p_effective_stack;
		public bool flg_f_check_raise;
		public bool flg_f_check;
		/// <summary>
		/// Most val_ fields are floats, but val_f_hole_cards_used, val_t_hole_cards_used and
		/// val_r_hole_cards_used are ints, so the prefix alone does not give the type.
		/// </summary>
		public float val_equity;
		public float val_f_bet_made_pct;
		public float val_t_bet_made_pct;
		public float val_r_bet_made_pct;
		public bool flg_f_has_position;
		public bool flg_vpip;
		public bool flg_p_4bet_opp;
		public bool flg_p_fold;
		public bool flg_p_open;
		public bool flg_p_ccall;
		public bool flg_f_highcard;
		/// <summary>
		/// The id_ fields are plain ints with no enum or range attached. Their meaning rests with
		/// whatever code assigns them.
		/// </summary>
		public int id_f_hand_strength;
		public bool flg_f_1pair;
		public int val_f_hole_cards_used;
		public int id_f_kicker_strength;
		public bool flg_f_threeoak;
		public bool flg_f_2pair;
		public bool flg_t_highcard;
		public int id_t_hand_strength;
		public bool flg_t_1pair;
		public int val_t_hole_cards_used;
		public int id_t_kicker_strength;
		public bool flg_t_threeoak;
		public bool flg_t_2pair;
		public bool flg_r_highcard;
		public int id_r_hand_strength;
		public bool flg_r_1pair;
		public int val_r_hole_cards_used;
		public int id_r_kicker_strength;
		public bool flg_r_threeoak;
		public bool flg_r_2pair;
		public int cnt_players_f;
		public bool flg_f_straight_draw;
		public bool flg_t_straight_draw;
		public bool flg_f_fouroak;
		public bool flg_t_fouroak;
		public bool flg_r_fouroak;
		public bool flg_f_straight;
		public bool flg_t_straight;
		public bool flg_r_straight;
		public int id_holecard;
		public bool flg_f_2gutshot_draw;
		public bool flg_f_flush;
		public bool flg_f_bstraight_draw;
		public bool flg_f_fullhouse;
		public bool flg_t_fullhouse;
		public bool flg_r_fullhouse;
		public bool flg_t_flush;
		public bool flg_r_flush;
		public bool flg_f_flush_draw;
		public bool flg_f_bflush_draw;
		public bool flg_f_gutshot_draw;
		public bool flg_t_2gutshot_draw;
		public bool flg_f_first;
		public bool flg_t_check;
		public bool flg_r_check;
		public bool flg_t_flush_draw;
		public bool flg_t_gutshot_draw;
	}

	#endregion

}
