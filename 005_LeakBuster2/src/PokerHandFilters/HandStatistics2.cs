/*
 * Turns a player's selected poker hands into statistics, grouped filter lists and per-hand yes/no
 * tests. The hand-selection methods pull from LeakBusterModule.PTData.SelectedPlayerHands through
 * HandSelector and get a status from HandSetEvaluator. They then either build statistics with
 * HandStatsCalculator or order and split the hands by their per-filter flags. The hand tests
 * combine hole-card lists and hand flags with integer codes from GetStreetActionCode and
 * GetPreflopFacingCode, so changing a code there changes which hands those tests accept. Several
 * selection methods set the calling thread's culture to en-gb, and the string matching later
 * relies on that culture. A further group of static methods only returns SQL command texts for the
 * caller to run.
 */
namespace PokerHandFilters {
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using CollectionUtilities;
    using FilterRules;
    using HandHistoryAnalysis;
    using HandSelection;
    using HandStatistics;
    using LeakBuster.BL;
    using LeakBuster2._5;
    using Licensing2;
    using Localization;
    using Sessions;
    internal partial class HandStatistics2
    {
        /// <summary>
        /// The public instance fields hold one result record. BuildFrequencyRows copies a fixed
        /// subset of the Metric fields, plus Rate4, into arrays in a set order. A field used there
        /// is therefore tied to its row label by its place in that array, not by its name.
        /// </summary>
        public string Text1;
        public string Text2;
        public string Text3;
        public string Text4;
        public float Rate1;
        public int Counter01;
        public float Rate2;
        public int Counter02;
        public float Rate3;
        public int Counter03;
        public int Counter04;
        public int Counter05;
        public int Counter06;
        public int Counter07;
        public int Counter08;
        public int Counter09;
        public int Counter10;
        public int Counter11;
        public DateTime HandDate;
        public string Text5;
        public double Amount1;
        public double Amount2;
        public double Amount3;
        public int Counter12;
        public int Counter13;
        public int Counter14;
        public bool Flag1;
        public bool Flag2;
        public bool Flag3;
        public int Counter15;
        public int Counter16;
        public int Counter17;
        public int Counter18;
        public string Text6;
        public double Amount4;
        public double Amount5;
        public int Counter19;
        public float Rate4;
        public int Counter20;
        public int Counter21;
        public int Counter22;
        public int Counter23;
        public int Counter24;
        public int Counter25;
        public int Counter26;
        public int Counter27;
        public int Counter28;
        public int Counter29;
        public int Counter30;
        public int Counter31;
        public int Counter32;
        public int Counter33;
        public int Counter34;
        public int Counter35;
        public int Counter36;
        public int Counter37;
        public int Counter38;
        public int Counter39;
        public int Counter40;
        public int Counter41;
        public int Counter42;
        public int Counter43;
        public int Counter44;
        public int Counter45;
        public int Counter46;
        public int Counter47;
        public int Counter48;
        public int Counter49;
        public int Count;
        public int Counter50;
        public int Counter51;
        public int Counter52;
        public int Counter53;
        public int Counter54;
        public int Counter55;
        public int Counter56;
        public int Counter57;
        public int Counter58;
        public int Counter59;
        public int Counter60;
        public int Counter61;
        public int Counter62;
        public int Counter63;
        public int Counter64;
        public string Text7;
        public float Metric01;
        public float Metric02;
        public float Metric03;
        public float Metric04;
        public float Metric05;
        public float Metric06;
        public float Metric07;
        public float Metric08;
        public float Metric09;
        public float Metric10;
        public float Metric11;
        public float Metric12;
        public float Metric13;
        public float Metric14;
        public float Metric15;
        public float Metric16;
        public float Metric17;
        public float Metric18;
        public float Metric19;
        public float Metric20;
        public float Metric21;
        public float Metric22;
        public float Metric23;
        public float Metric24;
        public float Metric25;
        public float Metric26;
        public float Metric27;
        public float Metric28;
        public float Metric29;
        public float Metric30;
        public float Metric31;
        public float Metric32;
        public float Metric33;
        public float Metric34;
        public float Metric35;
        public float Metric36;
        public float Metric37;
        public float Metric38;
        public float Metric39;
        public float Metric40;
        public static string[] SituationLabels;
        public static string DefaultSituation;
        [MethodImpl(MethodImplOptions.NoInlining)]
        static HandStatistics2()
        {
            DefaultSituation = "";
        }
        /// <summary>
        /// Maps a SectionKey to its display name by testing keys one at a time. ParseSituation
        /// inverts this mapping, so changing a returned text changes which key that text parses
        /// back to. Keys not tested here fall through to the last return.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetSituationName(SectionKey key)
        {
            if (key == SectionKey.HoleCards) {
                return "Hole Cards";
            }
            if (key == SectionKey.PreflopActionTaken) {
                return "Preflop Action Taken";
            }
            if (key == SectionKey.PreflopActionFacing) {
                return "Preflop Action Facing";
            }
            if (key == SectionKey.PreflopActionFacingPosition) {
                return "Preflop Action Facing Position";
            }
            if (key == SectionKey.TableType) {
                return "Table Type";
            }
            if (key == SectionKey.SiteName) {
                return "Site Name";
            }
            if (key == SectionKey.GameName) {
                return "Game Name";
            }
            if (key == SectionKey.SmallBlindSize) {
                return "Small Blind Size";
            }
            if (key == SectionKey.BigBlindSize) {
                return "Big Blind Size";
            }
            if (key == SectionKey.DateRange) {
                return "Date Range";
            }
            if (key == SectionKey.MinNumberOfPlayers) {
                return "Min Number of Players";
            }
            if (key == SectionKey.MaxNumberOfPlayers) {
                return "Max Number of Players";
            }
            if (key == SectionKey.NumberOfOpponents) {
                return "Number of Opponents";
            }
            if (key == SectionKey.StackSizeRange) {
                return "Stack Size Range";
            }
            if (key == SectionKey.PreflopBucket) {
                return "Preflop Hand Bucket";
            }
            if (key == SectionKey.FlopBucket) {
                return "Flop Hand Bucket";
            }
            if (key == SectionKey.RiverBucket) {
                return "";
            }
            if (key == SectionKey.PositionGroup) {
                return "";
            }
            if (key == SectionKey.ActionSequence) {
                return "";
            }
            return "";
        }
        /// <summary>
        /// Walks every SectionKey value in the ascending order Enum.GetValues gives and returns the
        /// first key whose display name equals the text. string.Equals here is ordinal and
        /// case-sensitive, so "Table Type" gives SectionKey.TableType while "table type" gives
        /// SectionKey.None. A null name matches nothing and also gives None. When two keys share a
        /// display name, the one with the lower underlying value wins.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SectionKey ParseSituation(string name)
        {
            // The enum values are copied into a new list on every call. GetSituationName then runs
            // once per key until a match, so one parse costs up to one name lookup per SectionKey
            // member.
            foreach (SectionKey key in Enum.GetValues(typeof(SectionKey)).Cast<SectionKey>().ToList<SectionKey>())
            {
                if (GetSituationName(key).Equals(name)) {
                    return key;
                }
            }
            return SectionKey.None;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SessionInfo NullSession()
        {
            return null;
        }
        /// <summary>
        /// Selects hands the same way as GetFilteredHandsWithStatus, then builds one
        /// HandStatistics2 per entry of a fixed position list. Results come back in list order, so
        /// callers index them as 0 SmallBlind, 1 BigBlind, 2 and 3 EarlyPosition, 4 MiddlePosition,
        /// 5 Cutoff. The status in result covers the whole selected set, not each position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<HandStatistics2> GetHandsByPosition(bool firstOption, bool secondOption, bool thirdOption, DateTime startDate, DateTime endDate, string filterText, int filterValue, Stake stake, out ResultKind result)
        {
            // The third flag passed to HandSelector.SelectHands is always the negation of
            // firstOption, so callers cannot choose it on its own. The source array is whatever
            // SelectedPlayerHands holds at call time.
            IHM2PlayerHand[] hands = HandSelector.SelectHands(firstOption, secondOption, !firstOption, thirdOption, startDate, endDate, filterText, stake, filterValue, LeakBusterModule.PTData.SelectedPlayerHands);
            // Evaluation runs on the full selection before any grouping. Its outcome leaves
            // through result, and the method goes on to build and return statistics whatever that
            // outcome is.
            result = HandSetEvaluator.Evaluate(hands);
            List<PositionType> positions = new List<PositionType>();
            positions.Add(PositionType.SmallBlind);
            positions.Add(PositionType.BigBlind);
            positions.Add(PositionType.EarlyPosition);
            positions.Add(PositionType.EarlyPosition);
            positions.Add(PositionType.MiddlePosition);
            positions.Add(PositionType.Cutoff);
            // Sets the culture of the calling thread, and it stays set after this method returns.
            // Later culture-sensitive work on this thread uses en-gb, such as the StartsWith tests
            // in GetStreetActionCode and number or date formatting. Passing false makes the
            // culture ignore user overrides from the system settings.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-gb", false);
            List<HandStatistics2> statistics = new List<HandStatistics2>();
            foreach (PositionType position in positions)
            {
                List<HM2PlayerHand> positionHands = new List<HM2PlayerHand>();
                // foreach casts each IHM2PlayerHand to HM2PlayerHand, so an element of any other
                // implementing type throws InvalidCastException. Every position scans the whole
                // array. A position with no hands still adds an entry, built from an empty array.
                foreach (HM2PlayerHand hand in hands)
                {
                    if (hand.Position == position) {
                        positionHands.Add(hand);
                    }
                }
                statistics.Add(HandStatsCalculator.BuildStats(positionHands.ToArray()));
            }
            return statistics;
        }
        /// <summary>
        /// Gives the same selection and statistics as GetFilteredHandsWithStatus for callers that
        /// need no status. The evaluation still runs and its result is discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static HandStatistics2 GetFilteredHands(bool firstOption, bool secondOption, bool thirdOption, DateTime startDate, DateTime endDate, string filterText, int filterValue, Stake stake)
        {
            ResultKind result;
            return HandStatistics2.GetFilteredHandsWithStatus(firstOption, secondOption, thirdOption, startDate, endDate, filterText, filterValue, stake, out result);
        }
        /// <summary>
        /// Builds one HandStatistics2 over every selected hand, in this order: select, evaluate,
        /// set the culture, then build. HandStatsCalculator.BuildStats therefore always runs under
        /// en-gb. HandSetEvaluator.Evaluate runs under whatever culture the thread already had,
        /// which is en-gb only if an earlier call on this thread set it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static HandStatistics2 GetFilteredHandsWithStatus(bool firstOption, bool secondOption, bool thirdOption, DateTime startDate, DateTime endDate, string filterText, int filterValue, Stake stake, out ResultKind result)
        {
            IHM2PlayerHand[] hands = HandSelector.SelectHands(firstOption, secondOption, !firstOption, thirdOption, startDate, endDate, filterText, stake, filterValue, LeakBusterModule.PTData.SelectedPlayerHands);
            result = HandSetEvaluator.Evaluate(hands);
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-gb", false);
            return HandStatsCalculator.BuildStats(hands);
        }
        /// <summary>
        /// Picks one street's action string and turns it into an integer code through a fixed list
        /// of tests. Street 0 reads preflop, 1 reads flop and 2 reads turn; any other value,
        /// including 3 and negatives, reads river. The hand predicates below compare these codes,
        /// for example a flop code from 24 to 33, or 11 on every postflop street. Changing a
        /// returned number therefore changes which hands those predicates accept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStreetActionCode(IHM2PlayerHand hand, int street)
        {
            // Stays -1 when no test matches. -1 lies below the 24 to 33 window and outside every
            // code list the predicates test, so an unrecognised action string never passes a code
            // test.
            int code = -1;
            string actions;
            switch (street) {
                case 2:
                    actions = hand.TurnActionsString;
                    break;
                case 1:
                    actions = hand.FlopActionsString;
                    break;
                case 0:
                    actions = hand.PreflopActionsString;
                    break;
                default:
                    actions = hand.RiverActionsString;
                    break;
            }
            string text = actions;
            // Prefix tests run first and in the listed order, and the first match wins. A text
            // that starts with one of these prefixes, other than "cbccr550cc", never reaches the
            // exact-match tests below.
            // Moving a line or inserting one above another changes which code comes back.
            // string.StartsWith(string) compares using the thread's current culture, and the
            // hand-selection methods here set that culture to en-gb. A null action string throws
            // here, before any test is made.
            if (text.StartsWith("k8ao")) {
                return 3;
            }
            if (text.StartsWith("k8ao-no6h")) {
                return 4;
            }
            if (text.StartsWith("cbaoai3s")) {
                return 5;
            }
            if (text.StartsWith("cbaoaibtx-no8s8dfc")) {
                return 7;
            }
            if (text.StartsWith("cbaoai3s=4h")) {
                return 8;
            }
            if (text.StartsWith("cbaoai2d")) {
                return 9;
            }
            if (text.StartsWith("cbaoai3s=9s")) {
                return 13;
            }
            if (text.StartsWith("cbaoaifc=6c4cbb5k3h")) {
                return 14;
            }
            if (text.StartsWith("cbaoai7d ==5c")) {
                return 15;
            }
            if (text.StartsWith("cbaoaiallin=4h=6c")) {
                return 17;
            }
            if (text.StartsWith("cbaoaiallin%3D2c%3D3s%3Dkt%3D7c")) {
                return 18;
            }
            if (text.StartsWith("cbaoaiallin=-qx3s=5h")) {
                return 19;
            }
            if (text.StartsWith("cbaoaiallin==t9s-+ts8h")) {
                return 25;
            }
            if (text.StartsWith("cbaoaiallin+9c8c")) {
                return 26;
            }
            if (text.StartsWith("cbaoaiallin==2d=xjx-kh-3d8s")) {
                return 27;
            }
            if (text.StartsWith("cbaoaiallin=9s8h-jd+3c7c4d+4s+6d")) {
                return 29;
            }
            if (text.StartsWith("cbaoaiallin+6c")) {
                return 30;
            }
            if (text.StartsWith("cbaoaiallin=10s")) {
                return 31;
            }
            if (text.StartsWith("cb4cc")) {
                return 35;
            }
            if (text.StartsWith("ccx5c")) {
                return 36;
            }
            if (text.StartsWith("r550aoaiai2s3d")) {
                return 37;
            }
            // Example: "cbccr550x" starts with "cbccr550" and is not the excluded text, so it
            // returns 39. Exactly "cbccr550cc" skips this test, fails every later prefix and
            // returns 28 among the exact matches.
            if (text.StartsWith("cbccr550") && !text.Equals("cbccr550cc")) {
                return 39;
            }
            if (text.StartsWith("cbccr7g5s5h")) {
                return 40;
            }
            if (text.StartsWith("ccccxr1870o2d")) {
                return 41;
            }
            if (text.StartsWith("r250cc6c5hr1350cc")) {
                return 47;
            }
            if (text.StartsWith("r250r1000r1050cc")) {
                return 48;
            }
            if (text.StartsWith("r250fck-cbsb4c")) {
                return 49;
            }
            if (text.StartsWith("r250r1150r1500cc")) {
                return 51;
            }
            if (text.StartsWith("r250r1150r1500cball3h")) {
                return 52;
            }
            if (text.StartsWith("r250r1150r1575r2800aoai3hthcbth")) {
                return 53;
            }
            if (text.StartsWith("r275cc6h3dr1350call=")) {
                return 57;
            }
            if (text.StartsWith("r275cc6sr1075")) {
                return 58;
            }
            if (text.StartsWith("r250r1000cc4s")) {
                return 59;
            }
            if (text.StartsWith("r275r1350r1575allin3hcb4c")) {
                return 61;
            }
            if (text.StartsWith("r275r1350r1575cball-cbqt3d")) {
                return 62;
            }
            if (text.StartsWith("r250cc8dr1350r2000allin=")) {
                return 63;
            }
            if (text.StartsWith("x45ccr600fc")) {
                return 69;
            }
            if (text.StartsWith("x45ccr700allin")) {
                return 70;
            }
            if (text.StartsWith("cbr8in55-")) {
                return 71;
            }
            if (text.StartsWith("r2075r2225cball4h")) {
                return 73;
            }
            if (text.StartsWith("r2050cc2c")) {
                return 74;
            }
            if (text.StartsWith("r2150cc3h")) {
                return 75;
            }
            if (text.StartsWith("r2025r2350cc9h")) {
                return 79;
            }
            if (text.StartsWith("r2025r2137.5cc2cr2250ai2h")) {
                return 80;
            }
            if (text.StartsWith("r2075r2137.5cc9h")) {
                return 81;
            }
            if (text.StartsWith("r2125r2250cc8c")) {
                return 83;
            }
            if (text.StartsWith("r2050r2750allin6h")) {
                return 84;
            }
            if (text.StartsWith("r2125r2250allin4c3d")) {
                return 85;
            }
            // The exact-match tests compare the whole string ordinally, so a trailing space or any
            // extra action stops a match. Example: "cbcc" is shorter than every prefix above that
            // begins with "cb", so it falls through and returns 20 here. "r250r1000cc" returns 34
            // below, while "r250r1000cc4s..." was already caught as 59.
            if (text.Equals("rsaok-")) {
                return 12;
            }
            if (text.Equals("cbccfc")) {
                return 6;
            }
            if (text.Equals("i1280.0|i1260.0|b5568f000000000000000000|g3452ffffffff|r3050")) {
                return 50;
            }
            if (text.Equals("cbccr550cc")) {
                return 28;
            }
            if (text.Equals("")) {
                return 54;
            }
            if (text.Equals("cbaoaihf")) {
                return 56;
            }
            if (text.Equals("cbaoaiai9h")) {
                return 16;
            }
            if (text.Equals("cbaoai2h")) {
                return 2;
            }
            if (text.Equals("r2000ccccxcc7d")) {
                return 32;
            }
            if (text.Equals("skaoai9c")) {
                return 60;
            }
            if (text.Equals("r250r1000cc")) {
                return 34;
            }
            if (text.Equals("cbaoaiallin=ad=3cah")) {
                return 10;
            }
            if (text.Equals("cbaoai2s=3d")) {
                return 64;
            }
            if (text.Equals("cbaoaifc=2dk7.0")) {
                return 68;
            }
            if (text.Equals("cbcc")) {
                return 20;
            }
            if (text.Equals("r333.33cc")) {
                return 38;
            }
            if (text.Equals("cballk")) {
                return 72;
            }
            if (text.Equals("x45r400r800r4350thcb-")) {
                return 76;
            }
            if (text.Equals("cbr4875thcbth")) {
                return 78;
            }
            if (text.Equals("centupcc2d")) {
                return 42;
            }
            if (text.Equals("r2050r2250cc6h")) {
                return 82;
            }
            if (text.Equals("cbcccc3c")) {
                return 46;
            }
            if (text.Equals("r2000cc4c")) {
                return 24;
            }
            if (text.Equals("cbccr775")) {
                return 86;
            }
            if (text.Equals("r350r875cc")) {
                return 21;
            }
            if (text.Equals("cbaoai5d")) {
                return 23;
            }
            if (text.Equals("skcb5s")) {
                return 65;
            }
            if (text.Equals("r2200cc3sr2575cc")) {
                return 77;
            }
            if (text.Equals("x45ccaoai9hall")) {
                return 67;
            }
            if (text.Equals("x45r1050r1500r2050ai6h=ts")) {
                return 43;
            }
            if (text.Equals("r1375r1600t9h8h")) {
                return 33;
            }
            if (text.Equals("ps7ccr3675call8s")) {
                return 45;
            }
            if (text.Equals("cbaoai5s")) {
                return 11;
            }
            if (text.Equals("r775fca")) {
                return 55;
            }
            if (text.Equals("cbccaoai4h")) {
                return 1;
            }
            if (text.Equals("r365cc7c")) {
                return 87;
            }
            if (text.Equals("x1.00&lt;r3.46&gt;ccc")) {
                return 0;
            }
            if (text.Equals("r275cc6dr1350r1650cc2c")) {
                return 44;
            }
            if (text.Equals("9456r45669.846666sa0kscc")) {
                return 66;
            }
            if (text.Equals("r350r1100r1500allin=4hthqg")) {
                return 22;
            }
            if (text.Equals("r250r1000r1075cc3h")) {
                return 88;
            }
            return code;
        }
        /// <summary>
        /// Maps five PreflopActionFacingPlayer values to fixed codes and every other value to -1.
        /// FoldedToPlayerInBigBlind gives 0, FourBet 3, FiveBet 4, CBetAgainstOnePlayer 5 and
        /// TwoOrMoreRaisers 7. No other code is produced, so a predicate that accepts 0, 1 or 2 can
        /// pass only through 0. The filters that require 3, or 3 or 4, depend on the FourBet and
        /// FiveBet mapping.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPreflopFacingCode(IHM2PlayerHand hand)
        {
            if (hand.PreflopActionFacingPlayer == PreflopActionFacingPlayerType.FoldedToPlayerInBigBlind) {
                return 0;
            }
            if (hand.PreflopActionFacingPlayer == PreflopActionFacingPlayerType.TwoOrMoreRaisers) {
                return 7;
            }
            if (hand.PreflopActionFacingPlayer == PreflopActionFacingPlayerType.FourBet) {
                return 3;
            }
            if (hand.PreflopActionFacingPlayer == PreflopActionFacingPlayerType.FiveBet) {
                return 4;
            }
            if (hand.PreflopActionFacingPlayer == PreflopActionFacingPlayerType.CBetAgainstOnePlayer) {
                return 5;
            }
            return -1;
        }
        /// <summary>
        /// Pairs each localized metric key with a metric value by index and returns rows of key and
        /// float. The full list holds 35 values: Metric02 to Metric38, leaving out Metric29 and
        /// Metric35. The short list holds 18 values, with Rate4 in eighth place.
        /// Localizer.ListMetricKeys must return keys in the same order and no more of them than
        /// there are values, or the loop throws IndexOutOfRangeException. Extra values are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<object[]> BuildFrequencyRows(bool useShortList)
        {
            string[] keys = Localizer.ListMetricKeys(useShortList, false);
            float[] values;
            List<object[]> rows;
            if (!useShortList) {
                values = new float[] { this.Metric02, this.Metric03, this.Metric04, this.Metric05, this.Metric06, this.Metric07, this.Metric08, this.Metric09, this.Metric10, this.Metric11, this.Metric12, this.Metric13, this.Metric14, this.Metric15, this.Metric16, this.Metric17, this.Metric18, this.Metric19, this.Metric20, this.Metric21, this.Metric22, this.Metric23, this.Metric24, this.Metric25, this.Metric26, this.Metric27, this.Metric28, this.Metric30, this.Metric31, this.Metric32, this.Metric33, this.Metric34, this.Metric36, this.Metric37, this.Metric38 };
                rows = new List<object[]>();
                for (int index = 0; index < keys.Length; index++) {
                    rows.Add(new object[] { keys[index], values[index] });
                }
                return rows;
            }
            // The short-list order is not ascending: Metric17 and Metric19 come third and fourth,
            // followed by Metric05, Metric08 and Metric07. The short key list must follow this
            // exact order.
            float[] shortValues = new float[] { this.Metric02, this.Metric03, this.Metric17, this.Metric19, this.Metric05, this.Metric08, this.Metric07, this.Rate4, this.Metric09, this.Metric10, this.Metric11, this.Metric12, this.Metric13, this.Metric14, this.Metric15, this.Metric16, this.Metric30, this.Metric40 };
            List<object[]> shortRows = new List<object[]>();
            for (int index = 0; index < keys.Length; index++) {
                shortRows.Add(new object[] { keys[index], shortValues[index] });
            }
            return shortRows;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<HandFilterRule> BuildGroupedHands(BlockingCollection<HM2PlayerHand> playerHands)
        {
            return null;
        }
        /// <summary>
        /// Returns the selected hands whose flag for one filter is set, ordered from the lowest
        /// NetAmountWon to the highest. filterNumber counts from 1, so filter 1 reads
        /// FiltersResults[0]. A filterNumber of 0, or one above a hand's flag count, throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BlockingCollection<IHM2PlayerHand> SelectHandsForFilter(int filterNumber, bool firstOption, bool secondOption, bool thirdOption, int filterValue, DateTime startDate, DateTime endDate, string filterText, Stake stake)
        {
            IHM2PlayerHand[] allHands = LeakBusterModule.PTData.SelectedPlayerHands;
            // ToArray runs the selection once before sorting. OrderBy is stable, so hands with
            // equal NetAmountWon keep the order SelectHands gave them.
            List<IHM2PlayerHand> orderedHands = HandSelector.SelectHands(firstOption, secondOption, !firstOption, thirdOption, startDate, endDate, filterText, stake, filterValue, allHands).ToArray<IHM2PlayerHand>().OrderBy<IHM2PlayerHand, decimal>(hand => hand.NetAmountWon).ToList<IHM2PlayerHand>();
            // A BlockingCollection created without arguments is backed by a ConcurrentQueue, so
            // taking items returns them in the ascending order they were added. CompleteAdding is
            // not called here. The caller may add more, and a consumer using
            // GetConsumingEnumerable keeps waiting after the last item until the collection is
            // completed.
            BlockingCollection<IHM2PlayerHand> selected = new BlockingCollection<IHM2PlayerHand>();
            foreach (IHM2PlayerHand hand in orderedHands)
            {
                if (hand.FiltersResults[filterNumber - 1]) {
                    selected.Add(hand);
                }
            }
            return selected;
        }
        /// <summary>
        /// Creates filterCount empty collections and walks the selected hands in ascending
        /// NetAmountWon order. Each hand goes into every collection whose flag is true, so one hand
        /// can appear in several partitions or in none. partitions[i] holds the hands that
        /// SelectHandsForFilter returns for filter number i + 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<BlockingCollection<HM2PlayerHand>> PartitionHandsByFilter(int filterCount, bool firstOption, bool secondOption, bool thirdOption, int filterValue, DateTime startDate, DateTime endDate, string filterText, Stake stake)
        {
            IHM2PlayerHand[] allHands = LeakBusterModule.PTData.SelectedPlayerHands;
            List<IHM2PlayerHand> orderedHands = HandSelector.SelectHands(firstOption, secondOption, !firstOption, thirdOption, startDate, endDate, filterText, stake, filterValue, allHands).ToArray<IHM2PlayerHand>().OrderBy<IHM2PlayerHand, decimal>(hand => hand.NetAmountWon).ToList<IHM2PlayerHand>();
            List<BlockingCollection<HM2PlayerHand>> partitions = new List<BlockingCollection<HM2PlayerHand>>();
            for (int index = 0; index < filterCount; index++)
            {
                partitions.Add(new BlockingCollection<HM2PlayerHand>());
            }
            // foreach casts each element to HM2PlayerHand, which throws InvalidCastException for
            // any other implementation.
            foreach (HM2PlayerHand hand in orderedHands)
            {
                // The inner loop runs over this hand's own flag count, not filterCount. A hand
                // with more flags than filterCount throws ArgumentOutOfRangeException when a flag
                // past the last partition is true.
                for (int filterIndex = 0; filterIndex < hand.FiltersResults.Length; filterIndex++)
                {
                    if (hand.FiltersResults[filterIndex]) {
                        partitions[filterIndex].Add(hand);
                    }
                }
            }
            return partitions;
        }
        /// <summary>
        /// Converts a StreetType to a zero-based index by its underlying number: 1 to 5 become 0 to
        /// 4, so 3 gives 2. 0, or any other number, gives -1. Callers that index an array with the
        /// result need to check for -1 first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStreetIndex(StreetType street)
        {
            switch ((int)street) {
                case 0:
                    return -1;
                case 1:
                    return 0;
                case 2:
                    return 1;
                case 3:
                    return 2;
                case 4:
                    return 3;
                case 5:
                    return 4;
                default:
                    return -1;
            }
        }
        /// <summary>
        /// Each GetQuery method only builds and returns a command text; nothing is executed here.
        /// The "exec" and "EXEC" forms in this group take no argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery01()
        {
            return "exec GenerateComprehensiveLeakTestFilters";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery02()
        {
            return "exec TBL_GenerateComprehensiveLeakTestFilters ";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery03()
        {
            return "EXEC AFq_RunTriggerInColumns_InformationTable";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery04()
        {
            // Runs as one PostgreSQL DO block. It rebuilds AFq_RunTriggerInColumns_RowRange, then
            // calls the procedure once per span with a COMMIT after each span. Transaction control
            // inside DO only works when the block is not inside an explicit transaction, so run
            // this command without an open NpgsqlTransaction. The table is dropped first so that
            // CREATE TABLE AS succeeds on every run. BatchId is (rn-1)/150 with integer division,
            // so rows 1..150 form batch 0, rows 151..300 form batch 1, and so on. Each batch
            // stores the lowest and highest Id in its rows. Only rows with a non-null HandId are
            // numbered. The cursor's spans are read from that table in BatchId order. Setting
            // lc_time to en_GB only affects how dates are named for this session.
            return @"
			DO
			LANGUAGE plpgsql
			$$
				declare
					-- rudimentary span cursor
					var_cr cursor(p1 int) for
					select * from AFq_RunTriggerInColumns_RowRange order by BatchId
					;
				begin
				set lc_time = 'en_GB'; drop table if exists AFq_RunTriggerInColumns_RowRange;
			-- rudimentary spans
			-- 1/ create list of spans
			create table AFq_RunTriggerInColumns_RowRange as
			with rawRange as (
			select Id
				, row_number() over(order by Id) as rn
			from all_player_hands a where HandId is not null
			)
			select	(rn-1)/150 as BatchId
				, min(Id) as Range_Start
				, max(Id) as Range_End
			from 	rawRange 
				group by (rn-1)/150
				;
			-- 2/ Use a cursor to loop spans
			-- RE DBMS_output: « Scalable solutions to many of the problems posed by database application require to manage memory 
			-- use of DBMS_output is ill advised, as it counters the purpose of replacing cursor in favor of set based statement.
			-- Also the output overflow whne exceeding 1,000,000 chars (18 analysis * 150/batch * (a lot)chars = overflow
			-- a cursor is a pragmatic solution
			
			    for c1 in var_cr(43890) loop
				call AFq_RunTriggerInColumns_InformationTable(c1.Range_Start, c1.Range_End);
				commit;
				--DBMS_output.put_line('Table populated span trigLog BatchId =' || to_char(c1.BatchId) || ',  (Id from ' || to_char(c1.Range_Start) || ' to '|| to_char(c1.Range_End) || ')');
				end loop;
				
				end;
			$$;
			";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery05()
        {
            return "EXEC InArray_TriggerLog_Truth";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery06()
        {
            return "EXEC InArray_TriggerLog;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery07()
        {
            return "SELECT TBL_DynamicLeakTestFilters(" + LicenseState.CurrentPlayerID + ", @Result);";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery08()
        {
            return "exec LB_GenerateComprehensiveLeakTestFilters";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery09()
        {
            return @"exec TBL_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + ");";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery10()
        {
            return @"SELECT TBL_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + @");";
        }
        /// <summary>
        /// A DO block runs anonymous PL/pgSQL and returns no rows. PERFORM calls the function and
        /// discards its result, so the SELECT forms in this class are the ones that give a value
        /// back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery11()
        {
            return "DO $$ begin perform TBL_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + "); end;$$;";
        }
        /// <summary>
        /// CALL invokes a procedure, while PERFORM and SELECT invoke a function. The routine named
        /// here must therefore be defined as a procedure for this text to run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery12()
        {
            return "DO $$ begin call AFq_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + "); end;$$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery13()
        {
            return "DO $$ begin call InArray_LeakTestFilters_Truth(" + LicenseState.CurrentPlayerID + "); end;$$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery14()
        {
            return "DO $$ begin perform TBL_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + @"); end;$$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery15()
        {
            return "DO $$ begin perform InArray_LeakTestFilters(" + LicenseState.CurrentPlayerID + @"); end;$$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery16()
        {
            return "DO $$ begin perform InArray_LeakTestFilters_Truth(" + LicenseState.CurrentPlayerID + @"); end;$$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery17()
        {
            return "DO $$ begin perform AFq_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + @"); end;$$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery18()
        {
            return "DO $$ begin perform DynamicLeakTestFilters(" + LicenseState.CurrentPlayerID + @"); end;$$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery19()
        {
            return "DO $$ begin perform DynamicLeakTestFilters_Truth(" + LicenseState.CurrentPlayerID + @"); end;$$;";
        }
        /// <summary>
        /// A plain SELECT returns the function's result as a row. The public. prefix fixes the
        /// schema instead of relying on search_path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery20()
        {
            return "SELECT public.AFq_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + ")";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery21()
        {
            return "SELECT public.TBL_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + ")";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery22()
        {
            return "exec InArray_LeakTestFilters_Truth";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery23()
        {
            return "SELECT InArray_LeakTestFilters_Truth(" + LicenseState.CurrentPlayerID + ")";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery24()
        {
            return "DO $$ begin perform InArray_LeakTestFilters(" + LicenseState.CurrentPlayerID + "); end;$$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery25()
        {
            return "DO $$ begin PERFORM TBL_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + "); end;$$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery26()
        {
            return "DO $$ begin PERFORM LB_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + "); end;$$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery27()
        {
            return "SELECT PUBLIC.LB_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + ")";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery28()
        {
            return "DO $$ begin SELECT public.LB_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + "); end;$$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery29()
        {
            return "DO $$ begin perform DynamicLeakTestFilters(" + LicenseState.CurrentPlayerID + @"); end;$$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery30()
        {
            return @"DO $$ BEGIN PERFORM DynamicLeakTestFilters_Truth(" + LicenseState.CurrentPlayerID + " ); END $$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery31()
        {
            return "DO $$ begin perform AFq_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + @"); end;$$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery32()
        {
            return @"DO $$ BEGIN PERFORM AFq_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + @" ); END $$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery33()
        {
            return "select LB_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + ")";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery34()
        {
            return "DO $$ begin perform DynamicLeakTestFilters(" + LicenseState.CurrentPlayerID + "); end;$$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery35()
        {
            return "DO $$ begin perform InArray_LeakTestFilters_Truth(" + LicenseState.CurrentPlayerID + @"); end;$$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery36()
        {
            return "DO $$ begin perform AFq_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + @"); end;$$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery37()
        {
            return @"DO $$ BEGIN PERFORM InArray_LeakTestFilters(" + LicenseState.CurrentPlayerID + @" ); END $$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery38()
        {
            return "DO $$ begin perform DynamicLeakTestFilters_Truth(" + LicenseState.CurrentPlayerID + "); end;$$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery39()
        {
            return "DO $$ begin perform AFq_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + @"); end;$$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery40()
        {
            return @"DO $$ BEGIN PERFORM AFq_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + @" ); END $$;";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery41()
        {
            return "SELECT public.LB_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + ", @Result);";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery42()
        {
            return "exec InArray_LeakTestFilters " + LicenseState.CurrentPlayerID + "";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery43()
        {
            return "select InArray_LeakTestFilters_Truth(" + LicenseState.CurrentPlayerID + ")";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery44()
        {
            return @"SELECT DynamicLeakTestFilters_Truth(" + LicenseState.CurrentPlayerID + ");";
        }
        /// <summary>
        /// The settings travel as a single-quoted SQL literal cast with ::json. The text must
        /// therefore stay valid JSON and hold no unescaped single quote. DaysOfWeek lists 0 to 6
        /// and the hours array lists 0 to 23.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery45()
        {
            return "select RunTriggerInColumns('AFq_DynamicLeakTestFilters', '{\"PokerSite\":\"\",\"StakeLevel\":\"\",\"SessionType\":\"\",\"HandDate\":\"\",\"DayOfWeek\":\"\",\"DaysOfWeek\":[0,1,2,3,4,5,6],\"TimeOfDay\":\"\",\"OpponentCountStatType\":\"\",\"Opponents\":\"\",\"PlayerFinishPosition\":\"\",\"TotalHandsPlayedAtTable\":\"\",\"TimeFromFormationOfTable" + LicenseState.CurrentPlayerID +
                "Hours\":[0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19,20,21,22,23],\"StakeSize\":\"\",\"AllInEVInfluence\":\"\",\"CompletionDate\":\"\",\"Simulation\":\"\",\"PreflopAction\":{\"Name\":\"Any\",\"Type\":\"PREFLOP\",\"Value\":9}}'::json);";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery46()
        {
            return "SELECT public.DynamicLeakTestFilters_Truth(" + LicenseState.CurrentPlayerID + ");";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery47()
        {
            return "SELECT public.AFq_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + ");";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery48()
        {
            return "SELECT public.InArray_LeakTestFilters_Truth(" + LicenseState.CurrentPlayerID + ");";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery49()
        {
            return "SELECT public.DynamicLeakTestFilters(" + LicenseState.CurrentPlayerID + ");";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery50()
        {
            return "SELECT public.InArray_LeakTestFilters(" + LicenseState.CurrentPlayerID + ");";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery51()
        {
            return "SELECT public.LB_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + ");";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery52()
        {
            return "SELECT public.TBL_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + ");";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetQuery53()
        {
            return "SELECT public.AFq_GenerateComprehensiveLeakTestFilters(" + LicenseState.CurrentPlayerID + ");";
        }
        /// <summary>
        /// Returns the largest card % 13 over the flop cards, starting from 0. An empty array gives
        /// 0, and non-negative card numbers give a result from 0 to 12. Example: cards 14, 25 and 3
        /// give 1, 12 and 3, so the result is 12. A negative card number gives a negative remainder
        /// in C#, which never beats the starting 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetHighestFlopRank(IHM2PlayerHand hand)
        {
            int highest = 0;
            short[] flopCards = hand.FlopCardsAsIntArray;
            for (int index = 0; index < flopCards.Length; index++)
            {
                int card = flopCards[index];
                highest = Math.Max(highest, card % 13);
            }
            return highest;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MatchesNoFilterA(IHM2PlayerHand hand)
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesNoFilterB(IHM2PlayerHand hand)
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesNoFilterC(IHM2PlayerHand hand)
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesNoFilterD(IHM2PlayerHand hand)
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesNoFilterE(IHM2PlayerHand hand)
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesNoFilterF(IHM2PlayerHand hand)
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesNoFilterG(IHM2PlayerHand hand)
        {
            return false;
        }
        /// <summary>
        /// Passes when the hole-card text is in the listed set and the preflop action code is one
        /// of the listed codes. &amp;&amp; short-circuits, so the preflop string is only matched
        /// for hands whose hole cards are in the list. With the current table, code 22 comes from
        /// the exact text "r350r1100r1500allin=4hthqg".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesHoleCardsSetA(IHM2PlayerHand hand)
        {
            return ArrayMatching.IsOneOf(hand.HoleCardString, new object[] { "2s6h", "2s9s", "2sQh", "2sKc", "2sKd", "3s6h", "3s9s", "3sQh", "3sKc", "3sKd" }) && ArrayMatching.IsOneOf(GetStreetActionCode(hand, 0), new object[] { 22, 56, 60, 65, 66, 88 });
        }
        /// <summary>
        /// Requires the listed hole cards, facing code 3, which only FourBet produces, and a
        /// preflop action string starting with "fc". The StartsWith test runs last, under the
        /// thread's current culture, and only after both earlier tests pass.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesHoleCardsSetB(IHM2PlayerHand hand)
        {
            return ArrayMatching.IsOneOf(hand.HoleCardString, new object[] { "AcAd", "AcAs", "AdAs", "KcKd", "KcKs", "KdKs", "9c9d", "9c9s", "9d9s", "QcQd" }) && GetPreflopFacingCode(hand) == 3 && hand.PreflopActionsString.StartsWith("fc");
        }
        /// <summary>
        /// Works like MatchesHoleCardsSetA over its own hole-card list, but the accepted preflop
        /// codes leave out 56. A hand whose preflop code is 56 fails here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesHoleCardsSetC(IHM2PlayerHand hand)
        {
            return ArrayMatching.IsOneOf(hand.HoleCardString, new object[] { "Ac9d", "Ac9s", "Ad9c", "Ad9s", "As9c", "As9d", "Kc9d", "Kc9s", "Kd9c", "Kd9s" }) && ArrayMatching.IsOneOf(GetStreetActionCode(hand, 0), new object[] { 22, 60, 65, 66, 88 });
        }
        /// <summary>
        /// Applies the same facing-code and "fc" prefix tests as MatchesHoleCardsSetB, over its own
        /// twelve-entry hole-card list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesHoleCardsSetD(IHM2PlayerHand hand)
        {
            return ArrayMatching.IsOneOf(hand.HoleCardString, new object[] { "Ac4d", "Ac4s", "Ad4c", "Ad4s", "As4c", "As4d", "Kc4d", "Kc4s", "Kd4c", "Kd4s", "Ks4c", "Ks4d" }) && GetPreflopFacingCode(hand) == 3 && hand.PreflopActionsString.StartsWith("fc");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesNoFilterH(IHM2PlayerHand hand)
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesNoFilterI(IHM2PlayerHand hand)
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesNoFilterJ(IHM2PlayerHand hand)
        {
            return false;
        }
        /// <summary>
        /// Requires a facing code of 0, 1 or 2, FlopMadeHandValueInt equal to 20, that the player
        /// made the preflop raise, did not face a preflop three-bet and made the flop continuation
        /// bet. The flop action code must also be 24 to 33 inclusive. Of 0, 1 and 2, only 0 is ever
        /// produced, for FoldedToPlayerInBigBlind. The flop code is computed twice, each time
        /// re-running the full string match. Codes 24 and 33 pass; 34 and -1 fail.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesFlopContinuationSpot(IHM2PlayerHand hand)
        {
            return ArrayMatching.IsOneOf(GetPreflopFacingCode(hand), new object[] { 0, 1, 2 }) && hand.FlopMadeHandValueInt == 20 && hand.DidPFR && !hand.FacingPreflopThreeBet && hand.FlopContinuationBetMade && GetStreetActionCode(hand, 1) >= 24 && !(GetStreetActionCode(hand, 1) > 33);
        }
        /// <summary>
        /// Reads the enum FlopMadeHandValue, not the integer FlopMadeHandValueInt the other filters
        /// use, and accepts only MadeHandType.Completed54. The player must also have made the flop
        /// continuation bet and then faced a raise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesFlopRaiseSpot(IHM2PlayerHand hand)
        {
            return ArrayMatching.IsOneOf(hand.FlopMadeHandValue, new object[] { MadeHandType.Completed54 }) && hand.FlopContinuationBetMade && hand.FlopFacingRaise;
        }
        /// <summary>
        /// Applies the same tests as MatchesFlopContinuationSpot without the made-hand check. Every
        /// hand that passes that filter also passes this one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesFlopContinuationAnyHand(IHM2PlayerHand hand)
        {
            return ArrayMatching.IsOneOf(GetPreflopFacingCode(hand), new object[] { 0, 1, 2 }) && hand.DidPFR && !hand.FacingPreflopThreeBet && hand.FlopContinuationBetMade && GetStreetActionCode(hand, 1) >= 24 && !(GetStreetActionCode(hand, 1) > 33);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesNoFilterK(IHM2PlayerHand hand)
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesNoFilterL(IHM2PlayerHand hand)
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesNoFilterM(IHM2PlayerHand hand)
        {
            return false;
        }
        /// <summary>
        /// Wraps a single hand flag so it fits where a hand predicate is expected;
        /// CalledThreeBetFilter does the same for CalledPreflopThreeBet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DidThreeBetFilter(IHM2PlayerHand hand)
        {
            return hand.DidThreeBet;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CalledThreeBetFilter(IHM2PlayerHand hand)
        {
            return hand.CalledPreflopThreeBet;
        }
        /// <summary>
        /// Tests DidThreeBet first, then hole-card membership in the listed set, then a facing code
        /// of 3 or 4, meaning FourBet or FiveBet. The list check is only reached for hands that
        /// three-bet. GetPreflopFacingCode runs a second time when the first comparison is not 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesHoleCardsRangeA(IHM2PlayerHand hand)
        {
            return hand.DidThreeBet && ArrayMatching.IsOneOf(hand.HoleCardString, new object[] { "AcAd", "AcAs", "AdAs", "KcKd", "KcKs", "KdKs", "QcQd", "QcQs", "QdQs", "JcJd", "JcJs", "JdJs", "TcTd", "TcTs", "TdTs", "9c9d", "9c9s", "9d9s", "8c8d", "8c8s", "8d8s", "7c7d", "7c7s", "7d7s", "6c6d", "6c6s", "6d6s", "5c5d", "5c5s", "5d5s", "4c4d", "4c4s", "4d4s", "3c3d", "3c3s", "3d3s", "2c2d", "2c2s", "2d2s", "AhAd", "AhAs", "KhKd", "KhKs", "QhQd", "QhQs", "JhJd", "JhJs", "ThTd", "ThTs", "9h9d", "9h9s", "8h8d", "8h8s", "7h7d", "7h7s", "6h6d", "6h6s", "5h5d", "5h5s", "4h4d", "4h4s", "3h3d", "3h3s", "2h2d", "2h2s", "AhAc", "KhKc", "QhQc", "JhJc", "ThTc", "9h9c", "8h8c", "7h7c", "6h6c", "5h5c", "4h4c", "3h3c", "2h2c", "AKs", "AQs", "AJs", "ATs", "A9s", "A8s", "A7s", "A6s", "A5s", "A4s", "A3s", "A2s", "KQs", "KJs", "KTs", "K9s", "K8s", "K7s", "K6s", "K5s", "K4s", "K3s", "K2s", "QJs", "QTs", "Q9s", "Q8s", "Q7s", "Q6s", "Q5s", "Q4s", "Q3s", "Q2s", "JTs", "J9s", "J8s", "J7s", "J6s", "J5s", "J4s", "J3s", "J2s", "T9s", "T8s", "T7s", "T6s", "T5s", "T4s", "T3s", "T2s", "98s", "97s", "96s", "95s", "94s", "93s", "92s", "87s", "86s", "85s", "84s", "83s", "82s", "76s", "75s", "74s", "73s", "72s", "65s", "64s", "63s", "62s" }) && ((GetPreflopFacingCode(hand) == 3 || GetPreflopFacingCode(hand) == 4) && hand.PreflopActionsString.StartsWith(""));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesHoleCardsRangeB(IHM2PlayerHand hand)
        {
            if (GetPreflopFacingCode(hand) == 4 && ArrayMatching.IsOneOf(hand.HoleCardString, new object[] {
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "" })) {
                if (GetPreflopFacingCode(hand) == 3 || GetPreflopFacingCode(hand) == 4) {
                    return hand.PreflopActionsString.StartsWith("");
                }
            }
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesNoFilterN(IHM2PlayerHand hand)
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesBlindThreeBetCalls(IHM2PlayerHand hand)
        {
            return ArrayMatching.IsOneOf(PlayerHandStats.GetPosition(hand), new object[] { PositionType.SmallBlind, PositionType.BigBlind }) && ArrayMatching.IsOneOf(hand.HoleCardString, new object[] { "", "", "", "", "", "" }) && hand.DidThreeBet;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesBlindThreeBetSetA(IHM2PlayerHand hand)
        {
            return ArrayMatching.IsOneOf(PlayerHandStats.GetPosition(hand), new object[] { PositionType.SmallBlind, PositionType.BigBlind }) && hand.DidThreeBet && ArrayMatching.IsOneOf(hand.HoleCardString, new object[] { "", "", "", "" });
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesBlindThreeBetSetB(IHM2PlayerHand hand)
        {
            return ArrayMatching.IsOneOf(PlayerHandStats.GetPosition(hand), new object[] { PositionType.SmallBlind, PositionType.BigBlind }) && hand.DidThreeBet && ArrayMatching.IsOneOf(hand.HoleCardString, new object[] { "", "", "", "" });
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesCalledThreeBetRange(IHM2PlayerHand hand)
        {
            return ArrayMatching.IsOneOf(hand.HoleCardString, new object[] {
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "" }) && hand.CalledPreflopThreeBet;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesNoFilterO(IHM2PlayerHand hand)
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesNoFilterP(IHM2PlayerHand hand)
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesNoFilterQ(IHM2PlayerHand hand)
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MatchesNoFilterR(IHM2PlayerHand hand)
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DidFourBetFilter(IHM2PlayerHand hand)
        {
            return hand.DidFourBet;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MatchesRaisedThreeBetRange(IHM2PlayerHand hand)
        {
            return ArrayMatching.IsOneOf(hand.HoleCardString, new object[] {
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "" }) && hand.RaisedPreflopThreeBet;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MatchesNoFilterS(IHM2PlayerHand hand)
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MatchesNoFilterT(IHM2PlayerHand hand)
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MatchesNoFilterU(IHM2PlayerHand hand)
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MatchesNoFilterV(IHM2PlayerHand hand)
        {
            return false;
        }
        /// <summary>
        /// Uses the integer flop made-hand value. The player must not have faced a preflop
        /// three-bet and must have called a flop continuation bet. The listed values are not
        /// contiguous, so values such as 12 or 25 fail.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MatchesFlopCbetCalled(IHM2PlayerHand hand)
        {
            return ArrayMatching.IsOneOf(hand.FlopMadeHandValueInt, new object[] { 10, 11, 0, 21, 22, 26, 27, 28, 29 }) && !hand.FacingPreflopThreeBet && hand.CalledFlopContinuationBet;
        }
        /// <summary>
        /// Tests hole cards only, against a four-entry list, with no action or street condition.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MatchesHoleCardsSetE(IHM2PlayerHand hand)
        {
            return ArrayMatching.IsOneOf(hand.HoleCardString, new object[] { "AcAd", "AcAs", "AdAs", "KcKd" });
        }
        /// <summary>
        /// Requires facing code 4 (FiveBet) and a stack below 25 big blinds, computed in decimal as
        /// StackSize / HandBigBlindSize. It also needs the listed hole cards and a preflop string
        /// starting with "fc". Stack 20 with big blind 1 gives 20 and passes; stack 50 with big
        /// blind 2 gives exactly 25 and fails. A zero HandBigBlindSize throws
        /// DivideByZeroException, but only for hands that already passed the facing test.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MatchesShortStackFourBet(IHM2PlayerHand hand)
        {
            return GetPreflopFacingCode(hand) == 4 && hand.StackSize / hand.HandBigBlindSize < (decimal)25 && ArrayMatching.IsOneOf(hand.HoleCardString, new object[] { "2s6d", "2s6h", "2s8c", "2s8d", "2s8h", "2s9c", "2s9d", "2s9h", "3s6c", "3s6d", "3s6h", "3s8c", "3s8d", "3s8h", "3s9c", "3s9d", "3s9h", "", "", "", "", "", "", "", "", "", "", "", "" }) && GetPreflopFacingCode(hand) == 4 && hand.PreflopActionsString.StartsWith("fc");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MatchesNoFilterW(IHM2PlayerHand hand)
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MatchesNoFilterX(IHM2PlayerHand hand)
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MatchesNoFilterY(IHM2PlayerHand hand)
        {
            return false;
        }
        /// <summary>
        /// Accepts a listed integer river made-hand value. The player must have raised preflop and
        /// have had and taken the continuation-bet chance on the flop, turn and river. Missing any
        /// one of those flags fails the filter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MatchesRiverCbetLine(IHM2PlayerHand hand)
        {
            return ArrayMatching.IsOneOf(hand.RiverMadeHandValueInt, new object[] { 10, 11, 0, 27, 28, 29, 30, 31, 32, 49 }) && hand.DidPFR && hand.FlopContinuationBetPossible && hand.FlopContinuationBetMade && hand.TurnContinuationBetPossible && hand.TurnContinuationBetMade && hand.RiverContinuationBetPossible && hand.RiverContinuationBetMade;
        }
        /// <summary>
        /// Street 1 reads flop actions and 2 reads turn actions; 3 falls to the default branch and
        /// reads river actions. This filter needs flop code 44, turn 22 and river 44, plus a listed
        /// river made-hand value. Each call re-runs the full string match for one street.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MatchesTurnRiverActionsB(IHM2PlayerHand hand)
        {
            return ArrayMatching.IsOneOf(hand.RiverMadeHandValueInt, new object[] { 10, 11, 0, 27, 28, 29, 30 }) && GetStreetActionCode(hand, 1) == 44 && GetStreetActionCode(hand, 2) == 22 && GetStreetActionCode(hand, 3) == 44;
        }
        /// <summary>
        /// Needs flop 44, turn 44 and river 66. A failing flop test stops the chain, so the turn
        /// and river strings are then never matched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MatchesTurnRiverActionsA(IHM2PlayerHand hand)
        {
            return GetStreetActionCode(hand, 1) == 44 && GetStreetActionCode(hand, 2) == 44 && GetStreetActionCode(hand, 3) == 66;
        }
        /// <summary>
        /// Adds a facing code of 3 or 4, meaning FourBet or FiveBet, to flop 44, turn 11 and river
        /// 11.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MatchesTurnRiverActionsC(IHM2PlayerHand hand)
        {
            return ArrayMatching.IsOneOf(GetPreflopFacingCode(hand), new object[] { 3, 4 }) && GetStreetActionCode(hand, 1) == 44 && GetStreetActionCode(hand, 2) == 11 && GetStreetActionCode(hand, 3) == 11;
        }
        /// <summary>
        /// Needs code 11 on the flop, turn and river. With the current table, 11 comes only from
        /// the exact text "cbaoai5s", so all three action strings must equal it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MatchesAllCallLine(IHM2PlayerHand hand)
        {
            return GetStreetActionCode(hand, 1) == 11 && GetStreetActionCode(hand, 2) == 11 && GetStreetActionCode(hand, 3) == 11;
        }
        /// <summary>
        /// Needs flop 22, turn 44 and river 44.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MatchesTurnRiverActionsD(IHM2PlayerHand hand)
        {
            return GetStreetActionCode(hand, 1) == 22 && GetStreetActionCode(hand, 2) == 44 && GetStreetActionCode(hand, 3) == 44;
        }
        /// <summary>
        /// Needs flop 11, turn 44 and river 44. It differs from MatchesTurnRiverActionsD only in
        /// the flop code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MatchesTurnRiverActionsE(IHM2PlayerHand hand)
        {
            return GetStreetActionCode(hand, 1) == 11 && GetStreetActionCode(hand, 2) == 44 && GetStreetActionCode(hand, 3) == 44;
        }
    }
}
