// Stand-in for the PokerStars parser of the outside HandHistories library (not served by any
// registry): reads PokerStars hand-history text into the HandHistory members that
// PokerStarsConverter reads (players, seats, stacks, hole cards, actions per street, board,
// blinds, ante, table, button, date).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using HandHistories.Objects.Actions;
using HandHistories.Objects.Cards;
using HandHistories.Objects.GameDescription;
using HandHistories.Objects.Hand;
using HandHistories.Objects.Players;

namespace HandHistories.Parser.Parsers.FastParser.PokerStars
{
    public class PokerStarsFastParserImpl
    {
        static readonly Regex Header = new Regex(@"^PokerStars (?:Zoom )?Hand #(\d+):");
        static readonly Regex Blinds = new Regex(@"\([^\d(]*([\d.,]+)/[^\d]*([\d.,]+)");
        static readonly Regex Date = new Regex(@"(\d{4}/\d{1,2}/\d{1,2} \d{1,2}:\d{2}:\d{2}) ?([A-Z]*)");
        static readonly Regex Table = new Regex(@"^Table '(.+)' (?:(\d+)-max )?.*Seat #(\d+) is the button");
        static readonly Regex Seat = new Regex(@"^Seat (\d+): (.+?) \([^\d]*([\d.,]+) in chips");
        static readonly Regex Cards = new Regex(@"\[([^\]]+)\]");
        static readonly Regex Amount = new Regex(@"\d[\d,]*(?:\.\d+)?");

        /// <summary>
        /// The second argument is taken as the caller passes it; this replacement has no switch
        /// for it.
        /// </summary>
        public PokerStarsFastParserImpl(SiteName siteName, bool unused)
        {
        }

        /// <summary>
        /// Parses one hand; a text that is not a PokerStars hand throws FormatException. The second
        /// argument is taken as the caller passes it: errors are always thrown.
        /// </summary>
        public HandHistory ParseFullHandHistory(string handText, bool rethrowExceptions)
        {
            string[] lines = handText.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            Match header = lines.Length > 0 ? Header.Match(lines[0]) : Match.Empty;
            if (!header.Success)
                throw new FormatException("Not a PokerStars hand");

            var limit = new Limit();
            Match blinds = Blinds.Match(lines[0]);
            if (blinds.Success)
            {
                limit.SmallBlind = Money(blinds.Groups[1].Value);
                limit.BigBlind = Money(blinds.Groups[2].Value);
            }

            var hh = new HandHistory
            {
                HandId = long.Parse(header.Groups[1].Value, CultureInfo.InvariantCulture),
                GameDescription = new GameDescriptor
                {
                    PokerFormat = lines[0].Contains(" Tournament #") ? PokerFormat.Tournament : PokerFormat.CashGame,
                    GameType = ReadGameType(lines[0]),
                    Limit = limit,
                    SeatType = new SeatType()
                },
                DateOfHandUtc = ReadDate(lines[0]),
                Players = new PlayerList(),
                HandActions = new List<HandAction>()
            };

            Match table = lines.Length > 1 ? Table.Match(lines[1]) : Match.Empty;
            if (!table.Success)
                throw new FormatException("Table line expected");
            hh.TableName = table.Groups[1].Value;
            hh.DealerButtonPosition = int.Parse(table.Groups[3].Value, CultureInfo.InvariantCulture);

            Street street = Street.Preflop;
            bool summary = false;
            var board = new List<string>();
            var inPot = new Dictionary<string, decimal>();

            for (int i = 2; i < lines.Length; i++)
            {
                string line = lines[i];
                if (line.StartsWith("*** "))
                {
                    if (line.StartsWith("*** SUMMARY"))
                        summary = true;
                    else if (line.StartsWith("*** SHOW DOWN"))
                        street = Street.Showdown;
                    else if (line.StartsWith("*** FLOP") || line.StartsWith("*** TURN") || line.StartsWith("*** RIVER"))
                    {
                        street = line.StartsWith("*** FLOP") ? Street.Flop : line.StartsWith("*** TURN") ? Street.Turn : Street.River;
                        board.AddRange(CardsOf(Cards.Matches(line).Cast<Match>().Last().Groups[1].Value));
                        inPot.Clear();
                    }
                    continue;
                }

                Match seat = Seat.Match(line);
                if (seat.Success && !summary && hh.HandActions.Count == 0)
                {
                    hh.Players.Add(new Player
                    {
                        SeatNumber = int.Parse(seat.Groups[1].Value, CultureInfo.InvariantCulture),
                        PlayerName = seat.Groups[2].Value,
                        StartingStack = Money(seat.Groups[3].Value)
                    });
                    continue;
                }

                if (summary)
                {
                    // "Seat 3: Carol (big blind) mucked [Qs Jd]" tells the cards of a player who
                    // did not show them before.
                    Player shown = hh.Players.FirstOrDefault(p => line.StartsWith("Seat " + p.SeatNumber + ": " + p.PlayerName + " "));
                    Match cards = Cards.Match(line);
                    if (shown != null && shown.HoleCards == null && cards.Success && (line.Contains(" showed [") || line.Contains(" mucked [")))
                        shown.HoleCards = new HoleCards(CardsOf(cards.Groups[1].Value));
                    continue;
                }

                ReadAction(hh, line, street, inPot);
            }

            hh.ComumnityCards = new BoardCards(board);
            Match max = Regex.Match(lines[1], @" (\d+)-max ");
            hh.GameDescription.SeatType.MaxPlayers = max.Success
                ? int.Parse(max.Groups[1].Value, CultureInfo.InvariantCulture)
                : hh.Players.Select(p => p.SeatNumber).DefaultIfEmpty(0).Max();
            return hh;
        }

