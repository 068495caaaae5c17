/*
 * Holds one player's record of one poker hand. It keeps the hole, board and winning cards, money
 * and stack amounts, and flags for many preflop and postflop actions and opportunities. The record
 * is filled through its property setters, and a few getters turn raw stored values into enums or
 * sentinel values. HandID is the key that links the record to stored data:
 * GetStandardizedHandHistory uses it to fetch and convert the hand text. GetHHWithStats uses the
 * same HandID to load the hand's players, and it adds one stats line for them to that converted
 * text. The Step8Filters dictionary and the FiltersResults array carry per-hand filter outcomes.
 */
using System;
using System.Collections.Generic;
using System.Text;

using LeakBuster.BL.Env;
using Npgsql;
using NpgsqlTypes;

namespace LeakBuster.BL
{
    /// <summary>
    /// Mostly plain get/set properties over private fields. An unset field keeps its type default
    /// (false, 0 or null), and some getters give that default a meaning of its own, so clearing a
    /// value can change what other code reads.
    /// </summary>
    public class HM2PlayerHand : IHM2PlayerHand
    {
        /// <summary>
        /// The same dictionary object is also exposed through the read-only Step8Filters property.
        /// Assigning this public field therefore changes what Step8Filters returns, and setting it
        /// to null makes that property return null.
        /// </summary>
        public Dictionary<string, bool> step8Filters;
        #region IHM2PlayerHand Members

