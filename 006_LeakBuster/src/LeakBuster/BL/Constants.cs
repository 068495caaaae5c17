using System;

namespace LeakBuster.BL
{
	#region Site Types
	/// <summary>
	/// The Site/room that the player is playing at
	/// Keep same order as BLItems.Poker_Networks
	/// Add additional sites to the end so that DB values don't change
	/// </summary>
	public enum PokerSiteType
	{
		//SpecialValues
		ALL = -100,
		/// <summary>
		/// ALL and NONE are filter sentinels kept well below the real site values, so they cannot
		/// collide with a stored site.
		/// </summary>
		NONE = -99,

		//Normal
		PlayerAlias = -1,
		/// <summary>
		/// Values from here on are stored in the database, so each member must keep its number once
		/// written.
		/// </summary>
		PartyPoker = 0,
		FullTiltPoker,
		PokerStars,
		Prima,
		IPoker,
		Absolute,
		Cryptologic,
		Bodog,
		UltimateBet,
		Ongame,
		Everest,
		/// <summary>
		/// Pacific and Betfair are pinned explicitly, which leaves 11 and 13 unused; members after
		/// Betfair keep counting from 14, so Dracula is 15.
		/// </summary>
		Pacific = 12,
		Betfair = 14,
		Dracula,
		Entraction,
		CakePoker,
		BossNetwork,
		Merge,
		PokerRoom,
		EverLeaf,
		Winamax,
		Barriere,
		WPN,
		CereusNetwork,
		MicroGaming,
		TribecaTablesNetwork,
		YatahayNetwork,
        EnetNetwork,
		
		/// <summary>
		/// Replayer is pinned at 99 so new sites can be appended after EnetNetwork without reaching
		/// it; MAX_SITES must stay above every real site value.
		/// </summary>
		Replayer = 99,
		MAX_SITES = 100
	}
    #endregion
    
    #region Sub Site types
    /// <summary>
    /// Numbering starts at 1, so a zero value means no sub site was set.
    /// </summary>
    public enum SubSiteType
    {
        DotCom = 1,
        DotFr,
        DotIt,
        DotBe,
        DotDe,
        DotEs,
        DotDk,
        DotEe
    }
    #endregion

    #region Street Type
    public enum StreetType
	{
		/// <summary>
		/// Streets are numbered in play order, so comparing values tells which street came first.
		/// </summary>
		NoStreetType = 0,
		Preflop = 1,
		Flop = 2,
		Turn = 3,
		River = 4,
		Showdown = 5
	}
	#endregion

	#region Currencies
	public enum CurrencyType
	{
		//SpecialValues
		Mixed = -3,
		/// <summary>
		/// Mixed and None are special values below Chips so they never clash with a stored
		/// currency.
		/// </summary>
		None = -2,

		Chips = -1,
		USD = 0,	//Keep same order as BLItems.Currencies
		EUR,			//Add additional currencies to the end so that DB values don't change
		GBP,
		SEK
	}
    #endregion

    #region Game type enums
	public enum GameType
	{
		/// <summary>
		/// AllGames is a filter value; the stored game types start at 0 and are counted in
		/// declaration order.
		/// </summary>
		AllGames = -1,
		HoldemNL = 0,				//Keep same order as BLItems.Game_Types
		HoldemPL,					//Add additional Game Types to the end so that DB values don't change
		HoldemFL,
		OmahaNL,
		OmahaPL,
		OmahaFL,
        HoldemNLRush,
        HoldemPLRush,
        HoldemFLRush,
        OmahaNLRush,
        OmahaPLRush,
        OmahaFLRush,
        HoldemNLCAP,
        OmahaHiLoNL,
        OmahaHiLoPL,
        OmahaHiLoFL,
        OmahaHiLoNLRush,
        OmahaHiLoPLRush,
        OmahaHiLoFLRush,
        OmahaPLCAP,
        /// <summary>
        /// AllHoldem and AllOmaha sit in the middle of the stored range, so inserting a type before
        /// them would renumber every later game type.
        /// </summary>
        AllHoldem,
        AllOmaha,
        HoldemNLZoom,
        HoldemPLZoom,
        HoldemFLZoom,
        OmahaNLZoom,
        OmahaPLZoom,
        OmahaFLZoom,
        OmahaHiLowPLZoom,
        OmahaHiLoFLZoom,
        OmahaHiLoNLZoom,
        SevenCardTripleDraw_PL,
        Seven_Card_Stud_PL
	}
    #endregion
}
