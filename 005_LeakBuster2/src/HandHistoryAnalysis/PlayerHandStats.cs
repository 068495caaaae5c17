/*
 * Builds rows of poker hand results, one row per hand or per hole-card group, and draws card
 * pictures for them. Rows come from two sources. FromDataReader fills raw string columns from an
 * Npgsql reader, and NormalizeActions later turns those into display text. The other builders read
 * the shared selected-hand array, narrow it with HandSelector.SelectHands and position, hole-card
 * and action predicates, and turn money into big blinds. Static helpers then sort rows ascending,
 * filter them by hole cards, merge lists and work out a hand-weighted rate per 100 hands. Card
 * pictures are cut from one sprite sheet into a static cache by LoadCardImages, and RenderCards
 * needs that cache before it can compose a hand image.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using HandSelection;
using HandStatsViews;
using LeakBuster.BL;
using LeakBuster2._5;
using LeakBuster2._5.Properties;
using LocalText;

namespace HandHistoryAnalysis
{
    /// <summary>
    /// A row is either one hand or, when built by GetTopPlayersByBb100, the total of every hand
    /// that shares a hole-card string. Which fields are filled depends on the builder that created
    /// the row, so a maintainer should check the builder before reading any field.
    /// </summary>
    internal class PlayerHandStats
    {
        internal string SessionLabel;
        private string pokerHandId;
        private string seatName;
        private string playerName;
        private bool isHero;
        private string notes;
        private string streetWentAllin;
        private string handTimeStamp;
        private string gameTypeDescription;
        private string pokerGame;
        private string holeCardsRaw;
        private string flopCardsRaw;
        private string turnCardsRaw;
        private string riverCardsRaw;
        private string flopCard1Int;
        private string flopCard2;
        private string flopCard3;
        private string turnCardInt;
        private string riverCardInt;
        private string preFlopPlayerActionTypeId;
        private string flopActionCode;
        private string turnActionCode;
        private string riverActionCode;
        private string action;
        /// <summary>
        /// NormalizeActions switches on this value. Only SetPositionValue and the initializer in
        /// BuildSituationHands assign it, so rows from the other builders keep the enum's default.
        /// </summary>
        private PositionType positionValue;
        private string preflopActionCode;
        private string positionType;
        private string preflopAction;
        private string currentActionCode;
        private string actionText;
        private string sklanskyBucks;
        private string equityPct;
        private string handLog;
        private string seat2Info;
        private string seat3Info;
        private string seat1Info;
        private string seat4Info;
        private bool isVerified;
        /// <summary>
        /// The hand this row was built from. FilterByHoleCardsFull reads its position when the
        /// blinds-only flag is set. In grouped rows it holds the last hand added to the group.
        /// </summary>
        internal IHM2PlayerHand sourceHand;
        /// <summary>
        /// Number of hands folded into the row. Only GetTopPlayersByBb100 increments it. Rows from
        /// the other builders keep 0, and SortByBb100 then scores them as 0.
        /// </summary>
        public int handCount;
        /// <summary>
        /// Big blinds won, summed over the grouped hands or taken from a single hand. Rates per 100
        /// hands come from multiplying by 100 and dividing by handCount.
        /// </summary>
        public double bb100Total;
        /// <summary>
        /// Net amount divided by the hand's big-blind size for one hand. GetHandsByPosition sorts
        /// its rows on this value.
        /// </summary>
        public double bigBlindsWon;
        /// <summary>
        /// Hole-card string used as the key for hole-card filtering and for grouping in
        /// GetTopPlayersByBb100.
        /// </summary>
        public string holeCards;
        public PositionType position;
        /// <summary>
        /// Shared sprite sheet. CutCardImage expects 13 columns of 30-pixel-wide cards and 4 rows
        /// 42 pixels high, so the sheet must be at least 390 by 168 pixels.
        /// </summary>
        public static Bitmap cardSheet = Resources.Cards31;

        /// <summary>
        /// Returns the hand-weighted rate: 100 times the sum of bb100Total divided by the sum of
        /// handCount. Example: rows of 1.5 BB over 3 hands and -0.5 BB over 1 hand give (150 - 50)
        /// / 4 = 25.
        /// </summary>
        internal static double ComputeAverageBb100(List<PlayerHandStats> allHands)
        {
            double num = 0.0;
            double num2 = 0.0;
            foreach (PlayerHandStats item in allHands)
            {
                var num3 = ((double)item.bb100Total) * 100d / item.handCount;
                num = num + (num3 * item.handCount);
                num2 = num2 + item.handCount;
            }
            double result = 0;
            // With an empty list both sums stay 0, and the double division gives NaN instead of
            // throwing.
            result = num / num2;
            return result;
        }

        /// <summary>
        /// Builds one row for every currently selected hand and only then keeps the rows whose
        /// PokerHand_ID appears in ids. The output order follows the selected-hand array, not the
        /// order of ids, and repeated ids do not repeat rows.
        /// </summary>
        internal static List<PlayerHandStats> LoadHandsByIds(List<string> ids)
        {
            List<IHM2PlayerHand> hM2PlayerHands = LeakBusterModule.PTData.SelectedPlayerHands.ToList();
            List<PlayerHandStats> list1 = new List<PlayerHandStats>();
            foreach (HM2PlayerHand item in hM2PlayerHands)
            {
                PlayerHandStats handStats = new PlayerHandStats();
                handStats.NetAmountWon = (float) item.NetAmountWon;
                handStats.holeCards = item.HoleCardString;
                handStats.position = item.Position;
                handStats.PokerHand_ID = item.GameNumber;
                // Joins the short date and the short time around a separator from the string
                // table. Both parts follow the current culture's format.
                handStats.HandTimeStamp = item.HandTimestamp.ToShortDateString() + StringTable.Get(677902) + item.HandTimestamp.ToShortTimeString();
                // Net amount won expressed in big blinds for this single hand.
                handStats.bigBlindsWon = (double) (item.NetAmountWon / item.HandBigBlindSize);
                handStats.sourceHand = item;
                list1.Add(handStats);
            }
            // List.Contains scans ids once for every row, so the cost grows with both list sizes.
            return list1.Where(p => ids.Contains(p.PokerHand_ID)).ToList();
        }

        /// <summary>
        /// Reads one row from the current position of the reader. Every column is looked up by a
        /// name from the string table, and the raw text is stored in the matching field. Type
        /// conversion happens only for the net amount here; NormalizeActions does the rest.
        /// </summary>
        public static PlayerHandStats FromDataReader(Npgsql.NpgsqlDataReader npgsqlDataReader)
        {
            var hand = new PlayerHandStats();

            // The hand ID column is read without a guard. A missing column throws and aborts the
            // whole row.
            hand.PokerHand_ID = npgsqlDataReader[StringTable.Get(677908)].ToString();
            // These four reads are optional. A missing column is swallowed and the field stays
            // null.
            try
            {
                hand.SetSeatName(npgsqlDataReader[StringTable.Get(677936)].ToString());
            }
            catch
            {
            }
            try
            {
                hand.SetPlayerName(npgsqlDataReader[StringTable.Get(677958)].ToString());
            }
            catch
            {
            }
            try
            {
                hand.SetNotes(npgsqlDataReader[StringTable.Get(677982)].ToString());
            }
            catch
            {
            }
            // A second player-name column overwrites the first one when it exists. If neither read
            // succeeds, the name stays null and the hero check below fails inside its own catch.
            try
            {
                hand.SetPlayerName(npgsqlDataReader[StringTable.Get(678006)].ToString());
            }
            catch
            {
            }
            // The reads from here on are unguarded, so any missing column aborts the row. A
            // database null turns into an empty string, because DBNull.ToString returns "".
            hand.PreFlopPlayerActionType_ID = npgsqlDataReader[StringTable.Get(678030)].ToString();
            hand.StreetWentAllin = npgsqlDataReader[StringTable.Get(678086)].ToString();
            hand.HandTimeStamp = npgsqlDataReader[StringTable.Get(678120)].ToString();
            hand.GameTypeDescription = npgsqlDataReader[StringTable.Get(678150)].ToString();
            hand.PokerGame = npgsqlDataReader[StringTable.Get(678192)].ToString();
            hand.SetHoleCardsRaw(npgsqlDataReader[StringTable.Get(678214)].ToString());
            hand.SetFlopCardsRaw(npgsqlDataReader[StringTable.Get(678242)].ToString());
            hand.SetTurnCardsRaw(npgsqlDataReader[StringTable.Get(678270)].ToString());
            hand.SetRiverCardsRaw(npgsqlDataReader[StringTable.Get(678298)].ToString());
            hand.FlopCard1int = npgsqlDataReader[StringTable.Get(678326)].ToString();
            hand.SetFlopCard2(npgsqlDataReader[StringTable.Get(678354)].ToString());
            hand.SetFlopCard3(npgsqlDataReader[StringTable.Get(678382)].ToString());
            hand.TurnCardint = npgsqlDataReader[StringTable.Get(678410)].ToString();
            hand.RiverCardint = npgsqlDataReader[StringTable.Get(678436)].ToString();
            hand.SetFlopActionCode(npgsqlDataReader[StringTable.Get(678464)].ToString());
            hand.SetTurnActionCode(npgsqlDataReader[StringTable.Get(678514)].ToString());
            hand.SetRiverActionCode(npgsqlDataReader[StringTable.Get(678564)].ToString());
            // float.Parse uses the current culture and throws on an empty value. A null net amount
            // therefore aborts the row.
            hand.NetAmountWon = float.Parse(npgsqlDataReader[StringTable.Get(678616)].ToString());
            hand.BigBlind = npgsqlDataReader[StringTable.Get(678644)].ToString();
            hand.SetPreflopActionCode(npgsqlDataReader[StringTable.Get(678664)].ToString());
            hand.SetCurrentActionCode(npgsqlDataReader[StringTable.Get(678700)].ToString());
            hand.SetActionText(npgsqlDataReader[StringTable.Get(678716)].ToString());
            hand.SklanskyBucks = npgsqlDataReader[StringTable.Get(678734)].ToString();
            hand.EquityPct = npgsqlDataReader[StringTable.Get(678764)].ToString();
            hand.SetHandLog(npgsqlDataReader[StringTable.Get(678786)].ToString());
            // Treats the row as the hero's when the hand log text before the first separator
            // matches the player name, ignoring case. A missing separator gives IndexOf -1, and
            // Substring then throws; a null log or name also throws. In every such case the catch
            // leaves isHero false.
            try
            {
                hand.SetIsHero((hand.GetHandLog().Substring(0, hand.GetHandLog().IndexOf(StringTable.Get(678824)))).ToLower().Equals(hand.GetPlayerName().ToLower()));
            }
            catch
            {
            }

            return hand;
        }

        /// <summary>
        /// Second pass over rows from FromDataReader. It turns stored codes into display text,
        /// fills in missing street actions, names the position, computes EVDiff and cuts seat text
        /// out of the hand log. Running it twice gives the same text, because each field is rebuilt
        /// from the raw columns.
        /// </summary>
        internal static void NormalizeActions(List<PlayerHandStats> allHands)
        {

            foreach (var hand in allHands)
            {
                // ActionTypeName returns "" for a code that does not parse or is unknown. The
                // empty checks below depend on that.
                hand.FlopplayerActionType = ActionTypeName(hand.GetFlopActionCode());
                // This first value is replaced by the preflop code mapping further down whenever
                // the code matches one of its six values.
                hand.Preflopaction = ActionTypeName(hand.GetPreflopActionCode());
                hand.PreFlopPlayerActionType = ActionTypeName(hand.PreFlopPlayerActionType_ID);
                hand.RiverplayerActionType = ActionTypeName(hand.GetRiverActionCode());
                hand.TurnplayerActionType = ActionTypeName(hand.GetTurnActionCode());
                // When a street has no named action but its board card field differs from the
                // string-table value, a default label is filled in. FlopCard1int, TurnCardint and
                // RiverCardint must be non-null here, because Trim runs outside any try.
                if ((hand.FlopplayerActionType == null || hand.FlopplayerActionType.Trim().Equals("")) && !hand.FlopCard1int.Trim().Equals(StringTable.Get(678830)))
                {
                    hand.FlopplayerActionType = StringTable.Get(678836);
                }
                if ((hand.RiverplayerActionType == null || hand.RiverplayerActionType.Trim().Equals("")) && !hand.RiverCardint.Trim().Equals(StringTable.Get(678848)))
                {
                    hand.RiverplayerActionType = StringTable.Get(678854);
                }
                if ((hand.TurnplayerActionType == null || hand.TurnplayerActionType.Trim().Equals("")) && !hand.TurnCardint.Trim().Equals(StringTable.Get(678866)))
                {
                    hand.TurnplayerActionType = StringTable.Get(678872);
                }
                // Position values not listed here leave PositionType as it was, which is null for
                // a new row.
                switch (hand.GetPositionValue())
                {
                    case LeakBuster.BL.PositionType.BigBlind:
                        hand.PositionType = StringTable.Get(678884);
                        break;
                    case LeakBuster.BL.PositionType.Button:
                        hand.PositionType = StringTable.Get(678892);
                        break;
                    case LeakBuster.BL.PositionType.Cutoff:
                        hand.PositionType = StringTable.Get(678902);
                        break;
                    case LeakBuster.BL.PositionType.MiddlePosition:
                        hand.PositionType = StringTable.Get(678910);
                        break;
                    case LeakBuster.BL.PositionType.EarlyPosition:
                        hand.PositionType = StringTable.Get(678918);
                        break;
                    case LeakBuster.BL.PositionType.SmallBlind:
                        hand.PositionType = StringTable.Get(678928);
                        break;
                }
                // Six specific preflop codes override the text set from ActionTypeName above. Any
                // other code keeps that earlier text.
                string preflopCode = hand.GetPreflopActionCode();
                if (preflopCode == StringTable.Get(678936))
                {
                    hand.Preflopaction = StringTable.Get(678972);
                }
                else if (preflopCode == StringTable.Get(678942))
                {
                    hand.Preflopaction = StringTable.Get(678992);
                }
                else if (preflopCode == StringTable.Get(678948))
                {
                    hand.Preflopaction = StringTable.Get(679012);
                }
                else if (preflopCode == StringTable.Get(678954))
                {
                    hand.Preflopaction = StringTable.Get(679038);
                }
                else if (preflopCode == StringTable.Get(678960))
                {
                    hand.Preflopaction = StringTable.Get(679058);
                }
                else if (preflopCode == StringTable.Get(678966))
                {
                    hand.Preflopaction = StringTable.Get(679098);
                }

                // Only two action-text values set Action. Any other value leaves Action as it was.
                string actionText = hand.GetActionText();
                if (actionText == StringTable.Get(679124))
                {
                    hand.Action = StringTable.Get(679150);
                }
                else if (actionText == StringTable.Get(679136))
                {
                    hand.Action = StringTable.Get(679160);
                }

                // When SklanskyBucks parses as a double, EVDiff = (SklanskyBucks - NetAmountWon) /
                // 100. Example: 250 and 100 give 1.5. When it does not parse, EVDiff keeps its
                // previous value, which is 0 for a new row.
                double wonThatHand;
                if (double.TryParse(hand.SklanskyBucks, out wonThatHand))
                {
                    hand.EVDiff = ((wonThatHand - hand.NetAmountWon) / 100);
                }
                // Cuts the text of seats 1 to 3 out of the hand log. Each step skips a fixed
                // number of characters past a marker and takes the text up to the next marker.
                try
                {
                    var eightCardString1 = hand.GetHandLog();
                    // If this marker is missing, IndexOf returns -1 and parsing resumes at index 3
                    // of the log.
                    eightCardString1 = eightCardString1.Substring(eightCardString1.IndexOf(StringTable.Get(679172)) + 4);
                    try
                    {
                        // The steps run in order, so a failure on a later seat keeps the earlier
                        // seat text and leaves the rest unset. A null log is caught by the outer
                        // handler.
                        hand.SetSeat1Info(eightCardString1.Substring(0, eightCardString1.IndexOf(StringTable.Get(679184))));
                        eightCardString1 = eightCardString1.Substring(eightCardString1.IndexOf(StringTable.Get(679194)) + 3);
                        hand.SetSeat2Info(eightCardString1.Substring(0, eightCardString1.IndexOf(StringTable.Get(679204))));
                        eightCardString1 = eightCardString1.Substring(eightCardString1.IndexOf(StringTable.Get(679214)) + 3);
                        hand.SetSeat3Info(eightCardString1.Substring(0, eightCardString1.IndexOf(StringTable.Get(679224))));
                    }
                    catch
                    {

                    }
                }
                catch (Exception)
                {
                }

            }
        }

        /// <summary>
        /// Maps a numeric action code to display text. Every integer from 0 through 88 has an
        /// entry. Text that does not parse, negative numbers and numbers above 88 return "".
        /// TryParse accepts surrounding whitespace and a leading sign.
        /// </summary>
        private static string ActionTypeName(string action_id)
        {
            Int32 actionType = 0;
            if (!Int32.TryParse(action_id, out actionType))
            {
                return "";
            }

            if (actionType == 3)
            {
                return StringTable.Get(679234);
            }

            if (actionType == 4)
            {
                return StringTable.Get(679246);
            }

            if (actionType == 5)
            {
                return StringTable.Get(679258);
            }

            if (actionType == 7)
            {
                return StringTable.Get(679270);
            }

            if (actionType == 8)
            {
                return StringTable.Get(679282);
            }

            if (actionType == 9)
            {
                return StringTable.Get(679294);
            }

            if (actionType == 13)
            {
                return StringTable.Get(679306);
            }

            if (actionType == 14)
            {
                return StringTable.Get(679318);
            }

            if (actionType == 15)
            {
                return StringTable.Get(679330);
            }

            if (actionType == 17)
            {
                return StringTable.Get(679342);
            }

            if (actionType == 18)
            {
                return StringTable.Get(679354);
            }

            if (actionType == 19)
            {
                return StringTable.Get(679366);
            }

            if (actionType == 25)
            {
                return StringTable.Get(679378);
            }

            if (actionType == 26)
            {
                return StringTable.Get(679390);
            }

            if (actionType == 27)
            {
                return StringTable.Get(679402);
            }

            if (actionType == 29)
            {
                return StringTable.Get(679414);
            }

            if (actionType == 30)
            {
                return StringTable.Get(679426);
            }

            if (actionType == 31)
            {
                return StringTable.Get(679438);
            }

            if (actionType == 35)
            {
                return StringTable.Get(679450);
            }

            if (actionType == 36)
            {
                return StringTable.Get(679462);
            }

            if (actionType == 37)
            {
                return StringTable.Get(679474);
            }

            if (actionType == 39)
            {
                return StringTable.Get(679486);
            }

            if (actionType == 40)
            {
                return StringTable.Get(679498);
            }

            if (actionType == 41)
            {
                return StringTable.Get(679510);
            }

            if (actionType == 47)
            {
                return StringTable.Get(679522);
            }

            if (actionType == 48)
            {
                return StringTable.Get(679534);
            }

            if (actionType == 49)
            {
                return StringTable.Get(679546);
            }

            if (actionType == 51)
            {
                return StringTable.Get(679558);
            }

            if (actionType == 52)
            {
                return StringTable.Get(679570);
            }

            if (actionType == 53)
            {
                return StringTable.Get(679582);
            }

            if (actionType == 57)
            {
                return StringTable.Get(679594);
            }

            if (actionType == 58)
            {
                return StringTable.Get(679606);
            }

            if (actionType == 59)
            {
                return StringTable.Get(679618);
            }

            if (actionType == 61)
            {
                return StringTable.Get(679630);
            }

            if (actionType == 62)
            {
                return StringTable.Get(679642);
            }

            if (actionType == 63)
            {
                return StringTable.Get(679654);
            }

            if (actionType == 69)
            {
                return StringTable.Get(679666);
            }

            if (actionType == 70)
            {
                return StringTable.Get(679678);
            }

            if (actionType == 71)
            {
                return StringTable.Get(679690);
            }

            if (actionType == 73)
            {
                return StringTable.Get(679702);
            }

            if (actionType == 74)
            {
                return StringTable.Get(679714);
            }

            if (actionType == 75)
            {
                return StringTable.Get(679726);
            }

            if (actionType == 79)
            {
                return StringTable.Get(679738);
            }

            if (actionType == 80)
            {
                return StringTable.Get(679750);
            }

            if (actionType == 81)
            {
                return StringTable.Get(679762);
            }

            if (actionType == 83)
            {
                return StringTable.Get(679774);
            }

            if (actionType == 84)
            {
                return StringTable.Get(679786);
            }

            if (actionType == 85)
            {
                return StringTable.Get(679798);
            }

            if (actionType == 12)
            {
                return StringTable.Get(679810);
            }

            if (actionType == 6)
            {
                return StringTable.Get(679820);
            }

            if (actionType == 50)
            {
                return StringTable.Get(679830);
            }

            if (actionType == 28)
            {
                return StringTable.Get(679840);
            }

            if (actionType == 54)
            {
                return StringTable.Get(679850);
            }

            if (actionType == 56)
            {
                return StringTable.Get(679860);
            }

            if (actionType == 16)
            {
                return StringTable.Get(679870);
            }

            if (actionType == 2)
            {
                return StringTable.Get(679880);
            }

            if (actionType == 32)
            {
                return StringTable.Get(679890);
            }

            if (actionType == 60)
            {
                return StringTable.Get(679900);
            }

            if (actionType == 34)
            {
                return StringTable.Get(679910);
            }

            if (actionType == 10)
            {
                return StringTable.Get(679920);
            }

            if (actionType == 64)
            {
                return StringTable.Get(679930);
            }

            if (actionType == 68)
            {
                return StringTable.Get(679940);
            }

            if (actionType == 20)
            {
                return StringTable.Get(679950);
            }

            if (actionType == 38)
            {
                return StringTable.Get(679960);
            }

            if (actionType == 72)
            {
                return StringTable.Get(679970);
            }

            if (actionType == 76)
            {
                return StringTable.Get(679980);
            }

            if (actionType == 78)
            {
                return StringTable.Get(679990);
            }

            if (actionType == 42)
            {
                return StringTable.Get(680000);
            }

            if (actionType == 82)
            {
                return StringTable.Get(680010);
            }

            if (actionType == 46)
            {
                return StringTable.Get(680020);
            }

            if (actionType == 24)
            {
                return StringTable.Get(680030);
            }

            if (actionType == 86)
            {
                return StringTable.Get(680040);
            }

            if (actionType == 21)
            {
                return StringTable.Get(680050);
            }

            if (actionType == 23)
            {
                return StringTable.Get(680058);
            }

            if (actionType == 65)
            {
                return StringTable.Get(680066);
            }

            if (actionType == 77)
            {
                return StringTable.Get(680074);
            }

            if (actionType == 67)
            {
                return StringTable.Get(680082);
            }

            if (actionType == 43)
            {
                return StringTable.Get(680090);
            }

            if (actionType == 33)
            {
                return StringTable.Get(680098);
            }

            if (actionType == 45)
            {
                return StringTable.Get(680106);
            }

            if (actionType == 11)
            {
                return StringTable.Get(680114);
            }

            if (actionType == 55)
            {
                return StringTable.Get(680122);
            }

            if (actionType == 1)
            {
                return StringTable.Get(680130);
            }

            if (actionType == 87)
            {
                return StringTable.Get(680138);
            }

            if (actionType == 0)
            {
                return StringTable.Get(680146);
            }

            if (actionType == 44)
            {
                return StringTable.Get(680152);
            }

            if (actionType == 66)
            {
                return StringTable.Get(680158);
            }

            if (actionType == 22)
            {
                return StringTable.Get(680164);
            }

            if (actionType == 88)
            {
                return StringTable.Get(680170);
            }

            return "";
        }
        /// <summary>
        /// Hand identifier. LoadHandsByIds matches the requested ids against this value.
        /// </summary>
        public string PokerHand_ID
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return pokerHandId; 
            }
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                pokerHandId = value; 
            }
        }

        /// <summary>
        /// Returns hands whose hole-card string appears in the comma-separated handString and that
        /// pass the chosen scenario. total is reset and then summed from net amounts. avg is added
        /// to without a reset, so callers must zero it first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static List<IHM2PlayerHand> FilterHands(Stake s, string handString, PositionStatsControl.ScenarioKey filter2, ref double total, ref double avg, bool colorAll, bool colorProfit, string positionToFilter, bool selectedHandOnly, int screen, DateTime startDateRange, DateTime endDateRange, IHM2PlayerHand[] allHands)
        {
            // Only a null allHands triggers a fresh selection. A non-null array is used as given,
            // so the stake, date, position and screen arguments are ignored.
            if (allHands == null)
            {
                IHM2PlayerHand[] hM2PlayerHands = LeakBusterModule.PTData.SelectedPlayerHands;
                allHands = HandSelector.SelectHands(colorAll, colorProfit, !colorAll, selectedHandOnly, startDateRange, endDateRange, positionToFilter, s, screen, hM2PlayerHands);
            }
            // The split does not trim, so "AKs, KQs" yields " KQs", which never matches a
            // hole-card string.
            List<string> handStrings = new List<string>(handString.Split(','));
            var list = new List<IHM2PlayerHand>();
            total = 0;
            foreach (var hand in allHands)
            {
                if (!handStrings.Contains(hand.HoleCardString)) continue;
                // Each scenario key checks one hand flag. OpenLimp uses the cold-call flag,
                // OpenLimpHand uses DidPFR, Unopened keeps hands out of position on the flop, and
                // OpenRaise keeps hands in position. Keys not listed keep no hands.
                if (filter2 == PositionStatsControl.ScenarioKey.All
                     || (filter2 == PositionStatsControl.ScenarioKey.OpenLimp && DidColdCall(hand))
                     || (filter2 == PositionStatsControl.ScenarioKey.OpenLimpHand && hand.DidPFR)
                     || (filter2 == PositionStatsControl.ScenarioKey.Unopened && !IsInPositionOnFlop(hand))
                     || (filter2 == PositionStatsControl.ScenarioKey.OpenRaise && IsInPositionOnFlop(hand)))
                {
                    // The net amount is narrowed to float before it is added to the double total.
                    total += (float) hand.NetAmountWon;
                    // Adds the hand's result in big blinds. Example: winning 3.00 with a 0.50 big
                    // blind adds 6.
                    avg += (double) (hand.NetAmountWon/hand.HandBigBlindSize);
                    list.Add(hand);
                }
            }

            return list;
        }

        /// <summary>
        /// This and the three methods below pass through single hand flags so that the filters
        /// share one place to read them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsInPositionOnFlop(IHM2PlayerHand e)
        {
            return e.InPositionOnFlop;
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DidOpenRaise(IHM2PlayerHand h)
        {
            return h.DidOpenRaiseHand;
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private static bool DidColdCall(IHM2PlayerHand hand)
        {
            return hand.DidColdCall;
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private static bool DidLimp(IHM2PlayerHand hand)
        {
            return hand.DidLimp;
        }
        public string GetSeatName()
        {
            return seatName;
        }

        public void SetSeatName(string t)
        {
            seatName = t;
        }
        public string GetPlayerName()
        {
            return playerName;
        }

        public void SetPlayerName(string t)
        {
            playerName = t;
        }
        /// <summary>
        /// False unless the hand-log check in FromDataReader matched the player name.
        /// </summary>
        public bool GetIsHero()
        {
            return isHero;
        }

        public void SetIsHero(bool c)
        {
            isHero = c;
        }
        public string GetNotes()
        {
            return notes;
        }

        public void SetNotes(string c)
        {
            notes = c;
        }
        public string StreetWentAllin
        {
            get { return streetWentAllin; }
            set { streetWentAllin = value; }
        }
        public string HandTimeStamp
        {
            get { return handTimeStamp; }
            set { handTimeStamp = value; }
        }
        public string GameTypeDescription
        {
            get { return gameTypeDescription; }
            set { gameTypeDescription = value; }
        }

        public string PokerGame
        {
            get { return pokerGame; }
            set { pokerGame = value; }
        }
        /// <summary>
        /// The raw card columns are only stored and returned. Nothing in this class reads them.
        /// </summary>
        public string GetHoleCardsRaw()
        {
            return holeCardsRaw;
        }

        public void SetHoleCardsRaw(string c)
        {
            holeCardsRaw = c;
        }
        public string GetFlopCardsRaw()
        {
            return flopCardsRaw;
        }

        public void SetFlopCardsRaw(string c)
        {
            flopCardsRaw = c;
        }
        public string GetTurnCardsRaw()
        {
            return turnCardsRaw;
        }

        public void SetTurnCardsRaw(string c)
        {
            turnCardsRaw = c;
        }
        public string GetRiverCardsRaw()
        {
            return riverCardsRaw;
        }

        public void SetRiverCardsRaw(string c)
        {
            riverCardsRaw = c;
        }
        /// <summary>
        /// NormalizeActions compares the trimmed value with a string-table value to decide whether
        /// the flop was dealt.
        /// </summary>
        public string FlopCard1int
        {
            get { return flopCard1Int; }
            set { flopCard1Int = value; }
        }

        public string GetFlopCard2()
        {
            return flopCard2;
        }

        public void SetFlopCard2(string t)
        {
            flopCard2 = t;
        }
        public string GetFlopCard3()
        {
            return flopCard3;
        }

        public void SetFlopCard3(string t)
        {
            flopCard3 = t;
        }
        public string TurnCardint
        {
            get { return turnCardInt; }
            set { turnCardInt = value; }
        }

        public string RiverCardint
        {
            get { return riverCardInt; }
            set { riverCardInt = value; }
        }
        /// <summary>
        /// Raw code that NormalizeActions turns into PreFlopPlayerActionType through
        /// ActionTypeName.
        /// </summary>
        public string PreFlopPlayerActionType_ID
        {
            get { return preFlopPlayerActionTypeId; }
            set { preFlopPlayerActionTypeId = value; }
        }

        public void SetFlopActionCode(string c)
        {
            flopActionCode = c;
        }
        public string GetFlopActionCode()
        {
            return flopActionCode;
        }

        public void SetTurnActionCode(string e)
        {
            turnActionCode = e;
        }
        public string GetTurnActionCode()
        {
            return turnActionCode;
        }

        public void SetRiverActionCode(string c)
        {
            riverActionCode = c;
        }
        public string GetRiverActionCode()
        {
            return riverActionCode;
        }
        public string Action
        {
            get { return action; }
            set { action = value; }
        }
        /// <summary>
        /// These four names are filled by NormalizeActions. A street's name is "" when its code has
        /// no mapping and the fallback does not apply.
        /// </summary>
        public string PreFlopPlayerActionType { get; set; }
        public string FlopplayerActionType { get; set; }
        public string TurnplayerActionType { get; set; }
        public string RiverplayerActionType { get; set; }
        /// <summary>
        /// Set only by NormalizeActions from SklanskyBucks. It stays 0 when that value does not
        /// parse.
        /// </summary>
        public double EVDiff { get; set; }

        /// <summary>
        /// A single hand's net amount, the sum for grouped rows in GetTopPlayersByBb100, or, in
        /// BuildSituationHands, the amount after the blind deduction.
        /// </summary>
        public float NetAmountWon { get; set; }
        /// <summary>
        /// Filled only by FromDataReader, as text. The big-blind math in this class uses
        /// HandBigBlindSize from the source hand.
        /// </summary>
        public string BigBlind { get; set; }
        public string PositionType
        {
            get { return positionType; }
            set { positionType = value; }
        }
        public string Preflopaction
        {
            get { return preflopAction; }
            set { preflopAction = value; }
        }
        public string GetCurrentActionCode(){ return currentActionCode;}

        public void SetPreflopActionCode(string c)
        {
            preflopActionCode = c;
        }
        public string GetPreflopActionCode(){ return preflopActionCode;}

        public void SetCurrentActionCode(string c)
        {
            currentActionCode = c;
        }
        public string GetActionText(){ return actionText;}
        /// <summary>
        /// Read by the position switch in NormalizeActions.
        /// </summary>
        public PositionType GetPositionValue()
        {
            return positionValue;
        }
        public void SetActionText(string c)
        {
            actionText = c;
        }
        public string GetSeat3Info() { return seat3Info;}

        public void SetPositionValue(PositionType c)
        {
            positionValue = c;
        }

        public void SetSeat3Info(string c)
        {
            seat3Info = c;
        }
        public string GetSeat1Info() { return seat1Info;}

        /// <summary>
        /// Stored as text. NormalizeActions parses it as a double to compute EVDiff.
        /// </summary>
        public string SklanskyBucks
        {
            get { return sklanskyBucks; }
            set { sklanskyBucks = value; }
        }
        public string EquityPct
        {
            get { return equityPct; }
            set { equityPct = value; }
        }
        /// <summary>
        /// Source text for the hero check in FromDataReader and for the seat parsing in
        /// NormalizeActions.
        /// </summary>
        public string GetHandLog()
        {
            return handLog;
        }

        public void SetHandLog(string c)
        {
            handLog = c;
        }
        public string GetSeat2Info()
        {
            return seat2Info;
        }

        public void SetSeat2Info(string c)
        {
            seat2Info = c;
        }
        public void SetSeat1Info(string c)
        {
            seat1Info = c;
        }

        public string GetSeat4Info()
        {
            return seat4Info;
        }

        public void SetSeat4Info(string value)
        {
            seat4Info = value;
        }

        /// <summary>
        /// Rate per 100 hands, set only by GetTopPlayersByBb100 and used there as the sort key.
        /// </summary>
        public float bb100;
        /// <summary>
        /// Null until LoadCardImages runs. Index k holds the picture that CutCardImage cut for card
        /// number k + 1.
        /// </summary>
        private static System.Drawing.Image[] cardImages;

        public bool GetIsVerified()
        {
            return isVerified;
        }

        public void SetIsVerified(bool c)
        {
            isVerified = c;
        }
        /// <summary>
        /// Must run before RenderCards. Calling it again rebuilds the whole cache from cardSheet.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static void LoadCardImages()
        {
            cardImages = CreateCardImages();
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Drawing.Image[] CreateCardImages()
        {
            List<System.Drawing.Image> imagesToReturn = new List<System.Drawing.Image>();
            for (int cardIndex = 1; cardIndex < 53; cardIndex++)
            {
                imagesToReturn.Add(CutCardImage(cardIndex));
            }
            return imagesToReturn.ToArray();

        }

        /// <summary>
        /// In-place selection sort in ascending order that returns the same list. When
        /// UCHeader.ShowBB100 is set, the key is the rate per 100 hands rounded to 2 places;
        /// otherwise it is NetAmountWon. Equal keys may change order, because the swaps are not
        /// stable.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<PlayerHandStats> SortByBb100(List<PlayerHandStats> allHands)
        {
            for (int i = 0; i < allHands.Count - 1; i++)
            {
                int index = i;
                for (int j = i + 1; j < allHands.Count; j++)
                {
                    // Rate = bb100Total * 100 / handCount, with 0 when handCount is 0. Example:
                    // 1.5 BB over 3 hands gives 50.
                    var thisRow1Bb100 = allHands[j].handCount == 0 ? 0 : Math.Round((allHands[j].bb100Total * 100) / allHands[j].handCount, 2);
                    var thisRow1WonThatHand = allHands[j].NetAmountWon;
                    var tempRow1Bb100 = allHands[index].handCount == 0 ? 0 : Math.Round((allHands[index].bb100Total * 100) / allHands[index].handCount, 2);
                    var tempRow1WonThatHand = allHands[index].NetAmountWon;

                    // The comparison is strict, so among equal keys the first one found stays the
                    // minimum for this pass.
                    if ((UCHeader.ShowBB100 && (thisRow1Bb100 < tempRow1Bb100)) || (!UCHeader.ShowBB100 && (thisRow1WonThatHand < tempRow1WonThatHand)))
                    {
                        index = j;
                    }
                }
                if (index != i)
                {
                    var tempAllHands = allHands[index];
                    allHands[index] = allHands[i];
                    allHands[i] = tempAllHands;
                }
            }

            return allHands;
        }

        /// <summary>
        /// Takes a 1-based card number and copies a 30 by 42 tile from the sheet. Columns run from
        /// right to left by rank and rows from bottom to top by suit. Example: card 1 becomes 0,
        /// suit 0, rank 0, tile at x=360, y=126. Card 52 becomes 51, suit 3, rank 12, tile at x=0,
        /// y=0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Drawing.Image CutCardImage(int c)
        {
            int bmWidth = 16;
            int bmHieght = 22;

            // This blank 48 by 22 bitmap is returned only when the cut fails.
            Image gfxImage = new Bitmap(bmWidth * 3, bmHieght);
            int cardWidth = 30;
            int cardHeigth = 42;
            // Moves from a 1-based card number to a 0-based one, so that division by 13 gives the
            // suit and the remainder gives the rank.
            c--;

            try
            {
                int suit = c/13;
                int cardNumeric = c%13;

                {
                    // Clone returns a new bitmap holding only the tile, cut from the shared sheet.
                    return (System.Drawing.Bitmap) cardSheet.Clone(
                        new Rectangle((12 - cardNumeric)*cardWidth, (3 - suit)*cardHeigth, cardWidth, cardHeigth),
                        cardSheet.PixelFormat);
                }
            }
            catch (Exception ex)
            {
                // A tile outside the sheet, or a sheet that cannot be read, is logged, and a blank
                // image is returned instead of an exception.
                Logger.Log(ex.ToString());
                gfxImage = new Bitmap(bmWidth * 3, bmHieght);

            }
            return gfxImage;
        }
        /// <summary>
        /// Same as RenderCards with its second argument false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Drawing.Image RenderHand(string[] cards)
        {
            return RenderCards(cards, false);
        }

        /// <summary>
        /// Draws the given card numbers side by side at 16 by 22 pixels each. The isSevenCardString
        /// argument is not read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Drawing.Image RenderCards(string[] holeCardString, bool isSevenCardString)
        {
            int bmWidth = 16;
            int bmHieght = 22;

            // The canvas holds three 16-pixel slots. A fourth card would start at x=48 and be
            // clipped.
            Image gfxImage = new Bitmap(bmWidth*3, bmHieght);

            // One null entry or one of the two string-table sentinel values turns the whole result
            // into a 1 by 1 bitmap, and nothing is drawn.
            for (int z = 0; z < holeCardString.Length; z++)
            {
                if (holeCardString[z] == null || holeCardString[z].Equals(StringTable.Get(683508)) || holeCardString[z].Equals(StringTable.Get(683514)))
                {
                    return new Bitmap(1, 1);
                }
            }

            System.Drawing.Graphics gfx = Graphics.FromImage(gfxImage);
            int i = 0;

            try
            {
                for (int z = 0; z < holeCardString.Length; z++)
                {
                    // Card numbers are 1-based text, so "14" becomes index 13, which is suit 1 and
                    // rank 0. The suit swap below turns that into index 0, the tile that
                    // CutCardImage cut for card 1.
                    var actualCardId = int.Parse(holeCardString[z]) - 1;
                    Bitmap image;
                    {
                        int suit = actualCardId/13;
                        int cardNumeric = actualCardId%13;
                        // Suits 0 and 1 are swapped and suits 2 and 3 are kept, so this numbering
                        // matches the order of the cached tiles. Example: "1" becomes index 0,
                        // which maps to index 13.
                        if (suit == 0)
                        {
                            suit = 1;
                        } else if (suit == 1)
                        {
                            suit = 0;
                        }
                        actualCardId = suit*13 + cardNumeric;

                        // A text entry that is not a number, a number outside 1 to 52, or a cache
                        // that was never loaded all throw here and are handled by the catch.
                        image = (Bitmap) cardImages[actualCardId];
                    }

                    // Each 30 by 42 tile is scaled down into its 16 by 22 slot.
                    gfx.DrawImage(image, new Rectangle(i, 0, bmWidth, bmHieght));

                    i += bmWidth;
                }
            }
            catch (Exception ex)
            {
                // Any failure throws away the partly drawn canvas and returns a fresh blank one of
                // the same size.
                Logger.Log(ex.ToString());
                gfxImage = new Bitmap(bmWidth*3, bmHieght);

            }

            return gfxImage;
        }
        /// <summary>
        /// Returns one row for each voluntarily played hand in the given position whose hole cards
        /// match seekingHole in either order and that passes actionFilter. Rows are sorted by big
        /// blinds won, lowest first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<PlayerHandStats> GetHandsByPosition(Stake stakeToCalc, string villainPositionidString, bool compareAll, bool allHandsOnly, bool colorProfit, int screen, DateTime startDateRange, DateTime endDateRange, string actionFilter, PositionType villainPositionId, string seekingHole)
        {
            List<PlayerHandStats> list = new List<PlayerHandStats>();
            IHM2PlayerHand[] hM2PlayerHands = LeakBusterModule.PTData.SelectedPlayerHands;
            // The selection narrows by the position string, dates, stake and screen. The loop
            // below also requires the enum position to match.
            IHM2PlayerHand[] allHands = HandSelector.SelectHands(allHandsOnly, colorProfit, !allHandsOnly, compareAll, startDateRange, endDateRange, villainPositionidString, stakeToCalc, screen, hM2PlayerHands);

            foreach (var hand in allHands)
            {

                if (GetPosition(hand) == villainPositionId)
                {
                    // A two-character key is used as it is. Longer keys swap their first two
                    // characters and keep the third, so "AKs" also matches "KAs". Any character
                    // after the third is left out of the swapped form.
                    string inverseHand = (seekingHole.Length == 2)? seekingHole : seekingHole[1].ToString() + seekingHole[0].ToString() + seekingHole[2].ToString();
                    if (hand.HoleCardString.Equals(seekingHole) || hand.HoleCardString.Equals(inverseHand))
                    {
                        // Only hands with the VPIP flag set are considered.
                        if (hand.DidVPIP)
                        {
                            // Each of the four filter strings requires its matching flag. Any
                            // other actionFilter value, including an empty one, keeps every hand.
                            if ((actionFilter.Equals(StringTable.Get(683522)) && !DidOpenRaise(hand)) ||
                                (actionFilter.Equals(StringTable.Get(683548)) && !DidColdCall(hand)) ||
                                (actionFilter.Equals(StringTable.Get(683570)) && !DidLimp(hand)) ||
                                (actionFilter.Equals(StringTable.Get(683586)) && !hand.DidSqueeze))
                            {
                                continue;
                            }
                            var handIncome = new PlayerHandStats();
                            handIncome.NetAmountWon = (float) hand.NetAmountWon;
                            handIncome.holeCards = hand.HoleCardString;
                            handIncome.position = villainPositionId;
                            // The game number is stored as text, so later id matching compares
                            // strings.
                            handIncome.PokerHand_ID = hand.GameNumber.ToString();
                            handIncome.HandTimeStamp = hand.HandTimestamp.ToShortDateString() + StringTable.Get(683604) + hand.HandTimestamp.ToShortTimeString();
                            handIncome.bigBlindsWon = (double) (hand.NetAmountWon/hand.HandBigBlindSize);
                            handIncome.sourceHand = hand;
                            list.Add(handIncome);
                        }
                    }
                }
            }

            // Selection sort in ascending order on bigBlindsWon. The hands with the biggest losses
            // come first.
            for (Int32 i = 0; i < list.Count - 1; i++)
            {
                Int32 index = i;
                for (Int32 j = i + 1; j < list.Count; j++)
                {
                    if (list[j].bigBlindsWon < list[index].bigBlindsWon)
                    {
                        index = j;
                    }
                }
                if (index != i)
                {
                    var temp = list[index];
                    list[index] = list[i];
                    list[i] = temp;
                }
            }

            return list;
        }
        /// <summary>
        /// Groups the position's voluntarily played, filter-passing hands by hole-card string. For
        /// each group it adds up money and big blinds, computes a rate per 100 hands, and returns
        /// at most the 40 groups with the lowest rates.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<PlayerHandStats> GetTopPlayersByBb100(Stake stakeToCalc, string villainPositionidString, bool compareAll, int screen, bool allHandsOnly, bool colorProfit, DateTime startDateRange, DateTime endDateRange, string actionFilter, PositionType villainPositionId)
        {
            List<PlayerHandStats> list = new List<PlayerHandStats>();
            IHM2PlayerHand[] hM2PlayerHands = LeakBusterModule.PTData.SelectedPlayerHands;
            IHM2PlayerHand[] allHands = HandSelector.SelectHands(allHandsOnly, colorProfit, !allHandsOnly, compareAll, startDateRange, endDateRange, villainPositionidString, stakeToCalc, screen, hM2PlayerHands);
            // Keyed by hole-card string. Each entry is the one row collecting every hand with
            // those cards.
            System.Collections.Hashtable hands = new System.Collections.Hashtable();

            foreach (HM2PlayerHand hand in allHands)
            {
                if (villainPositionId == GetPosition(hand))
                {
                    if (hand.DidVPIP)
                    {
                        if ((actionFilter.Equals(StringTable.Get(683610)) && !DidOpenRaise(hand)) ||
                           (actionFilter.Equals(StringTable.Get(683636)) && !DidColdCall(hand)) ||
                           (actionFilter.Equals(StringTable.Get(683658)) && !DidLimp(hand)) ||
                           (actionFilter.Equals(StringTable.Get(683674)) && !hand.DidSqueeze))
                        {
                            continue;
                        }
                        PlayerHandStats row1;
                        if (hands.ContainsKey(hand.HoleCardString))
                        {
                            row1 = (PlayerHandStats)hands[hand.HoleCardString];
                        }
                        else
                        {
                            row1 = new PlayerHandStats();
                            row1.holeCards = hand.HoleCardString;
                            hands.Add(hand.HoleCardString, row1);
                        }

                        // Adds the hand into its group. bb100Total sums big blinds won, and the
                        // rate is derived after the loop.
                        row1.NetAmountWon += (float) hand.NetAmountWon;
                        row1.holeCards = hand.HoleCardString;
                        row1.bb100Total += (double) (hand.NetAmountWon / hand.HandBigBlindSize);
                        row1.position = villainPositionId;
                        // Overwritten on every hand, so it ends up holding the last hand added to
                        // the group.
                        row1.sourceHand = hand;
                        row1.handCount++;
                    }
                }
            }

            // Hashtable enumeration order is not defined. The sort below fixes the final order.
            foreach (var hand in hands.Keys)
            {
                list.Add((PlayerHandStats)hands[hand]);
            }

            foreach (var hand in list)
            {
                // Every group holds at least one hand, so handCount is never 0 here. Example: 1.5
                // BB over 3 hands gives 50.
                hand.bb100 = (float)hand.bb100Total * 100f / hand.handCount;
            }

            // Selection sort in ascending order on bb100, so the groups with the lowest rates come
            // first.
            for (Int32 i = 0; i < list.Count - 1; i++)
            {
                Int32 index = i;
                for (Int32 j = i + 1; j < list.Count; j++)
                {
                    if (list[j].bb100 < list[index].bb100)
                    {
                        index = j;
                    }
                }
                if (index != i)
                {
                    PlayerHandStats temp = list[index];
                    list[index] = list[i];
                    list[i] = temp;
                }
            }
            // Keeps the first 40 rows after sorting, which are the 40 lowest rates.
            if (list.Count < 40)
            {
                return list;
            }
            return list.GetRange(0, 40);
        }

        /// <summary>
        /// Keeps the rows whose hole cards are in the list, with no position limit. A null list
        /// keeps every row.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<PlayerHandStats> FilterByHoleCards(List<PlayerHandStats> hands, string[] holeIncludeOnly)
        {
            return FilterByHoleCardsFull(hands, holeIncludeOnly, false, false);
        }

        /// <summary>
        /// Like FilterByHoleCards, but can also limit rows to the blinds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<PlayerHandStats> FilterByHoleCardsAndFlag(List<PlayerHandStats> hands, string[] holeIncludeOnly, bool holeOnCoConly)
        {
            return FilterByHoleCardsFull(hands, holeIncludeOnly, holeOnCoConly, false);
        }

        /// <summary>
        /// Returns a new list of the rows that pass the hole-card test and the optional position
        /// test. Input order is kept, and the rows themselves are shared, not copied.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<PlayerHandStats> FilterByHoleCardsFull(List<PlayerHandStats> hands, string[] holeIncludeOnly, bool holeOnCoConly, bool exludeHands)
        {
            List<PlayerHandStats> list = new List<PlayerHandStats>();
            List<string> holeIncludeOnlyList = (holeIncludeOnly == null) ? null : new List<string>(holeIncludeOnly);
            foreach (var hand in hands)
            {
                // A null list passes every hole-card test. exludeHands turns the test into "not in
                // the list". When holeOnCoConly is set, the row's source hand must be in the small
                // blind or the big blind, so it must not be null.
                if ((holeIncludeOnlyList == null || (!exludeHands && holeIncludeOnlyList.Contains(hand.holeCards)) || (exludeHands && !holeIncludeOnlyList.Contains(hand.holeCards))) && (!holeOnCoConly || (holeOnCoConly && (GetPosition(hand.sourceHand) == LeakBuster.BL.PositionType.SmallBlind || GetPosition(hand.sourceHand) == LeakBuster.BL.PositionType.BigBlind))))
                {
                    list.Add(hand);
                }
            }
            return list;
        }

		/// <summary>
		/// Single place where the filters read a hand's position.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		internal static PositionType GetPosition(IHM2PlayerHand ihm2PlayerHand)
		{
			return ihm2PlayerHand.Position;
		}

		/// <summary>
		/// Maps position numbers 1 to 6 to string-table names. A null hand or any other number
		/// gives an empty string.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetPositionName(IHM2PlayerHand sectionHand)
		{
			if (sectionHand == null)
				return string.Empty;
			if (sectionHand.PositionAsInt == 1)
				return StringTable.Get(680218);
			if (sectionHand.PositionAsInt == 2)
				return StringTable.Get(680210);
			if (sectionHand.PositionAsInt == 3)
				return StringTable.Get(680202);
			if (sectionHand.PositionAsInt == 4)
				return StringTable.Get(680192);
			if (sectionHand.PositionAsInt == 5)
				return StringTable.Get(680184);
			return sectionHand.PositionAsInt == 6 ? StringTable.Get(680176) : string.Empty;
		}

        /// <summary>
        /// Names four preflop situations that the player faced. Any other enum value, or a null
        /// hand, gives an empty string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetFacingActionName(IHM2PlayerHand sectionHand)
		{
			if (sectionHand == null)
				return string.Empty;
			string empty = string.Empty;
			switch (sectionHand.PreflopActionFacingPlayer)
			{
				case PreflopActionFacingPlayerType.Raiser:
					empty = StringTable.Get(680226);
					break;
				case PreflopActionFacingPlayerType.TwoOrMoreRaisers:
					empty = StringTable.Get(680246);
					break;
				case PreflopActionFacingPlayerType.RaiserPlusCallers:
					empty = StringTable.Get(680282);
					break;
				case PreflopActionFacingPlayerType.BehindLimpers:
					empty = StringTable.Get(680306);
					break;
			}
			return empty;
		}

		/// <summary>
		/// Returns a new list with hands1 followed by hands2. Duplicates are kept, and both inputs
		/// are left unchanged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		internal static List<PlayerHandStats> MergeHands(List<PlayerHandStats> hands1, List<PlayerHandStats> hands2)
		{
			List<PlayerHandStats> list = new List<PlayerHandStats>();
			list.AddRange(hands1);
			list.AddRange(hands2);
			return list;
		}

        /// <summary>
        /// Builds one row for each selected hand that fits the preflop situation the flags ask for.
        /// Three-bet flags are checked first, then cold-call flags, then call-three-bet flags, and
        /// four-bet only when none of those is set. Each row's net amount has the posted blind
        /// removed and is also expressed in big blinds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static List<PlayerHandStats> BuildSituationHands(Stake stakeToCalc, bool threeBetRange2, bool threeBetAll, bool callThreeBetAll, bool callThreeBetRange, bool threeBetRange4, bool threeBetRange4Alt, bool threeBetRange3, bool fourBetRange, bool threeBetRange1Blinds, bool coldCallRange1Blinds, bool threeBetRange5, bool coldCallRange5, bool threeBetRange3Blinds, bool coldCallRange3, bool threeBetRange2Blinds, bool coldCallRange2, bool selectedHandOnly, bool colorProfit, int screen, string position, DateTime startDateRange, DateTime endDateRange, bool isVerified, string holeCardFilter)
        {
            List<PlayerHandStats> list = new List<PlayerHandStats>();
            IHM2PlayerHand[] hM2PlayerHands = LeakBusterModule.PTData.SelectedPlayerHands;
            // selectedHandOnly is passed both as itself and negated, and the fourth selection
            // argument is always false.
            IHM2PlayerHand[] allHands = HandSelector.SelectHands(selectedHandOnly, colorProfit, !selectedHandOnly, false, startDateRange, endDateRange, position, stakeToCalc, screen, hM2PlayerHands);

            foreach (HM2PlayerHand hand in allHands)
            {
                // A null holeCardFilter keeps every hand. Otherwise the hole-card string must
                // match exactly.
                if (holeCardFilter != null && !hand.HoleCardString.Equals(holeCardFilter))
                {
                    continue;
                }

                // Fixed hole-card sets that the flags test by exact string match. They do not
                // depend on the hand.
                List<string> rangeOne = new List<string>() { StringTable.Get(680326), StringTable.Get(680334), StringTable.Get(680342), StringTable.Get(680350) };
                List<string> rangeTwo = new List<string>() { StringTable.Get(680358), StringTable.Get(680368), StringTable.Get(680378), StringTable.Get(680388), StringTable.Get(680398) };
                List<string> rangeThree = new List<string>() { StringTable.Get(680408), StringTable.Get(680418), StringTable.Get(680428), StringTable.Get(680438), StringTable.Get(680448) };
                List<string> rangeFour = new List<string>()
                {
                    StringTable.Get(680458), StringTable.Get(680468), StringTable.Get(680478), StringTable.Get(680488), StringTable.Get(680498), StringTable.Get(680508), StringTable.Get(680518), StringTable.Get(680528), StringTable.Get(680538), StringTable.Get(680548),
                    StringTable.Get(680558), StringTable.Get(680568), StringTable.Get(680578), StringTable.Get(680588), StringTable.Get(680598), StringTable.Get(680608), StringTable.Get(680618), StringTable.Get(680628), StringTable.Get(680638), StringTable.Get(680648),
                    StringTable.Get(680658), StringTable.Get(680668), StringTable.Get(680678), StringTable.Get(680688), StringTable.Get(680698), StringTable.Get(680708), StringTable.Get(680718), StringTable.Get(680728), StringTable.Get(680738), StringTable.Get(680748),
                    StringTable.Get(680758), StringTable.Get(680768), StringTable.Get(680778), StringTable.Get(680788), StringTable.Get(680798), StringTable.Get(680808), StringTable.Get(680818), StringTable.Get(680828), StringTable.Get(680838), StringTable.Get(680848),
                    StringTable.Get(680858), StringTable.Get(680868), StringTable.Get(680878), StringTable.Get(680888), StringTable.Get(680898), StringTable.Get(680908), StringTable.Get(680918), StringTable.Get(680928), StringTable.Get(680938), StringTable.Get(680948),
                    StringTable.Get(680958), StringTable.Get(680968), StringTable.Get(680978), StringTable.Get(680988), StringTable.Get(680998), StringTable.Get(681008), StringTable.Get(681018), StringTable.Get(681028), StringTable.Get(681038), StringTable.Get(681048),
                    StringTable.Get(681058), StringTable.Get(681068), StringTable.Get(681078), StringTable.Get(681088), StringTable.Get(681098), StringTable.Get(681108), StringTable.Get(681118), StringTable.Get(681128), StringTable.Get(681138), StringTable.Get(681148),
                    StringTable.Get(681158), StringTable.Get(681168), StringTable.Get(681178), StringTable.Get(681188), StringTable.Get(681198), StringTable.Get(681208), StringTable.Get(681218), StringTable.Get(681228), StringTable.Get(681238), StringTable.Get(681248),
                    StringTable.Get(681258), StringTable.Get(681268), StringTable.Get(681278), StringTable.Get(681288), StringTable.Get(681298), StringTable.Get(681308), StringTable.Get(681318), StringTable.Get(681328), StringTable.Get(681338), StringTable.Get(681348),
                    StringTable.Get(681358), StringTable.Get(681368), StringTable.Get(681378), StringTable.Get(681388), StringTable.Get(681398), StringTable.Get(681408), StringTable.Get(681418), StringTable.Get(681428), StringTable.Get(681438), StringTable.Get(681448),
                    StringTable.Get(681458), StringTable.Get(681468), StringTable.Get(681478), StringTable.Get(681488), StringTable.Get(681498), StringTable.Get(681508), StringTable.Get(681518), StringTable.Get(681528), StringTable.Get(681538), StringTable.Get(681548),
                    StringTable.Get(681558), StringTable.Get(681568), StringTable.Get(681578), StringTable.Get(681588), StringTable.Get(681598), StringTable.Get(681608), StringTable.Get(681618), StringTable.Get(681628), StringTable.Get(681638), StringTable.Get(681648),
                    StringTable.Get(681658), StringTable.Get(681668), StringTable.Get(681678)
                };
                List<string> rangeFive = new List<string>()
                {
                    StringTable.Get(681688), StringTable.Get(681698), StringTable.Get(681708), StringTable.Get(681718), StringTable.Get(681728), StringTable.Get(681738), StringTable.Get(681748), StringTable.Get(681758), StringTable.Get(681768), StringTable.Get(681778),
                    StringTable.Get(681788), StringTable.Get(681798), StringTable.Get(681808), StringTable.Get(681818), StringTable.Get(681828), StringTable.Get(681838), StringTable.Get(681848), StringTable.Get(681858), StringTable.Get(681868), StringTable.Get(681878),
                    StringTable.Get(681888), StringTable.Get(681898)
                };
                List<string> rangeSix = new List<string>()
                {
                    StringTable.Get(681908), StringTable.Get(681916), StringTable.Get(681924), StringTable.Get(681932), StringTable.Get(681940), StringTable.Get(681948), StringTable.Get(681956), StringTable.Get(681964), StringTable.Get(681972),
                    StringTable.Get(681982), StringTable.Get(681992), StringTable.Get(682002), StringTable.Get(682012), StringTable.Get(682022), StringTable.Get(682032), StringTable.Get(682042), StringTable.Get(682052), StringTable.Get(682062), StringTable.Get(682072),
                    StringTable.Get(682082), StringTable.Get(682092), StringTable.Get(682102), StringTable.Get(682112), StringTable.Get(682122), StringTable.Get(682132), StringTable.Get(682142), StringTable.Get(682152), StringTable.Get(682162), StringTable.Get(682172),
                    StringTable.Get(682182), StringTable.Get(682192), StringTable.Get(682202), StringTable.Get(682212), StringTable.Get(682222), StringTable.Get(682232), StringTable.Get(682242), StringTable.Get(682252), StringTable.Get(682262), StringTable.Get(682272),
                    StringTable.Get(682282), StringTable.Get(682292), StringTable.Get(682302), StringTable.Get(682312), StringTable.Get(682322), StringTable.Get(682332), StringTable.Get(682342), StringTable.Get(682352), StringTable.Get(682362), StringTable.Get(682372),
                    StringTable.Get(682382), StringTable.Get(682392), StringTable.Get(682402), StringTable.Get(682412), StringTable.Get(682422), StringTable.Get(682432), StringTable.Get(682442), StringTable.Get(682452), StringTable.Get(682462), StringTable.Get(682472),
                    StringTable.Get(682482), StringTable.Get(682492), StringTable.Get(682502), StringTable.Get(682512), StringTable.Get(682522), StringTable.Get(682532), StringTable.Get(682542), StringTable.Get(682552), StringTable.Get(682562), StringTable.Get(682572),
                    StringTable.Get(682582), StringTable.Get(682592), StringTable.Get(682602), StringTable.Get(682612), StringTable.Get(682622), StringTable.Get(682632), StringTable.Get(682642), StringTable.Get(682652), StringTable.Get(682662), StringTable.Get(682672),
                    StringTable.Get(682682), StringTable.Get(682692), StringTable.Get(682702), StringTable.Get(682712), StringTable.Get(682722), StringTable.Get(682732), StringTable.Get(682742), StringTable.Get(682752), StringTable.Get(682762), StringTable.Get(682772),
                    StringTable.Get(682782), StringTable.Get(682792), StringTable.Get(682802), StringTable.Get(682812), StringTable.Get(682822), StringTable.Get(682832), StringTable.Get(682842), StringTable.Get(682852), StringTable.Get(682862), StringTable.Get(682872),
                    StringTable.Get(682882), StringTable.Get(682892), StringTable.Get(682902), StringTable.Get(682912), StringTable.Get(682922), StringTable.Get(682932), StringTable.Get(682942), StringTable.Get(682952), StringTable.Get(682962), StringTable.Get(682972),
                    StringTable.Get(682982), StringTable.Get(682992), StringTable.Get(683002), StringTable.Get(683012), StringTable.Get(683022), StringTable.Get(683032), StringTable.Get(683042), StringTable.Get(683052), StringTable.Get(683062), StringTable.Get(683072),
                    StringTable.Get(683082), StringTable.Get(683092), StringTable.Get(683102), StringTable.Get(683112), StringTable.Get(683122), StringTable.Get(683132), StringTable.Get(683142), StringTable.Get(683152), StringTable.Get(683162), StringTable.Get(683172),
                    StringTable.Get(683182), StringTable.Get(683192), StringTable.Get(683202), StringTable.Get(683212), StringTable.Get(683222), StringTable.Get(683232), StringTable.Get(683242), StringTable.Get(683252), StringTable.Get(683262), StringTable.Get(683272),
                    StringTable.Get(683282), StringTable.Get(683292), StringTable.Get(683302), StringTable.Get(683312), StringTable.Get(683322), StringTable.Get(683332), StringTable.Get(683342), StringTable.Get(683352), StringTable.Get(683362), StringTable.Get(683372),
                    StringTable.Get(683382), StringTable.Get(683392), StringTable.Get(683402), StringTable.Get(683412), StringTable.Get(683422), StringTable.Get(683432), StringTable.Get(683442), StringTable.Get(683452), StringTable.Get(683462), StringTable.Get(683472),
                    StringTable.Get(683482)
                };

                string holeCardString = hand.HoleCardString;
                PositionType handPosition = GetPosition(hand);
                // The blinds variants of the range flags also require this.
                bool inBlinds = handPosition == LeakBuster.BL.PositionType.SmallBlind || handPosition == LeakBuster.BL.PositionType.BigBlind;

                // Once any three-bet flag is set, only this branch runs, and any cold-call, call
                // or four-bet flags are ignored.
                if (threeBetAll || threeBetRange1Blinds || threeBetRange2 || threeBetRange2Blinds || threeBetRange3 || threeBetRange3Blinds || threeBetRange4 || threeBetRange5 || threeBetRange4Alt)
                {
                    // threeBetAll accepts any hole cards. The blinds variants also need inBlinds,
                    // and both threeBetRange4 and threeBetRange4Alt test rangeFour. The hand must
                    // also have three-bet.
                    bool matchesRange = threeBetAll
                        || (threeBetRange1Blinds && rangeOne.Contains(holeCardString) && inBlinds)
                        || (threeBetRange2 && rangeTwo.Contains(holeCardString))
                        || (threeBetRange2Blinds && rangeTwo.Contains(holeCardString) && inBlinds)
                        || (threeBetRange3 && rangeThree.Contains(holeCardString))
                        || (threeBetRange3Blinds && rangeThree.Contains(holeCardString) && inBlinds)
                        || (threeBetRange4 && rangeFour.Contains(holeCardString))
                        || (threeBetRange5 && rangeFive.Contains(holeCardString))
                        || (threeBetRange4Alt && rangeFour.Contains(holeCardString));
                    if (!hand.DidThreeBet || !matchesRange)
                    {
                        continue;
                    }
                }
                else if (coldCallRange1Blinds || coldCallRange2 || coldCallRange3 || coldCallRange5)
                {
                    // Runs only when no three-bet flag is set. The hand must have cold-called and
                    // match a selected range, and only rangeOne is limited to the blinds here.
                    bool matchesRange = (coldCallRange1Blinds && rangeOne.Contains(holeCardString) && inBlinds)
                        || (coldCallRange2 && rangeTwo.Contains(holeCardString))
                        || (coldCallRange3 && rangeThree.Contains(holeCardString))
                        || (coldCallRange5 && rangeFive.Contains(holeCardString));
                    if (!DidColdCall(hand) || !matchesRange)
                    {
                        continue;
                    }
                }
                else if (callThreeBetAll || callThreeBetRange)
                {
                    // callThreeBetAll accepts any hole cards. callThreeBetRange needs them to be
                    // in rangeSix. In both cases the hand must have called a preflop three-bet.
                    if (!hand.CalledPreflopThreeBet || !(callThreeBetAll || (callThreeBetRange && rangeSix.Contains(holeCardString))))
                    {
                        continue;
                    }
                }
                else if (!fourBetRange || !hand.DidFourBet || !rangeSix.Contains(holeCardString))
                {
                    // Reached when no three-bet, cold-call or call flag is set. Only four-bet
                    // hands in rangeSix survive, and only with fourBetRange on, so with every flag
                    // off the result is empty.
                    continue;
                }

                // Setting positionValue lets NormalizeActions name the position of these rows.
                PlayerHandStats row = new PlayerHandStats() { positionValue = handPosition };
                float netWon = (float)hand.NetAmountWon;
                // Removes the forced blind, rounded to a whole number with round-half-to-even.
                // With a big blind of 2, the small blind loses round(1.0) = 1 and the big blind
                // loses 2. With a big blind of 1, the small blind loses round(0.5) = 0 and the big
                // blind loses 1. Other positions lose nothing.
                netWon -= (int)Math.Round(handPosition == LeakBuster.BL.PositionType.SmallBlind ? 0.5 * (float)hand.HandBigBlindSize : handPosition == LeakBuster.BL.PositionType.BigBlind ? (float)hand.HandBigBlindSize : 0d);
                row.NetAmountWon = netWon;
                // Only the blinds get a position label here. Every other position gets "".
                row.PositionType = handPosition == LeakBuster.BL.PositionType.SmallBlind ? StringTable.Get(683500) : handPosition == LeakBuster.BL.PositionType.BigBlind ? StringTable.Get(683492) : "";
                row.sourceHand = hand;
                // Big blinds for this one hand. handCount stays 0, so SortByBb100 scores these
                // rows as 0 when it sorts by rate.
                row.bb100Total = netWon / (double)hand.HandBigBlindSize;
                // Every row from one call gets the same verified flag.
                row.SetIsVerified(isVerified);
                row.holeCards = hand.HoleCardString;
                list.Add(row);
            }

            return list;
        }
    }
}