        /// <summary>
        /// Raw text slot that is set and read only through HandHistory. GetStandardizedHandHistory
        /// does not read it; that method fetches its text from the repository by HandID.
        /// </summary>
        private string mHandHistory;
        private bool[] mFilterResults;
        private bool mTurnContinuationBetMade;
        private bool mSawShowdown;
        private bool mSawShowdownAndWon;
        private int mNumberOfPlayers;
        private bool mIsTourney;
        private DateTime mHandTimestamp;
        private GameType mHandPokerGame;
        private decimal mHandBigBlindSize;
        private bool mFlopContinuationBetMade;
        private bool mDidSqueezeOpp;
        private bool mDidSqueeze;
        private bool mDidThreeBet;
        private bool mDidFourBet;
        private bool mCalledPreflopThreeBet;
        private bool mCalledFlopContinuationBet;
        private bool mBetFlop;
        private bool mBetTurn;
        private bool mBetRiver;
        private int mCallRiver;
        private bool mCheckRaiseFlop;
        private bool mCheckRaiseFlopOpp;
        private bool mCheckFoldFlop;
        private bool mCheckCallFlop;
        private bool mDidColdCall;
        private bool mDidPFR;
        private bool mDidVPIP;
        private long mEffectiveStackSizeInCents;
        private short mEquityPCTWhenAllin;
        private bool mFacingFlopContinuationBet;
        private bool mFacingPreflopFourBet;
        private bool mFacingPreflopThreeBet;
        /// <summary>
        /// Card codes as shorts. A first element of 0 makes the FlopCardsAsIntArray getter report
        /// that no flop exists.
        /// </summary>
        private short[] mFlopCardsAsIntArray;
        private bool mFlopContinuationBetPossible;
        private bool mFlopContinuationBetSuccess;
        private bool mFlopFacingRaise;
        private short mFlopMadeBetPctOfPot;
        /// <summary>
        /// Stored as the enum. The turn and river values below are stored as ints and cast to the
        /// enum when read, so the two kinds are kept in opposite ways.
        /// </summary>
        private MadeHandType mFlopMadeHandValue;
        private int mFlopTotalBetsAndRaises;
        private GameInfo mGameInfo;
        private string mGameNumber;
        private string mGameTypeDescription;
        private int mGameTypeID;
        private CurrencyType mHandCurrency;
        private int mHandID;
        private bool mFacingThreeBet;
        private string mHoleCardString;
        private short[] mHoleCardsAsIntArray;
        private bool mInPositionOnFlop;
        private decimal mNetAmountWon;
        private decimal mNetBigBlindsWon;
        private int mNumberOfPlayersSawFlop;
        private short mPokerSite;
        private int mPokerTableID;
        /// <summary>
        /// Raw seat code that the Position getter turns into a position. Its default of 0 reads as
        /// Button, so a record whose position was never set still reports a real position.
        /// </summary>
        private int mPositionAsInt;
        private bool mRaisedPreflopThreeBet;
        /// <summary>
        /// Default 0 means no river. The RiverCard getter reports that case as -1.
        /// </summary>
        private short mRiverCard;
        private bool mRiverContinuationBetMade;
        private bool mRiverContinuationBetPossible;
        private short mRiverMadeBetPctOfPot;
        private int mRiverMadeHandValueInt;
        private int mLimitID;
        private string mCurrency;
        private bool mSawFlop;
        private bool mSawFlopAndWon;
        private bool mSawRiver;
        private bool mSawTurn;
        private decimal mStackSize;
        /// <summary>
        /// Same rule as the river card: a stored 0 is reported as -1 by TurnCard.
        /// </summary>
        private short mTurnCard;
        private bool mTurnContinuationBetPossible;
        private int mTurnMadeHandValueInt;
        private int mTurnTotalBetsAndRaises;
        private short[] mWinningHoleCards;
        private string mWinningPlayerName;
        private decimal mWinningPlayerNetAmountWon;
        private bool mWonHand;
        private int mCallFlop;
        private int mCallTurn;
        private int mRaiseFlop;
        private int mRaiseTurn;
        private int mRaiseRiver;
        private bool mFoldFlop;
        private bool mFoldTurn;
        private bool mFoldRiver;
        private bool mFCBetOpp;
        private bool mFCBetOOPOpp;
        private bool mDidFCBetOOP;
        private bool mDidTurnOverbet;
        private bool mDidRiverOverbet;
        private bool mTCBetOPP;
        private bool mFCBetDefActionFold;
        private bool mFCBetDefOpp;
        private bool mFRaiseDefActionFold;
        private bool mFRaiseDefOpp;
        private bool mStealAtt;
        private bool mStealOpp;
        private bool mPRaiseFirstInUTG;
        private bool mPRaiseFirstInHJ;
        private bool mPRaiseFirstInCO;
        private bool mPRaiseFirstInBU;
        private bool mPRaiseFirstInSB;
        private bool mPOpenOppUTG;
        private bool mPOpenOppHJ;
        private bool mPOpenOppCO;
        private bool mPOpenOppBU;
        private bool mPOpenOppSB;
        private double mCallAmountOnRiver;
        private double mWonAmountOnRiverCall;
        private bool mSBStealRaise;
        private bool mStealDefOppSB;
        private bool mBBStealRaise;
        private bool mStealDefOppBB;
        private bool mSBStealFold;
        private bool mBBStealFold;
        private bool mCheckFlop;
        private bool mThreeBetOpp;
        private bool mThreeBetDefActionCall;
        private bool mThreeBetDefOpp;
        private bool mDidOpenRaiseHand;
        private bool mDidLimp;
        private string mPreflopActionsString;
        private string mFlopActionsString;
        private string mTurnActionsString;
        private string mRiverActionsString;
        private double mEVDifferenceInCents;
        private PreflopActionFacingPlayerType mPreflopActionFacingPlayer;
        /// <summary>
        /// Untyped slot. Its value goes in and out through the Action property with no check or
        /// conversion.
        /// </summary>
        private object mAction;
        private StreetType mStreetWentAllIn;
        private bool mFoldedToPreflopThreeBet;

        /// <summary>
        /// Creates the filter dictionary here, so Step8Filters is never null for a new instance
        /// unless the public field is later reassigned.
        /// </summary>
        public HM2PlayerHand()
        {
            step8Filters = new Dictionary<string, bool>();
        }

        #region IHM2PlayerHand Members

        /// <summary>
        /// The array is stored and returned as given. No length is enforced, and one instance is
        /// shared with every caller that reads it.
        /// </summary>
        public bool[] FiltersResults
        {
            get { return mFilterResults; }
            set { mFilterResults = value; }
        }
        public string HandHistory
        {
            get { return mHandHistory; }
            set { mHandHistory = value; }
        }
        /// <summary>
        /// Has no setter, so callers add to or change the dictionary's entries instead of replacing
        /// it. The dictionary can still be replaced through the public step8Filters field.
        /// </summary>
        public Dictionary<string, bool> Step8Filters {
            get { return step8Filters; }
        }
        public bool TurnContinuationBetMade
        {
            get { return mTurnContinuationBetMade; }
            set { mTurnContinuationBetMade = value; }
        }
        public bool SawShowdown
        {
            get { return mSawShowdown; }
            set { mSawShowdown = value; }
        }

