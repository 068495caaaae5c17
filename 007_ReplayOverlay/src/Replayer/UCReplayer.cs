/*
 * Turns a standardized hand history into replay lines and players, then shows them street by
 * street. LoadHand parses each ObjectText line into a SeatEntry tagged with the current street and
 * collects one ReplayEntry per named player. LoadEntries stores both lists, sets the remote's
 * range from 0 to the last street, and shows preflop. Each remote press calls ShowStreet, which
 * lists every line up to the chosen street and gives that street to the player panel, so cards
 * shown later stay hidden.
 */
namespace Replayer
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;
	using HHConverters.XmlHands;
	using Formatting;
	using ReplayEvents;
	using ReplayModel;
	using ReplayOverlay;

	/// <summary>
	/// Hand replay: the players and their cards on top, the hand's lines up to the street shown,
	/// and the remote bar that moves from street to street.
	/// </summary>
	public class UCReplayer : UserControl
	{
		private List<SeatEntry> lines = new List<SeatEntry>();
		private List<ReplayEntry> players = new List<ReplayEntry>();
		private Panel pnlPlayers;
		private EntryListPanel entryList;
		private ListBox lstLines;
		private UCNewRemote remote;

		public UCReplayer()
		{
			InitializeComponent();
			remote.ButtonPressed += new EventHandler(remote_ButtonPressed);
			// Starts with no hand, so the lists, the remote and the panels are set before any hand
			// is loaded.
			LoadEntries(null, null);
		}

		/// <summary>
		/// Shows a hand from its standardized history (HM2PlayerHand.GetStandardizedHandHistory: the
		/// converted XmlHand's text, one "ObjectText" line per DetailLine); null shows no hand.
		/// </summary>
		internal void LoadHand(string hh)
		{
			if (hh == null)
			{
				LoadEntries(null, null);
				return;
			}
			List<SeatEntry> hand = new List<SeatEntry>();
			Dictionary<string, ReplayEntry> handPlayers = new Dictionary<string, ReplayEntry>();
			int street = 0;
			// The groups are the action name, the player (empty on deal lines), the amount and the
			// cards; the \r? lets histories with CRLF line ends match.
			foreach (Match m in Regex.Matches(hh, @"^ObjectText\s+= (\w+) Player=(.*) Seat=-?\d+ Stack=\S* Amount=(\S*) Cards=(.*?)\r?$", RegexOptions.Multiline))
			{
				PokerAction action = (PokerAction)Enum.Parse(typeof(PokerAction), m.Groups[1].Value);
				string player = m.Groups[2].Value, amount = m.Groups[3].Value, cards = m.Groups[4].Value;
				SeatEntry.ActionType type = SeatEntry.ActionType.Act;
				switch (action)
				{
					case PokerAction.Seat:
					case PokerAction.PostedSB:
					case PokerAction.PostedBB:
					case PokerAction.PostedBlind:
						type = SeatEntry.ActionType.SecKeyDownDT;
						break;
					case PokerAction.DealingFlop:
					case PokerAction.DealingTurn:
					case PokerAction.DealingRiver:
						// A flop deal sets street to 1, and every later line keeps the street of
						// the last deal until the next one.
						street = action - PokerAction.DealingFlop + 1;
						type = SeatEntry.ActionType.Deal;
						break;
					case PokerAction.DealingDownCards:
					case PokerAction.HeroCards:
						type = SeatEntry.ActionType.Deal;
						break;
					case PokerAction.Shows:
					case PokerAction.Mucks:
					case PokerAction.Wins:
					case PokerAction.Returned:
						type = SeatEntry.ActionType.SecKeyPlayed;
						break;
				}
				// There is one entry per player name, created on the first line that names him.
				if (player != "" && !handPlayers.ContainsKey(player))
					handPlayers[player] = new ReplayEntry { Name = player };
				string[] shown = Regex.Matches(cards, "[2-9TJQKA][cdhs]").Cast<Match>().Select(c => c.Value).ToArray();
				// Only a player's first cards are kept, so a later line showing his cards does not
				// change ShownOn.
				if (player != "" && shown.Length > 0 && handPlayers[player].Cards == null)
				{
					// The hero's cards are known from the start, the others' from the street they are shown on.
					handPlayers[player].Cards = shown;
					handPlayers[player].ShownOn = action == PokerAction.HeroCards ? 0 : street;
					handPlayers[player].IsMarked |= action == PokerAction.HeroCards;
				}
				// For example, player P1 with amount 4 and no cards gives "P1 <action> 4"; a zero
				// amount and empty parts are left out.
				string text = string.Join(" ", new[] { player, action.ToString(), amount == "0" ? "" : amount, CardImages.ToText(shown) }.Where(t => t != ""));
				hand.Add(new SeatEntry(street, type, text));
			}
			LoadEntries(hand, handPlayers.Values.ToList());
		}

		/// <summary>
		/// Shows a hand from its lines and players; null shows an empty replay with the remote
		/// and its numbered panels off.
		/// </summary>
		internal void LoadEntries(List<SeatEntry> hand, List<ReplayEntry> handPlayers)
		{
			remote.StopPlayback();
			lines = hand ?? new List<SeatEntry>();
			players = handPlayers ?? new List<ReplayEntry>();
			remote.SetRemotes(hand);
			// The remote's range ends at the highest street in the lines, and it is 0 when there
			// are no lines.
			int lastStreet = 0;
			foreach (SeatEntry line in lines)
				lastStreet = Math.Max(lastStreet, line.Street);
			remote.MinValue = 0;
			remote.MaxValue = lastStreet;
			remote.CurrentValue = 0;
			ShowStreet(0);
		}

		private void remote_ButtonPressed(object sender, EventArgs e)
		{
			ShowStreet(remote.CurrentValue);
		}

		private void ShowStreet(int street)
		{
			lstLines.BeginUpdate();
			lstLines.Items.Clear();
			foreach (SeatEntry line in lines)
			{
				// Lines add up from street to street: street 2 lists the preflop, flop and turn
				// lines.
				if (line.Street <= street)
					lstLines.Items.Add(line.Text);
			}
			lstLines.EndUpdate();
			// Passing the street lets each ReplayEntry hide cards that are shown on a later
			// street.
			entryList.LoadEntries(new EntryListEventArgs(players, street));
		}

		private void InitializeComponent()
		{
			pnlPlayers = new Panel();
			entryList = new EntryListPanel();
			lstLines = new ListBox();
			remote = new UCNewRemote();
			pnlPlayers.SuspendLayout();
			SuspendLayout();
			// 
			// pnlPlayers
			// 
			pnlPlayers.AutoScroll = true;
			pnlPlayers.BackColor = Color.Black;
			pnlPlayers.Controls.Add(entryList);
			pnlPlayers.Dock = DockStyle.Top;
			pnlPlayers.Name = "pnlPlayers";
			pnlPlayers.Size = new Size(423, 122);
			// 
			// entryList
			// 
			entryList.Location = new Point(0, 0);
			entryList.Name = "entryList";
			// 
			// lstLines
			// 
			lstLines.Dock = DockStyle.Fill;
			lstLines.IntegralHeight = false;
			lstLines.Name = "lstLines";
			// 
			// remote
			// 
			remote.Dock = DockStyle.Bottom;
			remote.Name = "remote";
			// 
			// UCReplayer
			// 
			Controls.Add(lstLines);
			Controls.Add(pnlPlayers);
			Controls.Add(remote);
			Name = "UCReplayer";
			Size = new Size(423, 300);
			pnlPlayers.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
