/*
 * Declares the per-hand data that one player's hand exposes: identifiers and game settings, stack
 * and money results, preflop and postflop action flags, per-street made-hand values and filter
 * results. FiltersResults is the only member with a setter, and the two methods return strings, so
 * every other value is read through getters. Enum-typed members use GameType, CurrencyType,
 * PositionType, StreetType, PreflopActionFacingPlayerType and MadeHandType from this namespace,
 * while several related values use plain numeric types instead.
 */
using System;
using System.Collections.Generic;

namespace LeakBuster.BL
{
    public interface IHM2PlayerHand
    {
        //Methods
        string GetStandardizedHandHistory();
        string GetHHWithStats();

        //Properties
        bool[] FiltersResults { get; set; }
        GameInfo GameInfo { get; }
        string GameNumber { get; }
        string GameTypeDescription { get; }
        int GameTypeID { get; }
        int HandID { get; }
        DateTime HandTimestamp { get; }
        GameType HandPokerGame { get; }
        decimal HandBigBlindSize { get; }
        CurrencyType HandCurrency { get; }
        string HandHistory { get; }
        int LimitID { get; }
        int NumberOfPlayers { get; }
        decimal NetAmountWon { get; }
        decimal NetBigBlindsWon { get; }
        int PokerTableID { get; }
        int NumberOfPlayersSawFlop { get; }
        bool IsTourney { get; }
        /// <summary>
        /// PokerSite is a short rather than PokerSiteType; every PokerSiteType value, from -100 to
        /// 100, fits in a short, but converting either way still needs an explicit cast.
        /// </summary>
        short PokerSite { get; }
        int PositionAsInt { get; }
        decimal StackSize { get; }
        long EffectiveStackSizeInCents { get; }
        /// <summary>
        /// Action is typed as object, so callers must test or cast it to its runtime type before
        /// using it.
        /// </summary>
        object Action { get; }
        bool BBStealFold { get; }
        bool BBStealRaise { get; }
        bool BetFlop { get; }
        bool BetRiver { get; }
        bool BetTurn { get; }
        /// <summary>
        /// CallAmountOnRiver and WonAmountOnRiverCall are double while the other money members are
        /// decimal; C# has no implicit conversion between double and decimal, so combining them
        /// needs a cast.
        /// </summary>
        double CallAmountOnRiver { get; }
        /// <summary>
        /// The call and raise members for each street are int, while the matching bet, check and
        /// fold members are bool.
        /// </summary>
        int CallFlop { get; }
        int CallTurn { get; }
        int CallRiver { get; }
        /// <summary>
        /// Cards are exposed as short arrays, and TurnCard and RiverCard as single shorts; the
        /// interface fixes no array length.
        /// </summary>
        short[] WinningHoleCards { get; }
        string WinningPlayerName { get; }
        decimal WinningPlayerNetAmountWon { get; }
        double WonAmountOnRiverCall { get; }
        bool CalledFlopContinuationBet { get; }
        bool CalledPreflopThreeBet { get; }
        bool CheckCallFlop { get; }
        bool CheckFlop { get; }
        bool CheckFoldFlop { get; }
        bool CheckRaiseFlop { get; }
        bool CheckRaiseFlopOpp { get; }
        string Currency { get; }
        bool DidColdCall { get; }
        bool DidFCBetOOP { get; }
        bool DidFourBet { get; }
        bool DidLimp { get; }
        bool DidOpenRaiseHand { get; }
        bool DidPFR { get; }
        bool DidSqueeze { get; }
        bool DidSqueezeOpp { get; }
        bool DidThreeBet { get; }
        bool DidTurnOverbet { get; }
        bool DidRiverOverbet { get; }
        bool DidVPIP { get; }
        bool FacingFlopContinuationBet { get; }
        bool FacingPreflopFourBet { get; }
        bool FacingPreflopThreeBet { get; }
        bool FacingThreeBet { get; }
        bool FCBetDefActionFold { get; }
        bool FCBetDefOpp { get; }
        bool FCBetOpp { get; }
        bool FCBetOOPOpp { get; }     
        /// <summary>
        /// This is a plain short, not a PositionType, even though Position below uses the enum.
        /// </summary>
        short FirstThreebetPositionType { get; }
        string FlopActionsString { get; }
        short[] FlopCardsAsIntArray { get; }
        bool FlopContinuationBetMade { get; }
        bool FlopContinuationBetPossible { get; }
        bool FlopContinuationBetSuccess { get; }
        bool FlopFacingRaise { get; }
        bool FlopFacingRaiseFold { get; }
        /// <summary>
        /// Each street has a MadeHandType member and a separate int member; MadeHandType values run
        /// from -1 (Unknown) to 162, well within int range.
        /// </summary>
        MadeHandType FlopMadeHandValue { get; }
        int FlopMadeHandValueInt { get; }
        int FlopTotalBetsAndRaises { get; }
        bool FoldFlop { get; }
        bool FoldTurn { get; }
        bool FoldRiver { get; }
        bool FoldedToPreflopThreeBet { get; }
        bool FRaiseDefActionFold { get; }
        bool FRaiseDefOpp { get; }
        bool InPositionOnFlop { get; }
        short[] HoleCardsAsIntArray { get; }
        string HoleCardString { get; }
        /// <summary>
        /// The two cents-based values differ in type: a double here and a long for
        /// EffectiveStackSizeInCents.
        /// </summary>
        double EVDifferenceInCents { get; }
        string EVEquityString { get; } 
        short EquityPCTWhenAllin { get; }   
        /// <summary>
        /// PositionType runs from 0 (NoPositionType) to 6 (BigBlind).
        /// </summary>
        PositionType Position { get; }
        bool POpenOppUTG { get; }
        bool POpenOppHJ { get; }
        bool POpenOppCO { get; }
        bool POpenOppBU { get; }
        bool POpenOppSB { get; }
        bool PRaiseFirstInSB { get; }
        bool PRaiseFirstInCO { get; }
        bool PRaiseFirstInBU { get; }
        bool PRaiseFirstInHJ { get; }
        bool PRaiseFirstInUTG { get; }
        /// <summary>
        /// PreflopActionFacingPlayerType values are not contiguous: 2 and 3 are unassigned, and
        /// BehindLimpers is 7 although it is declared before Raiser (4).
        /// </summary>
        PreflopActionFacingPlayerType PreflopActionFacingPlayer { get; }
        string PreflopActionsString { get; }
        bool RaisedPreflopThreeBet { get; }
        int RaiseFlop { get; }
        int RaiseTurn { get; }
        int RaiseRiver { get; }
        string RiverActionsString { get; }
        short RiverCard { get; }
        bool RiverContinuationBetMade { get; }
        bool RiverContinuationBetPossible { get; }
        MadeHandType RiverMadeHandValue { get; }
        int RiverMadeHandValueInt { get; }
        int RiverTotalBetsAndRaises { get; }
        bool SawFlop { get; }
        bool SawFlopAndWon { get; }
        bool SawRiver { get; }
        bool SawShowdown { get; }
        bool SawShowdownAndWon { get; }
        bool SawTurn { get; }
        bool SBStealFold { get; }
        bool SBStealRaise { get; }
        bool StealAtt { get; }
        bool StealDefOppBB { get; }
        bool StealDefOppSB { get; }
        bool StealOpp { get; }
        /// <summary>
        /// Reading a missing key through the Dictionary indexer throws KeyNotFoundException, so
        /// lookups by filter name should use TryGetValue or ContainsKey.
        /// </summary>
        Dictionary<string, bool> Step8Filters { get; }
        /// <summary>
        /// StreetType runs from 0 (NoStreetType) to 5 (Showdown).
        /// </summary>
        StreetType StreetWentAllIn { get; }
        int StreetWentAllInAsInt { get; }
        bool TCBetOPP { get; }
        bool ThreeBetDefActionCall { get; }
        bool ThreeBetDefOpp { get; }
        bool ThreeBetOpp { get; }
        string TurnActionsString { get; }
        short TurnCard { get; }
        bool TurnContinuationBetMade { get; }
        bool TurnContinuationBetPossible { get; }
        MadeHandType TurnMadeHandValue { get; }
        int TurnMadeHandValueInt { get; }
        int TurnTotalBetsAndRaises { get; }
        bool WonHand { get; }
    }
}