        public bool SawShowdownAndWon
        {
            get { return mSawShowdownAndWon; }
            set { mSawShowdownAndWon = value; }
        }

        /// <summary>
        /// Turns the stored seat code into a PositionType. The result depends on NumberOfPlayers,
        /// so set that value before reading this property. Codes 9, 8, 1 and 0 map to the blinds,
        /// cutoff and button for any table size.
        /// </summary>
        public PositionType Position
        {
            get
            {
                if (mPositionAsInt == 9)
                    return PositionType.SmallBlind;
                if (mPositionAsInt == 8)
                    return PositionType.BigBlind;
                if (mPositionAsInt == 1)
                    return PositionType.Cutoff;
                if (mPositionAsInt == 0)
                    return PositionType.Button;
                // On a table of six or fewer, only code 3 is early position; on a larger table,
                // codes 5, 6 and 7 are. For example, code 3 with 6 players gives EarlyPosition,
                // but with 9 players it falls through to the middle-position test.
                if ((NumberOfPlayers <= 6 && mPositionAsInt == 3) || (NumberOfPlayers > 6 && (mPositionAsInt == 5 || mPositionAsInt == 6 || mPositionAsInt == 7)))
                    return PositionType.EarlyPosition;
                // Code 2 is middle position at any table size, while codes 3 and 4 count as middle
                // only when there are more than six players. So 9 players with code 3 gives
                // MiddlePosition.
                if ((NumberOfPlayers <= 6 && mPositionAsInt == 2) || (NumberOfPlayers > 6 && (mPositionAsInt == 2 || mPositionAsInt == 3 || mPositionAsInt == 4)))
                    return PositionType.MiddlePosition;

                // Reached for codes the table does not cover at the current player count. For
                // example, code 4 with 6 players, or code 5 with 6 players, both give
                // NoPositionType.
                return PositionType.NoPositionType;
            }
        }

        public int NumberOfPlayers
        {
            get { return mNumberOfPlayers; }
            set { mNumberOfPlayers = value; }
        }

        public bool IsTourney
        {
            get { return mIsTourney; }
            set { mIsTourney = value; }
        }

        public DateTime HandTimestamp
        {
            get { return mHandTimestamp; }
            set { mHandTimestamp = value; }
        }

        public GameType HandPokerGame
        {
            get { return mHandPokerGame; }
            set { mHandPokerGame = value; }
        }
        public decimal HandBigBlindSize
        {
            get { return mHandBigBlindSize; }
            set { mHandBigBlindSize = value; }
        }

        public bool FlopContinuationBetMade
        {
            get { return mFlopContinuationBetMade; }
            set { mFlopContinuationBetMade = value; }
        }

        public bool DidSqueezeOpp
        {
            get { return mDidSqueezeOpp; }
            set { mDidSqueezeOpp = value; }
        }

        public bool DidSqueeze
        {
            get { return mDidSqueeze; }
            set { mDidSqueeze = value; }
        }

        public bool DidThreeBet
        {
            get { return mDidThreeBet; }
            set { mDidThreeBet = value; }
        }

        public bool DidFourBet
        {
            get { return mDidFourBet; }
            set { mDidFourBet = value; }
        }

        public bool CalledPreflopThreeBet
        {
            get { return mCalledPreflopThreeBet; }
            set { mCalledPreflopThreeBet = value; }
        }

        public bool CalledFlopContinuationBet
        {
            get { return mCalledFlopContinuationBet; }
            set { mCalledFlopContinuationBet = value; }
        }

        public bool BetFlop
        {
            get { return mBetFlop; }
            set { mBetFlop = value; }
        }

        public bool BetTurn
        {
            get { return mBetTurn; }
            set { mBetTurn = value; }
        }

        public bool BetRiver
        {
            get { return mBetRiver; }
            set { mBetRiver = value; }
        }

        public int CallRiver
        {
            get { return mCallRiver; }
            set { mCallRiver = value; }
        }

        public bool CheckRaiseFlop
        {
            get { return mCheckRaiseFlop; }
            set { mCheckRaiseFlop = value; }
        }

        public bool CheckRaiseFlopOpp
        {
            get { return mCheckRaiseFlopOpp; }
            set { mCheckRaiseFlopOpp = value; }
        }

