namespace LeakBuster.BL
{
    /// Keep order the same as it corresponds to Step8_StraightDraw
    /// in the 4_Create_Step8_Table.sql file
	public enum StraightDrawType
	{
		/// <summary>
		/// Matched by the database logic for each post type; only Unknown is negative.
		/// </summary>
		Unknown = -1,						//Return this if there are no hole cards
		NoStraightDraw = 0,					//Keep these in the same order.
		TwoCardOpenEndedStraightDraw = 1,	//If not, then will need to redo the db logic that calculates this value
		TwoCardGutshotStraightDraw = 2,		//here for player_stats_(posttype)
		OneCardOpenEndedStraightDraw = 3,
		OneCardGutshotStraightDraw = 4,
		/// <summary>
		/// The backdoor draw comes after every direct draw.
		/// </summary>
		TwoCardBackdoorStraightDraw = 5
	}
	public enum StraightType
	{
		/// <summary>
		/// Gutshot is set to 1, so MadeStraight is 2 and NutStraight is 3.
		/// </summary>
		OpenEnded = 0,
		Gutshot = 1,
		MadeStraight,
		NutStraight
	}
}
