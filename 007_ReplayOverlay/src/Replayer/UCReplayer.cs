namespace Replayer
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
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
			LoadEntries(null, null);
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
			int lastStreet = 0;
			foreach (SeatEntry line in lines)
				lastStreet = Math.Max(lastStreet, line.dLVR9mZXZ);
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
				if (line.dLVR9mZXZ <= street)
					lstLines.Items.Add(line.Text);
			}
			lstLines.EndUpdate();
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