        public bool CheckFoldFlop
        {
            get { return mCheckFoldFlop; }
            set { mCheckFoldFlop = value; }
        }

        public bool CheckCallFlop
        {
            get { return mCheckCallFlop; }
            set { mCheckCallFlop = value; }
        }

        public bool DidColdCall
        {
            get { return mDidColdCall; }
            set { mDidColdCall = value; }
        }

        public bool DidPFR
        {
            get { return mDidPFR; }
            set { mDidPFR = value; }
        }

        public bool DidVPIP
        {
            get { return mDidVPIP; }
            set { mDidVPIP = value; }
        }

        /// <summary>
        /// Has no backing field and returns the same constant string whatever the hand contains.
        /// </summary>
        public string EVEquityString
        {
            get { return ""; }
        }
        public long EffectiveStackSizeInCents
        {
            get { return mEffectiveStackSizeInCents; }
            set { mEffectiveStackSizeInCents = value; }
        }
        public short EquityPCTWhenAllin
        {
            get { return mEquityPCTWhenAllin; }
            set { mEquityPCTWhenAllin = value; }
        }
        public bool FacingFlopContinuationBet
        {
            get { return mFacingFlopContinuationBet; }
            set { mFacingFlopContinuationBet = value; }
        }
        public bool FacingPreflopFourBet
        {
            get { return mFacingPreflopFourBet; }
            set { mFacingPreflopFourBet = value; }
        }
        public bool FacingPreflopThreeBet
        {
            get { return mFacingPreflopThreeBet; }
            set { mFacingPreflopThreeBet = value; }
        }
        /// <summary>
        /// Has no backing field and always reports 0, whatever flags are set.
        /// </summary>
        public short FirstThreebetPositionType
        {
            get { return (short)0; }
        }
        /// <summary>
        /// A null array is returned as null, and an empty array is returned unchanged. An array
        /// whose first code is 0 is reported as null, so {0,0,0} reads as no flop.
        /// </summary>
        public short[] FlopCardsAsIntArray
        {
            get
            {
                // The length test guards the index. Without it, an empty array would throw
                // IndexOutOfRangeException when the first element is read.
                if (mFlopCardsAsIntArray != null && mFlopCardsAsIntArray.Length > 0 && mFlopCardsAsIntArray[0] == 0)
                    return null;
                return mFlopCardsAsIntArray;
            }
            set { mFlopCardsAsIntArray = value; }
        }
        public bool FlopContinuationBetPossible
        {
            get { return mFlopContinuationBetPossible; }
            set { mFlopContinuationBetPossible = value; }
        }

        public bool FlopContinuationBetSuccess
        {
            get { return mFlopContinuationBetSuccess; }
            set { mFlopContinuationBetSuccess = value; }
        }

        public bool FlopFacingRaise
        {
            get { return mFlopFacingRaise; }
            set { mFlopFacingRaise = value; }
        }

        /// <summary>
        /// Has no field of its own. It mirrors FRaiseDefActionFold, so setting that flag changes
        /// this value, and FlopFacingRaise is kept separately.
        /// </summary>
        public bool FlopFacingRaiseFold
        {
            get { return FRaiseDefActionFold; }
        }

        public short FlopMadeBetPctOfPot
        {
            get { return mFlopMadeBetPctOfPot; }
            set { mFlopMadeBetPctOfPot = value; }

        }
        public MadeHandType FlopMadeHandValue
        {
            get { return mFlopMadeHandValue; }
            set { mFlopMadeHandValue = value; }
        }

        /// <summary>
        /// Casts the stored enum to int. The int values therefore follow the numbering of
        /// MadeHandType's members.
        /// </summary>
        public int FlopMadeHandValueInt
        {
            get
            {
                return (int)FlopMadeHandValue;
            }
        }

        public int FlopTotalBetsAndRaises
        {
            get { return mFlopTotalBetsAndRaises; }
            set { mFlopTotalBetsAndRaises = value; }

        }

        #region IHM2PlayerHand Members

        /// <summary>
        /// Reference-type slot that is stored and returned as given. It is null until assigned.
        /// </summary>
        public GameInfo GameInfo
        {
            get { return mGameInfo; }
            set { mGameInfo = value; }
        }

        #endregion

        public string GameNumber
        {
            get { return mGameNumber; }
            set { mGameNumber = value; }
        }

