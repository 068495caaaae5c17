/*
 * Converts one hand record, held in this partial class's fields, into an HM2PlayerHand. The
 * conversion copies ids and amounts, picks a game type from the limit name, and turns the record's
 * flags and counters into stat properties. It then patches empty street strings after an all-in,
 * labels the preflop situation and action, and fills a 44-slot boolean filter array from flag
 * combinations and hole-card id tables. The finished hand goes to BuildHandRuleResults before it
 * is returned. Each method is marked NoInlining, so the JIT keeps it as a separate call.
 */
using System;
using Npgsql;
using LeakBuster.BL;


namespace LeakBuster.BL
{
    public partial class HM2PlayerHand_DB
    {
        /// <summary>
        /// Builds a new HM2PlayerHand from this record's fields in one pass and leaves the record
        /// unchanged. Most properties are plain copies or boolean combinations of flg_ and cnt_
        /// fields. The derived values are explained where they are set. BuildHandRuleResults runs
        /// last, so it receives the hand only after every property and filter slot below has been
        /// set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public HM2PlayerHand ConvertToHM2Hand()
        {
            HM2PlayerHand hmabc = new HM2PlayerHand();

            hmabc.NetAmountWon = (decimal)amt_won;
            hmabc.HandID = id_hand;
            hmabc.GameNumber = hand_no;
            // The division happens in the fields' own type before the cast to decimal. For
            // example, amt_won 5 with amt_bb 0.5 gives 10 big blinds.
            hmabc.NetBigBlindsWon = (decimal)(amt_won / amt_bb);
            hmabc.LimitID = id_limit;
            hmabc.Currency = limit_currency;
            // The checks run in order and the first match wins; a name containing both "NL" and
            // "ZOOM", "RUSH" or "CAP" skips the HoldemNL branch. ToUpper makes the match
            // case-insensitive. A null limit_name throws here.
            string s = limit_name.ToUpper();
            if (s.Contains("NL") && !s.Contains("RUSH") && !s.Contains("CAP") && !s.Contains("ZOOM"))
            {
                hmabc.HandPokerGame = GameType.HoldemNL;
            }
            else if (s.Contains("PL"))
            {
                hmabc.HandPokerGame = GameType.HoldemPL;
            }
            else if (s.Contains("RUSH"))
            {
                hmabc.HandPokerGame = GameType.HoldemNLRush;
            }
            else if (s.Contains("CAP"))
            {
                hmabc.HandPokerGame = GameType.HoldemNLCAP;
            }
            else if (s.Contains("ZOOM"))
            {
                hmabc.HandPokerGame = GameType.HoldemNLZoom;
            }
            else
            {
                hmabc.HandPokerGame = GameType.AllGames;
            }
            hmabc.DidSqueezeOpp = this.flg_p_squeeze_opp;
            hmabc.DidSqueeze = this.flg_p_squeeze;
            hmabc.ThreeBetOpp = this.flg_p_3bet_opp;
            hmabc.ThreeBetDefActionCall = this.enum_p_3bet_action.Equals("c");
            hmabc.ThreeBetDefOpp = this.flg_p_3bet_def_opp;
            hmabc.EquityPCTWhenAllin = (short)this.val_equity;
            hmabc.EffectiveStackSizeInCents = (long)this.amt_p_effective_stack;
            hmabc.FoldedToPreflopThreeBet = this.flg_p_3bet_def_opp && this.enum_p_3bet_action.Equals("f");
            hmabc.FacingPreflopThreeBet = this.flg_p_3bet_def_opp;
            // An open raise needs at least one preflop raise, the open flag, and no limp or cold
            // call in the same hand.
            hmabc.DidOpenRaiseHand = this.cnt_p_raise > 0 && this.flg_p_open &&
                                     !this.flg_p_limp && !this.flg_p_ccall;
            hmabc.DidColdCall = this.flg_p_ccall;
            // Both halves require flg_p_limp, so the result is true whenever flg_p_limp is set,
            // whatever flg_p_open is.
            hmabc.DidLimp = this.flg_p_open && this.flg_p_limp || !this.flg_p_open && this.flg_p_limp;
            // Counts a call only when a 4-bet opportunity existed, no 4-bet was made, at least one
            // preflop call was made, and the player did not fold preflop.
            hmabc.CalledPreflopThreeBet = this.flg_p_4bet_opp && !this.flg_p_4bet && 0 < this.cnt_p_call && !this.flg_p_fold;
            hmabc.PreflopActionsString = this.actionPreflop;
            hmabc.FlopActionsString = this.actionFlop;
            hmabc.TurnActionsString = this.actionTurn;
            hmabc.RiverActionsString = this.actionRiver;
            // Any enum_allin value other than "f" counts as an all-in, including values other than
            // "p".
            bool wentAllIn = !this.enum_allin.Equals("f");
            hmabc.StreetWentAllIn = StreetType.NoStreetType;
            // Every empty street string gets the placeholder "XX:0.0". The checks run from preflop
            // to river and only the first empty street sets StreetWentAllIn. For example, with
            // flop, turn and river all empty the result is Flop. A null action string throws at
            // its Equals call.
            if (wentAllIn)
            {
                if (hmabc.PreflopActionsString.Equals(""))
                {
                    hmabc.StreetWentAllIn = StreetType.Preflop;
                    hmabc.PreflopActionsString = "XX:0.0";
                }
                if (hmabc.FlopActionsString.Equals(""))
                {
                    if (hmabc.StreetWentAllIn == StreetType.NoStreetType)
                        hmabc.StreetWentAllIn = StreetType.Flop;
                    hmabc.FlopActionsString = "XX:0.0";
                }
                if (hmabc.TurnActionsString.Equals(""))
                {
                    if (hmabc.StreetWentAllIn == StreetType.NoStreetType)
                        hmabc.StreetWentAllIn = StreetType.Turn;
                    hmabc.TurnActionsString = "XX:0.0";
                }
                if (hmabc.RiverActionsString.Equals(""))
                {
                    if (hmabc.StreetWentAllIn == StreetType.NoStreetType)
                        hmabc.StreetWentAllIn = StreetType.River;
                    hmabc.RiverActionsString = "XX:0.0";
                }
            }
            hmabc.EVDifferenceInCents = 0;
            hmabc.InPositionOnFlop = this.flg_f_has_position;
            hmabc.HoleCardString = this.hole_cards;
            hmabc.FacingThreeBet = this.flg_p_3bet_def_opp;
            hmabc.DidThreeBet = this.flg_p_3bet;
            hmabc.DidFourBet = this.flg_p_4bet;
            hmabc.SawShowdown = this.flg_showdown;
            hmabc.SawFlop = this.flg_f_saw;
            hmabc.SawTurn = this.flg_t_saw;
            hmabc.SawRiver = this.flg_r_saw;
            hmabc.FlopContinuationBetMade = this.flg_f_cbet;
            hmabc.FCBetOpp = this.flg_f_cbet_opp;
            // The out-of-position variants add flg_f_first to the plain flop c-bet opportunity and
            // c-bet flags.
            hmabc.FCBetOOPOpp = this.flg_f_cbet_opp && this.flg_f_first;
            hmabc.DidFCBetOOP = this.flg_f_cbet && this.flg_f_first;
            // The bet must be at least 100.1 and at most 500, both bounds inclusive. For example,
            // 150 counts and 100 does not. The same rule applies to the river on the next line.
            hmabc.DidTurnOverbet = this.val_t_bet_made_pct >= 100.1 && this.val_t_bet_made_pct <= 500.0f;
            hmabc.DidRiverOverbet = this.val_r_bet_made_pct >= 100.1 && this.val_r_bet_made_pct <= 500.0f;
            // A flop c-bet counts as successful only when the player did not see the turn and did
            // not face a flop raise.
            hmabc.FlopContinuationBetSuccess = this.flg_f_cbet && !this.flg_t_saw && !this.flg_f_face_raise;
            hmabc.TurnContinuationBetMade = this.flg_t_cbet;
            hmabc.TCBetOPP = this.flg_t_cbet_opp;
            hmabc.CheckFlop = this.flg_f_check;
            hmabc.CheckRaiseFlop = this.flg_f_check_raise;
            // A check-raise opportunity means the player checked the flop and then raised, called
            // or folded on it.
            hmabc.CheckRaiseFlopOpp = this.flg_f_check && (this.cnt_f_raise > 0 || this.cnt_f_call > 0 || this.flg_f_fold);
            hmabc.SawShowdownAndWon = this.flg_showdown && this.flg_won_hand;
            hmabc.SawFlopAndWon = this.flg_won_hand && this.flg_f_saw;
            hmabc.FCBetDefActionFold = this.enum_f_cbet_action.Equals("f");
            hmabc.FCBetDefOpp = this.flg_f_cbet_def_opp;
            hmabc.FRaiseDefActionFold = this.flg_f_face_raise && this.flg_f_fold;
            hmabc.FRaiseDefOpp = this.flg_f_face_raise;
            // Both river fields use the same test: at least one river call and no river bet or
            // raise. The won amount also needs flg_won_hand and is pot minus rake, so pot 200 with
            // rake 10 gives 190. Otherwise the value is 0.
            hmabc.WonAmountOnRiverCall = 0 < this.cnt_r_call && this.amt_r_bet_made + this.amt_r_raise_made == 0 && this.flg_won_hand ? this.amt_pot - this.amt_rake : 0;
            hmabc.CallAmountOnRiver = 0 < this.cnt_r_call && this.amt_r_bet_made + this.amt_r_raise_made == 0 ? this.amt_bet_r : 0;
            // Position values 3, 2, 1 and 0 map to the UTG, HJ, CO and BU properties. The SB
            // variant uses flg_blind_s instead of a position number. Every raise-first-in flag
            // also needs an open opportunity.
            hmabc.PRaiseFirstInUTG = this.flg_p_first_raise && this.flg_p_open_opp && (this.position == 3);
            hmabc.PRaiseFirstInHJ = this.flg_p_first_raise && this.flg_p_open_opp && (this.position == 2);
            hmabc.PRaiseFirstInCO = this.flg_p_first_raise && this.flg_p_open_opp && (this.position == 1);
            hmabc.PRaiseFirstInBU = this.flg_p_first_raise && this.flg_p_open_opp && (this.position == 0);
            hmabc.PRaiseFirstInSB = this.flg_p_first_raise && this.flg_p_open_opp && this.flg_blind_s;
            hmabc.POpenOppUTG = this.flg_p_open_opp && (this.position == 3);
            hmabc.POpenOppHJ = this.flg_p_open_opp && (this.position == 2);
            hmabc.POpenOppCO = this.flg_p_open_opp && (this.position == 1);
            hmabc.POpenOppBU = this.flg_p_open_opp && (this.position == 0);
            hmabc.POpenOppSB = this.flg_p_open_opp && this.flg_blind_s;
            hmabc.HandTimestamp = this.date_played;
            hmabc.GameTypeDescription = this.limit_name;
            // GameInfo is always a fresh default instance. No field of this record is copied into
            // it.
            hmabc.GameInfo = new GameInfo();
            hmabc.BetFlop = this.flg_f_bet;
            hmabc.BetTurn = this.flg_t_bet;
            hmabc.BetRiver = this.flg_r_bet;
            hmabc.CallFlop = this.cnt_f_call;
            hmabc.CallTurn = this.cnt_t_call;
            hmabc.CallRiver = this.cnt_r_call;
            hmabc.RaiseFlop = this.cnt_f_raise;
            hmabc.RaiseTurn = this.cnt_t_raise;
            hmabc.RaiseRiver = this.cnt_r_raise;
            hmabc.StealAtt = this.flg_steal_att;
            hmabc.StealOpp = this.flg_steal_opp;
            hmabc.FoldFlop = this.flg_f_fold;
            hmabc.FoldTurn = this.flg_t_fold;
            hmabc.FoldRiver = this.flg_r_fold;
            // Steal-defence raise flags need a blind-defence opportunity, the matching blind flag
            // and at least one preflop raise. The ...StealDefOpp flags drop only the raise test.
            hmabc.SBStealRaise = this.flg_blind_def_opp && this.flg_blind_s && 0 < this.cnt_p_raise;
            hmabc.StealDefOppSB = this.flg_blind_def_opp && this.flg_blind_s;
            hmabc.BBStealRaise = this.flg_blind_b && this.flg_blind_def_opp && 0 < this.cnt_p_raise;
            hmabc.StealDefOppBB = this.flg_blind_def_opp && this.flg_blind_b;
            hmabc.SBStealFold = this.flg_sb_steal_fold;
            hmabc.BBStealFold = this.flg_bb_steal_fold;
            hmabc.HoleCardsAsIntArray = new short[2]
			{
				holecard_1,
				holecard_2
			};
            hmabc.FlopCardsAsIntArray = new short[3]
			{
				comCard1,
				comCard2,
				comCard3
			};
            hmabc.TurnCard = comCard4;
            hmabc.RiverCard = comCard5;
            hmabc.HandBigBlindSize = (decimal)amt_bb;
            hmabc.PositionAsInt = position;
            hmabc.NumberOfPlayers = cnt_players;
            hmabc.DidPFR = 0 < this.cnt_p_raise;
            hmabc.DidVPIP = this.flg_vpip;
            hmabc.WinningPlayerNetAmountWon = (decimal)this.winningplayer_amt_won;
            // A zero first card marks "no winner cards", and the result is then a two-element
            // array of zeros rather than null.
            hmabc.WinningHoleCards = this.winningplayer_card1 == 0 ? (new short[2]) :
            (new short[]
			{
				winningplayer_card1,
				winningplayer_card2
			});
            hmabc.WinningPlayerName = this.winningplayer_name;

            #region set action
            // The first matching branch wins. An open opportunity always classifies the hand as
            // Unopened, even if flags for later branches are set. When no branch matches, the
            // property is not assigned here.
            if (this.flg_p_open_opp)
            {
                hmabc.PreflopActionFacingPlayer = PreflopActionFacingPlayerType.Unopened;
            }
            else if (this.flg_p_face_raise)
            {
                hmabc.PreflopActionFacingPlayer = PreflopActionFacingPlayerType.Raiser;
            }
            else if (this.flg_p_face_raise && this.cnt_p_raise == 0 && 0 < this.cnt_p_call)
            {
                hmabc.PreflopActionFacingPlayer = PreflopActionFacingPlayerType.RaiserPlusCallers;
            }
            else if (this.flg_p_3bet_def_opp || this.flg_p_4bet_def_opp)
            {
                hmabc.PreflopActionFacingPlayer = PreflopActionFacingPlayerType.TwoOrMoreRaisers;
            }
            else if (!this.flg_p_face_raise || this.flg_p_limp || this.flg_p_first_raise)
            {
                if (!this.flg_p_open_opp)
                {
                    hmabc.PreflopActionFacingPlayer = PreflopActionFacingPlayerType.BehindLimpers;
                }
            }

            // PFR takes precedence, since a preflop raise also counts as VPIP. A hand with
            // neither gets an empty string, not null.
            if (hmabc.DidPFR)
            {
                hmabc.Action = "PFR";
            }
            else if (hmabc.DidVPIP)
            {
                hmabc.Action = "VPIP";
            }
            else
            {
                hmabc.Action = "";
            }
            #endregion

            // The arguments 1, 2 and 3 request the flop, turn and river values. Turn and river are
            // stored as ints and the flop as the returned type.
            hmabc.FlopMadeHandValue = GetMadeHandType(1);
            hmabc.TurnMadeHandValueInt = (int)GetMadeHandType(2);
            hmabc.RiverMadeHandValueInt = (int)GetMadeHandType(3);

            // Bool array elements start false, so any slot not assigned below stays false. Each
            // slot holds the result of one fixed condition on this record.
            hmabc.FiltersResults = new bool[44];

            hmabc.FiltersResults[0] = flg_f_1pair && id_f_hand_strength == 3 && flg_showdown ? true : false;
            hmabc.FiltersResults[1] = !flg_p_3bet && !flg_p_4bet && (flg_f_1pair && id_f_hand_strength == 6) ? true : false;
            hmabc.FiltersResults[2] = flg_t_1pair && flg_t_1pair && id_t_hand_strength == 3 && flg_showdown;
            hmabc.FiltersResults[3] = flg_t_1pair && id_t_hand_strength == 3 && !flg_showdown;
            // Slot 4 needs the flop seen with one or two players on it. Slot 5 adds that the
            // player made no preflop raise. Slot 6 needs three to ten flop players and no preflop
            // raise.
            hmabc.FiltersResults[4] = 1 <= cnt_players_f && cnt_players_f <= 2 && flg_f_saw;
            hmabc.FiltersResults[5] = cnt_p_raise <= 0 && 1 <= cnt_players_f && cnt_players_f <= 2 && flg_f_saw;
            hmabc.FiltersResults[6] = 3 <= cnt_players_f && cnt_players_f <= 10 && !(cnt_p_raise > 0);

            #region mbw definitions 
            // These are lookup tables of id_holecard values. Each filter passes id_holecard and
            // one of these tables to IsOneOf. The tables are rebuilt on every call.
            int[] mbwCards1 = { 50, 71, 90, 107, 122, 135, 146, 155, 162, 167 };
            int[] mbwCards1Suited = { 2, 27, 50, 71, 90, 107, 122, 135, 146, 155, 162 };
            int[] mbwCards2 = { 51, 72, 91, 108, 123, 136, 147, 156, 163, 168 };
            int[] mbwCards2Suited = { 3, 28, 51, 72, 91, 108, 123, 136, 147, 156, 163 };
            int[] bfe = { 2, 4, 6, 8, 10, 12, 14, 16, 18, 20, 22, 24 };
            int[] bft = { 71, 73, 75, 77, 79, 81, 83, 85, 87, 90, 92, 94, 96, 98, 100, 102, 104, 107, 109, 111, 113, 115, 117, 119, 122, 124, 126, 128, 130, 132, 135, 137, 139, 141, 143, 146, 148, 150, 152, 155, 157, 159, 162, 164, 167 };
            int[] threeBetExcludedCards = { 1, 2, 4, 6, 8, 3, 26, 27, 29, 5, 28, 49, 7, 30, 70, 9, 89, 106, 121 };
            int[] threeBetLateCards = { 135, 146, 155, 162, 167 };
            int[] threeBetLateSuitedCards = { 50, 71, 90, 107, 122 };
            int[] lowestCards = { 154, 161, 166, 169 };
            int[] wideRangeCards = { 6, 8, 10, 12, 14, 16, 18, 20, 22, 24, 27, 29, 31, 33, 35, 37, 39, 41, 43, 45, 47, 28, 50, 52, 54, 56, 58, 60, 62, 64, 66, 68, 7, 30, 51, 71, 73, 75, 77, 79, 81, 83, 85, 87, 9, 32, 53, 72, 90, 92, 94, 96, 98, 100, 102, 104, 11, 34, 55, 74, 91, 106, 107, 109, 111, 113, 115, 117, 119, 13, 36, 57, 76, 93, 108, 121, 122, 124, 126, 128, 130, 132, 15, 38, 59, 78, 95, 110, 123, 134, 135, 137, 139, 141, 143, 17, 40, 61, 80, 97, 112, 125, 136, 145, 146, 148, 150, 152, 19, 42, 63, 82, 99, 114, 127, 138, 147, 154, 155, 157, 159, 21, 44, 65, 84, 101, 116, 129, 140, 149, 156, 161, 162, 164, 23, 46, 67, 86, 103, 118, 131, 142, 151, 158, 163, 166, 167, 25, 48, 69, 88, 105, 120, 133, 144, 153, 160, 165, 168, 169 };
            int[] blindDefenseCards = { 10, 12, 14, 16, 18, 20, 22, 24, 31, 33, 35, 37, 39, 41, 43, 45, 47, 50, 52, 54, 56, 58, 60, 62, 64, 66, 68, 51, 71, 73, 75, 77, 79, 81, 83, 85, 87, 32, 53, 72, 90, 92, 94, 96, 98, 100, 102, 104, 11, 34, 55, 74, 91, 107, 109, 111, 113, 115, 117, 119, 13, 36, 57, 76, 93, 108, 122, 124, 126, 128, 130, 132, 15, 38, 59, 78, 95, 110, 123, 135, 137, 139, 141, 143, 17, 40, 61, 80, 97, 112, 125, 136, 146, 148, 150, 152, 19, 42, 63, 82, 99, 114, 127, 138, 147, 155, 157, 159, 21, 44, 65, 84, 101, 116, 129, 140, 149, 156, 162, 164, 23, 46, 67, 86, 103, 118, 131, 142, 151, 158, 163, 167, 25, 48, 69, 88, 105, 120, 133, 144, 153, 160, 165, 168 };
            int[] allinThreeBetCards = { 4, 6, 8, 10, 12, 14, 16, 18, 20, 22, 24, 27, 29, 31, 33, 5, 28, 50, 7, 30, 9, 32, 11, 13, 15, 17, 19, 21, 23, 25 };
            #endregion

            hmabc.FiltersResults[7] = IsOneOf(id_holecard, mbwCards1);
            hmabc.FiltersResults[8] = IsOneOf(id_holecard, mbwCards1Suited) && flg_p_ccall && flg_p_ccall;
            hmabc.FiltersResults[9] = IsOneOf(id_holecard, mbwCards2);
            hmabc.FiltersResults[10] = IsOneOf(id_holecard, mbwCards2Suited) && flg_p_ccall;
            // IsOneOf is consulted only when all the flag conditions hold. These require no 3-bet
            // or 4-bet, not facing both defence opportunities, and a flop flush draw without the
            // flg_f_bflush_draw flag. Otherwise the slot is false.
            hmabc.FiltersResults[11] = !flg_p_3bet && !flg_p_4bet && (!flg_p_3bet_def_opp || !flg_p_4bet_def_opp)
                && flg_f_flush_draw && !flg_f_bflush_draw ? IsOneOf(id_holecard, bfe) : false;
            hmabc.FiltersResults[12] = !flg_p_3bet && !flg_p_4bet && (!flg_p_3bet_def_opp || !flg_p_4bet_def_opp) &&
                flg_f_flush_draw && !flg_f_bflush_draw ? IsOneOf(id_holecard, bft) : false;
            // This slot is a flop straight draw with no 3-bet or 4-bet made and no 3-bet or 4-bet
            // defence opportunity.
            hmabc.FiltersResults[13] = (flg_f_straight_draw || flg_f_straight_draw) && (!flg_p_3bet_def_opp && !flg_p_4bet_def_opp && !flg_p_3bet) && !flg_p_4bet;
            hmabc.FiltersResults[14] = flg_f_1pair && flg_f_1pair && id_f_hand_strength == 6 && flg_f_cbet && flg_f_face_raise;
            hmabc.FiltersResults[15] = flg_f_cbet && flg_f_face_raise && (flg_f_1pair && id_f_hand_strength == 3);
            hmabc.FiltersResults[16] = flg_f_cbet && (flg_f_face_raise && cnt_f_raise == 0 && 0 < cnt_f_call);
            // This slot is a flop c-bet after a preflop raise, with flop high-card strength 0, 1
            // or 2, and none of the listed straight, gutshot or flush draw flags on flop or turn.
            hmabc.FiltersResults[17] = flg_f_cbet && !flg_f_straight_draw && !flg_f_straight_draw && !flg_f_2gutshot_draw && !flg_t_2gutshot_draw && !flg_f_gutshot_draw && !flg_t_gutshot_draw
                && !flg_f_flush_draw && !flg_t_flush_draw && ((flg_f_highcard && id_f_hand_strength == 2) || (flg_f_highcard && id_f_hand_strength == 1 || flg_f_highcard && id_f_hand_strength == 0))
                && cnt_p_raise > 0;
            // This slot is a turn bet after seeing the turn, in a hand with no 3-bet made or faced
            // and no 4-bet faced. It also needs a turn call, check or fold.
            hmabc.FiltersResults[18] = flg_t_saw && !flg_p_3bet_def_opp && !flg_p_4bet_def_opp && !flg_p_3bet &&
                ((0 < cnt_t_call || flg_t_check || flg_t_fold)
                && flg_t_bet);
            // This is the turn counterpart of slot 17. It needs a turn c-bet with turn high-card
            // strength 0 to 2, the same no-draw flags, and the same 3-bet and 4-bet exclusions as
            // slot 18.
            hmabc.FiltersResults[19] = flg_t_saw && !flg_p_3bet_def_opp && !flg_p_4bet_def_opp && !flg_p_3bet &&
                ((flg_t_highcard && id_t_hand_strength == 2)
                || (flg_t_highcard && id_t_hand_strength == 1 || flg_t_highcard && id_t_hand_strength == 0))
                && flg_t_cbet && !flg_f_straight_draw && !flg_f_straight_draw && !flg_f_2gutshot_draw && !flg_t_2gutshot_draw && !flg_f_gutshot_draw && !flg_t_gutshot_draw
                && !flg_f_flush_draw && !flg_t_flush_draw;

            hmabc.FiltersResults[20] = this.flg_p_3bet ? true : false;

            // This slot needs a 3-bet defence opportunity answered with action code "r". Slot 28
            // uses "c" with the wide table.
            hmabc.FiltersResults[21] = this.flg_p_3bet_def_opp && this.enum_p_3bet_action.Equals("r")? true : false;

            hmabc.FiltersResults[22] = flg_p_3bet && !IsOneOf(id_holecard, threeBetExcludedCards);
            hmabc.FiltersResults[23] = flg_p_3bet && !IsOneOf(id_holecard, threeBetExcludedCards);
            hmabc.FiltersResults[24] = flg_p_3bet && IsOneOf(id_holecard, threeBetLateCards);

            // The position test keeps 8 and 9 only, like the explicit 8 to 9 range in slots 26, 27
            // and 32.
            hmabc.FiltersResults[25] = flg_p_3bet && IsOneOf(id_holecard, threeBetLateCards) 
                && (position >= 8 && !(position > 9));
            hmabc.FiltersResults[26] = position >= 8 && position <= 9 && flg_p_3bet && IsOneOf(id_holecard, threeBetLateSuitedCards);
            hmabc.FiltersResults[27] = flg_p_3bet && position >= 8 && position <= 9 && IsOneOf(id_holecard, lowestCards);
            hmabc.FiltersResults[28] = flg_p_3bet_def_opp && enum_p_3bet_action.Equals("c") && IsOneOf(id_holecard, wideRangeCards);

            hmabc.FiltersResults[29] = IsOneOf(id_holecard, wideRangeCards) && flg_p_3bet_def_opp && enum_p_3bet_action.Equals("r") && flg_showdown;
            // This slot is the big-blind version and slot 31 is the small-blind version. Each
            // needs a blind-defence opportunity, a preflop raise and a hole card in the
            // blind-defence table.
            hmabc.FiltersResults[30] = flg_blind_def_opp && flg_blind_b && cnt_p_raise > 0 &&
                IsOneOf(id_holecard, blindDefenseCards);
            hmabc.FiltersResults[31] = IsOneOf(id_holecard, blindDefenseCards) && flg_blind_def_opp && flg_blind_s && cnt_p_raise > 0;
            // This slot means facing a preflop raise from position 8 or 9, calling at least once,
            // and not folding.
            hmabc.FiltersResults[32] = flg_p_face_raise && position >= 8 && position <= 9 && flg_p_face_raise && !flg_p_fold && 0 < cnt_p_call;
            hmabc.FiltersResults[33] = flg_p_4bet;
            hmabc.FiltersResults[34] = flg_p_4bet && !IsOneOf(id_holecard, wideRangeCards);
            // Slots 35, 36 and 39 share a base: no preflop raise, facing a raise, calling without
            // folding, then calling on the flop. Slot 35 adds flop high card. Slot 39 excludes a
            // 3-bet defence opportunity.
            hmabc.FiltersResults[35] = cnt_p_raise == 0 && flg_p_face_raise && !flg_p_fold && 0 < cnt_p_call && flg_f_saw && 0 < cnt_f_call && flg_f_highcard;
            hmabc.FiltersResults[36] = cnt_p_raise == 0 && flg_p_face_raise && !flg_p_fold && 0 < cnt_p_call && flg_f_saw && 0 < cnt_f_call;
            // The river strength set is high card at strength 1 or 2, or one pair at strength 1, 4
            // or 5. Slot 37 combines it with a river bet and slot 38 with a river raise.
            hmabc.FiltersResults[37] = (flg_r_highcard && id_r_hand_strength == 2 || (flg_r_highcard && id_r_hand_strength == 1 || flg_r_1pair && id_r_hand_strength == 1 || flg_r_1pair && id_r_hand_strength == 5 || flg_r_1pair && id_r_hand_strength == 4)) && flg_r_bet;
            hmabc.FiltersResults[38] = (flg_r_highcard && id_r_hand_strength == 2 || (flg_r_highcard && id_r_hand_strength == 1 || flg_r_1pair && id_r_hand_strength == 1 || flg_r_1pair && id_r_hand_strength == 5 || flg_r_1pair && id_r_hand_strength == 4)) && cnt_r_raise > 0;
            hmabc.FiltersResults[39] = cnt_p_raise == 0 && flg_p_face_raise && !flg_p_fold && 0 < cnt_p_call && flg_f_saw && 0 < cnt_f_call && !(flg_p_3bet_def_opp);
            hmabc.FiltersResults[40] = IsOneOf(id_holecard, lowestCards);
            // The pot must be within 20 to 50 big blinds inclusive, so amt_bb 2 allows amt_pot 40
            // to 100. Only the enum_allin code "p" qualifies.
            hmabc.FiltersResults[41] = IsOneOf(id_holecard, allinThreeBetCards) && this.enum_allin.Equals("p") && flg_p_3bet && (20 * amt_bb <= amt_pot && amt_pot <= 50 * amt_bb);
            BuildHandRuleResults(hmabc);
            return hmabc;
        }

        /// <summary>
        /// The range check includes both bounds, so value equal to _low or _hi returns true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsInRange(float value, float _low, float _hi)
        {
            return value >= _low && value <= _hi;
        }

        /// <summary>
        /// Returns true when every value in arr2 appears in arr1, using exact float equality.
        /// Duplicates in arr2 need only one match, and an empty arr2 returns true. It compares each
        /// arr2 element against all of arr1 and stops at the first arr2 value with no match.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ContainsAllValues(float[] arr1, float[] arr2)
        {
            foreach (float x in arr2)
            {
                bool _found = false;
                foreach (float y in arr1)
                {
                    if (y == x)
                    {
                        _found = true;
                        break;
                    }
                }
                if (_found == false)
                    return false;
            }
            return true;
        }
    }

}
