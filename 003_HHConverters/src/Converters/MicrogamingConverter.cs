/*
 * Turns the text of one hand history into an XmlHand by reading it line by line, in a fixed order:
 * game and date line, table line, seat lines, blind posts, hero cards with preflop actions, then
 * the flop, turn and river with their actions, and finally a footer that must repeat the game
 * number. The constructor does all of the parsing. Each step starts on the line the previous step
 * left current, so the order of calls in Parse matters. Every recognised item is added to
 * xmlHand.DetailLines, and any text that does not fit throws an Exception. ValidateHeader is a
 * separate static check that looks only at the first line.
 */
using System;
using System.IO;
using System.Linq;
using HHConverters.XmlHands;
using System.Runtime.CompilerServices;
namespace HHConverters.Converters {
  /// <summary>
  /// After construction, xmlHand holds the whole parsed hand; a malformed history makes the
  /// constructor itself throw, so no half-built converter is ever returned.
  /// </summary>
  public class MicrogamingConverter : PokerParser {
    const string cardRanks = "23456789TJQKA";
    const string cardSuits = "cdhs";

    const string unrecognized = "Can't recognize ";

    [MethodImpl(MethodImplOptions.NoInlining)]
    public MicrogamingConverter(string hh) {
      // The reader must exist before Parse runs, because NextLine pulls every line from it;
      // RealMoney starts false and is set again from the table line.
      reader = new StringReader(hh);
      xmlHand = new XmlHand {
        SiteName = ResourceStrings.LiteralTable.x2NLNKFqDj(19362),
        RealMoney = false,
      };
      // Parsing runs last, after reader and xmlHand are ready, because every Parse step reads from
      // or writes to them.
      Parse();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool ValidateHeader(string hh) {
      // Only the first line is read; for an empty string ReadLine returns null and the method
      // returns false instead of throwing.
      string firstLine = new StringReader(hh).ReadLine();
      // Trim removes leading and trailing whitespace, so an indented first line still passes the
      // prefix test.
      return firstLine != null && firstLine.Trim().StartsWith(ResourceStrings.LiteralTable.x2NLNKFqDj(19388));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void NextLine() {
      // Read the next line from the raw hh
      SetText(reader.ReadLine());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Parse() {
      // Read first line
      NextLine();

      // Parse header
      ParseGameInfo();
      // ParseGameInfo already advanced to the next line, so the table parser starts on the second
      // line of the history.
      ParseTableInfo();
      // ParseTableInfo ends with its own NextLine, so this call moves one line further before
      // seating begins.
      NextLine();

      // Parse Seating
      ParseSeating();
      // This skips the line that follows the seat block, so ParseBlinds starts on the small blind
      // line.
      NextLine();

      // Posting of blinds
      ParseBlinds();

      // Define hero cards
      ParseHoleCards();

      // Flop, Turn and River cards
      ParseFlop();
      ParseTurn();
      ParseRiver();
      // The footer must match the table pattern and carry the same number as the header; a
      // truncated history, or text from two different hands, throws here.
      NextLine();

      // Parse footer
      if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(19412), false) || Token() != xmlHand.GameNumber)
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(19438));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ParseGameInfo() {
      // Game number
      if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(19490), false))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(19514));
      // The token after the game pattern becomes GameNumber, which the footer check in Parse later
      // compares against.
      xmlHand.GameNumber = Token();