        public string GameTypeDescription
        {
            get { return mGameTypeDescription; }
            set { mGameTypeDescription = value; }
        }

        public int GameTypeID
        {
            get { return mGameTypeID; }
            set { mGameTypeID = value; }

        }

        public CurrencyType HandCurrency
        {
            get { return mHandCurrency; }
            set { mHandCurrency = value; }

        }
        public int HandID
        {
            get { return mHandID; }
            set { mHandID = value; }
        }
        public bool FacingThreeBet
        {
            get { return mFacingThreeBet; }
            set { mFacingThreeBet = value; }
        }
        public string HoleCardString
        {
            get { return mHoleCardString; }
            set { mHoleCardString = value; }
        }
        public short[] HoleCardsAsIntArray
        {
            get { return mHoleCardsAsIntArray; }
            set { mHoleCardsAsIntArray = value; }
        }
        public bool InPositionOnFlop
        {
            get { return mInPositionOnFlop; }
            set { mInPositionOnFlop = value; }
        }
        public decimal NetAmountWon
        {
            get { return mNetAmountWon; }
            set { mNetAmountWon = value; }
        }
        public decimal NetBigBlindsWon
        {
            get { return mNetBigBlindsWon; }
            set { mNetBigBlindsWon = value; }
        }

        public int NumberOfPlayersSawFlop
        {
            get { return mNumberOfPlayersSawFlop; }
            set { mNumberOfPlayersSawFlop = value; }
        }
        public short PokerSite
        {
            get { return mPokerSite; }
            set { mPokerSite = value; }
        }
        public int PokerTableID
        {
            get { return mPokerTableID; }
            set { mPokerTableID = value; }
        }

        public int PositionAsInt
        {
            get { return mPositionAsInt; }
            set { mPositionAsInt = value; }
        }

        public bool RaisedPreflopThreeBet
        {
            get { return mRaisedPreflopThreeBet; }
            set { mRaisedPreflopThreeBet = value; }
        }
        /// <summary>
        /// A stored 0 is reported as -1, so an unset card and a card set to 0 read the same.
        /// Setting -1 directly also reads back as -1.
        /// </summary>
        public short RiverCard
        {
            get { if (mRiverCard != 0) return mRiverCard; return -1; }
            set { mRiverCard = value; }
        }
        public bool RiverContinuationBetMade
        {
            get { return mRiverContinuationBetMade; }
            set { mRiverContinuationBetMade = value; }
        }
        public bool RiverContinuationBetPossible
        {
            get { return mRiverContinuationBetPossible; }
            set { mRiverContinuationBetPossible = value; }

        }
        public short RiverMadeBetPctOfPot
        {
            get { return mRiverMadeBetPctOfPot; }
            set { mRiverMadeBetPctOfPot = value; }
        }
        /// <summary>
        /// Casts the stored int to the enum. C# does not check the cast, so an int that matches no
        /// MadeHandType member is returned as that raw value and does not throw.
        /// </summary>
        public MadeHandType RiverMadeHandValue
        {
            get { return (MadeHandType)RiverMadeHandValueInt; }
        }

        public int RiverMadeHandValueInt
        {
            get { return mRiverMadeHandValueInt; }
            set { mRiverMadeHandValueInt = value; }
        }

        /// <summary>
        /// Has no backing field and always reports 0, unlike the flop and turn totals, which are
        /// settable.
        /// </summary>
        public int RiverTotalBetsAndRaises
        {
            get { return 0; }
        }

        public int LimitID
        {
            get { return mLimitID; }
            set { mLimitID = value; }

        }
        public string Currency
        {
            get { return mCurrency; }
            set { mCurrency = value; }
        }

