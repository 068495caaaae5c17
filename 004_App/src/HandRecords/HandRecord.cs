/*
 * Value struct for one seat's state in a hand: pot, stack and bet amounts, equity, cards, status
 * flags and player name.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace HandRecords
{
	internal struct HandRecord
	{
		public int Seat;
		
		public float Pot;
		
		public float Stack;
		
		public float Bet;
		
		public float Equity;
		
		public Tables.ValueTables.Choice Cards;
		
		public bool IsFolded;
		
		public bool IsAllIn;
		
		public bool IsWinner;
		
		public string PlayerName;
	}
}
