/*
 * Reads poker hand records and player lists from a PostgreSQL database, turns them into hand
 * objects, and builds SQL text for callers to run. Most SQL comes from numbered ResourceStrings
 * templates filled by string.Format with the schema, table and column names held in fields, which
 * stay null until the Set* methods assign them. Each reading method opens its own
 * PostgresConnection and, on the normal path, closes it before returning, so no connection lasts
 * between calls. GetSelectedPlayerHands checks data files, counts matching hands, fills an array
 * and reports progress through QryProgress. ReadPlayerHand maps one reader row onto an
 * HM2PlayerHand, and ParseFlag turns text columns into booleans.
 */
using LeakBuster.BL.DataRepo;
using System;
using System.IO;

namespace PokerHandStats
{
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data;
    using LeakBuster.BL;
    using LeakBuster.BL.Env;
    using Npgsql;

    /// <summary>
    /// PostgreSQL-backed repository that fills in the DataRepository overrides. Two of its methods
    /// ask AppEnv's current repository, not necessarily this instance, for the player ids to query.
    /// </summary>
    internal class PostgresHandRepository : DataRepository
    {
        /// <summary>
        /// The schema and the table and column names below go into SQL text as they are. While
        /// unset they are null, and string.Format writes a null argument as empty text, so the
        /// queries would carry blank identifiers.
        /// </summary>
        private string schemaName;
        private string handTable;
        private string playerTable;
        private string handIdColumn;
        private string gameIdColumn;
        private string playerColumn;
        /// <summary>
        /// Backing field for QryProgress, which GetSelectedPlayerHands raises once per row read.
        /// </summary>
        private EventHandler qryProgress;

        /// <summary>
        /// Holds 42 entries from ResourceStrings. ReadPlayerHand uses only the array's length, to
        /// know how many numbered filter columns to read from each row.
        /// </summary>
        private static readonly string[] filterColumns =
        {
            ResourceStrings.Messages.GetString(106326), ResourceStrings.Messages.GetString(106534), ResourceStrings.Messages.GetString(106780),
            ResourceStrings.Messages.GetString(107052), ResourceStrings.Messages.GetString(107264), ResourceStrings.Messages.GetString(107440),
            ResourceStrings.Messages.GetString(107694), ResourceStrings.Messages.GetString(107904), ResourceStrings.Messages.GetString(108056),
            ResourceStrings.Messages.GetString(108324), ResourceStrings.Messages.GetString(108476), ResourceStrings.Messages.GetString(108686),
            ResourceStrings.Messages.GetString(109252), ResourceStrings.Messages.GetString(110152), ResourceStrings.Messages.GetString(110592),
            ResourceStrings.Messages.GetString(110916), ResourceStrings.Messages.GetString(111164), ResourceStrings.Messages.GetString(111366),
            ResourceStrings.Messages.GetString(112614), ResourceStrings.Messages.GetString(113058), ResourceStrings.Messages.GetString(114504),
            ResourceStrings.Messages.GetString(114552), ResourceStrings.Messages.GetString(114682), ResourceStrings.Messages.GetString(114942),
            ResourceStrings.Messages.GetString(115202), ResourceStrings.Messages.GetString(115362), ResourceStrings.Messages.GetString(115628),
            ResourceStrings.Messages.GetString(115884), ResourceStrings.Messages.GetString(116136), ResourceStrings.Messages.GetString(117740),
            ResourceStrings.Messages.GetString(119396), ResourceStrings.Messages.GetString(120888), ResourceStrings.Messages.GetString(122380),
            ResourceStrings.Messages.GetString(122714), ResourceStrings.Messages.GetString(122762), ResourceStrings.Messages.GetString(124300),
            ResourceStrings.Messages.GetString(124694), ResourceStrings.Messages.GetString(125018), ResourceStrings.Messages.GetString(125760),
            ResourceStrings.Messages.GetString(126514), ResourceStrings.Messages.GetString(126918), ResourceStrings.Messages.GetString(127016)
        };

        #region Members

        /// <summary>
        /// Option flags, each false until its Set method is called; they are independent of one
        /// another.
        /// </summary>
        private bool verbose;

        private bool tracing;

        private bool caching;
        #endregion