        /// <summary>
        /// Fetches this hand's text from the current repository by HandID, logs it, and converts
        /// it. On success it returns the converted text. If the conversion fails, it saves a
        /// diagnostic file and returns null; callers such as GetHHWithStats test for that null.
        /// </summary>
        public string GetStandardizedHandHistory()
        {
            // This fetch runs before either try block. An exception thrown by the repository
            // lookup therefore reaches the caller instead of being turned into a null result.
            string strHH = AppEnv.Instance.GetCurrentRepository().GetHHFromDBByHandID(this.HandID);

            try
            {
                try
                {
                    Logger.Log("Original HH table: " + strHH);
                    // The converter's result is turned into text with ToString. Any exception
                    // raised here, including a null result making ToString throw, goes to the
                    // handler below.
                    return HHConverters.HandConverter.Convert(strHH).ToString();
                }
                catch (Exception ex)
                {
                    // The relative path is resolved against the process's current working
                    // directory, so the folder lands wherever the program was started from.
                    string directoryPath = "formatingerrorhands";
                    // The existence check is not strictly needed, because CreateDirectory does
                    // nothing when the folder already exists. Either way the folder exists before
                    // the write below.
                    if (!System.IO.Directory.Exists(directoryPath))
                        System.IO.Directory.CreateDirectory("formatingerrorhands");

                    // The dump holds the fetched hand text, a line break, and then the error
                    // message, so the input can be rerun against the converter.
                    StringBuilder sb = new StringBuilder(strHH);
                    sb.AppendLine();
                    sb.AppendLine("Error: " + ex.Message);


                    // A new GUID names each file, so repeated failures, even for the same hand,
                    // never overwrite an earlier dump.
                    System.IO.File.WriteAllText(System.IO.Path.Combine(directoryPath, Guid.NewGuid().ToString() + ".txt"), sb.ToString());
                    // Rethrows so the outer handler logs the full exception. That includes
                    // failures from the directory or file write above, which the outer handler
                    // also catches.
                    throw ex;

                }
            }
            catch (Exception outerEx)
            {
                // Logging the full exception text keeps the stack and any inner exceptions. After
                // that, execution falls through to return null.
                Logger.Log(outerEx.ToString());
            }
            return null;
        }

        public bool SawFlop
        {
            get { return mSawFlop; }
            set { mSawFlop = value; }
        }

        public bool SawFlopAndWon
        {
            get { return mSawFlopAndWon; }
            set { mSawFlopAndWon = value; }
        }

        public bool SawRiver
        {
            get { return mSawRiver; }
            set { mSawRiver = value; }
        }

        public bool SawTurn
        {
            get { return mSawTurn; }
            set { mSawTurn = value; }
        }

        public decimal StackSize
        {
            get { return mStackSize; }
            set { mStackSize = value; }
        }

        /// <summary>
        /// Turns the all-in street into a number: Preflop is 1, Flop is 2, Turn is 3, and any other
        /// StreetType value, including the field's default, gives 4.
        /// </summary>
        public int StreetWentAllInAsInt
        {
            get
            {
                if (StreetWentAllIn == StreetType.Preflop)
                    return 1;
                else if (StreetWentAllIn == StreetType.Flop)
                    return 2;
                else if (StreetWentAllIn == StreetType.Turn)
                    return 3;
                else
                    return 4;
            }
        }

        /// <summary>
        /// Same sentinel rule as RiverCard: a stored 0 is reported as -1.
        /// </summary>
        public short TurnCard
        {
            get { if (mTurnCard != 0) return mTurnCard; return -1; }
            set { mTurnCard = value; }
        }
        public bool TurnContinuationBetPossible
        {
            get { return mTurnContinuationBetPossible; }
            set { mTurnContinuationBetPossible = value; }

        }

        /// <summary>
        /// Unchecked cast of the stored int, as with RiverMadeHandValue. An out-of-range int comes
        /// back as an undefined enum value.
        /// </summary>
        public MadeHandType TurnMadeHandValue
        {
            get { return (MadeHandType)TurnMadeHandValueInt; }
        }

        public int TurnMadeHandValueInt
        {
            get { return mTurnMadeHandValueInt; }
            set { mTurnMadeHandValueInt = value; }
        }
        public int TurnTotalBetsAndRaises
        {
            get { return mTurnTotalBetsAndRaises; }
            set { mTurnTotalBetsAndRaises = value; }
        }
        public short[] WinningHoleCards
        {
            get { return mWinningHoleCards; }
            set { mWinningHoleCards = value; }
        }
        public string WinningPlayerName
        {
            get { return mWinningPlayerName; }
            set { mWinningPlayerName = value; }
        }
        public decimal WinningPlayerNetAmountWon
        {
            get { return mWinningPlayerNetAmountWon; }
            set { mWinningPlayerNetAmountWon = value; }
        }
        public bool WonHand
        {
            get { return mWonHand; }
            set { mWonHand = value; }
        }

        public int CallFlop
        {
            get { return mCallFlop; }
            set { mCallFlop = value; }
        }

        public int CallTurn
        {
            get { return mCallTurn; }
            set { mCallTurn = value; }
        }