        void ReadAction(HandHistory hh, string line, Street street, Dictionary<string, decimal> inPot)
        {
            if (line.StartsWith("Dealt to "))
            {
                Player hero = hh.Players.OrderByDescending(p => p.PlayerName.Length)
                    .FirstOrDefault(p => line.StartsWith("Dealt to " + p.PlayerName + " ["));
                if (hero != null)
                {
                    hero.HoleCards = new HoleCards(CardsOf(Cards.Match(line).Groups[1].Value));
                    hh.Hero = hero;
                }
                return;
            }

            if (line.StartsWith("Uncalled bet ("))
            {
                Player back = hh.Players.FirstOrDefault(p => line.EndsWith(" returned to " + p.PlayerName));
                if (back != null)
                    hh.HandActions.Add(new HandAction(back.PlayerName, HandActionType.UNCALLED_BET, FirstAmount(line), street));
                return;
            }

            Player winner = hh.Players.OrderByDescending(p => p.PlayerName.Length)
                .FirstOrDefault(p => line.StartsWith(p.PlayerName + " collected "));
            if (winner != null)
            {
                string rest = line.Substring(winner.PlayerName.Length + " collected ".Length);
                var type = rest.Contains(" from side pot") ? HandActionType.WINS_SIDE_POT : HandActionType.WINS;
                hh.HandActions.Add(new HandAction(winner.PlayerName, type, FirstAmount(rest), Street.Showdown));
                return;
            }

            Player player = hh.Players.OrderByDescending(p => p.PlayerName.Length)
                .FirstOrDefault(p => line.StartsWith(p.PlayerName + ": "));
            if (player == null)
                return;

            string name = player.PlayerName;
            string what = line.Substring(name.Length + 2);
            decimal before;
            inPot.TryGetValue(name, out before);

            HandActionType action;
            decimal amount = 0;
            if (what.StartsWith("posts small blind "))
                action = HandActionType.SMALL_BLIND;
            else if (what.StartsWith("posts big blind "))
                action = HandActionType.BIG_BLIND;
            else if (what.StartsWith("posts small & big blinds "))
                action = HandActionType.POSTS;
            else if (what.StartsWith("posts the ante "))
                action = HandActionType.ANTE;
            else if (what.StartsWith("folds"))
                action = HandActionType.FOLD;
            else if (what.StartsWith("checks"))
                action = HandActionType.CHECK;
            else if (what.StartsWith("calls "))
                action = HandActionType.CALL;
            else if (what.StartsWith("bets "))
                action = HandActionType.BET;
            else if (what.StartsWith("raises "))
            {
                // "raises $0.20 to $0.30": the player's bet on the street grows to the second amount.
                action = HandActionType.RAISE;
                amount = Money(Amount.Matches(what)[1].Value) - before;
            }
            else if (what.StartsWith("shows ["))
            {
                action = HandActionType.SHOW;
                player.HoleCards = new HoleCards(CardsOf(Cards.Match(what).Groups[1].Value));
            }
            else if (what.StartsWith("mucks"))
                action = HandActionType.MUCKS;
            else
                return; // sitting out, talking, not showing: nothing played

            if (action == HandActionType.SHOW || action == HandActionType.MUCKS)
                street = Street.Showdown;
            else if (action != HandActionType.FOLD && action != HandActionType.CHECK && action != HandActionType.RAISE)
                amount = FirstAmount(what);

            if (action == HandActionType.ANTE)
                hh.GameDescription.Limit.Ante = amount;
            else
                inPot[name] = before + amount;

            hh.HandActions.Add(new HandAction(name, action, amount, street));
        }

        static GameType ReadGameType(string header)
        {
            if (header.Contains("Omaha Pot Limit"))
                return GameType.PotLimitOmaha;
            if (!header.Contains("Hold'em"))
                return GameType.Unknown;
            if (header.Contains("Pot Limit"))
                return GameType.PotLimitHoldem;
            if (header.Contains("Cap No Limit"))
                return GameType.CapNoLimitHoldem;
            if (header.Contains("No Limit"))
                return GameType.NoLimitHoldem;
            return header.Contains("Limit") ? GameType.FixedLimitHoldem : GameType.Unknown;
        }

        /// <summary>
        /// The header's last date, which PokerStars writes in Eastern time ("ET") when it adds a
        /// local one, taken to UTC.
        /// </summary>
        static DateTime ReadDate(string header)
        {
            Match date = Date.Matches(header).Cast<Match>().LastOrDefault();
            if (date == null)
                throw new FormatException("Hand date expected");
            DateTime time = DateTime.ParseExact(date.Groups[1].Value, "yyyy/M/d H:mm:ss", CultureInfo.InvariantCulture);
            if (date.Groups[2].Value == "ET")
                return TimeZoneInfo.ConvertTimeToUtc(time, Eastern());
            return DateTime.SpecifyKind(time, DateTimeKind.Utc);
        }

        static TimeZoneInfo Eastern()
        {
            try
            {
                return TimeZoneInfo.FindSystemTimeZoneById("America/New_York");
            }
            catch (TimeZoneNotFoundException)
            {
                return TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time");
            }
        }

        static IEnumerable<string> CardsOf(string cards)
        {
            return cards.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        static decimal FirstAmount(string text)
        {
            return Money(Amount.Match(text).Value);
        }

        static decimal Money(string amount)
        {
            return decimal.Parse(amount.Replace(",", string.Empty), CultureInfo.InvariantCulture);
        }
    }
}