        #region Properties
        /// <summary>
        /// Query builders read the schema through this getter, so SetSchemaName must run before any
        /// query is built.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected string GetSchemaName()
        {
            return schemaName;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void SetSchemaName(string value)
        {
            schemaName = value;
        }

        /// <summary>
        /// Hand table name, passed into the hand, count, basic-stats and opponents templates.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected string GetHandTable()
        {
            return handTable;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void SetHandTable(string value)
        {
            handTable = value;
        }

        /// <summary>
        /// Player table name, used only by the selected-hands row query.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected string GetPlayerTable()
        {
            return playerTable;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void SetPlayerTable(string value)
        {
            playerTable = value;
        }

        /// <summary>
        /// Hand id column, shared by the selected-hands query and the hand-history lookup.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected string GetHandIdColumn()
        {
            return handIdColumn;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void SetHandIdColumn(string value)
        {
            handIdColumn = value;
        }

        /// <summary>
        /// Game id column, used by the selected-hands, hand-history and opponents queries.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected string GetGameIdColumn()
        {
            return gameIdColumn;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void SetGameIdColumn(string value)
        {
            gameIdColumn = value;
        }

        /// <summary>
        /// Player column, the last argument of the selected-hands row query.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected string GetPlayerColumn()
        {
            return playerColumn;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void SetPlayerColumn(string value)
        {
            playerColumn = value;
        }

        /// <summary>
        /// Checks that the required data files have their expected sizes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void VerifyDataFiles()
        {
            // Both paths and both expected byte counts are fixed. FileInfo.Length throws
            // FileNotFoundException for a missing file, so an absent file fails here before any
            // size is compared.
            if (new FileInfo(ResourceStrings.Messages.GetString(25812)).Length != (long)82944)
                throw new Exception(ResourceStrings.Messages.GetString(25838));
            // The second file is checked only after the first has passed, so the first mismatch
            // found decides which message is thrown.
            FileInfo dataFile = new FileInfo(ResourceStrings.Messages.GetString(25854));
            if (dataFile.Length != (long)1111040)
                throw new Exception(ResourceStrings.Messages.GetString(25908));
        }

        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override HM2PlayerHand_DB[] GetSelectedPlayerHands(string opponentsList)
        {
            // Runs first, so a missing file or a size mismatch throws before any database work.
            VerifyDataFiles();
            // A null opponentsList means the current repository's player ids joined by commas,
            // e.g. ids 12 and 40 become "12,40". Any non-null value, even empty text, is used
            // exactly as given.
            string opponent = opponentsList == null ? ListUtils.StringListToSeparatedString(AppEnv.Instance.GetCurrentRepository().GetCurrentPlayerIds(), ",") : opponentsList;

            // The count query below takes the same hand table, schema and opponent text, so both
            // queries select over the same opponents.
            string InnerQuery = string.Format(ResourceStrings.Messages.GetString(78570), GetHandTable(), GetSchemaName(), GetPlayerTable(), GetHandIdColumn(), GetGameIdColumn(), opponent, GetPlayerColumn());
            Logger.Log(ResourceStrings.Messages.GetString(93526));

            // Opponents occurence
            PostgresConnection db1 = new PostgresConnection();
            db1.Connection.Open();
            string singleCountQ = string.Format(ResourceStrings.Messages.GetString(93566), GetHandTable(), GetSchemaName(), opponent);

            // Only the first column of the first row is read. Its text is parsed as an int, and
            // multiplying by one leaves it unchanged, so a count of "250" gives pOcc 250.
            NpgsqlDataReader reader1 = db1.f_OlDbReader(singleCountQ);
            reader1.Read();
            int one = 1;
            int pOcc = (int.Parse(reader1[0].ToString()) * one);
            Logger.Log("Error Source: Single = " + pOcc);
            reader1.Close();
            // The count connection is closed before the second one opens, so this method holds at
            // most one open connection at a time.
            db1.Close();

            PostgresConnection dbh = new PostgresConnection();
            dbh.Connection.Open();

            // Because one is 1, the loop runs once: unionQuery becomes InnerQuery wrapped once in
            // the prefix and suffix templates, and the separator is never appended because 0 < 0
            // is false.
            string unionQuery = "";
            for (int i = 0; i < one; i++)
            {
                unionQuery += ResourceStrings.Messages.GetString(94578) + InnerQuery + ResourceStrings.Messages.GetString(94584);
                if (i < one - 1)
                    unionQuery += ResourceStrings.Messages.GetString(94590);
            }

            // The array length comes from the count query, so that count must not be smaller than
            // the number of rows the union query returns. When fewer rows come back, the trailing
            // slots stay null.
            HM2PlayerHand_DB[] hands = new HM2PlayerHand_DB[pOcc];
            int handIndex = 0;
            DataSet dataSet = new DataSet();
            NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(new NpgsqlCommand(unionQuery, dbh.Connection));
            adapter.Fill(dataSet, ResourceStrings.Messages.GetString(94616));
            // Only the first table is read. If no table is produced, the array of pOcc nulls is
            // returned as it is.
            if (dataSet.Tables.Count > 0)
            {
                foreach (DataRow row in dataSet.Tables[0].Rows)
                {
                    // Progress is raised after each row, with sender set to an int array of rows
                    // done and the total, and null event args. For 250 hands the last call carries
                    // {250, 250}, so handlers must cast sender to int[].
                    hands[handIndex++] = HM2PlayerHand_DB.GetHandFromReaderPokerTracker(row);
                    if (QryProgress != null)
                        QryProgress(new int[] { handIndex, pOcc }, null);
                }
            }
            dbh.Close();
            return hands;
        }

        /// <summary>
        /// Set before calling GetSelectedPlayerHands to receive progress; leaving it null turns
        /// reporting off.
        /// </summary>
        public override EventHandler QryProgress
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return qryProgress; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { qryProgress = value; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string GetHHFromDBByHandID(int handid)
        {
            PostgresConnection db = new PostgresConnection();
            db.Connection.Open();
            // The template takes the game id column, the hand id column and the hand id, which is
            // written into the SQL as a decimal number.
            NpgsqlDataReader r1 = db.f_OlDbReader(string.Format(ResourceStrings.Messages.GetString(94644), GetGameIdColumn(), GetHandIdColumn(), handid));
            string strHandHistory = null;
            // Only the first column of the first row is used; when no row matches, null is
            // returned.
            if (r1.Read())
            {
                strHandHistory = r1[0].ToString();
            }
            r1.Close();
            db.Close();
            return strHandHistory;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static HM2PlayerHand ReadPlayerHand(NpgsqlDataReader reader)
        {
            // Maps the current row of a reader that has already been advanced by Read onto a new
            // hand, looking up columns by name. Each value is read as text and then parsed: a
            // database null becomes empty text, which makes the numeric parses throw
            // FormatException, while flag columns fall back to false.
            HM2PlayerHand hand = new HM2PlayerHand();

            // NET is divided by 100, so "1250" becomes 12.50 and "-75" becomes -0.75.
            // decimal.Parse and the other parses follow the current culture.
            hand.NetAmountWon = decimal.Parse(reader["NET"].ToString()) / 100;
            hand.HandID = int.Parse(reader["HAND_ID"].ToString());
            hand.GameNumber = reader["GAME_NUMBER"].ToString();
            hand.HandHistory = reader["HAND_HISTORY"].ToString();
            hand.NetBigBlindsWon = decimal.Parse(reader["NET_BB"].ToString());
            hand.LimitID = int.Parse(reader["limit_ID"].ToString());
            hand.Currency = reader["CURRENCY"].ToString();
            // The int is cast to the enum without a range check, so any integer is accepted,
            // whether or not a GameType member has that value.
            hand.HandPokerGame = (LeakBuster.BL.GameType)int.Parse(reader["HAND_POKER_GAME"].ToString());

            hand.DidSqueezeOpp = ParseFlag(reader["DID_SQUEEZE_OPP"].ToString());
            hand.DidSqueeze = ParseFlag(reader["DID_SQUEEZE_PFR"].ToString());
            hand.ThreeBetOpp = ParseFlag(reader["THREEBET_OPP"].ToString());
            hand.ThreeBetDefActionCall = ParseFlag(reader["THREEBET_DEF_ACTION_CALL"].ToString());
            hand.ThreeBetDefOpp = ParseFlag(reader["THREEBET_DEF_OPP"].ToString());
            // Parsed as a double and then cast, which truncates toward zero: "47.9" gives 47. The
            // effective stack size below is likewise cut to a whole long.
            hand.EquityPCTWhenAllin = (short)(double.Parse(reader["EQUITY_PCT_WHEN_ALLIN"].ToString()));
            hand.EffectiveStackSizeInCents = (long)(double.Parse(reader["EFFECTIVE_STACKSIZE_CENTS"].ToString()));
            hand.FoldedToPreflopThreeBet = ParseFlag(reader["FOLDED_TO_PF_RERAISE"].ToString());
            hand.FacingPreflopThreeBet = ParseFlag(reader["FACING_PF_RERAISE_FROM_BB"].ToString());
            hand.DidOpenRaiseHand = ParseFlag(reader["IS_OPEN_RAISE"].ToString());
            hand.DidColdCall = ParseFlag(reader["IS_COLD_CALLER"].ToString());
            hand.DidLimp = ParseFlag(reader["IS_LIMP"].ToString());
            hand.CalledPreflopThreeBet = ParseFlag(reader["IS_CALL_PF_RERAISE"].ToString());
            hand.PreflopActionsString = reader["PREFLOP_ACTIONS"].ToString();
            hand.FlopActionsString = reader["FLOP_ACTIONS"].ToString();
            hand.TurnActionsString = reader["TURN_ACTIONS"].ToString();
            hand.RiverActionsString = reader["RIVER_ACTIONS"].ToString();
            bool wentAllIn = ParseFlag(reader["WENT_ALL_IN"].ToString());
            // For an all-in hand, StreetWentAllIn becomes the first street, in the order preflop,
            // flop, turn, river, whose action text is empty, and every empty street gets "A". For
            // example, "R", "B", "", "" gives Turn, and both the turn and river text become "A".
            // If no street is empty, the value stays NoStreetType.
            hand.StreetWentAllIn = StreetType.NoStreetType;
            // If the hand went all in then determine the street that the hand ended on.
            if (wentAllIn)
            {
                if (hand.PreflopActionsString.Equals(""))
                {
                    hand.StreetWentAllIn = StreetType.Preflop;
                    hand.PreflopActionsString = "A";
                }
                if (hand.FlopActionsString.Equals(""))
                {
                    // The guard keeps the earliest empty street found; later empty streets only
                    // get their "A" marker.
                    if (hand.StreetWentAllIn == StreetType.NoStreetType)
                        hand.StreetWentAllIn = StreetType.Flop;
                    hand.FlopActionsString = "A";
                }
                if (hand.TurnActionsString.Equals(""))
                {
                    if (hand.StreetWentAllIn == StreetType.NoStreetType)
                        hand.StreetWentAllIn = StreetType.Turn;
                    hand.TurnActionsString = "A";
                }
                if (hand.RiverActionsString.Equals(""))
                {
                    if (hand.StreetWentAllIn == StreetType.NoStreetType)
                        hand.StreetWentAllIn = StreetType.River;
                    hand.RiverActionsString = "A";
                }
            }

            // The EV difference is not read from the row; every hand gets 0.
            hand.EVDifferenceInCents = 0;
            hand.InPositionOnFlop = (ParseFlag(reader["IS_IN_POS"].ToString()));

            hand.HoleCardString = reader["HOLE_CARD_STRING"].ToString();
            hand.FacingThreeBet = ParseFlag(reader["FACING_3BET"].ToString());
            hand.DidThreeBet = ParseFlag(reader["DID_3BET"].ToString());
            hand.DidFourBet = ParseFlag(reader["DID_4BET"].ToString());
            hand.SawShowdown = ParseFlag(reader["SAW_SD"].ToString());
            hand.SawFlop = ParseFlag(reader["SAW_FLOP"].ToString());
            hand.SawTurn = ParseFlag(reader["SAW_TURN"].ToString());
            hand.SawRiver = ParseFlag(reader["SAW_RIVER"].ToString());
            hand.FlopContinuationBetMade = ParseFlag(reader["CBET_FLOP"].ToString());
            hand.FCBetOpp = ParseFlag(reader["CBET_OPP_FLOP"].ToString());
            hand.FlopContinuationBetSuccess = ParseFlag(reader["CBET_FLOP_SUCCESS"].ToString());
            hand.TurnContinuationBetMade = ParseFlag(reader["TCBET_FLOP"].ToString());
            hand.TCBetOPP = ParseFlag(reader["TCBET_OPP_FLOP"].ToString());
            hand.CheckFlop = ParseFlag(reader["DID_XR_FLOP"].ToString());
            hand.CheckRaiseFlop = ParseFlag(reader["CHK_RAISE_FLOP"].ToString());
            hand.CheckRaiseFlopOpp = ParseFlag(reader["CHK_RAISE_FLOP_OPP"].ToString());

            hand.SawShowdownAndWon = ParseFlag(reader["WON_SD"].ToString());
            hand.SawFlopAndWon = ParseFlag(reader["WON_FLOP"].ToString());

            hand.FCBetDefActionFold = ParseFlag(reader["CBET_FOLD"].ToString());
            hand.FCBetDefOpp = ParseFlag(reader["CBET_OPP"].ToString());

            hand.FRaiseDefActionFold = ParseFlag(reader["RAISE_FOLD"].ToString());
            hand.FRaiseDefOpp = ParseFlag(reader["RAISE_OPP"].ToString());

            hand.WonAmountOnRiverCall = double.Parse(reader["RIVER_CALL_AMT"].ToString());
            hand.CallAmountOnRiver = double.Parse(reader["WON_RIVERCALL"].ToString());

            hand.PRaiseFirstInUTG = ParseFlag(reader["PR_FIRST_UTG"].ToString());
            hand.PRaiseFirstInHJ = ParseFlag(reader["PR_FIRST_HJ"].ToString());
            hand.PRaiseFirstInCO = ParseFlag(reader["PR_FIRST_CO"].ToString());
            hand.PRaiseFirstInBU = ParseFlag(reader["PR_FIRST_BU"].ToString());
            hand.PRaiseFirstInSB = ParseFlag(reader["PR_FIRST_SB"].ToString());
            hand.POpenOppUTG = ParseFlag(reader["AR_ODDS_UTG"].ToString());
            hand.POpenOppHJ = ParseFlag(reader["AR_ODDS_HJ"].ToString());
            hand.POpenOppCO = ParseFlag(reader["AR_ODDS_CO"].ToString());
            hand.POpenOppBU = ParseFlag(reader["AR_ODDS_BU"].ToString());
            hand.POpenOppSB = ParseFlag(reader["AR_ODDS_SB"].ToString());

            // DateTime.Parse uses the current culture, so the start-date text must match that
            // culture's date format.
            hand.HandTimestamp = DateTime.Parse(reader["START_DATE"].ToString());
            hand.GameTypeDescription = reader["GAMETYPE_DESCRIPTION"].ToString();
            // Starts from a fresh default GameInfo; nothing from the row fills it here.
            hand.GameInfo = new GameInfo();
            hand.BetFlop = ParseFlag(reader["BET_FLOP"].ToString());
            hand.BetTurn = ParseFlag(reader["BET_TURN"].ToString());
            hand.BetRiver = ParseFlag(reader["BET_RIVER"].ToString());
            // Call and raise columns are parsed as integers rather than flags, so they must hold
            // whole-number text.
            hand.CallFlop = int.Parse(reader["CALL_FLOP"].ToString());
            hand.CallTurn = int.Parse(reader["CALL_TURN"].ToString());
            hand.CallRiver = int.Parse(reader["CALL_RIVER"].ToString());

            hand.RaiseFlop = int.Parse(reader["RAISE_FLOP"].ToString());
            hand.RaiseTurn = int.Parse(reader["RAISE_TURN"].ToString());
            hand.RaiseRiver = int.Parse(reader["RAISE_RIVER"].ToString());
            hand.StealAtt = ParseFlag(reader["STEAL_ATT"].ToString());
            hand.StealOpp = ParseFlag(reader["STEAL_OPP"].ToString());
            hand.FoldFlop = ParseFlag(reader["FOLD_FLOP"].ToString());
            hand.FoldTurn = ParseFlag(reader["FOLD_TURN"].ToString());
            hand.FoldRiver = ParseFlag(reader["FOLD_RIVER"].ToString());
            hand.SBStealRaise = ParseFlag(reader["SB_STEAL_RAISE"].ToString());
            hand.StealDefOppSB = ParseFlag(reader["SB_STEAL_DEFOPP"].ToString());
            hand.BBStealRaise = ParseFlag(reader["BB_STEAL_RAISE"].ToString());
            hand.StealDefOppBB = ParseFlag(reader["BB_STEAL_DEFOPP"].ToString());
            hand.SBStealFold = ParseFlag(reader["SB_STEAL_FOLD"].ToString());
            hand.BBStealFold = ParseFlag(reader["BB_STEAL_FOLD"].ToString());

            // Hole and Observed Cards
            hand.HoleCardsAsIntArray = new short[] { short.Parse(reader["CARD1_VALUE"].ToString()), short.Parse(reader["CARD2_VALUE"].ToString()) };
            // Card values are parsed as shorts: two hole cards, three flop cards, and single turn
            // and river values. Empty text here throws, unlike the flag columns.
            hand.FlopCardsAsIntArray = new short[] { short.Parse(reader["FLOP1_VALUE"].ToString()), short.Parse(reader["FLOP2_VALUE"].ToString()), short.Parse(reader["FLOP3_VALUE"].ToString()) };
            hand.TurnCard = short.Parse(reader["TURN_VALUE"].ToString());
            hand.RiverCard = short.Parse(reader["RIVER_VALUE"].ToString());

            hand.HandBigBlindSize = decimal.Parse(reader["BLIND_SIZE"].ToString());
            hand.PositionAsInt = int.Parse(reader["SEATNO"].ToString());
            hand.NumberOfPlayers = int.Parse(reader["NUMBEROFPLAYERS"].ToString());
            hand.DidPFR = ParseFlag(reader["DID_PRF"].ToString());
            hand.DidVPIP = ParseFlag(reader["DID_VPIP"].ToString());

            // Empty winner text gives an amount of 0 and two zero hole cards. Otherwise the cards
            // are read from two columns whose names come from ResourceStrings, not from
            // WINNING_HOLE_CARDS itself.
            hand.WinningPlayerNetAmountWon = (reader["WINNING_PLAYER_NET_AMOUNT_WON"].ToString() == "") ? 0.0M : decimal.Parse(reader["WINNING_PLAYER_NET_AMOUNT_WON"].ToString());
            hand.WinningHoleCards = (reader["WINNING_HOLE_CARDS"].ToString() == "") ? new short[2] : new short[] { short.Parse(reader[ResourceStrings.Messages.GetString(97442)].ToString()), short.Parse(reader[ResourceStrings.Messages.GetString(97484)].ToString()) };
            hand.WinningPlayerName = reader["WINNING_PLAYER_NAME"].ToString();

            // The first true flag in this chain sets the facing type, in the order unopened,
            // raiser, caller, the two multi-raiser flags, then limpers. If none is true, the
            // property keeps whatever value a new HM2PlayerHand starts with.
            if (ParseFlag(reader["UNOPENED_PF"].ToString()))
            {
                hand.PreflopActionFacingPlayer = PreflopActionFacingPlayerType.Unopened;
            }
            else if (ParseFlag(reader["RAISER_PF"].ToString()))
            {
                hand.PreflopActionFacingPlayer = PreflopActionFacingPlayerType.Raiser;
            }
            else if (ParseFlag(reader["CALLER_PF"].ToString()))
            {
                hand.PreflopActionFacingPlayer = PreflopActionFacingPlayerType.RaiserPlusCallers;
            }
            else if (ParseFlag(reader["ISO_REISE_OPP_UNOPENED"].ToString()) || ParseFlag(reader["POSITION_FACING_TREE_BET_PF_RERAISE"].ToString()))
            {
                hand.PreflopActionFacingPlayer = PreflopActionFacingPlayerType.TwoOrMoreRaisers;
            }
            else if (ParseFlag(reader["POSITION_IS_LIMPING_PFA"].ToString()))
            {
                hand.PreflopActionFacingPlayer = PreflopActionFacingPlayerType.BehindLimpers;
            }

            // PFR is checked before VPIP, so a hand with both flags set gets "R"; a hand with
            // neither gets empty text.
            if (hand.DidPFR)
            {
                hand.Action = "R";
            }
            else if (hand.DidVPIP)
            {
                hand.Action = "C";
            }
            else
            {
                hand.Action = "";
            }

            // The flop value is cast to MadeHandType, while the turn and river values stay plain
            // ints.
            hand.FlopMadeHandValue = (MadeHandType)(int.Parse(reader["FLOP_MADE_HAND"].ToString()));
            hand.TurnMadeHandValueInt = int.Parse(reader["TURN_MADE_HAND"].ToString());
            hand.RiverMadeHandValueInt = int.Parse(reader["RIVER_MADE_HAND"].ToString());

            // Reads one flag per filterColumns entry. Column names are a ResourceStrings prefix
            // plus a 1-based index, so suffixes run from 1 to 42, and FiltersResults[i] holds
            // suffix i + 1. Text that bool.TryParse rejects counts as false.
            List<bool> filters = new List<bool>();
            for (int i = 0; i < filterColumns.Length; i++)
            {
                bool btest;
                if (!bool.TryParse(reader[ResourceStrings.Messages.GetString(97866) + (i + 1)].ToString(), out btest))
                    btest = false;
                filters.Add(btest);
            }
            hand.FiltersResults = filters.ToArray();

            return hand;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string QueryGetPlayersInHand(int handid)
        {
            // Only builds the SQL; the caller runs it. The schema names both tables, the hand id
            // is written as a number, and only hands whose BASE is 'hold' match.
            return string.Format(@"SELECT p.player_id,p.seat_number,p.PLAYER_NAME FROM {0}.HANDSPLAYERS p JOIN {0}.hands h ON (h.id=p.hand_id) WHERE p.hand_id={1} AND h.BASE='hold'", GetSchemaName(), handid);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool ParseFlag(string o)
        {
            // bool.TryParse accepts only "True" or "False", in any letter case and with
            // surrounding white space. Anything else, such as "1", "t", null or the empty text a
            // database null becomes, leaves blntmp false.
            bool blntmp = false;
            bool.TryParse(o, out blntmp);
            return blntmp;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string QueryGetBasicStatsForPlayer(int handid)
        {
            // Only formats the template with the schema, hand table and hand id; nothing runs
            // against the database here.
            return string.Format(ResourceStrings.Messages.GetString(98124), GetSchemaName(), GetHandTable(), handid);
        }

        /// <summary>
        /// Gets all opponents.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string QueryGetAllOpponents(string playerName, int numberOfHands, bool useNumberOfHands, bool runRake, DateTime fromDate, DateTime toDate)
        {
            // When useNumberOfHands is true, runRake picks one of two limit fragments. When it is
            // false, a third fragment is used and runRake has no effect.
            string limitRangeText = useNumberOfHands ? (runRake ? ResourceStrings.Messages.GetString(100936) : ResourceStrings.Messages.GetString(100844)) : ResourceStrings.Messages.GetString(100752);

            // allDates is passed as false, so the date range is always applied, joined to the
            // template's other conditions by " AND ".
            string otherDownFilter = BuildDateFilter(false, fromDate, toDate, " AND ");

            // Both arguments are fixed, so this call always takes the same branch of
            // SubqueryGameTypeFilter for a given resource table.
            string spezifiedDownFilter = SubqueryGameTypeFilter(ResourceStrings.Messages.GetString(101042), ResourceStrings.Messages.GetString(101052));

            string alias = "";

            // The eight arguments are: 0 game id column, 1 schema, 2 current player ids joined by
            // a ResourceStrings separator, 3 date filter, 4 limit text, 5 game-type fragment, 6
            // hand table, 7 an empty alias.
            string query = string.Format(ResourceStrings.Messages.GetString(101068), GetGameIdColumn(), GetSchemaName(), ListUtils.StringListToSeparatedString(AppEnv.Instance.GetCurrentRepository().GetCurrentPlayerIds(), ResourceStrings.Messages.GetString(104592)), otherDownFilter, limitRangeText, spezifiedDownFilter, GetHandTable(), alias);

            return query;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual BlockingCollection<HM2PlayerHand> GetPlayerHandsByID(int id)
        {
            throw new NotImplementedException(ResourceStrings.Messages.GetString(104598));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual string SubqueryGameTypeFilter(string GameType, string Players)
        {
            // Compares GameType with five ResourceStrings values in turn, using ordinal
            // case-sensitive Equals, and the first match picks its template. Any other value,
            // including one that differs only in case, falls through to the last template. A null
            // GameType throws NullReferenceException at the first comparison.
            if (GameType.Equals(ResourceStrings.Messages.GetString(104660)))
            {
                return string.Format(ResourceStrings.Messages.GetString(104680), Players);
            }
            else if (GameType.Equals(ResourceStrings.Messages.GetString(104790)))
            {
                return string.Format(ResourceStrings.Messages.GetString(104812), Players);
            }
            else if (GameType.Equals(ResourceStrings.Messages.GetString(104920)))
            {
                return string.Format(ResourceStrings.Messages.GetString(104932), Players);
            }
            else if (GameType.Equals(ResourceStrings.Messages.GetString(105044)))
            {
                return string.Format(ResourceStrings.Messages.GetString(105054), Players);
            }
            else if (GameType.Equals(ResourceStrings.Messages.GetString(105164)))
            {
                return string.Format(ResourceStrings.Messages.GetString(105176), Players);
            }
            else
            {
                return string.Format(ResourceStrings.Messages.GetString(105288), Players);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual string BuildDateFilter(bool allDates, DateTime fromDate, DateTime toDate, string prefix)
        {
            // With allDates set, the filter is empty and the caller's query is unchanged.
            // Otherwise the prefix is followed by an inclusive BETWEEN on y.startedat, so the
            // enclosing query must alias a table as y. Both dates use DateTime's default text
            // form, which follows the current culture.
            if (allDates)
                return @"";
            else
                return string.Format(@"{0}y.startedat BETWEEN '{1}' and '{2}'", prefix, fromDate, toDate);
        }

        /// <summary>
        /// Return available player ids internal from local config.
        /// </summary>
        /// <returns>
        /// The <see cref="List{T}"/>.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override List<string> GetCurrentPlayerIds()
        {
            // The config file comes from Pt4Config's path. An empty General/currentplayernames
            // value returns an empty list before any database connection is opened.
            IniFile ini = new IniFile(AppEnv.Instance.Pt4Config.GetConfigPath());

            if (ini.IniReadValue("General", "currentplayernames").Equals(""))
                return new List<string>();

            List<string> idList = new List<string>();

            // The names placed into the query come from a section and key given by
            // ResourceStrings, read separately from the emptiness check above.
            string playerNames = ini.IniReadValue(ResourceStrings.Messages.GetString(105702), ResourceStrings.Messages.GetString(105720));
            string pokerSiteID = ini.IniReadValue("General", "pokersiteid");

            PostgresConnection db = new PostgresConnection();
            db.Connection.Open();

            // A site id limits the lookup to that site; with none set, the clause is empty and
            // players from every site can match.
            string posrstClause = string.IsNullOrEmpty(pokerSiteID) ? "" : string.Format(" AND p.poker_site_id = {0}", pokerSiteID);

            string query = string.Format(ResourceStrings.Messages.GetString(105828)
                , playerNames
                , posrstClause
            );
            NpgsqlDataReader r = db.f_OlDbReader(query);

            // Only the first matching row is used, and its player_id becomes idList[0]. With no
            // row, the reader and connection are closed and the empty list is returned.
            if (r.Read())
            {
                idList.Add(r["player_id"].ToString());
                r.Close();
            }
            else
            {
                r.Close();
                db.Close();
                return idList;
            }

            // Every player linked to the first id through sharedcombophands is appended after it,
            // so the result is the main id followed by its linked ids, e.g. ["7", "15", "22"].
            // Duplicates are kept as returned.
            query = string.Format(@"SELECT p.player_id
					FROM sharedcombophands h
					JOIN player p ON (h.player_id = p.player_id)
					WHERE h.hand_player_id = {0}", idList[0]);

            // Npgsql allows one open reader per connection, so the first reader had to be closed
            // before this second read on the same connection.
            r = db.f_OlDbReader(query);

            while (r.Read())
            {
                idList.Add(r["player_id"].ToString());
            }

            r.Close();

            db.Close();

            return idList;
        }

        /// <summary>
        /// Gets all players.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override List<Player> GetAllPlayers()
        {
            // Reads every row of the player table with no filter; an empty table gives an empty
            // list. player_id and poker_site_id are parsed as ints, so a null in either throws
            // FormatException, and the site id is then narrowed to short.
            List<Player> listPlayers = new List<Player>();

            PostgresConnection db = new PostgresConnection();
            db.Connection.Open();
            string statement = @"select player_id,name,poker_site_id from player";
            NpgsqlDataReader r1 = db.f_OlDbReader(statement);

            while (r1.Read())
            {
                string Name = r1["name"].ToString();
                int playerId = int.Parse(r1["player_id"].ToString());
                int pokerSiteId = int.Parse(r1["poker_site_id"].ToString());

                Player player = new Player();
                player.Player_ID = playerId;
                player.PlayerName = Name;
                player.PokerSite_ID = (short)pokerSiteId;

                listPlayers.Add(player);
            }
            r1.Close();
            db.Close();
            return listPlayers;
        }

        #region Options

        /// <summary>
        /// Each option accessor reads or writes its own field directly, with no validation and no
        /// side effects.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsVerbose()
        {
            return this.verbose;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetVerbose(bool o)
        {
            this.verbose = o;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsTracing()
        {
            return this.tracing;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetTracing(bool o)
        {
            this.tracing = o;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsCaching()
        {
            return this.caching;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetCaching(bool o)
        {
            this.caching = o;
        }
        #endregion
    }
}
