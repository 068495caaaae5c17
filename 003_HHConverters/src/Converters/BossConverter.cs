/*
 * Parses one hand history of this site, line by line, into an XmlHand. The constructor wraps the
 * text in a StringReader and runs Parse, which calls the sections in a fixed order: header, seats,
 * blinds, button, hole cards, then optional flop, turn, river and showdown. Each section matches
 * the current line with the inherited helpers (Pattern, Token, Cards and the like), then calls
 * Read to move to the next line. The reader, the current line and xmlHand are shared by every
 * section, and detail lines are appended in the order they are found. Any mismatch throws an
 * Exception whose message names the part that failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using HHConverters.XmlHands;

namespace HHConverters.Converters
{
    /// <summary>
    /// Each instance parses exactly one hand, during construction; the result is read back through
    /// Hand.
    /// </summary>
    public class BossConverter : PokerParser
    {
        /// <summary>
        /// This is the prefix of every exception message here, with the failing part appended, e.g.
        /// "Can't recognize game number".
        /// </summary>
        const string parseError = "Can't recognize ";

        /// <summary>
        /// Because Parse runs inside the constructor, malformed text throws out of the constructor
        /// itself. SiteName is set before parsing starts.
        /// </summary>
        public BossConverter(string hh)
        {
            reader = new StringReader(hh);
            xmlHand = new XmlHand();
            xmlHand.SiteName = "Boss Media Poker";
            Parse();
        }

        public XmlHand Hand
        {
            get { return xmlHand; }
        }

        /// <summary>
        /// This loads the next line and passes it to SetText, which makes it the current line for
        /// the matching helpers. At the end of the text ReadLine yields null.
        /// </summary>
        void Read()
        {
            SetText(reader.ReadLine());
        }

        /// <summary>
        ///     Hierarchical parsing
        /// </summary>
        private void Parse()
        {
            // The first line must be loaded before HandHeader can match it. The order below
            // matters: DrawDealer looks up the button player among the seat lines that Players
            // adds, and every amount is checked against the currency that HandHeader sets.
            Read();
            HandHeader();
            Players();
            Dealer();
            DrawDealer();
            DownCards();
            Flop();
            TurnCard();
            RiverCard();
            Showdown();

            // set table object at the end since seats number possibly can be changed
            xmlHand.MaxSeats = xmlHand.DetailLines.Where(dl => dl.Action == PokerAction.Seat).Max(dl => dl.SeatNumber);
            // This keeps the table size at six or more: a highest seat of 4 gives 6, and a highest
            // seat of 9 gives 9.
            xmlHand.MaxSeats = Math.Max(xmlHand.MaxSeats, 6);
        }

        /// <summary>
        /// This checks only the first line, after trimming, for a "Boss" prefix. Empty text makes
        /// ReadLine return null, so the result is false. Being static, it lets a caller test text
        /// before constructing a converter.
        /// </summary>
        public static bool ValidateHeader(string hh)
        {
            string str = new StringReader(hh).ReadLine();
            return str != null && str.Trim().StartsWith("Boss");

        }

        /// <summary>
        /// The header tokens must appear in this exact sequence: site marker, "Hand", "#", game
        /// number, table name, "SEAT", blinds, "-", game type, "[", then time and date. Any one
        /// missing throws.
        /// </summary>
        void HandHeader()
        {
            if (!Pattern("Boss Media Mod", true)
                || !Pattern("Hand", true)
                || !Pattern("#", false))
                throw new Exception(parseError + "headetr");
            Empty();

            string gameNumber;

            if (!Number(out gameNumber))
                throw new Exception(parseError + "game number");

            xmlHand.GameNumber = gameNumber;

            // The "'SnG'" match must succeed before TableName runs, and TableName itself then
            // requires a further quote.
            if (!Pattern("'SnG'", false))
                throw new Exception(parseError + "table name");

            string tableName = TableName();
            xmlHand.TableName = tableName;

            if (!Pattern("SEAT", false))
                throw new Exception(parseError + "SEAT");

            // This sets Hand.Currency, which GetAmount compares against for every later amount, so
            // it must come before any other amount is parsed.
            BlindsInHeader();

            if (!Pattern("-", false))
                throw new Exception(parseError + "-");

            GameType();

            if (!Pattern("[", false))
                throw new Exception(parseError + "[");

            DateTime handDate = Time();
            xmlHand.HandDate = handDate;
            Read();
        }

        /// <summary>
        /// The tokens before '-' are joined with no separator and parsed as a time of day. After "
        /// - ", the rest of the line is parsed as a date. The time's hour, minute, second and
        /// millisecond are added to the parsed date, so a date at midnight with time 14:05:30 gives
        /// 14:05:30 on that day. Any time part already in the date string is kept, and the added
        /// time goes on top of it.
        /// </summary>
        DateTime Time()
        {
            string[] tokens;
            if (!TokensTo('-', out tokens))
                throw new Exception(parseError + "time");

            DateTime time;
            if (!DateTime.TryParse(string.Join("", tokens), out time))
                throw new Exception(parseError + "time");

            if (!Pattern(" - ", false))
                throw new Exception(parseError + "time");

            DateTime date;
            if (!DateTime.TryParse(ReadToEnd(), out date))
                throw new Exception(parseError + "date");

            var dateTime = date.AddHours(time.Hour);
            dateTime = dateTime.AddMinutes(time.Minute);
            dateTime = dateTime.AddSeconds(time.Second);
            return dateTime.AddMilliseconds(time.Millisecond);
        }

        /// <summary>
        /// The tokens collected before '-' are rejoined with hyphens. An empty token list throws.
        /// </summary>
        string TableName()
        {
            if (!Pattern("'", true))
                throw new Exception(parseError + "table name");

            string[] tokens;
            if(!TokensTo('-', out tokens))
                throw new Exception(parseError + "table name");

            if (tokens.Length == 0)
                throw new Exception(parseError + "table name");

            return string.Join("-", tokens);
        }

        /// <summary>
        /// The currency marker is read once and stored on the hand. The small blind, the '/' and
        /// the big blind then follow in that order, both in that same currency.
        /// </summary>
        void BlindsInHeader()
        {
            if (!CurrencyHelper.IsCurrency(Curr))
                throw new Exception(parseError + "SB currency");

            Hand.Currency = CurrencyHelper.Recognize(Curr);

            double d;
            GetAmount(Hand.Currency, out d);
            xmlHand.SmallBlindAmount = d;

            if (!Pattern("/", false))
                throw new Exception(parseError + "separator");

            double d2;
            GetAmount(Hand.Currency, out d2);
            xmlHand.BigBlindAmount = d2;
        }

        /// <summary>
        /// Only Hold'em is accepted, and it is recorded as no-limit Texas Hold'em; any other game
        /// throws.
        /// </summary>
        void GameType()
        {
            if (Pattern("Hold'em", false))
            {
                xmlHand.PokerGame = PokerGames.TexasHoldem;
                xmlHand.PokerGameType = PokerGameTypes.NLHoldem;
            }
            else
                throw new Exception(parseError + "type");
        }

        /// <summary>
        /// This throws, rather than returning false, when the current marker is not a currency or
        /// differs from the hand's currency. Next steps past the marker, and the return value only
        /// tells whether a number followed. Callers that test the result throw on false.
        /// </summary>
        bool GetAmount(Currencies currency, out double d)
        {
            if (!CurrencyHelper.IsCurrency(Curr))
                throw new Exception(parseError + "currency");

            if (Curr != CurrencyHelper.Recognize(currency))
                throw new Exception(parseError + "currency is different"); //Hand currency is different!

            Next();
            return Double(out d);
        }

        /// <summary>
        /// The expected line is "Seat N is name is amount in". An empty name token, or one that
        /// starts with '(', returns without adding anything, so that seat is absent from the seat
        /// lines used by DrawDealer and MaxSeats.
        /// </summary>
        void Seat()
        {
            if (!Pattern("Seat", true))
                throw new Exception(parseError + "Seat");

            int seat;
            if (!Number(out seat))
                throw new Exception(parseError + "seat number");

            if (!Pattern("is", false))
                throw new Exception(parseError + "is");

            string player = Token();
            if (string.IsNullOrWhiteSpace(player))
                return;

            if (player[0] == '(')
                return;

            double d;
            if (!Pattern("is", false)
                || !GetAmount(Hand.Currency, out d)
                || !Pattern("in", false))
                throw new Exception(parseError + "in");

            xmlHand.DetailLines.Add(new DetailLine { Action = PokerAction.Seat, SeatNumber = seat, PlayerName = player, StackSize = d });
        }

        /// <summary>
        /// Seat consumes no line itself, so Read after each call is what moves the loop forward.
        /// The loop stops at the first line that does not start with "Seat".
        /// </summary>
        void Players()
        {
            while (Text.StartsWith("Seat"))
            {
                Seat();
                Read();
            }
        }

        /// <summary>
        /// This handles the two blind lines, small blind first and big blind on the next line. The
        /// first name is read with Name and the second with Token. Each line must contain "posts"
        /// and an amount, and each ends with Read.
        /// </summary>
        void Dealer()
        {
            string name = Name();
            if (string.IsNullOrWhiteSpace(name))
                throw new Exception(parseError + "sb player name");

            if (!Pattern("posts", false))
                throw new Exception(parseError + "posts");

            double d;
            if (!GetAmount(xmlHand.Currency, out d))
                throw new Exception(parseError + "SB amount");

            xmlHand.DetailLines.Add(new DetailLine { PlayerName = name, Action = PokerAction.PostedSB, Amount = d });

            Read();

            string player2 = Token();
            if (string.IsNullOrWhiteSpace(player2))
                throw new Exception(parseError + "bb player name");

            if (!Pattern("posts", false))
                throw new Exception(parseError + "posts");

            double d2;
            if (!GetAmount(xmlHand.Currency, out d2))
                throw new Exception(parseError + "BB amount");

            xmlHand.DetailLines.Add(new DetailLine { PlayerName = player2, Action = PokerAction.PostedBB, Amount = d2 });

            Read();
        }

        /// <summary>
        /// FirstOrDefault finds the earliest detail line for the named player. Seat lines are added
        /// before the blind posts, so a seated player resolves to their seat line. A name with no
        /// detail line at all throws.
        /// </summary>
        void DrawDealer()
        {
            string name = Name();
            if (string.IsNullOrWhiteSpace(name))
                throw new Exception(parseError + "button name");

            if (!Pattern("button", false))
                throw new Exception(parseError + "button");

            var buttonDrawer = xmlHand.DetailLines.FirstOrDefault(dl => dl.PlayerName == name);
            if (buttonDrawer == null)
                throw new Exception(parseError + "button drawer");

            xmlHand.ButtonSeat = buttonDrawer.SeatNumber;

            Read();
        }

        /// <summary>
        /// The expected line is "Deal", the hero name, then bracketed cards, recorded as a
        /// HeroCards line.
        /// </summary>
        void DealCardsSimple()
        {
            if (!Pattern("Deal", false))
                throw new Exception(parseError + "Deal");

            string name = Name();
            if (string.IsNullOrWhiteSpace(name))
                throw new Exception(parseError + "hero name");

            string cards = Cards();

            Read();
            xmlHand.DetailLines.Add(new DetailLine { PlayerName = name, Action = PokerAction.HeroCards, Cards = cards });
        }

        /// <summary>
        /// The bracketed tokens are each validated, then concatenated with no separator, so ["hA",
        /// "s10"] becomes "hAs10".
        /// </summary>
        string Cards()
        {
            string[] cards;

            if (!Pattern("[", false)
                || !TokensTo(']', out cards)
                || !Pattern("]", false))
                throw new Exception(parseError + "cards");

            ValidateCards(cards);
            return string.Join(string.Empty, cards);
        }

        private void ValidateCards(IEnumerable<string> cards)
        {
            foreach(var c in cards)
                ValidateCard(c);
        }

        /// <summary>
        /// A card is written suit first, in lowercase c, d, h or s, followed by a rank of 2 to 10
        /// or A, K, Q, J. Ten must be written "10", so "sT" throws.
        /// </summary>
        private void ValidateCard(string card)
        {
            var s1 = card[0];
            var s2 = card.Substring(1);
            if(s1 != 'c' && s1 != 'd' && s1 != 'h' && s1 != 's')
                throw new Exception(parseError + "cards");
            
            if(!(s2 == "10"
                || s2 == "A"
                || s2 == "K"
                || s2 == "Q"
                || s2 == "J"
                || s2 == "9"
                || s2 == "8"
                || s2 == "7"
                || s2 == "6"
                || s2 == "5"
                || s2 == "4"
                || s2 == "3"
                || s2 == "2"))
                throw new Exception(parseError + "cards");
        }

        /// <summary>
        /// This requires the "Down" marker, records a DealingDownCards line and advances. The
        /// hero's card line must come next.
        /// </summary>
        void DownCards()
        {
            if (!Pattern("Down", false))
                throw new Exception(parseError + "Down");

            xmlHand.DetailLines.Add(new DetailLine { Action = PokerAction.DealingDownCards });
            Read();

            DealCardsSimple();

            // The preflop round runs until the next street marker, or to the end of a hand that
            // ends before it (a blank line or the end of the text); every line before it must be
            // an action, or Action throws. The later streets end the same way.
            while (!string.IsNullOrWhiteSpace(Text) && !Text.StartsWith("**"))
                Action();
        }

        /// <summary>
        /// Keep saves the parse position. If the line does not start with "**", Restore rewinds so
        /// the line is left for the following section, and the street is skipped. The action loop
        /// here stops at lines starting with "***".
        /// </summary>
        void Flop()
        {
            Keep();
            if (!Pattern("**", false))
            {
                Restore();
                return;
            }

            string cards = Cards();

            xmlHand.DetailLines.Add(new DetailLine { Action = PokerAction.DealingFlop, Cards = cards });

            Read();

            while (!string.IsNullOrWhiteSpace(Text) && !Text.StartsWith("***"))
                Action();
        }

        /// <summary>
        /// The turn line holds two bracketed groups. The first Cards call consumes one and discards
        /// it, and only the second is recorded as the turn.
        /// </summary>
        void TurnCard()
        {
            Keep();
            if (!Pattern("**", false))
            {
                Restore();
                return;
            }

            Cards();

            string cards = Cards();

            xmlHand.DetailLines.Add(new DetailLine { Action = PokerAction.DealingTurn, Cards = cards });

            Read();

            while (!string.IsNullOrWhiteSpace(Text) && !Text.StartsWith("***"))
                Action();
        }

        /// <summary>
        /// The river works like the turn: the second bracketed group is stored. Its action loop
        /// ends at "*** ", with a trailing space, which is the marker Showdown matches.
        /// </summary>
        void RiverCard()
        {
            Keep();
            if (!Pattern("**", false))
            {
                Restore();
                return;
            }

            Cards();

            string cards = Cards();

            xmlHand.DetailLines.Add(new DetailLine { Action = PokerAction.DealingRiver, Cards = cards });

            Read();

            while (!string.IsNullOrWhiteSpace(Text) && !Text.StartsWith("*** "))
                Action();
        }

        /// <summary>
        /// After the "*** " marker, the next line must hold a Main and a Side amount or this
        /// throws. An optional "Ranking" line with cards is then consumed.
        /// </summary>
        void Showdown()
        {
            Keep();
            if (!Pattern("*** ", false))
            {
                Restore();
                return;
            }

            Read();

            double d;
            double d2;
            if (!Pattern("Main", false)
                || !GetAmount(xmlHand.Currency, out d)
                || !Pattern("Side", false)
                || !GetAmount(xmlHand.Currency, out d2))
                throw new Exception(parseError + "showdown");

            Read();
            if (Pattern("Ranking", false))
            {
                Cards();
                Read();
            }

            // Winner lines are read until a blank line or the end of the text. All shows and mucks
            // lines are appended before all wins lines. For example, winners A and B add: A shows,
            // B mucks, A wins, B wins.
            var actions = new List<DetailLine>();
            var wins = new List<DetailLine>();
            while (!string.IsNullOrWhiteSpace(Text))
            {
                DetailLine detailLine;
                DetailLine detailLine2;

                PlayerWins(out detailLine, out detailLine2);
                actions.Add(detailLine2);
                wins.Add(detailLine);
            }

            foreach (var item in actions)
                xmlHand.DetailLines.Add(item);

            foreach (var item in wins)
                xmlHand.DetailLines.Add(item);
        }


        /// <summary>
        /// This reads the player token and then the action word. "checks" must be followed by ".";
        /// every other word goes through GetPokerAction, which throws on unknown words. A word that
        /// maps to wins, shows or mucks reaches the default case and throws here too. The detail
        /// line is added first, and its Amount is filled in afterwards for actions that carry one.
        /// </summary>
        void Action()
        {
            string playerName = Token();

            string action = Token();

            PokerAction parseResult;

            if (action == "checks")
            {
                if (!Pattern(".", false))
                    throw new Exception(parseError + "check");

                parseResult = PokerAction.Checks;
            }
            else
                parseResult = GetPokerAction(action);

            var dl = new DetailLine { PlayerName = playerName, Action = parseResult };
            xmlHand.DetailLines.Add(dl);

            switch (parseResult)
            {
                case PokerAction.Raises:
                case PokerAction.Calls:
                case PokerAction.Bets:
                case PokerAction.Allin:
                    
                    double d;
                    if (!GetAmount(xmlHand.Currency, out d))
                        throw new Exception(parseError + "amount");

                    dl.Amount = d;
                    Read();
                    break;
                case PokerAction.Folds:
                case PokerAction.Checks:
                    Read();
                    break;
                default:
                    throw new Exception(parseError + "action");
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive on lowercase words.
        /// </summary>
        PokerAction GetPokerAction(string action)
        {
            switch (action)
            {
                case "checks":
                    return PokerAction.Checks;
                case "folds":
                    return PokerAction.Folds;
                case "calls":
                    return PokerAction.Calls;
                case "raises":
                    return PokerAction.Raises;
                case "bets":
                    return PokerAction.Bets;
                case "wins":
                    return PokerAction.Wins;
                case "shows":
                    return PokerAction.Shows;
                case "mucks":
                    return PokerAction.Mucks;
                default:
                    throw new Exception(parseError + "action");
            }
        }

        /// <summary>
        /// The expected token order is name, "wins", "with", amount, "with", "combination", then
        /// "shows" with bracketed cards or "mucks". The win line and the shows or mucks line are
        /// returned separately so that Showdown can group them. Each call consumes one line.
        /// </summary>
        void PlayerWins(out DetailLine win, out DetailLine other)
        {
            string player = Token();
            if (GetPokerAction(Token()) != PokerAction.Wins)
                throw new Exception(parseError + "wins");

            double amount;
            if(!Pattern("with", false)
                || !GetAmount(xmlHand.Currency, out amount)
                || !Pattern("with", false))
                throw new Exception(parseError + " with in PlayerWins");

            win = new DetailLine() { PlayerName = player, Action = PokerAction.Wins, Amount = amount };

            if (!Pattern("combination", false))
                throw new Exception(parseError + "Didn't get combination");

            PokerAction showdown = GetPokerAction(Token());
            switch (showdown)
            {
                case PokerAction.Shows:
                    other = new DetailLine { PlayerName = player, Action = PokerAction.Shows, Cards = Cards() };
                    break;
                case PokerAction.Mucks:
                    other = new DetailLine { PlayerName = player, Action = PokerAction.Mucks };
                    break;
                default:
                    throw new Exception(parseError + "player");
            }

            Read();
        }
    }
}
