/*
 * Builds a Windows Forms panel that lists opponents in an upper grid and, for the selected
 * opponent, each of that opponent's hands in a lower grid. RunAnalysis gets settings from an
 * import dialog and the shared filter dialog, copies them into fields, then calls LoadOpponents on
 * the UI thread while a background worker keeps a wait form centred over the grid. The worker and
 * the UI thread share only the isLoading flag: it is set before the worker starts and cleared when
 * loading ends or fails. Selecting an opponent row rebuilds the hand grid from the Opponent stored
 * in the row's Tag, and double-clicking a hand row opens its replay.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
namespace OpponentViews
{
	internal class OpponentStatsPanel : UserControl
	{
		#region Class Declarations

		/// <summary>
		/// Points to the most recently constructed panel; the constructor overwrites it on each
		/// construction.
		/// </summary>
		static internal OpponentStatsPanel Instance;
		/// <summary>
		/// Read in a loop by the worker in bgw_DoWork; while it stays true the wait form stays
		/// open, so every exit from a load must clear it.
		/// </summary>
		bool isLoading;
		/// <summary>
		/// Chooses which threshold set colours the metric cells: the "1" bounds when true, the "2"
		/// bounds when false. Also passed to GetAllOpponents.
		/// </summary>
		bool primaryOption;
		/// <summary>
		/// Copied from FilterDialog.CashGamesOnly at the start of each analysis and passed on to
		/// GetAllOpponents.
		/// </summary>
		bool filterOption;
		/// <summary>
		/// fromDate and toDate are snapshots of the filter dialog's range, taken when RunAnalysis
		/// runs, so later dialog edits have no effect until the next run.
		/// </summary>
		DateTime fromDate;
		DateTime toDate;
		/// <summary>
		/// Shared by every panel and created once in the static constructor, so it is never null
		/// when RunAnalysis or ShowFilterDialog reads it.
		/// </summary>
		static internal FilterDialogs.DisplayOptions FilterDialog;
		/// <summary>
		/// Kept between runs so that RunAnalysis(true) can reuse the last import settings without
		/// showing the dialog again.
		/// </summary>
		ImportForms.ImportDialog importDialog;
		private System.ComponentModel.IContainer components;
		private GridControls.ResultsGrid dataGridView2;
		private GridControls.ResultsGrid dataGridVOpponents1;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column12;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column13;
		private System.Windows.Forms.DataGridViewImageColumn Column14;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column20;
		private System.Windows.Forms.DataGridViewImageColumn Column15;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column21;
		private System.Windows.Forms.DataGridViewImageColumn Column16;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column22;
		private System.Windows.Forms.DataGridViewImageColumn Column17;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column23;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column24;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column25;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column28;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column30;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column31;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column31b;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column32;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column33;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column34;
		private System.Windows.Forms.DataGridViewImageColumn Column36;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column35;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
		private System.Windows.Forms.Label longTextLabel1;
		#endregion

		#region Basic Methods

		/// <summary>
		/// Both options start as true, so a LoadOpponents call made before any analysis uses the
		/// primary thresholds and the cash-games flag.
		/// </summary>
		public OpponentStatsPanel()
		{
			this.primaryOption = true;
			this.filterOption = true;
			Runtime2.BusyIndicator.Start();
			Runtime2.BusyIndicator.Stop();
			// call designer code
			InitializeComponent();

			// Set after InitializeComponent because the grid exists only once the designer code
			// has run.
			dataGridVOpponents1.CustomStyle = true;
			OpponentStatsPanel.Instance = this;
		}
		/// <summary>
		/// Each header is passed through the Localizer; Column6 also gets an untranslated suffix
		/// appended after translation.
		/// </summary>
		internal void LocalizeHeaders()
		{
			longTextLabel1.Text = Localization.Localizer.Translate(LocalText.StringTable.jJvQsjMKLXY(762772));

			Column1.HeaderText = Localization.Localizer.Translate(LocalText.StringTable.jJvQsjMKLXY(762784));
			Column2.HeaderText = Localization.Localizer.Translate(LocalText.StringTable.jJvQsjMKLXY(762796));
			Column3.HeaderText = Localization.Localizer.Translate(LocalText.StringTable.jJvQsjMKLXY(762808));
			Column4.HeaderText = Localization.Localizer.Translate(LocalText.StringTable.jJvQsjMKLXY(762820));
			Column6.HeaderText = Localization.Localizer.Translate(LocalText.StringTable.jJvQsjMKLXY(762832)) + LocalText.StringTable.jJvQsjMKLXY(762844);

		}
		#endregion
		/// <summary>
		/// Appends one column per name after the five designer columns, giving 41 in all. These 36
		/// names must stay in the same order as the 36 metric values that LoadOpponents adds to
		/// each row. Each call appends again and nothing removes earlier columns.
		/// </summary>
		public void InitializeColumns()
		{
			foreach (string ColumnName in new string[] {LocalText.StringTable.jJvQsjMKLXY(762856),
				LocalText.StringTable.jJvQsjMKLXY(762870),LocalText.StringTable.jJvQsjMKLXY(762882),
				LocalText.StringTable.jJvQsjMKLXY(762914),
				LocalText.StringTable.jJvQsjMKLXY(762928),
				LocalText.StringTable.jJvQsjMKLXY(762958),
				LocalText.StringTable.jJvQsjMKLXY(762982),LocalText.StringTable.jJvQsjMKLXY(762994),
				LocalText.StringTable.jJvQsjMKLXY(763008),LocalText.StringTable.jJvQsjMKLXY(763022),LocalText.StringTable.jJvQsjMKLXY(763036),LocalText.StringTable.jJvQsjMKLXY(763046),LocalText.StringTable.jJvQsjMKLXY(763058),LocalText.StringTable.jJvQsjMKLXY(763080),LocalText.StringTable.jJvQsjMKLXY(763102),LocalText.StringTable.jJvQsjMKLXY(763126),LocalText.StringTable.jJvQsjMKLXY(763150),

				LocalText.StringTable.jJvQsjMKLXY(763190),
				LocalText.StringTable.jJvQsjMKLXY(763214),
				LocalText.StringTable.jJvQsjMKLXY(763252),
				LocalText.StringTable.jJvQsjMKLXY(763294),LocalText.StringTable.jJvQsjMKLXY(763316),
			
				LocalText.StringTable.jJvQsjMKLXY(763344),
			
				LocalText.StringTable.jJvQsjMKLXY(763374),
				LocalText.StringTable.jJvQsjMKLXY(763404),LocalText.StringTable.jJvQsjMKLXY(763434),LocalText.StringTable.jJvQsjMKLXY(763456),
			
				LocalText.StringTable.jJvQsjMKLXY(763516),

				LocalText.StringTable.jJvQsjMKLXY(763562),

				LocalText.StringTable.jJvQsjMKLXY(763598),

				LocalText.StringTable.jJvQsjMKLXY(763634),

				LocalText.StringTable.jJvQsjMKLXY(763670),

				LocalText.StringTable.jJvQsjMKLXY(763706),

				LocalText.StringTable.jJvQsjMKLXY(763750),
				
				LocalText.StringTable.jJvQsjMKLXY(763780),LocalText.StringTable.jJvQsjMKLXY(763812)})
			{
				// Add columns to the opponents grid in sequence 
				dataGridVOpponents1.Columns.Add(ColumnName, ColumnName);
				
			}

			// Applied after the loop, so the added columns size to their content as well as the
			// designer ones.
			for (int i = 0; i < dataGridVOpponents1.Columns.Count; i++)
			{
				dataGridVOpponents1.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			}

			for (int i = 0; i < dataGridView2.Columns.Count; i++)
			{
				dataGridView2.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			}

		}


		/// <summary>
		/// Returns false without loading if the licence is unregistered or the import dialog is
		/// cancelled. With reuseSettings true and an earlier dialog available, it skips the dialog
		/// and reruns with the previous settings.
		/// </summary>
		public bool RunAnalysis(bool reuseSettings)
		{
			if (!Licensing2.LicenseState.Registered)
			{
				return false; }
			if (!reuseSettings || this.importDialog == null)
			{
				this.importDialog = new ImportForms.ImportDialog();
			if (this.importDialog.ShowDialog() != DialogResult.OK)
			{
				return false; }
			}
			// Lets the closed dialog repaint away before the synchronous load starts.
			Application.DoEvents();
			System.ComponentModel.BackgroundWorker bgw = new System.ComponentModel.BackgroundWorker();
			bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(bgw_DoWork);
			// Must be true before RunWorkerAsync; otherwise the worker's loop could see false and
			// close the wait form at once.
			this.isLoading = true;
			// The grid's screen rectangle is computed here on the UI thread and passed as the
			// worker argument, using the panel's width and the grid's height.
			bgw.RunWorkerAsync(new Rectangle(this.PointToScreen(dataGridVOpponents1.Location), new Size(this.Width, dataGridVOpponents1.Height)));
			this.Cursor = Cursors.WaitCursor;
			this.primaryOption = this.importDialog.PrimaryOption;
			this.filterOption = OpponentStatsPanel.FilterDialog.CashGamesOnly;
			this.fromDate = OpponentStatsPanel.FilterDialog.FromDate;
			this.toDate = OpponentStatsPanel.FilterDialog.ToDate;
			// Runs synchronously on the UI thread, so control returns only after both grids are
			// filled or an error has been reported.
			this.LoadOpponents(this.importDialog.OpponentCount);
			this.Cursor = Cursors.Default;
			// Ends the worker's polling loop so that it closes the wait form.
			this.isLoading = false;
			return true;
		}
		/// <summary>
		/// Repeats the last analysis with the stored import dialog, so only the filter settings can
		/// change.
		/// </summary>
		private void ReloadAnalysis()
		{
			this.RunAnalysis(true);
		}

		/// <summary>
		/// A reload happens only when the filter dialog returns OK; a cancel leaves the grids as
		/// they are.
		/// </summary>
		internal void ShowFilterDialog()
		{
			if (FilterDialog.ShowDialog() == DialogResult.OK)
			{
				this.ReloadAnalysis();
			}

		}

		/// <summary>
		/// Runs on a worker thread. It creates and moves a wait form and pumps messages until
		/// isLoading turns false, then closes the form. It polls without sleeping, so it keeps a
		/// core busy for the whole load. It touches none of the panel's controls: the grid's
		/// screen area is read on the UI thread and handed in.
		/// </summary>
		void bgw_DoWork(object sender, DoWorkEventArgs e)
		{
			WaitForms.WaitForm ss = new WaitForms.WaitForm(false);
			Rectangle area = (Rectangle)e.Argument;
			Point pLoc = area.Location;
			// Centres the form on the area. Example: area at (100,200) with size 900x400 and a
			// form of 300x100 gives X = 100+450-150 = 400 and Y = 200+200-50 = 350.
			ss.Location = new Point(pLoc.X + (area.Width / 2) - (ss.Width / 2),
				pLoc.Y + (area.Height / 2) - (ss.Height / 2));
			ss.SetMarquee(true);
			ss.Show();
			ss.Location = new Point(pLoc.X + (area.Width / 2) - (ss.Width / 2),
				pLoc.Y + (area.Height / 2) - (ss.Height / 2));

			while (this.isLoading)
			{
				// Re-centres on each pass using the fixed area given at the start, so only a
				// change in the form's own size moves it.
				ss.Location = new Point(pLoc.X + (area.Width / 2) - (ss.Width / 2),
					pLoc.Y + (area.Height / 2) - (ss.Height / 2));

				Application.DoEvents();
			}
			ss.Close();
		}
		/// <summary>
		/// Fills the opponents grid with one row per opponent: five summary values followed by 36
		/// metric values, each rounded to two places. Every metric at or below zero is shown as 0.
		/// Metric cells outside the outer warning bounds are shaded red.
		/// </summary>
		public void LoadOpponents(int count)
		{
			Logger.Log(LocalText.StringTable.jJvQsjMKLXY(763862) + count.ToString() + LocalText.StringTable.jJvQsjMKLXY(763898) + this.primaryOption.ToString());

			Runtime2.BusyIndicator.Stop();

			try
			{
				string[] metricKeys = Localization.Localizer.ListMetricKeys(false, false);

				// Maps each metric key to its threshold section for the current game kind. A key
				// in metricKeys that is missing here throws KeyNotFoundException, which the catch
				// below reports.
				Dictionary<string, LeakBuster.BL.ConfigSection> metrics = Localization.Localizer.GetPrimaryMetrics(LeakBuster2._5.UCStep1New.GameKind);

				List<LeakBuster2._5.Opponent> opponents = LeakBuster2._5.Opponent.GetAllOpponents(null 
					, count, this.primaryOption, this.filterOption, this.fromDate, this.toDate);

				// Both grids are cleared, so any hand rows from an earlier selection disappear
				// together with the old opponent rows.
				dataGridVOpponents1.Rows.Clear();
				dataGridView2.Rows.Clear();

				foreach (LeakBuster2._5.Opponent opp in opponents)
				{
					PokerHandFilters.HandStatistics2 stats = HandStatistics.HandStatsCalculator.BuildStats(opp.AllHands);

					// The order of these values must match the grid's column order. Index 5 onward
					// holds metrics, and the colouring loop below relies on that offset.
					int rowIndex = dataGridVOpponents1.Rows.Add(new object[] { opp.Name,
				opp.Wins,
				opp.Losses,
				opp.LargestLoss,
				opp.Amount,
				stats.Metric02 <= 0 ? 0 : Math.Round((double)stats.Metric02, 2),
				stats.Metric03 <= 0 ? 0 : Math.Round((double)stats.Metric03, 2),
				stats.Metric04 <= 0 ? 0 : Math.Round((double)stats.Metric04, 2),
				stats.Metric05 <= 0 ? 0 : Math.Round((double)stats.Metric05, 2),
				stats.Metric34 <= 0 ? 0 : Math.Round((double)stats.Metric34, 2),
				stats.Metric08 <= 0 ? 0 : Math.Round((double)stats.Metric08, 2),
				stats.Metric09 <= 0 ? 0 : Math.Round((double)stats.Metric09, 2),
				stats.Metric10 <= 0 ? 0 : Math.Round((double)stats.Metric10, 2),
				stats.Metric12 <= 0 ? 0 : Math.Round((double)stats.Metric12, 2),
				stats.Metric11 <= 0 ? 0 : Math.Round((double)stats.Metric11, 2),
				stats.Metric13 <= 0 ? 0 : Math.Round((double)stats.Metric13, 2),
				stats.Metric14 <= 0 ? 0 : Math.Round((double)stats.Metric14, 2),
				stats.Metric15 <= 0 ? 0 : Math.Round((double)stats.Metric15, 2),
				stats.Metric16 <= 0 ? 0 : Math.Round((double)stats.Metric16, 2),
				stats.Metric17 <= 0 ? 0 : Math.Round((double)stats.Metric17, 2),
				stats.Metric18 <= 0 ? 0 : Math.Round((double)stats.Metric18, 2),
				stats.Metric19 <= 0 ? 0 : Math.Round((double)stats.Metric19, 2),
				stats.Metric20 <= 0 ? 0 : Math.Round((double)stats.Metric20, 2),
				stats.Metric24 <= 0 ? 0 : Math.Round((double)stats.Metric24, 2),
				stats.Metric25 <= 0 ? 0 : Math.Round((double)stats.Metric25, 2),
				stats.Metric26 <= 0 ? 0 : Math.Round((double)stats.Metric26, 2),
				stats.Metric27 <= 0 ? 0 : Math.Round((double)stats.Metric27, 2),
				stats.Metric28 <= 0 ? 0 : Math.Round((double)stats.Metric28, 2),
				stats.Metric29 <= 0 ? 0 : Math.Round((double)stats.Metric29, 2),
				stats.Metric30 <= 0 ? 0 : Math.Round((double)stats.Metric30, 2),
				stats.Metric31 <= 0 ? 0 : Math.Round((double)stats.Metric31, 2),
				stats.Metric32 <= 0 ? 0 : Math.Round((double)stats.Metric32, 2),
				stats.Metric33 <= 0 ? 0 : Math.Round((double)stats.Metric33, 2),
				stats.Metric35 <= 0 ? 0 : Math.Round((double)stats.Metric35, 2),
				stats.Metric36 <= 0 ? 0 : Math.Round((double)stats.Metric36, 2),
				stats.Metric37 <= 0 ? 0 : Math.Round((double)stats.Metric37, 2),
				stats.Metric38 <= 0 ? 0 : Math.Round((double)stats.Metric38, 2),
				stats.Metric21 <= 0 ? 0 : Math.Round((double)stats.Metric21, 2),
				stats.Metric22 <= 0 ? 0 : Math.Round((double)stats.Metric22, 2),
				stats.Metric23 <= 0 ? 0 : Math.Round((double)stats.Metric23, 2),
				stats.Metric39 <= 0 ? 0 : Math.Round((double)stats.Metric39, 2) });

					// Pairs metricKeys[i] with column i + 5 purely by position, so the key order
					// must match the metric order in the row above.
					for (int i = 0; i < metricKeys.Length; i++)
					{
						LeakBuster.BL.ConfigSection metric = metrics[metricKeys[i]];
						double upper;
						double lower;
						double innerUpper;
						double innerLower;
						if (this.primaryOption)
						{
							upper = metric.WrnHigh1;
							lower = metric.WrnLow1;
							innerUpper = metric.OptHigh1;
							innerLower = metric.OptLow1;
						}
						else
						{
							upper = metric.WrnHigh2;
							lower = metric.WrnLow2;
							innerUpper = metric.OptHigh2;
							innerLower = metric.OptLow2;
						}
						// Reads the value back from the cell; it was stored as a rounded double or
						// 0, so parsing it in the current culture matches how ToString wrote it.
						double value = double.Parse(dataGridVOpponents1.Rows[rowIndex].Cells[i + 5].Value.ToString());
						// Three nested tests. A value inside [innerLower, innerUpper] is left
						// alone, and so is one between the inner and outer bounds. Only a value
						// beyond upper or below lower turns red. Example: inner 10–20, outer 5–30:
						// 25 stays plain, 35 and 3 turn red.
						if (!(value <= innerUpper) || !(value >= innerLower))
						{
							if (!(value > innerUpper & value <= upper) && !(value < innerLower & value >= lower))
							{
								if (value > upper || value < lower)
								{
									dataGridVOpponents1.Rows[rowIndex].Cells[i + 5].Style.BackColor = Color.FromArgb(247, 143, 143);
								}
							}
						}
						// The Amount colour, Tag and selection are set once per metric pass. The
						// row's Tag is therefore assigned only when metricKeys has at least one
						// entry, and the selection handler needs that Tag.
						dataGridVOpponents1.Rows[rowIndex].Cells[LocalText.StringTable.jJvQsjMKLXY(763904)].Style.ForeColor = opp.Amount < 0 ? Color.DarkRed : Color.DarkGreen;
						dataGridVOpponents1.Rows[rowIndex].Tag = opp;
						dataGridVOpponents1.Rows[rowIndex].Selected = false;
					}
				}

			}
			catch (Exception ex)
			{
				// Clears the flag so that the wait form closes even after a failed load; the error
				// is reported rather than rethrown.
				this.isLoading = false;
				Diagnostics2.ErrorReporter.Report(ex, LocalText.StringTable.jJvQsjMKLXY(763928));
			}
			Runtime2.BusyIndicator.Start();

			Logger.Log(LocalText.StringTable.jJvQsjMKLXY(763960));
		}

		void dataGridVOpponents1_CellMouseEnter(object sender, DataGridViewCellEventArgs e) 
		{ 
		
		}
		void dataGridVOpponents1_CellMouseLeave(object sender, DataGridViewCellEventArgs e) { }
		/// <summary>
		/// Rebuilds the hand grid from the Opponent in the selected row's Tag. It does nothing when
		/// no row is selected, and a row without an Opponent tag leaves the hand grid empty.
		/// </summary>
		void dataGridVOpponents1_SelectionChanged(object sender, EventArgs e)
		{
			if (dataGridVOpponents1.SelectedRows.Count == 0)
				return;
			try
			{
				dataGridView2.Rows.Clear();
				LeakBuster2._5.Opponent o = dataGridVOpponents1.SelectedRows[0].Tag as LeakBuster2._5.Opponent;
				if (o == null) 
					return;
				Runtime2.BusyIndicator.Stop();
				Image imgCards = null;
				foreach (LeakBuster.BL.HM2PlayerHand hand in o.AllHands)
				{
					// Reads both hole-card entries without a length check, unlike the winning and
					// flop cards below, which fall back to an empty card list.
					imgCards = HandHistoryAnalysis.PlayerHandStats.RenderHand(new string[] { hand.HoleCardsAsIntArray[0].ToString(), hand.HoleCardsAsIntArray[1].ToString() });

					// Winning cards are drawn only when exactly two are present; otherwise
					// RenderHand gets an empty array.
					Image imgWinCards = HandHistoryAnalysis.PlayerHandStats.RenderHand((hand.WinningHoleCards != null && hand.WinningHoleCards.Length == 2)
						?
						new string[] { hand.WinningHoleCards[0].ToString(), hand.WinningHoleCards[1].ToString() }
						:
						new string[] { });

					Image imgFlop = HandHistoryAnalysis.PlayerHandStats.RenderHand((hand.FlopCardsAsIntArray != null && hand.FlopCardsAsIntArray.Length == 3) ?
						new string[] { hand.FlopCardsAsIntArray[0].ToString(), hand.FlopCardsAsIntArray[1].ToString(), hand.FlopCardsAsIntArray[2].ToString() }
						:
						new string[] { });

					Image imgRiver = HandHistoryAnalysis.PlayerHandStats.RenderHand(
					new string[] { hand.RiverCard.ToString() });

					Image imgTurn = HandHistoryAnalysis.PlayerHandStats.RenderHand(new string[] { hand.TurnCard.ToString() });

					string sVsFacingBetType = string.Empty;
					// Turns the preflop situation into a display string; any value not listed
					// gives an empty string.
					switch (hand.PreflopActionFacingPlayer)					{																			
						case LeakBuster.BL.PreflopActionFacingPlayerType.Unopened:
							sVsFacingBetType = LocalText.StringTable.jJvQsjMKLXY(764000);
							break;
						case LeakBuster.BL.PreflopActionFacingPlayerType.Raiser:
							sVsFacingBetType = LocalText.StringTable.jJvQsjMKLXY(764032);
							break;
						case LeakBuster.BL.PreflopActionFacingPlayerType.TwoOrMoreRaisers:
							sVsFacingBetType = LocalText.StringTable.jJvQsjMKLXY(764052);
							break;
						case LeakBuster.BL.PreflopActionFacingPlayerType.FourBet:
							sVsFacingBetType = LocalText.StringTable.jJvQsjMKLXY(764088);
							break;
						case LeakBuster.BL.PreflopActionFacingPlayerType.FiveBet:
							sVsFacingBetType = LocalText.StringTable.jJvQsjMKLXY(764112);
							break;

						default:
							sVsFacingBetType = string.Empty;
							break;

					}
					// Turns the player's position into a short display string; any unlisted
					// position gives an empty string.
					LeakBuster.BL.PositionType position = HandHistoryAnalysis.PlayerHandStats.GetPosition(hand);
					string sPosition = string.Empty;
					switch (position)
					{
						case LeakBuster.BL.PositionType.BigBlind:
							sPosition = LocalText.StringTable.jJvQsjMKLXY(764132);
							break;
						case LeakBuster.BL.PositionType.Cutoff:
							sPosition = LocalText.StringTable.jJvQsjMKLXY(764140);
							break;
						case LeakBuster.BL.PositionType.MiddlePosition:
							sPosition = LocalText.StringTable.jJvQsjMKLXY(764150);
							break;
						case LeakBuster.BL.PositionType.SmallBlind:
							sPosition = LocalText.StringTable.jJvQsjMKLXY(764158);
							break;
						case LeakBuster.BL.PositionType.Button:
							sPosition = LocalText.StringTable.jJvQsjMKLXY(764166);
							break;
						case LeakBuster.BL.PositionType.EarlyPosition:
							sPosition = LocalText.StringTable.jJvQsjMKLXY(764174);
							break;
						default:
							sPosition = string.Empty;
							break;
					}


					// These 21 values follow the order of the designer's 21 hand-grid columns.
					// Images go in at indexes 2, 4, 6, 8 and 19, which are the image columns.
					int rowIndex = dataGridView2.Rows.Add(new object[] { hand.HandTimestamp,
				hand.GameTypeDescription,
				imgCards,
				hand.PreflopActionsString,
				imgFlop,
				hand.FlopActionsString,
				imgTurn,
				hand.TurnActionsString,
				imgRiver,
				hand.RiverActionsString,
				hand.NetAmountWon,
				hand.NetAmountWon / hand.HandBigBlindSize,
				Math.Round((double)hand.EVDifferenceInCents / 100, 2),

				sPosition,
				sVsFacingBetType,
				hand.Action,
				hand.StreetWentAllIn== LeakBuster.BL.StreetType.NoStreetType ? string.Empty : hand.StreetWentAllIn.ToString(),
				
				hand.EVEquityString,
				hand.WinningPlayerName,
				imgWinCards,
				hand.WinningPlayerNetAmountWon});

					// A negative net amount shades the whole row light red; zero or a win shades
					// it green.
					dataGridView2.Rows[rowIndex].DefaultCellStyle.BackColor = hand.NetAmountWon < 0 ? Color.FromArgb(247, 143, 143) : Color.FromArgb(170, 215, 189);

					dataGridView2.Rows[rowIndex].Cells[LocalText.StringTable.jJvQsjMKLXY(764182)].Style.ForeColor = hand.NetAmountWon < 0 ? Color.DarkRed : Color.DarkGreen;
					// The hand is stored on the row so that a double-click can open its replay.
					dataGridView2.Rows[rowIndex].Tag = hand;
					dataGridView2.Rows[rowIndex].Selected = false;
				}
			}
			catch (Exception ex2)
			{
				Diagnostics2.ErrorReporter.Report(ex2, LocalText.StringTable.jJvQsjMKLXY(764206));
			}
			Runtime2.BusyIndicator.Start();
		}

		void dataGridView2_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Row index -1 is the column header, which has no hand behind it.
			if (e.RowIndex == -1)
				return;

			CollectionUtilities.ArrayMatching.ShowHandReplay(dataGridView2.Rows[e.RowIndex].Tag as LeakBuster.BL.HM2PlayerHand);
		}
		/// <summary>
		/// Resets the shared filter dialog only; the grids keep their current rows until the next
		/// analysis.
		/// </summary>
		internal void ClearFilters()
		{
			FilterDialog.Reset();
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);


		}

		#region Component Designer generated code
		/// <summary>
		/// Builds the hand grid, anchored on all four sides so that it stretches with the panel,
		/// and the opponents grid, anchored top, left and right. The label is docked to the bottom.
		/// Only the opponents grid's five summary columns are created here; InitializeColumns adds
		/// the metric columns later.
		/// </summary>
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpponentStatsPanel));
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
			this.longTextLabel1 = new System.Windows.Forms.Label();
			this.dataGridView2 = new GridControls.ResultsGrid();
			this.Column12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column13 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column14 = new System.Windows.Forms.DataGridViewImageColumn();
			this.Column20 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column15 = new System.Windows.Forms.DataGridViewImageColumn();
			this.Column21 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column16 = new System.Windows.Forms.DataGridViewImageColumn();
			this.Column22 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column17 = new System.Windows.Forms.DataGridViewImageColumn();
			this.Column23 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column24 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column25 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column28 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column30 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column31 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column31b = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column32 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column33 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column34 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column36 = new System.Windows.Forms.DataGridViewImageColumn();
			this.Column35 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridVOpponents1 = new GridControls.ResultsGrid();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridVOpponents1)).BeginInit();
			this.SuspendLayout();
			// 
			// longTextLabel1
			// 
			this.longTextLabel1.BackColor = System.Drawing.Color.Transparent;
			this.longTextLabel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.longTextLabel1.Font = new System.Drawing.Font(LocalText.StringTable.jJvQsjMKLXY(764240), 9F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.longTextLabel1.Location = new System.Drawing.Point(0, 603);
			this.longTextLabel1.Margin = new System.Windows.Forms.Padding(0, 0, 20, 0);
			this.longTextLabel1.Name = LocalText.StringTable.jJvQsjMKLXY(764284);
			this.longTextLabel1.Size = new System.Drawing.Size(933, 60);
			this.longTextLabel1.TabIndex = 42;
			this.longTextLabel1.Text = resources.GetString(LocalText.StringTable.jJvQsjMKLXY(764300));
			// 
			// dataGridView2
			// 
			this.dataGridView2.AllowUserToAddRows = false;
			this.dataGridView2.AllowUserToDeleteRows = false;
			this.dataGridView2.AllowUserToResizeColumns = false;
			this.dataGridView2.AllowUserToResizeRows = false;
			this.dataGridView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridView2.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
			this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column12,
            this.Column13,
            this.Column14,
            this.Column20,
            this.Column15,
            this.Column21,
            this.Column16,
            this.Column22,
            this.Column17,
            this.Column23,
            this.Column24,
            this.Column25,
            this.Column28,
            this.Column30,
            this.Column31,
            this.Column31b,
            this.Column32,
            this.Column33,
            this.Column34,
            this.Column36,
            this.Column35});
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.Font = new System.Drawing.Font(LocalText.StringTable.jJvQsjMKLXY(764326), 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridView2.DefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridView2.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(181)))), ((int)(((byte)(205)))));
			this.dataGridView2.HighlightSelectedColumnHeaders = false;
			this.dataGridView2.Location = new System.Drawing.Point(0, 390);
			this.dataGridView2.MultiSelect = false;
			this.dataGridView2.Name = LocalText.StringTable.jJvQsjMKLXY(764370);
			this.dataGridView2.ReadOnly = true;
			this.dataGridView2.RowHeadersVisible = false;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Red;
			this.dataGridView2.RowsDefaultCellStyle = dataGridViewCellStyle2;
			this.dataGridView2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView2.Size = new System.Drawing.Size(930, 210);
			this.dataGridView2.TabIndex = 41;
			this.dataGridView2.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(dataGridView2_CellMouseDoubleClick);
			// 
			// Column12
			// 
			this.Column12.HeaderText = LocalText.StringTable.jJvQsjMKLXY(764388);
			this.Column12.Name = LocalText.StringTable.jJvQsjMKLXY(764400);
			this.Column12.ReadOnly = true;
			// 
			// Column13
			// 
			this.Column13.HeaderText = LocalText.StringTable.jJvQsjMKLXY(764418);
			this.Column13.Name = LocalText.StringTable.jJvQsjMKLXY(764434);
			this.Column13.ReadOnly = true;
			// 
			// Column14
			// 
			this.Column14.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
			dataGridViewCellStyle3.NullValue = resources.GetObject(LocalText.StringTable.jJvQsjMKLXY(764454));
			this.Column14.DefaultCellStyle = dataGridViewCellStyle3;
			this.Column14.HeaderText = LocalText.StringTable.jJvQsjMKLXY(764522);
			this.Column14.Name = LocalText.StringTable.jJvQsjMKLXY(764536);
			this.Column14.ReadOnly = true;
			this.Column14.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.Column14.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.Column14.Width = 5;
			// 
			// Column20
			// 
			this.Column20.HeaderText = string.Empty;
			this.Column20.Name = LocalText.StringTable.jJvQsjMKLXY(764556);
			this.Column20.ReadOnly = true;
			this.Column20.Width = 5;
			// 
			// Column15
			// 
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
			dataGridViewCellStyle4.NullValue = resources.GetObject(LocalText.StringTable.jJvQsjMKLXY(764576));
			this.Column15.DefaultCellStyle = dataGridViewCellStyle4;
			this.Column15.HeaderText = LocalText.StringTable.jJvQsjMKLXY(764644);
			this.Column15.Name = LocalText.StringTable.jJvQsjMKLXY(764656);
			this.Column15.ReadOnly = true;
			this.Column15.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.Column15.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// Column21
			// 
			this.Column21.HeaderText = string.Empty;
			this.Column21.Name = LocalText.StringTable.jJvQsjMKLXY(764676);
			this.Column21.ReadOnly = true;
			this.Column21.Width = 5;
			// 
			// Column16
			// 
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
			dataGridViewCellStyle5.NullValue = resources.GetObject(LocalText.StringTable.jJvQsjMKLXY(764696));
			this.Column16.DefaultCellStyle = dataGridViewCellStyle5;
			this.Column16.HeaderText = LocalText.StringTable.jJvQsjMKLXY(764764);
			this.Column16.Name = LocalText.StringTable.jJvQsjMKLXY(764776);
			this.Column16.ReadOnly = true;
			this.Column16.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.Column16.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// Column22
			// 
			this.Column22.HeaderText = string.Empty;
			this.Column22.Name = LocalText.StringTable.jJvQsjMKLXY(764796);
			this.Column22.ReadOnly = true;
			this.Column22.Width = 5;
			// 
			// Column17
			// 
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
			dataGridViewCellStyle6.NullValue = resources.GetObject(LocalText.StringTable.jJvQsjMKLXY(764816));
			this.Column17.DefaultCellStyle = dataGridViewCellStyle6;
			this.Column17.HeaderText = LocalText.StringTable.jJvQsjMKLXY(764884);
			this.Column17.Name = LocalText.StringTable.jJvQsjMKLXY(764898);
			this.Column17.ReadOnly = true;
			this.Column17.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.Column17.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// Column23
			// 
			this.Column23.HeaderText = string.Empty;
			this.Column23.Name = LocalText.StringTable.jJvQsjMKLXY(764918);
			this.Column23.ReadOnly = true;
			this.Column23.Width = 5;
			// 
			// Column24
			// 
			dataGridViewCellStyle7.Format = LocalText.StringTable.jJvQsjMKLXY(764938);
			this.Column24.DefaultCellStyle = dataGridViewCellStyle7;
			this.Column24.HeaderText = LocalText.StringTable.jJvQsjMKLXY(764952);
			this.Column24.Name = LocalText.StringTable.jJvQsjMKLXY(764958);
			this.Column24.ReadOnly = true;
			// 
			// Column25
			// 
			dataGridViewCellStyle8.Format = LocalText.StringTable.jJvQsjMKLXY(764982);
			this.Column25.DefaultCellStyle = dataGridViewCellStyle8;
			this.Column25.HeaderText = LocalText.StringTable.jJvQsjMKLXY(764994);
			this.Column25.Name = LocalText.StringTable.jJvQsjMKLXY(765004);
			this.Column25.ReadOnly = true;
			// 
			// Column28
			// 
			this.Column28.HeaderText = LocalText.StringTable.jJvQsjMKLXY(765024);
			this.Column28.Name = LocalText.StringTable.jJvQsjMKLXY(765046);
			this.Column28.ReadOnly = true;
			// 
			// Column30
			// 
			this.Column30.HeaderText = LocalText.StringTable.jJvQsjMKLXY(765066);
			this.Column30.Name = LocalText.StringTable.jJvQsjMKLXY(765076);
			this.Column30.ReadOnly = true;
			// 
			// Column31
			// 
			this.Column31.HeaderText = LocalText.StringTable.jJvQsjMKLXY(765096);
			this.Column31.Name = LocalText.StringTable.jJvQsjMKLXY(765128);
			this.Column31.ReadOnly = true;
			// 
			// Column31b
			// 
			this.Column31b.HeaderText = LocalText.StringTable.jJvQsjMKLXY(765148);
			this.Column31b.Name = LocalText.StringTable.jJvQsjMKLXY(765164);
			this.Column31b.ReadOnly = true;
			// 
			// Column32
			// 
			this.Column32.HeaderText = LocalText.StringTable.jJvQsjMKLXY(765184);
			this.Column32.Name = LocalText.StringTable.jJvQsjMKLXY(765200);
			this.Column32.ReadOnly = true;
			// 
			// Column33
			// 
			this.Column33.HeaderText = LocalText.StringTable.jJvQsjMKLXY(765220);
			this.Column33.Name = LocalText.StringTable.jJvQsjMKLXY(765240);
			this.Column33.ReadOnly = true;
			// 
			// Column34
			// 
			this.Column34.HeaderText = LocalText.StringTable.jJvQsjMKLXY(765260);
			this.Column34.Name = LocalText.StringTable.jJvQsjMKLXY(765276);
			this.Column34.ReadOnly = true;
			// 
			// Column36
			// 
			dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
			dataGridViewCellStyle9.NullValue = resources.GetObject(LocalText.StringTable.jJvQsjMKLXY(765296));
			this.Column36.DefaultCellStyle = dataGridViewCellStyle9;
			this.Column36.HeaderText = LocalText.StringTable.jJvQsjMKLXY(765364);
			this.Column36.Name = LocalText.StringTable.jJvQsjMKLXY(765378);
			this.Column36.ReadOnly = true;
			this.Column36.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.Column36.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// Column35
			// 
			this.Column35.HeaderText = LocalText.StringTable.jJvQsjMKLXY(765398);
			this.Column35.Name = LocalText.StringTable.jJvQsjMKLXY(765412);
			this.Column35.ReadOnly = true;
			// 
			// dataGridVOpponents1
			// 
			this.dataGridVOpponents1.AllowUserToAddRows = false;
			this.dataGridVOpponents1.AllowUserToDeleteRows = false;
			this.dataGridVOpponents1.AllowUserToResizeColumns = false;
			this.dataGridVOpponents1.AllowUserToResizeRows = false;
			this.dataGridVOpponents1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridVOpponents1.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
			this.dataGridVOpponents1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridVOpponents1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column6});
			dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle10.Font = new System.Drawing.Font(LocalText.StringTable.jJvQsjMKLXY(765432), 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridVOpponents1.DefaultCellStyle = dataGridViewCellStyle10;
			this.dataGridVOpponents1.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(181)))), ((int)(((byte)(205)))));
			this.dataGridVOpponents1.HighlightSelectedColumnHeaders = false;
			this.dataGridVOpponents1.Location = new System.Drawing.Point(0, 0);
			this.dataGridVOpponents1.MultiSelect = false;
			this.dataGridVOpponents1.Name = LocalText.StringTable.jJvQsjMKLXY(765476);
			this.dataGridVOpponents1.ReadOnly = true;
			this.dataGridVOpponents1.RowHeadersVisible = false;
			dataGridViewCellStyle11.SelectionBackColor = System.Drawing.Color.Red;
			this.dataGridVOpponents1.RowsDefaultCellStyle = dataGridViewCellStyle11;
			this.dataGridVOpponents1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridVOpponents1.Size = new System.Drawing.Size(929, 389);
			this.dataGridVOpponents1.TabIndex = 38;
			this.dataGridVOpponents1.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(dataGridVOpponents1_CellMouseEnter);
			this.dataGridVOpponents1.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(dataGridVOpponents1_CellMouseLeave);
			this.dataGridVOpponents1.SelectionChanged += new System.EventHandler(dataGridVOpponents1_SelectionChanged);
			// 
			// Column1
			// 
			this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			dataGridViewCellStyle12.Font = new System.Drawing.Font(LocalText.StringTable.jJvQsjMKLXY(765502), 8.25F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.Column1.DefaultCellStyle = dataGridViewCellStyle12;
			this.Column1.HeaderText = LocalText.StringTable.jJvQsjMKLXY(765546);
			this.Column1.Name = LocalText.StringTable.jJvQsjMKLXY(765566);
			this.Column1.ReadOnly = true;
			this.Column1.Width = 79;
			// 
			// Column2
			// 
			this.Column2.HeaderText = LocalText.StringTable.jJvQsjMKLXY(765594);
			this.Column2.Name = LocalText.StringTable.jJvQsjMKLXY(765606);
			this.Column2.ReadOnly = true;
			// 
			// Column3
			// 
			this.Column3.HeaderText = LocalText.StringTable.jJvQsjMKLXY(765626);
			this.Column3.Name = LocalText.StringTable.jJvQsjMKLXY(765642);
			this.Column3.ReadOnly = true;
			// 
			// Column4
			// 
			this.Column4.HeaderText = LocalText.StringTable.jJvQsjMKLXY(765666);
			this.Column4.Name = LocalText.StringTable.jJvQsjMKLXY(765694);
			this.Column4.ReadOnly = true;
			// 
			// Column6
			// 
			this.Column6.HeaderText = LocalText.StringTable.jJvQsjMKLXY(765728);
			this.Column6.Name = LocalText.StringTable.jJvQsjMKLXY(765752);
			this.Column6.ReadOnly = true;

			//OpponentStatsPanel
			this.AutoScaleMode = AutoScaleMode.None;
			Controls.Add(this.dataGridView2);
			Controls.Add(this.longTextLabel1);
			Controls.Add(this.dataGridVOpponents1);
			Name = LocalText.StringTable.jJvQsjMKLXY(765776);
			Size = new System.Drawing.Size(933, 663);
			((System.ComponentModel.ISupportInitialize)this.dataGridView2).EndInit();
			((System.ComponentModel.ISupportInitialize)this.dataGridVOpponents1).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs once, before the type's first use, so FilterDialog is available to every instance
		/// and to static callers.
		/// </summary>
		static OpponentStatsPanel()
		{
			OpponentStatsPanel.FilterDialog = new FilterDialogs.DisplayOptions(true, true, true);
		}
	}

}
