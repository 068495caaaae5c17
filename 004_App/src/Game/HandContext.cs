using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using ActionModels;
using ItemClassification;
using PlayerModels;
using PokerHandStatistics;

namespace Game
{
    /// <summary>
    /// One hand read from its hand-history text (the standardized text with the players' stats
    /// lines "Seat:name;3Bet:x;VPIP:y;PFR:z;FCbet:w;" before "*** SUMMARY ***"): players, actions
    /// by street with the table state before each, board, blinds, and the advice results. Amounts
    /// are in cents. Street 0 is preflop; BoardCards[1] is the flop (6 characters), [2] the turn,
    /// [3] the river.
    /// </summary>
    internal class HandContext
    {
        // Preflop rank of each starting hand ("AA", "AKs", "AKo"): the share of all hands that are
        // at least as strong, so 0.0045 for aces and 1 for the weakest hand.
        public static Hashtable TopThresholds, WideThresholds, TightThresholds, RaiseRankTable, CallRankTable;

        public string HandText;
        public Hashtable Players = new Hashtable();
        public string HeroName;
        public List<ActionRecord>[] StreetActions = { new List<ActionRecord>(), new List<ActionRecord>(), new List<ActionRecord>(), new List<ActionRecord>() };
        public string[] BoardCards = { "", "", "", "" };
        public List<ItemRecord> Results = new List<ItemRecord>();
        public double BigBlind, DeadMoney, BlindTotal, AverageStack;
        public string SmallBlindName = "", BigBlindName = "";
        // Stats per player name, from the stats lines of the hand text.
        public Hashtable PlayerDatabase = new Hashtable();
        // Four-character holding (either card order) to its rank among all holdings, as above.
        public Hashtable HandRankings = new Hashtable();

        /// <summary>The preflop actions, in order (the same list as StreetActions[0]).</summary>
        public List<ActionRecord> Actions
        {
            get { return StreetActions[0]; }
        }

        /// <summary>"AhKd" gives "AKo", "AhKh" "AKs", "QdQc" "QQ": higher rank first.</summary>
        public string NormalizeHand(string cards)
        {
            string ranks = CardTables.RankTables.RankOrder.IndexOf(cards[0].ToString()) >= CardTables.RankTables.RankOrder.IndexOf(cards[2].ToString())
                ? cards[0].ToString() + cards[2] : cards[2].ToString() + cards[0];
            return ranks[0] == ranks[1] ? ranks : ranks + (cards[1] == cards[3] ? "s" : "o");
        }

        /// <summary>
        /// Builds the preflop rank tables. Hands are ordered by a points score (high card, pair,
        /// suited, gap and connector terms), and each gets the share of the 1326 holdings that
        /// rank at or above it.
        /// </summary>
        public static void Initialize()
        {
            List<KeyValuePair<string, double>> hands = new List<KeyValuePair<string, double>>();
            double[] points = { 1, 1.5, 2, 2.5, 3, 3.5, 4, 4.5, 5, 6, 7, 8, 10 };
            string[] names = CardTables.RankTables.RankNames;
            for (int high = 12; high >= 0; high--)
            {
                for (int low = high; low >= 0; low--)
                {
                    if (high == low)
                    {
                        // A pair scores twice its high-card points but never below 5, so a pair at
                        // index 0 scores 5 and one at index 12 scores 20.
                        hands.Add(new KeyValuePair<string, double>(names[high] + names[low], Math.Max(2 * points[high], 5)));
                        continue;
                    }
                    int gap = high - low - 1;
                    // The gap penalty is 0 for connectors, 1, 2 or 4 for one, two or three missing
                    // ranks, and 5 for wider gaps.
                    double score = points[high] - (gap == 0 ? 0 : gap == 1 ? 1 : gap == 2 ? 2 : gap == 3 ? 4 : 5);
                    if (gap <= 1 && high < 10)
                    {
                        score += 1;
                    }
                    // A suited hand scores 2 more than the same hand offsuit.
                    hands.Add(new KeyValuePair<string, double>(names[high] + names[low] + "s", score + 2));
                    hands.Add(new KeyValuePair<string, double>(names[high] + names[low] + "o", score));
                }
            }
            // Hands with equal scores have no fixed order here, so their thresholds can vary
            // between runs.
            hands.Sort((a, b) => b.Value.CompareTo(a.Value));
            Hashtable table = new Hashtable();
            int combos = 0;
            foreach (KeyValuePair<string, double> hand in hands)
            {
                // Each hand counts its own holdings before it is stored, so the first hand, a
                // pair, gets 6 / 1326. The 13 pairs give 6 each, the 78 suited hands 4 and the 78
                // offsuit hands 12, which sums to exactly 1326, so the last hand gets 1.
                combos += hand.Key.Length == 2 ? 6 : hand.Key[2] == 's' ? 4 : 12;
                table[hand.Key] = combos / 1326f;
            }
            // All five names refer to one shared table, so writing to any of them changes all of
            // them.
            TopThresholds = WideThresholds = TightThresholds = RaiseRankTable = CallRankTable = table;
        }

