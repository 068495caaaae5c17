/*
 * Converts one card, written as a rank character then a suit character, into a 64-bit mask with a
 * single bit set, and turns a mask back into text. Each suit owns a 16-bit lane, and ranks fill
 * its low 13 bits. Bad input shows a message box and leaves CardMask unchanged.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CardCodec
{
	internal class CardSet
	{
		internal long CardMask;

		internal string CardText;

		private static string SuitChars;

		private static string RankChars;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetCard(string card)
		{
			int rank;
			// The card string needs at least two characters, or indexing throws.
			switch (card[0])
			{
			case 'T':
			case 't':
				rank = 8;
				break;
			case 'J':
			case 'j':
				rank = 9;
				break;
			case 'Q':
			case 'q':
				rank = 10;
				break;
			case 'K':
			case 'k':
				rank = 11;
				break;
			case 'A':
			case 'a':
				rank = 12;
				break;
			default:
				if (card[0] <= '9' && card[0] >= '2')
				{
					// Digits '2' to '9' become 0 to 7, so T to A continue at 8 to 12.
					rank = card[0] - '2';
				}
				else
				{
					MessageBox.Show(StringTable.YRbBRh3si7(0));
					return;
				}
				break;
			}
			int suitOffset;
			switch (card[1])
			{
			case 'C':
			case 'c':
				suitOffset = 0;
				break;
			case 'D':
			case 'd':
				suitOffset = 16;
				break;
			case 'H':
			case 'h':
				suitOffset = 32;
				break;
			case 'S':
			case 's':
				suitOffset = 48;
				break;
			default:
				MessageBox.Show(StringTable.YRbBRh3si7(26));
				return;
			}
			// For example, "Ks" gives bit 48 + 11 = 59.
			CardMask = 1L << (suitOffset + rank);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string Describe()
		{
			// CardText is rebuilt from CardMask on each call.
			CardText = AppendCards(CardMask, string.Empty);
			return CardText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string AppendCards(long mask, string text)
		{
			int suit = 0;
			while (suit < 4)
			{
				for (int rank = 0; rank < 13; rank++)
				{
					if ((mask & 0x1) > 0)
					{
						text = text + RankChars[rank] + SuitChars[suit] + StringTable.YRbBRh3si7(52);
					}
					mask >>= 1;
				}
				// This skips the three unused bits so that each suit starts at a multiple of 16
				// (13 + 3).
				mask >>= 3;
				suit++;
			}
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static CardSet()
		{
			SuitChars = StringTable.YRbBRh3si7(60);
			RankChars = StringTable.YRbBRh3si7(72);
		}
	}
}