        public int RaiseFlop
        {
            get { return mRaiseFlop; }
            set { mRaiseFlop = value; }
        }

        public int RaiseTurn
        {
            get { return mRaiseTurn; }
            set { mRaiseTurn = value; }
        }

        public int RaiseRiver
        {
            get { return mRaiseRiver; }
            set { mRaiseRiver = value; }
        }

        public bool FoldFlop
        {
            get { return mFoldFlop;  }
            set { mFoldFlop = value; }
        }
        public bool FoldTurn
        {
            get { return mFoldTurn;  }
            set { mFoldTurn = value; }
        }
        public bool FoldRiver
        {
            get { return mFoldRiver;  }
            set { mFoldRiver = value; } 
        }
        public bool FCBetOpp
        {
            get { return mFCBetOpp;  }
            set { mFCBetOpp = value; } 
        }
        public bool FCBetOOPOpp
        {
            get { return mFCBetOOPOpp;  }
            set { mFCBetOOPOpp = value; } 
        }
        public bool DidFCBetOOP
        {
            get { return mDidFCBetOOP;  }
            set { mDidFCBetOOP = value; } 
        }
        public bool DidTurnOverbet
        {
            get { return mDidTurnOverbet;  }
            set { mDidTurnOverbet = value; } 
        }
        public bool DidRiverOverbet
        {
            get { return mDidRiverOverbet;  }
            set { mDidRiverOverbet = value; } 
        }
        public bool TCBetOPP
        {
            get { return mTCBetOPP;  }
            set { mTCBetOPP = value; } 
        }
        public bool FCBetDefActionFold
        {
            get { return mFCBetDefActionFold;  }
            set { mFCBetDefActionFold = value; } 
        }
        public bool FCBetDefOpp
        {
            get { return mFCBetDefOpp;  }
            set { mFCBetDefOpp = value; } 
        }
        public bool FRaiseDefActionFold
        {
            get { return mFRaiseDefActionFold;  }
            set { mFRaiseDefActionFold = value; } 
        }
        public bool FRaiseDefOpp
        {
            get { return mFRaiseDefOpp;  }
            set { mFRaiseDefOpp = value; } 
        }
        public bool StealAtt
        {
            get { return mStealAtt;  }
            set { mStealAtt = value; } 
        }
        public bool StealOpp
        {
            get { return mStealOpp;  }
            set { mStealOpp = value; } 
        }
        public bool PRaiseFirstInUTG
        {
            get { return mPRaiseFirstInUTG;  }
            set { mPRaiseFirstInUTG = value; } 
        }
        public bool PRaiseFirstInHJ
        {
            get { return mPRaiseFirstInHJ;  }
            set { mPRaiseFirstInHJ = value; }
        }
        public bool PRaiseFirstInCO
        {
            get { return mPRaiseFirstInCO;  }
            set { mPRaiseFirstInCO = value; }
        }
        public bool PRaiseFirstInBU
        {
            get { return mPRaiseFirstInBU;  }
            set { mPRaiseFirstInBU = value; }
        }
        public bool PRaiseFirstInSB
        {
            get { return mPRaiseFirstInSB;  }
            set { mPRaiseFirstInSB = value; }
        }
        public bool POpenOppUTG
        {
            get { return mPOpenOppUTG;  }
            set { mPOpenOppUTG = value; }
        }
        public bool POpenOppHJ
        {
            get { return mPOpenOppHJ;  }
            set { mPOpenOppHJ = value; }
        }
        public bool POpenOppCO
        {
            get { return mPOpenOppCO;  }
            set { mPOpenOppCO = value; }
        }
        public bool POpenOppBU
        {
            get { return mPOpenOppBU;  }
            set { mPOpenOppBU = value; }
        }
        public bool POpenOppSB
        {
            get { return mPOpenOppSB;  }
            set { mPOpenOppSB = value; }
        }
        public double CallAmountOnRiver
        {
            get { return mCallAmountOnRiver;  }
            set { mCallAmountOnRiver = value; }
        }
        public double WonAmountOnRiverCall
        {
            get { return mWonAmountOnRiverCall;  }
            set { mWonAmountOnRiverCall = value; }
        }
        public bool SBStealRaise
        {
            get { return mSBStealRaise;  }
            set { mSBStealRaise = value; }
        }
        public bool StealDefOppSB
        {
            get { return mStealDefOppSB;  }
            set { mStealDefOppSB = value; }
        }
        public bool BBStealRaise
        {
            get { return mBBStealRaise;  }
            set { mBBStealRaise = value; }
        }
        public bool StealDefOppBB
        {
            get { return mStealDefOppBB;  }
            set { mStealDefOppBB = value; } 
        }
        public bool SBStealFold
        {
            get { return mSBStealFold;  }
            set { mSBStealFold = value; }   
        }
        public bool BBStealFold
        {
            get { return mBBStealFold;  }
            set { mBBStealFold = value; }
        }
        public bool CheckFlop
        {
            get { return mCheckFlop;  }
            set { mCheckFlop = value; }
        }
        public bool ThreeBetOpp
        {
            get { return mThreeBetOpp;  }
            set { mThreeBetOpp = value; }
        }
        public bool ThreeBetDefActionCall
        {
            get { return mThreeBetDefActionCall;  }
            set { mThreeBetDefActionCall = value; }
        }
        public bool ThreeBetDefOpp
        {
            get { return mThreeBetDefOpp;  }
            set { mThreeBetDefOpp = value; }
        }
        public bool DidOpenRaiseHand
        {
            get { return mDidOpenRaiseHand;  }
            set { mDidOpenRaiseHand = value; }
        }
        public bool DidLimp
        {
            get { return mDidLimp;  }
            set { mDidLimp = value; }
        }
        public string PreflopActionsString
        {
            get { return mPreflopActionsString;  }
            set { mPreflopActionsString = value; }
        }
        public string FlopActionsString
        {
            get { return mFlopActionsString;  }
            set { mFlopActionsString = value; } 
        }
        public string TurnActionsString
        {
            get { return mTurnActionsString;  }
            set { mTurnActionsString = value; }
        }
        public string RiverActionsString
        {
            get { return mRiverActionsString;  }
            set { mRiverActionsString = value; }
        }
        public double EVDifferenceInCents
        {
            get { return mEVDifferenceInCents;  }
            set { mEVDifferenceInCents = value; }
        }
        public PreflopActionFacingPlayerType PreflopActionFacingPlayer
        {
            get { return mPreflopActionFacingPlayer;  }
            set { mPreflopActionFacingPlayer = value; }
        }
        public object Action
        {
            get { return mAction;  }
            set { mAction = value; }
        }
        public StreetType StreetWentAllIn
        {
            get { return mStreetWentAllIn;  }
            set { mStreetWentAllIn = value; }
        }
        public bool FoldedToPreflopThreeBet
        {
            get { return mFoldedToPreflopThreeBet;  }
            set { mFoldedToPreflopThreeBet = value; }
        }