      // Date
      Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(19564), false);
      // The number read here is consumed so the following patterns can match; it is not kept.
      Number();
      if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(19584), false) || !Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(19604), false))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(19610));
      DateTime tournamentDate;
      // The rest of the line is parsed with DateTime.TryParse, which follows the current culture;
      // any failure throws rather than leaving a default date.
      if (!DateTime.TryParse(ReadToEnd(), out tournamentDate))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(19664));
      xmlHand.HandDate = tournamentDate;
      NextLine();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ParseTableInfo() {
      // Table name
      if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(19708), false))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(19716));
      string[] words;
      // The words of the table name are gathered with '-' and '[' passed as end characters, then
      // joined back with a separator string.
      if (!TokensTo(out words, '-', '['))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(19762));
      xmlHand.TableName = string.Join(ResourceStrings.LiteralTable.x2NLNKFqDj(19808), words);

      // The buy-in part is optional; only when it is present is xmlHand.Currency set, and that
      // value is compared again later in this method.
      if (Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(19814), false)) {
        // Currency
        if (!CurrencyHelper.IsCurrency(Curr))
          throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(19820));
        xmlHand.Currency = CurrencyHelper.Recognize(Curr);

        // Buy In
        double buyIn;
        // The buy-in amount is checked for a valid format, and the pattern that follows it must
        // also match.
        if (!ParseAmount(out buyIn) || !Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(19872), false))
          throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(19882));
      }

      // Poker game
      if (Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(19928), false))
        xmlHand.PokerGame = PokerGames.TexasHoldem;
      else if (Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(19950), false))
        xmlHand.PokerGame = PokerGames.TexasOmaha;
      else
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(19968));

      // Stakes
      if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(20024), false))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(20030));
      // ParseStakes reads the small and big blind amounts as plain numbers, with no currency
      // symbol in front.
      ParseStakes();

      // Betting limit
      if (Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(20076), false))
        xmlHand.PokerGameType = PokerGameTypes.NLHoldem;
      else if (Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(20084), false))
        xmlHand.PokerGameType = PokerGameTypes.LHoldem;
      else if (Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(20090), false))
        xmlHand.PokerGameType = PokerGameTypes.PotHoldem;
      else
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(20100));

      // A pattern must follow the betting limit before the currency check that comes next.
      if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(20166), false))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(20172));

      // The currency shown here must equal the one taken from the buy-in, so a table line with two
      // different currencies is rejected.
      if (!CurrencyHelper.IsCurrency(Curr) || CurrencyHelper.Recognize(Curr) != xmlHand.Currency)
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(20218));

      // Moves past the currency character that was just checked.
      Next();
      Empty();

      // Two fixed patterns must follow in order; if either one is missing, the method throws.
      if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(20270), false))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(20292));

      if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(20330), false))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(20336));

      // Real Money
      xmlHand.RealMoney = Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(20390), false);

      // Leaves the parser on the line after the table line; Parse then calls NextLine once more.
      NextLine();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ParseStakes() {
      // Small Blind
      double smallBlind, bigBlind;
      // The three checks run in order with short-circuiting, so either both blinds are stored or
      // the method throws and neither is.
      if (!Double(out smallBlind) || !Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(20414), false) || !Double(out bigBlind))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(20420));
      xmlHand.SmallBlindAmount = smallBlind;
      xmlHand.BigBlindAmount = bigBlind;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    bool ParseAmount(out double result) {
      // The current character must be a currency symbol, and it must be the same currency as the
      // hand; either failure throws, and false comes back only when the number after the symbol
      // cannot be read.
      if (!CurrencyHelper.IsCurrency(Convert.ToChar(Curr)))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(20468));

      if (Curr != CurrencyHelper.Recognize(xmlHand.Currency))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(20520));

      // Moves past the symbol so Double starts on the first digit.
      Next();

      return Double(out result);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ParseSeat() {
      // Seat number and player name
      if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(20564), true))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(20570));
      // The player name is the token that follows the seat pattern.
      string player = Token();

      int seat;
      double stack, posted;
      // Seat number, stack and posted amount must appear in this order, each after its own
      // pattern. The posted amount is read to move past it but is not stored. If the button
      // pattern follows, this seat becomes ButtonSeat.
      if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(20614), false) || !Number(out seat) || !Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(20648), false) || !ParseAmount(out stack) || !Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(20660), false) || !ParseAmount(out posted))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(20676));

      // Button
      if (Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(20720), false))
        xmlHand.ButtonSeat = seat;

      // Create the detail line
      xmlHand.DetailLines.Add(new DetailLine {
        Action = PokerAction.Seat,
        SeatNumber = seat,
        PlayerName = player,
        StackSize = stack,
      });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ParseSeating() {
      // Parses one seat per line for as long as the lines start with the seat text. The Seat
      // detail lines added here are the only thing IsSeated checks, so a player missing from this
      // block makes each later action by that player throw.
      while (Text.StartsWith(ResourceStrings.LiteralTable.x2NLNKFqDj(20740)))
      {
        ParseSeat();
        NextLine();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ParseBlinds() {
      // Small blind
      string sbPlayer = Name();
      if (String.IsNullOrWhiteSpace(sbPlayer))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(20746));

      if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(20804), false))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(20858));

      double smallBlind;
      if (!ParseAmount(out smallBlind))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(20932));

      xmlHand.DetailLines.Add(new DetailLine {
        PlayerName = sbPlayer,
        Action = PokerAction.PostedSB,
        Amount = smallBlind,
      });
      // The big blind is expected on the very next line.
      NextLine();

      // Big blind
      string bbPlayer = Token();
      if (String.IsNullOrWhiteSpace(bbPlayer))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(20990));

      if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(21048), false))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(21098));

      double bigBlind;
      if (!ParseAmount(out bigBlind))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(21168));

      xmlHand.DetailLines.Add(new DetailLine {
        PlayerName = bbPlayer,
        Action = PokerAction.PostedBB,
        Amount = bigBlind,
      });
      // One optional dead blind line may follow; it is skipped and not recorded.
      NextLine();

      // Dead Blind
      if (Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(21222), false))
        NextLine();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    string ParseCards(int num) {
      // Cards are read one after another, and a separator pattern is required between them but not
      // after the last. The card strings are joined with nothing between them, so a flop (num 3)
      // gives three card strings back to back in a single string.
      var cards = new string[num];
      for (int i = 0; i < num; i++) {
        cards[i] = ParseCard();
        if (i < num - 1)
          if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(21278), false))
            throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(21284));
      }
      return string.Join(string.Empty, cards);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    string ParseCard() {
      var result = string.Empty;
      // A lookahead runs when the current character is not in the first set: Keep, a required
      // pattern, then Restore. The pattern is checked without being consumed, so the rank can
      // still be read below.
      if (!ResourceStrings.LiteralTable.x2NLNKFqDj(21330).Contains(Curr)) {
        Keep();
        if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(21360), false))
          throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(21368));
        Restore();
      }
      // The rank is either a fixed replacement string, when the pattern matches, or the single
      // current character, which is then consumed.
      if (Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(21412), false))
        result += ResourceStrings.LiteralTable.x2NLNKFqDj(21420);
      else {
        result += Curr;
        Next();
        Empty();
      }
      if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(21426), false))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(21434));
      // After a required pattern, the suit character must belong to the second set; it is
      // appended, so the result is rank then suit.
      if (!ResourceStrings.LiteralTable.x2NLNKFqDj(21478).Contains(Curr))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(21490));
      result += Curr;
      Next();
      Empty();
      return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ParseHoleCards() {
      // Hole cards for Hero
      string player;
      // The hero line must give a name between two patterns; Omaha reads four cards and other
      // games read two.
      if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(21534), false) || !Name(out player) || !Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(21576), false))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(21582));
      // Hero cards are parsed as four cards when PokerGame is TexasOmaha, otherwise as two.
      var cards = ParseCards(xmlHand.PokerGame == PokerGames.TexasOmaha ? 4 : 2);
      NextLine();
      // The DealingDownCards marker is added before HeroCards, so the output shows the deal first
      // and then the hero's cards.
      xmlHand.DetailLines.Add(new DetailLine { Action = PokerAction.DealingDownCards });
      xmlHand.DetailLines.Add(new DetailLine {
        PlayerName = player,
        Action = PokerAction.HeroCards,
        Cards = cards,
      });

      // Every line counts as a preflop action until a line starts with the next street's text.
      while (!Text.StartsWith(ResourceStrings.LiteralTable.x2NLNKFqDj(21658)))
        ParseAction();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ParseFlop() {
      // Position is saved so that, if no flop was dealt, Restore leaves the current line for
      // ParseTurn, ParseRiver and the footer.
      Keep();

      if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(21666), false)) {
        // Flop was not dealt 
        Restore();
        return;
      }

      // Flop cards
      var cards = ParseCards(3);
      xmlHand.DetailLines.Add(new DetailLine {
        Action = PokerAction.DealingFlop,
        Cards = cards,
      });
      NextLine();

      // Flop actions run until a line starts with the next street's text.
      while (!Text.StartsWith(ResourceStrings.LiteralTable.x2NLNKFqDj(21710)))
        ParseAction();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ParseTurn() {

      // Same saved-position check as the flop; a hand that ends before the turn passes through
      // here unchanged.
      Keep();

      if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(21718), false)) {
        // Turn was not dealt 
        Restore();
        return;
      }

      // Turn card
      var card = ParseCards(1);
      xmlHand.DetailLines.Add(new DetailLine {
        Action = PokerAction.DealingTurn,
        Cards = card,
      });
      NextLine();

      // Turn actions run until a line starts with the river's text.
      while (!Text.StartsWith(ResourceStrings.LiteralTable.x2NLNKFqDj(21762)))
        ParseAction();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ParseRiver() {

      // Same saved-position check; a hand that ends before the river passes through here
      // unchanged.
      Keep();

      if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(21770), false)) {
        // River was not dealt 
        Restore();
        return;
      }

      // River card
      var card = ParseCards(1);
      xmlHand.DetailLines.Add(new DetailLine {
        Action = PokerAction.DealingRiver,
        Cards = card,
      });
      NextLine();

      // River actions stop at a blank line; IsNullOrWhiteSpace is also true for null, so the end
      // of input stops the loop as well.
      while (!String.IsNullOrWhiteSpace(Text))
        ParseAction();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ParseAction() {
      // Parses a player action.
      string player = Name();
      // Any action by a player with no Seat detail line throws.
      if (!IsSeated(player))
        throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(21816));

      // Action and Amount
      PokerAction pokerAction = Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(21848), false) ? PokerAction.Allin : RecognizeAction(Word());
      var detailLine = new DetailLine {
        PlayerName = player,
        Action = pokerAction,
      };
      xmlHand.DetailLines.Add(detailLine);

      double amount;
      switch (pokerAction) {
        case PokerAction.Shows:
          if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(21874), false))
            throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(21880));
          // Shown hands are parsed as four cards for TexasOmaha, otherwise as two.
          detailLine.Cards = ParseCards(xmlHand.PokerGame == PokerGames.TexasOmaha ? 4 : 2);
          // Every case ends by jumping to the Folds case, which calls NextLine, so each action
          // uses up exactly one line.
          goto case PokerAction.Folds;
        case PokerAction.Mucks:
          if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(21928), false))
            throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(21934));
          goto case PokerAction.Folds;
        case PokerAction.Raises:
        case PokerAction.Calls:
        case PokerAction.Bets:
        case PokerAction.Allin:
          // Raises, calls, bets and all-ins require a pattern and then an amount in the hand's
          // currency.
          if (!Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(21982), false) || !ParseAmount(out amount))
            throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(21988));
          detailLine.Amount = amount;
          goto case PokerAction.Folds;
        case PokerAction.Wins:
          // For a win the amount comes first, followed by a required pattern.
          if (!ParseAmount(out amount) || !Pattern(ResourceStrings.LiteralTable.x2NLNKFqDj(22034), false))
            throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(22072));
          detailLine.Amount = amount;
          goto case PokerAction.Folds;
        case PokerAction.Folds:
        case PokerAction.Checks:
          NextLine();
          break;
        default:
          throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(22130));
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    PokerAction RecognizeAction(string word) {
      // Matching is exact and case-sensitive; any word not listed throws, so one unknown verb
      // stops the whole hand.
      if (word == ResourceStrings.LiteralTable.x2NLNKFqDj(22178))
        return PokerAction.Checks;
      if (word == ResourceStrings.LiteralTable.x2NLNKFqDj(22196))
        return PokerAction.Folds;
      if (word == ResourceStrings.LiteralTable.x2NLNKFqDj(22212))
        return PokerAction.Calls;
      if (word == ResourceStrings.LiteralTable.x2NLNKFqDj(22228))
        return PokerAction.Raises;
      if (word == ResourceStrings.LiteralTable.x2NLNKFqDj(22244))
        return PokerAction.Bets;
      if (word == ResourceStrings.LiteralTable.x2NLNKFqDj(22254))
        return PokerAction.Wins;
      if (word == ResourceStrings.LiteralTable.x2NLNKFqDj(22266))
        return PokerAction.Shows;
      if (word == ResourceStrings.LiteralTable.x2NLNKFqDj(22280))
        return PokerAction.Mucks;
      throw new Exception(ResourceStrings.LiteralTable.x2NLNKFqDj(22294));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    bool IsSeated(string player) {
      // This is a linear scan over every detail line added so far; only an exact name match on a
      // Seat line counts.
      return xmlHand.DetailLines.Any(dl => dl.Action == PokerAction.Seat && dl.PlayerName == player);
    }
  }
}
