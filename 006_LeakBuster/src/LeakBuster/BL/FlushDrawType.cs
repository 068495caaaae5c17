namespace LeakBuster.BL
{
	public enum FlushDrawType
	{
		/// <summary>
		/// Values from 0 upward are matched by the database logic, so this is the only negative
		/// member.
		/// </summary>
		Unknown = -1,						//Return this if there are no hole cards
		NoFlushDraw = 0,					//Keep these in the same order.
		TwoCardNutFlushDraw = 1,			//If not, then will need to redo the db logic that calculates this value
		TwoCardHighFlushDraw = 2,			//for player_stats_(posttype)
		TwoCardLowFlushDraw = 3,
		OneCardNutFlushDraw = 4,
		OneCardHighFlushDraw = 5,
		OneCardLowFlushDraw = 6,
		/// <summary>
		/// Backdoor draws follow all direct draws, so a value of 7 or more means a backdoor draw.
		/// </summary>
		TwoCardBackdoorNutFlushDraw = 7,
		TwoCardBackdoorFlushDraw = 8,
		OneCardBackDoorNutFlushDraw = 9
	}
}