        /// <summary>Reads HandText into the players, actions, board and blinds.</summary>
        public void Parse()
        {
            // The rank tables are built on the first parse.
            if (TopThresholds == null)
            {
                Initialize();
            }
            List<int> seats = new List<int>();
            Hashtable seatNames = new Hashtable();
            int button = 0;
            Hashtable contributions = new Hashtable(), bets = new Hashtable(), active = new Hashtable(), posted = new Hashtable();
            int street = 0, index = 0;
            // lastRaiser counts the big blind as the first bet; aggressor only bets and raises.
            string lastRaiser = "", aggressor = "", initiator = "";
            Match m;
            foreach (string rawLine in HandText.Replace("\r", "").Split('\n'))
            {
                string line = rawLine.Trim();
                // Parsing stops here, so lines after the summary marker are never read.
                if (line.StartsWith("*** SUMMARY"))
                {
                    break;
                }
                if ((m = Regex.Match(line, @"Seat #(\d+) is the button")).Success)
                {
                    button = int.Parse(m.Groups[1].Value);
                }
                else if ((m = Regex.Match(line, @"^Seat (\d+): (.+?) \(([^ ]+) in chips")).Success)
                {
                    string name = m.Groups[2].Value;
                    seats.Add(int.Parse(m.Groups[1].Value));
                    seatNames[int.Parse(m.Groups[1].Value)] = name;
                    Players[name] = new PlayerState { Name = name, HoleCards = "", Stack = ParseAmount(m.Groups[3].Value), Statistics = new PokerHandStatistics.HandStatistics() };
                    contributions[name] = 0;
                    bets[name] = 0;
                    active[name] = true;
                    posted[name] = 0;
                }
                else if (line.StartsWith("Seat:"))
                {
                    foreach (Match stats in Regex.Matches(line, @"Seat:([^;]+);3Bet:([^;]*);VPIP:([^;]*);PFR:([^;]*);FCbet:([^;]*);"))
                    {
                        PlayerDatabase[stats.Groups[1].Value] = new PokerHandStatistics.HandStatistics
                        {
                            ThreeBet = ParseRate(stats.Groups[2].Value),
                            Vpip = ParseRate(stats.Groups[3].Value),
                            Pfr = ParseRate(stats.Groups[4].Value),
                            FoldToCbet = ParseRate(stats.Groups[5].Value)
                        };
                    }
                }
                else if ((m = Regex.Match(line, @"^(.+?): posts (small blind|big blind|the ante|small & big blinds) ([^ ]+)")).Success)
                {
                    string name = m.Groups[1].Value;
                    int amount = ParseAmount(m.Groups[3].Value);
                    if (m.Groups[2].Value == "the ante")
                    {
                        // An ante is kept only as dead money and is not added to bets or
                        // BlindTotal. A later ante line overwrites an earlier one.
                        DeadMoney = amount;
                        continue;
                    }
                    if (m.Groups[2].Value == "small blind")
                    {
                        SmallBlindName = name;
                    }
                    else if (m.Groups[2].Value == "big blind")
                    {
                        BigBlindName = name;
                        BigBlind = amount;
                        lastRaiser = name;
                    }
                    BlindTotal += amount;
                    // A poster must already have a seat line, because the cast fails on a missing
                    // entry.
                    posted[name] = (int)posted[name] + amount;
                    bets[name] = (int)bets[name] + amount;
                }
                else if ((m = Regex.Match(line, @"^Dealt to (.+?) \[(\w\w) (\w\w)\]")).Success)
                {
                    HeroName = m.Groups[1].Value;
                    (Players[HeroName] as PlayerState).HoleCards = m.Groups[2].Value + m.Groups[3].Value;
                }
                else if ((m = Regex.Match(line, @"^(.+?): shows \[(\w\w) (\w\w)\]")).Success && Players.ContainsKey(m.Groups[1].Value))
                {
                    (Players[m.Groups[1].Value] as PlayerState).HoleCards = m.Groups[2].Value + m.Groups[3].Value;
                }
                else if ((m = Regex.Match(line, @"^\*\*\* (FLOP|TURN|RIVER) \*\*\*.*?\[([^\]]+)\]$")).Success)
                {
                    street++;
                    // Only the last bracket on the line is kept, so a line ending "[Ah Kd 2c]
                    // [7s]" stores "7s".
                    BoardCards[street] = m.Groups[2].Value.Replace(" ", "");
                    // The keys are copied first, because writing to a Hashtable while enumerating
                    // its own keys throws.
                    foreach (string name in new ArrayList(bets.Keys))
                    {
                        // Bets are moved into contributions, so bets only ever hold the current
                        // street.
                        contributions[name] = (int)contributions[name] + (int)bets[name];
                        bets[name] = 0;
                    }
                    // The initiative passes to the street's last aggressor; a street without one keeps it.
                    initiator = aggressor != "" ? aggressor : initiator;
                    lastRaiser = aggressor = "";
                }
                else if ((m = Regex.Match(line, @"^(.+?): (folds|checks|calls|bets|raises)(?: ([^ ]+))?(?: to ([^ ]+))?")).Success && Players.ContainsKey(m.Groups[1].Value))
                {
                    string name = m.Groups[1].Value;
                    int toCall = 0;
                    foreach (object bet in bets.Values)
                    {
                        toCall = Math.Max(toCall, (int)bet);
                    }
                    ActionRecord action = new ActionRecord
                    {
                        PlayerName = name,
                        ActionType = m.Groups[2].Value,
                        Index = index++,
                        Street = street,
                        Contributions = (Hashtable)contributions.Clone(),
                        Bets = (Hashtable)bets.Clone(),
                        ActivePlayers = (Hashtable)active.Clone(),
                        PostedBlinds = (Hashtable)posted.Clone(),
                        LastRaiser = lastRaiser,
                        Initiator = initiator,
                        PendingCall = Math.Min(toCall - (int)bets[name], (Players[name] as PlayerState).Stack - (int)contributions[name] - (int)bets[name])
                    };
                    if (m.Groups[2].Value == "raises")
                    {
                        // "raises X to Y" adds Y minus what the player already has in, so raising
                        // to 600 with 200 in adds 400.
                        action.Amount = ParseAmount(m.Groups[4].Value) - (int)bets[name];
                    }
                    else if (m.Groups[3].Success)
                    {
                        action.Amount = ParseAmount(m.Groups[3].Value);
                    }
                    bets[name] = (int)bets[name] + action.Amount;
                    if (action.ActionType == "folds")
                    {
                        active[name] = false;
                    }
                    else if (action.ActionType == "bets" || action.ActionType == "raises")
                    {
                        lastRaiser = aggressor = name;
                    }
                    StreetActions[street].Add(action);
                }
            }

            // Position is the preflop acting order: the seat after the big blind acts first.
            seats.Sort();
            int first = seats.IndexOf(button) + 1;
            if (BigBlindName != "")
            {
                foreach (int seat in seats)
                {
                    if ((string)seatNames[seat] == BigBlindName)
                    {
                        first = seats.IndexOf(seat) + 1;
                    }
                }
            }
            else
            {
                // Without a big blind, the first seat is three seats after the button.
                first += 2;
            }
            for (int i = 0; i < seats.Count; i++)
            {
                (Players[seatNames[seats[(first + i) % seats.Count]]] as PlayerState).Position = i;
                AverageStack += (Players[seatNames[seats[i]]] as PlayerState).Stack / (double)seats.Count;
            }

            // Preflop, a holding ranks as its starting hand.
            for (int a = 0; a < 52; a++)
            {
                for (int b = 0; b < 52; b++)
                {
                    if (a != b)
                    {
                        string cards = "" + CardTables.RankTables.CardRanks[a] + CardTables.RankTables.CardSuits[a] + CardTables.RankTables.CardRanks[b] + CardTables.RankTables.CardSuits[b];
                        HandRankings[cards] = TopThresholds[NormalizeHand(cards)];
                    }
                }
            }
        }

        private static int ParseAmount(string text)
        {
            // Everything but digits and dots is dropped before the decimal parse, so "$1,234.50"
            // gives 123450 cents. Text with no digits throws.
            return (int)Math.Round(100 * decimal.Parse(Regex.Replace(text, @"[^0-9.]", ""), CultureInfo.InvariantCulture));
        }

        private static double ParseRate(string text)
        {
            double value;
            // Stats that are empty or unreadable become -1.
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : -1;
        }
    }
}