        /// <summary>
        /// Builds the converted hand text with one extra line of per-player stats placed before the
        /// summary marker. It loads the players first, then the text. If the converted text is
        /// null, it returns null and the loaded players are discarded.
        /// </summary>
        public string GetHHWithStats()
        {
            // Both calls use the same HandID, so the player list and the hand text describe the
            // same hand.
            List<Player> pl = Player.LoadPlayersInHand(this.HandID);

            string hh = GetStandardizedHandHistory();
            if (hh == null)
                return null;

            string playerLines = "";
            // Each player adds a segment such as "Seat:Name;3Bet:x;VPIP:y;PFR:z;FCbet:w;". The
            // last value comes from AggressionFactor. The segments are joined with no separator,
            // so two players give one line, "Seat:A;...;Seat:B;...;". An empty player list adds
            // just a blank line.
            foreach (Player p in pl)
            {
                playerLines += "Seat:" + p.PlayerName + ";3Bet:" + p.Stats.ThreeBetPercent.ToString() + ";VPIP:" + p.Stats.VpipPercent.ToString() + ";PFR:" + p.Stats.PfrPercent.ToString() + ";FCbet:" + p.Stats.AggressionFactor.ToString() + ";";
            }
            // Replace changes every occurrence of the marker. If the converted text has no such
            // marker, nothing is inserted and the text is returned without stats.
            hh = hh.Replace("*** SUMMARY ***", playerLines + Environment.NewLine + "*** SUMMARY ***");
            hh = hh.Replace("*** HOLE CARDS ***", "*** HOLE CARDS ***");

            return hh;

        }
        #endregion


        #endregion
    }
}
