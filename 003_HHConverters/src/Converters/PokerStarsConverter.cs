/*
 * Converts one PokerStars hand history text into an XmlHand by running it through the
 * HandHistories PokerStars parser and copying the parsed result into the inherited xmlHand. All
 * work happens in the constructor, so a converter is fully filled once it is built, and any parse
 * or mapping error surfaces as an exception from the constructor. Detail lines are appended in a
 * fixed order: one seat line per player, the down-cards line and hero cards, preflop actions, then
 * each of flop, turn and river with a dealing line before its actions, and finally the showdown
 * actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HandHistories.Objects.Actions;
using HandHistories.Objects.Cards;
using HandHistories.Objects.GameDescription;
using HandHistories.Objects.Hand;
using HandHistories.Objects.Players;
using HandHistories.Parser.Parsers.FastParser.PokerStars;
using HHConverters.XmlHands;

namespace HHConverters.Converters
{
    /// <summary>
    /// Converts PokerStars format hands
    /// </summary>
    public class PokerStarsConverter : PokerParser
    {
        /// <summary>
        /// Raw hand text kept only so parseHand can read it after the constructor stores it.
        /// </summary>
        private string _handText;

        public PokerStarsConverter(string handText)
        {
            this._handText = handText;

            xmlHand = new XmlHand()
            {
                SiteName = "PokerStars"
            };

            // Must run after xmlHand is created, since parseHand writes straight into it.
            parseHand();
        }


        /// <summary>
        /// Takes in a raw hand history and returns whether the raw hand text is a poker stars history
        /// </summary>
        /// <param name="handText"></param>
        /// <returns></returns>
        public static bool ValidateHeader(string handText)
        {
            // A null text is reported as not PokerStars instead of throwing.
            if (handText == null) return false;
            // Trim drops leading whitespace so a text padded before the header still matches the
            // fixed opening phrase.
            return handText.Trim().StartsWith("PokerStars Hand #");
        }

        /// <summary>
        /// Fills the converted XML hand history.
        /// </summary>
        private void parseHand()
        {

            var parser = new PokerStarsFastParserImpl(SiteName.PokerStars, false);
            // The parsed HandHistory is the single source for every value copied below.
            var hh = parser.ParseFullHandHistory(this._handText, false);

            // Get the basic stuff
            xmlHand.GameNumber = hh.HandId.ToString();
            // A tournament is detected by the game's format name containing "Tournament". Every
            // other format counts as a ring game.
            xmlHand.PokerGame = hh.GameDescription.PokerFormat.ToString().Contains("Tournament") ? PokerGames.Tournament : PokerGames.Ring;
            xmlHand.PokerGameType = mapGameTypeToGameTypes(hh.GameDescription.GameType);

            // The limit amounts are converted to double because the XmlHand fields hold doubles.
            xmlHand.BigBlindAmount = Convert.ToDouble(hh.GameDescription.Limit.BigBlind);
            xmlHand.SmallBlindAmount = Convert.ToDouble(hh.GameDescription.Limit.SmallBlind);
            xmlHand.Ante = Convert.ToDouble(hh.GameDescription.Limit.Ante);

            xmlHand.HandDate = hh.DateOfHandUtc;
            xmlHand.TableName = hh.TableName;
            // Every converted hand is marked real money in USD whatever the text says, because
            // both values are set to constants here.
            xmlHand.RealMoney = true;
            xmlHand.ButtonSeat = hh.DealerButtonPosition;

            xmlHand.Currency = Currencies.USD;

            xmlHand.MaxSeats = hh.GameDescription.SeatType.MaxPlayers;

            // add player join lines
            xmlHand.DetailLines = new List<DetailLine>();

            // Seat lines take each player's starting stack, so they record stacks before any blind
            // or action.
            foreach (var player in hh.Players)
            {
                var xmlLine = new DetailLine()
                {
                    PlayerName = player.PlayerName,
                    SeatNumber = player.SeatNumber,
                    Action = PokerAction.Seat,
                    StackSize = Convert.ToDouble(player.StartingStack)
                };

                xmlHand.DetailLines.Add(xmlLine);
            }

            // The list must exist before this call, because it and the street calls all append to
            // xmlHand.DetailLines.
            addHoldeCardActions(hh);

            // add community card Actions
            addPostFlopAction(hh, Street.Flop, PokerAction.DealingFlop);
            addPostFlopAction(hh, Street.Turn, PokerAction.DealingTurn);
            addPostFlopAction(hh, Street.River, PokerAction.DealingRiver);

            // add showdown actions
            addPostFlopAction(hh, Street.Showdown, PokerAction.Shows);
        }


        private void addHoldeCardActions(HandHistory hh)
        {
            // The down-cards marker is added even when no hero cards or preflop actions follow.
            xmlHand.DetailLines.Add(new DetailLine()
            {
                Action = PokerAction.DealingDownCards
            });

            // Hero cards are written only when the parser found a hero and knew their hole cards.
            if (hh.Hero != null && hh.Hero.HoleCards != null)
                xmlHand.DetailLines.Add(new DetailLine()
                {
                    PlayerName = hh.Hero.PlayerName,
                    Action = PokerAction.HeroCards,
                    Cards = hh.Hero.HoleCards.ToString() // "Ac, As"
                });

            var holeCardsAction = getBoardActions(hh, Street.Preflop);
            // With no preflop actions nothing more is added, which gives the same result as adding
            // the empty list.
            if (holeCardsAction.Count < 1) return; // was folded, etc..

            xmlHand.DetailLines.AddRange(holeCardsAction);
        }


        private void addPostFlopAction(HandHistory hh, Street street, PokerAction pa)
        {
            var cardActions = getBoardActions(hh, street);
            // A street with no actions and no cards dealt adds no dealing line, so a hand that
            // ended earlier gets no lines for the later streets.
            int boardSize = street == Street.Flop ? 3 : street == Street.Turn ? 4 : 5;
            // Example: a hand won by folds on the flop has no turn actions and three board cards,
            // fewer than four, so no turn line is written; a hand all-in preflop with five board
            // cards has no flop actions, yet 5 ≥ 3, so the flop is still dealt. The showdown is
            // skipped whenever it has no actions.
            if (cardActions.Count < 1 && (street == Street.Showdown || hh.ComumnityCards == null || hh.ComumnityCards.Count() < boardSize)) return; // was folded, etc..

            // add the cards dealt if not show down
            if (street != Street.Showdown)
            {
                // The dealing line comes before that street's actions so the lines read in the
                // order play happened.
                xmlHand.DetailLines.Add(new DetailLine()
                {
                    Action = pa,
                    Cards = hh.ComumnityCards.GetBoardOnStreet(street).ToString() // "Ad, 4c, 8d"
                });
            }

            xmlHand.DetailLines.AddRange(cardActions);
        }


        private List<DetailLine> getBoardActions(HandHistory hh, Street street)
        {
            // Actions keep the order they have in hh.HandActions, filtered to the one street.
            var actions = hh.HandActions.Where(x => x.Street == street).ToArray();
            List<DetailLine> listOfXmlLines = new List<DetailLine>();

            foreach (var handAction in actions)
            {
                // The player is looked up by the name on the action so shown or mucked cards can
                // be attached from that player's hole cards.
                var player = hh.Players[handAction.PlayerName];
                var convertedAction = mapActionToPokerAction(handAction, player);
                listOfXmlLines.Add(convertedAction);
            }

            return listOfXmlLines;
        }


        private PokerGameTypes mapGameTypeToGameTypes(GameType gameType)
        {
            // Any game type not listed here falls back to NLHoldem instead of failing.
            switch (gameType)
            {
                case GameType.NoLimitHoldem:
                case GameType.CapNoLimitHoldem:
                    return PokerGameTypes.NLHoldem;
                case GameType.FixedLimitHoldem:
                    return PokerGameTypes.LHoldem;
                case GameType.PotLimitHoldem:
                    return PokerGameTypes.PotHoldem;
                default:
                    return PokerGameTypes.NLHoldem;
            }
        }


        /// <summary>
        /// Converts the specified PokerStars Action into an XmlHands.DetailLine.
        /// </summary>
        /// <param name="action"></param>
        /// <param name="player"></param>
        /// <returns></returns>
        private DetailLine mapActionToPokerAction(HandAction action, Player player)
        {
            var pokerAction = mapHandActionTypeToPokerAction(action.HandActionType);

            var xmlLine = new DetailLine()
            {
                PlayerName = action.PlayerName,
                Action = pokerAction
            };

            // show the cards that was shown or mucked
            if (pokerAction == PokerAction.Shows || pokerAction == PokerAction.Mucks)
            {
                // Shows and Mucks lines get cards only when the player and their hole cards are
                // known, and get no amount.
                if (player != null && player.HoleCards != null)
                    xmlLine.Cards = player.HoleCards.ToString();
            }
            else if (pokerAction != PokerAction.Checks && pokerAction != PokerAction.Folds)
            {
                // Math.Abs makes the stored amount positive whatever sign the parser gives, so
                // -2.5 becomes 2.5; checks and folds leave Amount unset.
                xmlLine.Amount = Convert.ToDouble(Math.Abs(action.Amount));
            }

            return xmlLine;
        }


        private PokerAction mapHandActionTypeToPokerAction(HandActionType actionType)
        {
            switch (actionType)
            {
                case HandActionType.BET:
                    return PokerAction.Bets;
                case HandActionType.UNCALLED_BET:
                    return PokerAction.Returned;
                case HandActionType.BIG_BLIND:
                    return PokerAction.PostedBB;
                case HandActionType.SMALL_BLIND:
                    return PokerAction.PostedSB;
                case HandActionType.POSTS:
                // An ante is a forced bet posted like a blind.
                case HandActionType.ANTE:
                    // Plain posts and antes both become PostedBlind, so an ante cannot be told
                    // apart from another posted blind in the output.
                    return PokerAction.PostedBlind;
                case HandActionType.CHECK:
                    return PokerAction.Checks;
                case HandActionType.FOLD:
                    return PokerAction.Folds;
                case HandActionType.MUCKS:
                    return PokerAction.Mucks;
                case HandActionType.RAISE:
                    return PokerAction.Raises;
                case HandActionType.CALL:
                    return PokerAction.Calls;
                case HandActionType.SHOW:
                    return PokerAction.Shows;
                case HandActionType.WINS:
                case HandActionType.WINS_SIDE_POT:
                    // Main-pot and side-pot wins map to the same Wins line.
                    return PokerAction.Wins;
                case HandActionType.ALL_IN:
                    return PokerAction.Allin;
                default:
                    // An action type with no mapping throws here, and the exception passes up
                    // through getBoardActions and parseHand, so the constructor fails for the
                    // whole hand.
                    throw new Exception(String.Format("XmlHands action type not recognized {0}", actionType));
            }
        }
    }
}
