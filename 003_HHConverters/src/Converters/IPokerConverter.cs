/*
 * Parses an iPoker-style text hand history into an XmlHand, filling its header fields and an
 * ordered list of DetailLine records. The constructor wraps the text in a StringReader and runs
 * Parse, which walks the hand from top to bottom: header, table, seats, blinds, hole cards, the
 * flop, turn and river when present, then the summary. Each step reads the current line through
 * helpers inherited from PokerParser and calls NextLine when it is done, so each method expects to
 * start on the line the previous one left behind. Seat records are added first, and later steps
 * look players up among them by name. A missing required line or value throws an Exception, while
 * a street that never appears is skipped.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using HHConverters.XmlHands;

#endregion

namespace HHConverters.Converters
{
    /// <summary>
    /// Parse state lives in inherited fields: reader supplies the lines, xmlHand collects every
    /// parsed value, and Text holds the line currently being read.
    /// </summary>
    public class IPokerConverter : PokerParser
    {
        /// <summary>
        /// Parsing runs inside the constructor, so a malformed hand throws from new and no partly
        /// filled converter is handed back; the result is read from xmlHand afterwards.
        /// </summary>
        public IPokerConverter(string hh)
        {
            reader = new StringReader(hh);
            xmlHand = new XmlHands.XmlHand
            {
                SiteName = SiteNames.IPoker
            };
            // reader and xmlHand must be set before this call, because Parse reads lines from the
            // first and writes every value into the second.
            Parse();
        }


        /// <summary>
        ///     Determine whether hand history can be parsed.
        /// </summary>
        /// <param name="hh">Hand history in right converter style.</param>
        /// <returns>True - can be parsed, otherwise - false.</returns>
        public static bool ValidateHeader(string hh)
        {
            // Only the first line is inspected. An empty string yields a null line and returns
            // false, and Trim lets leading or trailing whitespace on that line pass.
            string firstLine = new StringReader(hh).ReadLine();
            return firstLine != null && firstLine.Trim().StartsWith("***** iPoker Hand History -");
        }

        /// <summary>
        ///     The whole parsing process.
        /// </summary>
        private void Parse()
        {
            // Loads the first line so Header has text to match; every later step assumes its line
            // is already loaded.
            NextLine();
            Header();
            GameTable();
            Seats();

            // The blind posts are required: the small blind line must come directly after the
            // seats, and the big blind line must follow it, or the hand throws.
            SB();
            BB();

            PocketCards();
            // Flop, Turn and River use Keep/Restore, so a hand that ends before a street simply
            // skips it. Each street's action loop runs until the next street's header line or the
            // summary.
            Flop();
            Turn();
            River();

            Summary();

            // SB has already required a seated player, so at least one Seat record exists for Max.
            // Example: seats 1, 3 and 4 give 4, which the next line raises to 6; a seat 9 stays 9.
            xmlHand.MaxSeats = xmlHand.DetailLines.Where(dl => dl.Action == PokerAction.Seat)
                .Max(dl => dl.SeatNumber);
            xmlHand.MaxSeats = Math.Max(xmlHand.MaxSeats, 6);
        }


        /// <summary>
        ///     Recognizes and sets game type.
        /// </summary>
        private void PokerGame()
        {
            // Both fragments only need to be found. Once they are, the hand is labelled Texas
            // Hold'em no-limit, because no other game type is recognised here.
            if (Pattern("GAME #", false) && Pattern(": ", false))
            {
                xmlHand.PokerGame = PokerGames.TexasHoldem;
                xmlHand.PokerGameType = PokerGameTypes.NLHoldem;
            }
            else
            {
                throw new Exception("Valid game wasn't found.");
            }
        }


        /// <summary>
        ///     Reads hand code, currency and small/big blind values.
        /// </summary>
        private void Header()
        {
            if (!Pattern(@"***** iPoker Hand History - ", true))
            {
                throw new Exception(@"Couldn't find hand history code and date from first line.");
            }
            string gameNumber;
            if (!Pattern(@"Game #", false) || !Number(out gameNumber))
            {
                throw new Exception(@"Couldn't retrieve hand code.");
            }
            // The result is ignored, so a header without this text still goes on to the game
            // check.
            Pattern("Table #", false);
            PokerGame();
            // The currency comes from the character at the current position, before the blinds.
            // Every later Money call must see this same currency or it throws.
            xmlHand.Currency = XmlHands.CurrencyHelper.Recognize(Curr);
            double smallBlind;
            // bigBlind needs a starting value because its out call sits after && and may never
            // run. smallBlind's call is first in the chain, so it is always assigned.
            double bigBlind = 0;
            if (!(Money(xmlHand.Currency, out smallBlind) && Pattern(@"/", false) &&
                  Money(xmlHand.Currency, out bigBlind)))
            {
                throw new Exception(@"Couldn't retrieve currency, big blind or small blind.");
            }
            DateTime handDate;
            if (!ParseDate(out handDate))
            {
                throw new Exception(@"Couldn't retrieve hand date.");
            }
            // Values are stored on xmlHand only after every part of the header has succeeded.
            xmlHand.GameNumber = gameNumber;
            xmlHand.SmallBlindAmount = smallBlind;
            xmlHand.BigBlindAmount = bigBlind;
            xmlHand.HandDate = handDate;
            NextLine();
        }


        /// <summary>
        ///     Parses date from hand history.
        /// </summary>
        /// <param name="dt">Parsed date value.</param>
        /// <returns>True - success, otherwise - false.</returns>
        private bool ParseDate(out DateTime dt)
        {
            try
            {
                // dt is assigned up front because the early return-false path must still set the
                // out parameter.
                dt = DateTime.UtcNow;
                // month through seconds start at zero for definite assignment, since their Number
                // calls sit behind && and may be skipped.
                int year, month = 0, day = 0, hour = 0, minutes = 0, seconds = 0;

                // The six numbers are read in the order year, month, day, hour, minutes, seconds,
                // with '-' between the date parts and ':' between the time parts.
                if (!(Number(out year) && Pattern(@"-", false) && Number(out month) && Pattern(@"-", false) &&
                      Number(out day) && Number(out hour) && Pattern(@":", false) && Number(out minutes) &&
                      Pattern(@":", false) && Number(out seconds)))
                {
                    return false;
                }
                // An impossible value such as month 13 makes the DateTime constructor throw
                // ArgumentOutOfRangeException. The catch turns that into false, with dt set to the
                // current UTC time.
                dt = new DateTime(year, month, day, hour, minutes, seconds);
                return true;
            }
            catch
            {
                dt = DateTime.UtcNow;
                return false;
            }
        }

        /// <summary>
        ///     Gets table name.
        /// </summary>
        private void GameTable()
        {
            if (!Pattern(@"Table: ", true))
            {
                throw new Exception(@"Couldn't find start of Table block.");
            }
            // The rest of the line after the pattern is the table name.
            xmlHand.TableName = Text.Trim();
            NextLine();
        }

        /// <summary>
        ///     Parses seats of players at table.
        /// </summary>
        private void Seats()
        {
            // Consumes consecutive lines that start with "Seat ". The first line without that
            // prefix is left for SB.
            while (Text.StartsWith(@"Seat "))
            {
                Seat();
                NextLine();
            }
        }


        /// <summary>
        ///     Read the line from hand history.
        /// </summary>
        private void NextLine()
        {
            SetText(reader.ReadLine());
        }

        /// <summary>
        ///     Reads small blind position.
        /// </summary>
        private void SB()
        {
            // The player name is read first so it can be checked against the seated players.
            string playerName = Name();
            // The lookup searches Seat records only, so a name that never had a seat line throws.
            XmlHands.DetailLine playerDetails =
                xmlHand.DetailLines.FirstOrDefault(
                    dl => dl.Action == PokerAction.Seat && dl.PlayerName == playerName);
            if (playerDetails == null)
            {
                throw new Exception("Couldn't read SB line player name.");
            }
            // After the name, the line must contain the post text and an opening bracket, and the
            // amount is read right after that bracket.
            if (!(Pattern(": posts small blind", false) && Pattern("[", false)))
            {
                throw new Exception(@"Corrupted post small blind line.");
            }
            double amount;
            if (!Money(xmlHand.Currency, out amount))
            {
                throw new Exception("Couldn't read amount of small blind.");
            }
            NextLine();
            xmlHand.DetailLines.Add(new XmlHands.DetailLine
            {
                PlayerName = playerDetails.PlayerName,
                Action = PokerAction.PostedSB,
                Amount = amount
            });
        }


        /// <summary>
        ///     Reads big blind position.
        /// </summary>
        private void BB()
        {
            // Same steps as SB, but it expects the big blind text and records PostedBB.
            string playerName = Name();
            XmlHands.DetailLine playerDetails =
                xmlHand.DetailLines.FirstOrDefault(
                    dl => dl.Action == PokerAction.Seat && dl.PlayerName == playerName);
            if (playerDetails == null)
            {
                throw new Exception("Couldn't read BB line player name.");
            }
            if (!(Pattern(": posts big blind", false) && Pattern("[", false)))
            {
                throw new Exception(@"Corrupted post big blind line.");
            }
            double amount;
            if (!Money(xmlHand.Currency, out amount))
            {
                throw new Exception("Couldn't read amount of big blind.");
            }
            NextLine();
            xmlHand.DetailLines.Add(new XmlHands.DetailLine
            {
                PlayerName = playerDetails.PlayerName,
                Action = PokerAction.PostedBB,
                Amount = amount
            });
        }

        /// <summary>
        ///     Parsers player that is seated.
        /// </summary>
        private void Seat()
        {
            if (!Pattern("Seat ", true))
            {
                throw new Exception("Couldn't find start of seat initialization.");
            }
            int seatNumber;
            if (!Number(out seatNumber))
            {
                throw new Exception("Couldn't initialize seat number");
            }
            if (!Pattern(": ", false))
            {
                throw new Exception("Couldn't find end of seat line.");
            }

            string playerName = Name();
            if (string.IsNullOrWhiteSpace(playerName))
            {
                throw new Exception("Couldn't parse player name, it is null or empty.");
            }

            // stackSize starts at zero because Money follows a && and may not run.
            double stackSize = 0;
            // The expected shape after the name is an opening parenthesis, a currency amount, " in
            // chips", a closing parenthesis and an opening bracket.
            if (!(Pattern("(", false) && Money(xmlHand.Currency, out stackSize) && Pattern(" in chips", true) &&
                  Pattern(")", false) && Pattern("[", false)))
            {
                throw new Exception("Couldn't parse player stack size from seat.");
            }

            // ButtonSeat is set only when this text is found; if no seat line has it, ButtonSeat
            // keeps whatever value xmlHand already held.
            if (Pattern(@"is the button", false)) xmlHand.ButtonSeat = seatNumber;

            // SB, BB, HeroCards and ParseAction all search these Seat records by name, so every
            // acting player must get one here.
            xmlHand.DetailLines.Add(new XmlHands.DetailLine
            {
                PlayerName = playerName,
                Action = PokerAction.Seat,
                SeatNumber = seatNumber,
                StackSize = stackSize
            });
        }


        /// <summary>
        ///     Parses initial pocket cards dealing block.
        /// </summary>
        private void PocketCards()
        {
            // The hole-cards header must carry the DEAL marker and a colon on the same line.
            if (!Pattern(@"*** HOLE CARDS ***", false) || !Pattern("DEAL", false) ||
                !Pattern(@":", false))
            {
                throw new Exception(@"Couldn't find a pocket card block.");
            }

            // A DealingDownCards record marks the deal and goes in before the hero's cards.
            xmlHand.DetailLines.Add(new XmlHands.DetailLine
            {
                Action = PokerAction.DealingDownCards
            });

            NextLine();

            HeroCards(); // Dealing line

            // Preflop actions run until the flop line, or the summary when the hand ends preflop.
            while (!Text.Trim().StartsWith(@"*** FLOP ***") && !Text.Trim().StartsWith(@"*** SUMMARY ***"))
            {
                // Each action line becomes one DetailLine through ParseAction, kept in the order
                // the lines appear.
                xmlHand.DetailLines.Add(ParseAction());
                NextLine();
            }
        }


        /// <summary>
        ///     Parses dealing Flop cards block.
        /// </summary>
        private void Flop()
        {
            // Keep runs before the header checks, and Restore runs if any check fails. The method
            // then returns without adding a record, so the same line is offered to Turn, River or
            // Summary.
            Keep();
            if (!(Pattern("*** FLOP *** [", false) && Pattern("DEAL", false) && Pattern(@":", false)))
            {
                Restore();
                return;
            }
            // The flop cards follow the DEAL marker. ParseCards converts them, so [DQ H8 C10]
            // becomes Qd8hTc.
            string flop = ParseCards();
            xmlHand.DetailLines.Add(new XmlHands.DetailLine
            {
                Action = PokerAction.DealingFlop,
                Cards = flop
            });
            NextLine(); // New line after flop block

            // Stops at the turn header or the summary, whichever comes first, and leaves that line
            // for the next method.
            while (!Text.TrimStart().StartsWith(@"*** TURN *** ") && !Text.TrimStart().StartsWith(@"*** SUMMARY ***"))
            {
                xmlHand.DetailLines.Add(ParseAction());
                NextLine();
            }
        }


        /// <summary>
        ///     Parses dealing Turn card block.
        /// </summary>
        private void Turn()
        {
            Keep();
            if (!(Pattern("*** TURN *** ", false) && Pattern("[", false) && Pattern("DEAL", false) &&
                  Pattern(@":", false)))
            {
                Restore();
                return;
            }
            string turn = ParseCards();

            xmlHand.DetailLines.Add(new XmlHands.DetailLine
            {
                Action = PokerAction.DealingTurn,
                Cards = turn
            });

            NextLine();

            // Stops at the river header or the summary. A hand that ends on the turn goes straight
            // to Summary, because River then restores and returns.
            while (!Text.TrimStart().StartsWith(@"*** RIVER *** ") && !Text.TrimStart().StartsWith(@"*** SUMMARY ***"))
            {
                xmlHand.DetailLines.Add(ParseAction());
                NextLine();
            }
        }


        /// <summary>
        ///     Parses dealing river card block.
        /// </summary>
        private void River()
        {
            Keep();
            if (!(Pattern("*** RIVER *** ", false) && Pattern("[", false) && Pattern("DEAL", false) &&
                  Pattern(@":", false)))
            {
                Restore();
                return;
            }

            string river = ParseCards();

            xmlHand.DetailLines.Add(new XmlHands.DetailLine
            {
                Action = PokerAction.DealingRiver,
                Cards = river
            });

            NextLine();

            // River is the last street, so only the summary header ends this loop.
            while (!Text.TrimStart().StartsWith(@"*** SUMMARY ***"))
            {
                xmlHand.DetailLines.Add(ParseAction());
                NextLine();
            }
        }


        /// <summary>
        ///     Parses my(hero) pocket cards.
        /// </summary>
        private void HeroCards()
        {
            var playerName = new
            {
                name = string.Empty
            };
            // The dealing line is matched on " posts [" and then a space, after which the hero's
            // name is read.
            if (!Pattern(" posts [", false) || !Pattern(@" ", false))
            {
                throw new Exception(@"Couldn't find start of post to cards.");
            }

            playerName = new
            {
                name = Name()
            };

            // The hero must already have a Seat record, or the hand throws.
            XmlHands.DetailLine sbDetail =
                xmlHand.DetailLines.FirstOrDefault(dl => dl.Action == PokerAction.Seat && dl.PlayerName == playerName.name);

            if (sbDetail == null)
            {
                throw new Exception(@"Couldn't find Hero seat details");
            }

            string heroCards = string.Join("", new[]
            {
                ParseCards()
            });

            xmlHand.DetailLines.Add(new XmlHands.DetailLine
            {
                PlayerName = sbDetail.PlayerName,
                Action = PokerAction.HeroCards,
                Cards = heroCards
            });

            NextLine();
        }

        /// <summary>
        ///     Parses cards or any other block with type of cards in hand history.
        ///     For an example in: [DQ H8]
        ///     Out: Qd8h
        /// </summary>
        private string ParseCards()
        {
            string[] cards;
            // All three steps must succeed: opening bracket, tokens up to the closing bracket,
            // then the closing bracket itself. Otherwise the block is rejected with an exception.
            if (!(Pattern("[", false) && TokensTo(']', out cards) && Pattern("]", false)))
            {
                throw new Exception("Couldn't parse dealt cards block.");
            }

            return JoinCards(cards);
        }


        /// <summary>
        ///     Joins cards from hand history to single poker tracker style one.
        /// </summary>
        /// <param name="cards"></param>
        /// <returns></returns>
        private string JoinCards(IEnumerable<string> cards)
        {
            // Converted cards are concatenated without separators. Each card becomes exactly two
            // characters, so n cards give 2n characters; two cards give, for example, Qd8h.
            return string.Join(string.Empty, cards.Select(ConvertCard));
        }


        /// <summary>
        ///     Converts the hand history card (suit first, then rank) to PT.
        ///     For an example in: DQ
        ///     Out: Qd
        /// </summary>
        /// <param name="card"></param>
        /// <returns></returns>
        private string ConvertCard(string card)
        {
            // The token needs at least one character; an empty token throws
            // IndexOutOfRangeException when card[0] is read.
            char suitCharacter = card[0];
            string cardNumber = card.Substring(1);
            // The suit must be an uppercase C, D, H or S, and the rank one of 2–10, J, Q, K or A.
            // Anything else, such as a rank written T or a lowercase suit, throws.
            if (((suitCharacter == 'C') || (suitCharacter == 'D') || (suitCharacter == 'H') || (suitCharacter == 'S')) &&
                ((cardNumber == @"8") ||
                 (cardNumber == @"9") ||
                 (cardNumber == @"10") ||
                 (cardNumber == @"J") ||
                 (cardNumber == @"Q") ||
                 (cardNumber == @"K") ||
                 (cardNumber == @"A") ||
                 (cardNumber == @"2") ||
                 (cardNumber == @"3") ||
                 (cardNumber == @"4") ||
                 (cardNumber == @"5") ||
                 (cardNumber == @"6") ||
                 (cardNumber == @"7")))
            {
                // Turning 10 into T keeps every converted card at two characters. Example: H10
                // becomes Th and DQ becomes Qd.
                if (cardNumber == @"10") cardNumber = @"T";
                return cardNumber + suitCharacter.ToString(CultureInfo.InvariantCulture).ToLower();
            }

            throw new Exception("Couldn't parse cards.");
        }

        /// <summary>
        ///     Parses action of players in general.
        /// </summary>
        private XmlHands.DetailLine ParseAction()
        {
            var playerName = new
            {
                name = string.Empty
            };

            playerName = new
            {
                name = Name()
            };

            // The acting player must already have a Seat record; an action by an unknown name
            // throws.
            XmlHands.DetailLine playerDetails =
                xmlHand.DetailLines.FirstOrDefault(
                    dl => dl.Action == PokerAction.Seat && dl.PlayerName == playerName.name);
            if (playerDetails == null)
            {
                throw new Exception("Couldn't find player details.");
            }

            PokerAction action;
            // The word after ": " selects the action, and any word TryParseAction does not handle
            // throws.
            if (!(Pattern(": ", false) && TryParseAction(Token(), out action)))
            {
                throw new Exception("Couldn't find player's action.");
            }
            var detail = new XmlHands.DetailLine
            {
                PlayerName = playerDetails.PlayerName,
                Action = action
            };

            // shows reads a card block. checks, folds and mucks carry no amount. calls, raises,
            // bets, wins and AllIn must be followed by a currency amount.
            if (action == PokerAction.Shows)
            {
                detail.Cards = ParseCards();
            }
            else
            {
                // An optional bracket before the amount is stepped over; its result is not
                // checked.
                Pattern("[", false);
                if (!((action == PokerAction.Checks) ||
                      (action == PokerAction.Folds) ||
                      (action == PokerAction.Mucks)))
                {
                    double amount;
                    if (!Money(xmlHand.Currency, out amount))
                    {
                        throw new Exception(@"Couldn't detect amount of money.");
                    }
                    detail.Amount = amount;
                }
            }

            return detail;
        }


        /// <summary>
        ///     Parses summary of the hand to show who won and other staff.
        /// </summary>
        private void Summary()
        {
            // Pot
            if (!Pattern(@"*** SUMMARY ***", false) || !Pattern(@"Total pot", false) || !Pattern(@"| Rake", false))
            {
                throw new Exception(@"Couldn't find the start of summary.");
            }
            // Both the summary header line and the line after it must contain "Total pot" and "|
            // Rake". The pot and rake amounts are read from the second line.
            NextLine();

            double potAmount;
            double rake;
            if (!(Pattern(@"Total pot", true) && Pattern(@"| Rake", true) &&
                  Money(xmlHand.Currency, out potAmount) && Pattern(@"|", true) &&
                  Money(xmlHand.Currency, out rake))) throw new Exception("Couldn't find total pot or rake.");
            NextLine();

            // Each remaining summary line is parsed as an action until Text is null, empty or
            // whitespace only.
            while (!string.IsNullOrWhiteSpace(Text))
            {
                xmlHand.DetailLines.Add(ParseAction());
                NextLine();
            }
        }

        /// <summary>
        ///     Parses money from hand history line.
        ///     For an example in: $0.5
        ///     out: 0.5
        /// </summary>
        public bool Money(XmlHands.Currencies currency, out double money)
        {
            // Money throws instead of returning false when the current character is not a currency
            // symbol, or is a different currency from the one passed in. Callers' && chains
            // therefore get false only from Double.
            if (!XmlHands.CurrencyHelper.IsCurrency(Curr))
            {
                throw new Exception("Current text position doesn't contain currency.");
            }
            if (Curr != XmlHands.CurrencyHelper.Recognize(currency))
            {
                throw new
                    Exception("Detected currency doesn't match one that was given by method argument.");
            }
            // Next steps past the currency symbol so Double reads the number; for example, $0.5
            // gives 0.5.
            Next();
            return Double(out money);
        }


        /// <summary>
        ///     Reads pokerAction.
        /// </summary>
        /// <param name="tokenByName">Action name.</param>
        /// <param name="action">Parsed poker action</param>
        /// <returns></returns>
        private bool TryParseAction(string tokenByName, out PokerAction action)
        {
            // action needs a value on every path, but it is only meaningful when true is returned.
            action = PokerAction.Allin;
            switch (tokenByName)
            {
                // Matching is case-sensitive: "AllIn" must be exact, and the other words must be
                // lowercase.
                case "AllIn":
                    action = PokerAction.Allin;
                    break;
                case "calls":
                    action = PokerAction.Calls;
                    break;
                case "folds":
                    action = PokerAction.Folds;
                    break;
                case "raises":
                    action = PokerAction.Raises;
                    break;
                case "shows":
                    action = PokerAction.Shows;
                    break;
                case "wins":
                    action = PokerAction.Wins;
                    break;
                case "bets":
                    action = PokerAction.Bets;
                    break;
                case "checks":
                    action = PokerAction.Checks;
                    break;
                case "mucks":
                    action = PokerAction.Mucks;
                    break;
                default:
                    return false;
            }
            return true;
        }
    }
}
