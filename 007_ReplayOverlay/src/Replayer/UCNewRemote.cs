/*
 * Shows a playback remote that moves an integer position between MinValue and MaxValue with
 * rewind, previous, play/pause, next and fast-forward picture buttons, plus four numbered panels
 * that jump to entries of a list given through SetRemotes. Every change to the position or its
 * bounds goes through a property setter into UpdateUI, which enables each picture button and picks
 * its normal or gray image. Play takes one step at once, then a one-second timer keeps stepping
 * through the Next path until MaxValue. ButtonPressed tells listeners about each change.
 */
namespace Replayer
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using DevComponents.DotNetBar;
	using Replayer.Properties;

	public class UCNewRemote : UCDPI
	{
		/// <summary>
		/// Each pair is the enabled image followed by the gray one, indexed by a button's Tag, so
		/// the Add order in the constructor must match the Tags 0 to 3.
		/// </summary>
		public List<Image[]> ButtonImages = new List<Image[]>();
		private List<PictureBox> lstButtons;
		private int nCurretValue = 2;
		private int nMaxValue = 5;
		private int nMinValue = 2;
		private List<SeatEntry> m_currentFragments;
		private IContainer components = null;
		private PictureBox picPlayPause;
		private PictureBox picContainer;
		private PictureBox picFF;
		private PictureBox picFR;
		private PictureBox picPrevious;
		private PictureBox picNext;
		private Timer timer;
		private PanelEx picBtnFR;
		private PanelEx picBtnFF;
		private PanelEx picBtnNext;
		private PanelEx picBtnPrevious;

		public UCNewRemote()
		{
			ButtonImages = new List<Image[]>();
			lstButtons = new List<PictureBox>();
			nCurretValue = 2;
			nMaxValue = 5;
			nMinValue = 2;
			components = null;
			InitializeComponent();
			ButtonImages.Add(new Image[] { Resources.pbFR, Resources.fr_gray });
			ButtonImages.Add(new Image[] { Resources.pbPrevious, Resources.previous_gray1 });
			ButtonImages.Add(new Image[] { Resources.next_button, Resources.next_gray1 });
			ButtonImages.Add(new Image[] { Resources.pbFF, Resources.ff_gray });
			lstButtons.Add(picFR);
			lstButtons.Add(picPrevious);
			lstButtons.Add(picNext);
			lstButtons.Add(picFF);
			picFR.Tag = 0;
			picPrevious.Tag = 1;
			picNext.Tag = 2;
			picFF.Tag = 3;
		}

		public event EventHandler ButtonPressed;

		/// <summary>
		/// The setters store values without clamping; only the enabled state of the buttons keeps
		/// steps inside the range.
		/// </summary>
		public int CurrentValue
		{
			get
			{
				return nCurretValue;
			}
			set
			{
				nCurretValue = value;
				UpdateUI();
			}
		}

		public int MaxValue
		{
			get
			{
				return nMaxValue;
			}
			set
			{
				nMaxValue = value;
				UpdateUI();
			}
		}

		public int MinValue
		{
			get
			{
				return nMinValue;
			}
			set
			{
				nMinValue = value;
				UpdateUI();
			}
		}

		/// <summary>
		/// Returns the first match in list order, or null; a null list is searched as an empty one.
		/// </summary>
		internal SeatEntry FindRemote(int nIndex)
		{
			foreach (SeatEntry f in m_currentFragments ?? new List<SeatEntry>())
			{
				if (f.GetActionType() == SeatEntry.ActionType.SecKeyDownDT || f.GetActionType() == SeatEntry.ActionType.SecKeyPlayed)
					continue;
				if (f.Street == nIndex)
					return f;
			}
			return null;
		}

		internal List<SeatEntry> GetRemotes()
		{
			return m_currentFragments;
		}

		internal void SetRemotes(List<SeatEntry> value)
		{
			m_currentFragments = value;
			// Each numbered panel is enabled only while an entry with its number exists; a null
			// list disables all four.
			picBtnFR.Enabled = FindRemote(0) != null;
			picBtnPrevious.Enabled = FindRemote(1) != null;
			picBtnNext.Enabled = FindRemote(2) != null;
			picBtnFF.Enabled = FindRemote(3) != null;
		}

		private void UpdateUI()
		{
			foreach (PictureBox picBox in lstButtons)
			{
				int t = (int)picBox.Tag;
				if (picBox == picFR)
				{
					// With Min 2, Max 5 and Current 2, rewind and previous turn gray while next
					// and fast-forward stay enabled; at Current 5 next, fast-forward and
					// play/pause are disabled.
					picBox.Enabled = CurrentValue != MinValue;
					picBox.Image = ButtonImages[t][picBox.Enabled ? 0 : 1];
				}
				else if (picBox == picPrevious)
				{
					picBox.Enabled = CurrentValue > MinValue;
					picBox.Image = ButtonImages[t][picBox.Enabled ? 0 : 1];
				}
				else if (picBox == picNext)
				{
					picBox.Enabled = CurrentValue < MaxValue;
					picBox.Image = ButtonImages[t][picBox.Enabled ? 0 : 1];
				}
				else if (picBox == picFF)
				{
					picBox.Enabled = CurrentValue != MaxValue;
					picBox.Image = ButtonImages[t][picBox.Enabled ? 0 : 1];
				}
			}

			picPlayPause.Enabled = CurrentValue != MaxValue;
			// While the timer runs and play is still possible, the image is left alone so the
			// pause image set by timer_Tick stays.
			if (!timer.Enabled || !picPlayPause.Enabled)
				picPlayPause.Image = Resources.play;
		}

		private void picFF_MouseEnter(object sender, EventArgs e)
		{
			Cursor = System.Windows.Forms.Cursors.Hand;
		}

		private void picFF_MouseLeave(object sender, EventArgs e)
		{
			Cursor = DefaultCursor;
		}

		private void UCRemote_Load(object sender, EventArgs e)
		{
			UpdateUI();
		}

		/// <summary>
		/// Shared Click handler for all five picture boxes; the sender selects the step.
		/// </summary>
		private void picPlayPause_Click(object sender, EventArgs e)
		{
			if (sender == picFR)
			{
				CurrentValue = MinValue;
			}
			else if (sender == picPrevious)
			{
				CurrentValue--;
			}
			else if (sender == picNext)
			{
				CurrentValue++;
			}
			else if (sender == picFF)
			{
				CurrentValue = MaxValue;
			}

			// A Play press while stopped raises ButtonPressed twice: once from the nested Next
			// step inside timer_Tick and once below.
			if (sender == picPlayPause && !timer.Enabled)
			{
				timer_Tick(null, null);
				timer.Start();
			}
			else
			{
				if (sender == picPlayPause)
				{
					timer.Stop();
				}
				UpdateUI();
			}

			if (ButtonPressed != null)
			{
				// Sender is null here, while the numbered panels pass this, so handlers can tell
				// the two sources apart.
				ButtonPressed(null, null);
			}
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			if (CurrentValue == MaxValue)
			{
				timer.Stop();
				UpdateUI();
				return;
			}
			picPlayPause_Click(picNext, null);
			// Set after the step, because the step's UpdateUI shows the play image while the timer
			// is still stopped on the first tick; a step that reached MaxValue keeps the play image.
			if (picPlayPause.Enabled)
				picPlayPause.Image = Resources.pbPause;
		}

		private void picFR_Click(object sender, EventArgs e)
		{
			// Panels map to numbers 0 to 3, one below their captions "1" to "4"; any other sender
			// searches for 1.
			SeatEntry fragment = FindRemote(sender == picBtnFR ? 0 : sender == picBtnFF ? 3 : sender == picBtnNext ? 2 : 1);
			if (fragment != null)
			{
				// CurrentValue becomes the number that was searched for.
				CurrentValue = fragment.Street;
				UpdateUI();
				if (ButtonPressed != null)
				{
					ButtonPressed(this, null);
				}
			}
		}

		internal void StopPlayback()
		{
			// Only the timer stops; the play/pause image changes at the next UpdateUI.
			timer.Stop();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The picture buttons are children of picContainer, so their locations are relative to it;
		/// the timer belongs to components, which Dispose releases.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			picPlayPause = new PictureBox();
			picContainer = new PictureBox();
			picNext = new PictureBox();
			picFF = new PictureBox();
			picFR = new PictureBox();
			picPrevious = new PictureBox();
			timer = new Timer(components);
			picBtnFR = new PanelEx();
			picBtnFF = new PanelEx();
			picBtnNext = new PanelEx();
			picBtnPrevious = new PanelEx();
			((System.ComponentModel.ISupportInitialize)picPlayPause).BeginInit();
			((System.ComponentModel.ISupportInitialize)picContainer).BeginInit();
			picContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)picNext).BeginInit();
			((System.ComponentModel.ISupportInitialize)picFF).BeginInit();
			((System.ComponentModel.ISupportInitialize)picFR).BeginInit();
			((System.ComponentModel.ISupportInitialize)picPrevious).BeginInit();
			SuspendLayout();
			// 
			// picPlayPause
			// 
			picPlayPause.BackColor = Color.Transparent;
			picPlayPause.Location = new Point(65, 10);
			picPlayPause.Name = "picPlayPause";
			picPlayPause.Size = new Size(21, 19);
			picPlayPause.SizeMode = PictureBoxSizeMode.AutoSize;
			picPlayPause.TabIndex = 3;
			picPlayPause.TabStop = false;
			picPlayPause.Click += new EventHandler(picPlayPause_Click);
			picPlayPause.MouseEnter += new EventHandler(picFF_MouseEnter);
			picPlayPause.MouseLeave += new EventHandler(picFF_MouseLeave);
			// 
			// picContainer
			// 
			picContainer.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			picContainer.BackColor = Color.Transparent;
			picContainer.Controls.Add(picNext);
			picContainer.Controls.Add(picFF);
			picContainer.Controls.Add(picFR);
			picContainer.Controls.Add(picPrevious);
			picContainer.Controls.Add(picPlayPause);
			picContainer.Image = Resources.remote_small;
			picContainer.Location = new Point(263, 0);
			picContainer.Name = "picContainer";
			picContainer.Size = new Size(150, 39);
			picContainer.SizeMode = PictureBoxSizeMode.AutoSize;
			picContainer.TabIndex = 0;
			picContainer.TabStop = false;
			// 
			// picNext
			// 
			picNext.BackColor = Color.Transparent;
			picNext.Location = new Point(96, 13);
			picNext.Name = "picNext";
			picNext.Size = new Size(15, 15);
			picNext.SizeMode = PictureBoxSizeMode.AutoSize;
			picNext.TabIndex = 1;
			picNext.TabStop = false;
			picNext.Click += new EventHandler(picPlayPause_Click);
			picNext.MouseEnter += new EventHandler(picFF_MouseEnter);
			picNext.MouseLeave += new EventHandler(picFF_MouseLeave);
			// 
			// picFF
			// 
			picFF.BackColor = Color.Transparent;
			picFF.Location = new Point(126, 14);
			picFF.Name = "picFF";
			picFF.Size = new Size(19, 13);
			picFF.SizeMode = PictureBoxSizeMode.AutoSize;
			picFF.TabIndex = 2;
			picFF.TabStop = false;
			picFF.Click += new EventHandler(picPlayPause_Click);
			picFF.MouseEnter += new EventHandler(picFF_MouseEnter);
			picFF.MouseLeave += new EventHandler(picFF_MouseLeave);
			// 
			// picFR
			// 
			picFR.BackColor = Color.Transparent;
			picFR.Location = new Point(5, 14);
			picFR.Name = "picFR";
			picFR.Size = new Size(19, 13);
			picFR.SizeMode = PictureBoxSizeMode.AutoSize;
			picFR.TabIndex = 3;
			picFR.TabStop = false;
			picFR.Click += new EventHandler(picPlayPause_Click);
			picFR.MouseEnter += new EventHandler(picFF_MouseEnter);
			picFR.MouseLeave += new EventHandler(picFF_MouseLeave);
			// 
			// picPrevious
			// 
			picPrevious.BackColor = Color.Transparent;
			picPrevious.Location = new Point(37, 13);
			picPrevious.Name = "picPrevious";
			picPrevious.Size = new Size(15, 15);
			picPrevious.SizeMode = PictureBoxSizeMode.AutoSize;
			picPrevious.TabIndex = 2;
			picPrevious.TabStop = false;
			picPrevious.Click += new EventHandler(picPlayPause_Click);
			picPrevious.MouseEnter += new EventHandler(picFF_MouseEnter);
			picPrevious.MouseLeave += new EventHandler(picFF_MouseLeave);
			// 
			// timer
			// 
			timer.Interval = 1000;
			timer.Tick += new EventHandler(timer_Tick);
			// 
			// picBtnFR
			// 
			picBtnFR.CanvasColor = SystemColors.Control;
			picBtnFR.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
			picBtnFR.Location = new Point(8, 10);
			picBtnFR.Name = "picBtnFR";
			picBtnFR.Size = new Size(57, 19);
			picBtnFR.Style.Alignment = StringAlignment.Center;
			picBtnFR.Style.BackColor1.Color = Color.FromArgb(241, 241, 240);
			picBtnFR.Style.BackColor2.Color = Color.WhiteSmoke;
			picBtnFR.Style.Border = eBorderType.SingleLine;
			picBtnFR.Style.BorderColor.Color = Color.DarkRed;
			picBtnFR.Style.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			picBtnFR.Style.ForeColor.Color = Color.Black;
			picBtnFR.Style.GradientAngle = 90;
			picBtnFR.StyleMouseOver.Alignment = StringAlignment.Center;
			picBtnFR.StyleMouseOver.ForeColor.Color = Color.DarkRed;
			picBtnFR.TabIndex = 32;
			picBtnFR.Text = "1";
			picBtnFR.Click += new EventHandler(picFR_Click);
			// 
			// picBtnFF
			// 
			picBtnFF.CanvasColor = SystemColors.Control;
			picBtnFF.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
			picBtnFF.Location = new Point(197, 10);
			picBtnFF.Name = "picBtnFF";
			picBtnFF.Size = new Size(57, 19);
			picBtnFF.Style.Alignment = StringAlignment.Center;
			picBtnFF.Style.BackColor1.Color = Color.FromArgb(241, 241, 240);
			picBtnFF.Style.BackColor2.Color = Color.WhiteSmoke;
			picBtnFF.Style.Border = eBorderType.SingleLine;
			picBtnFF.Style.BorderColor.Color = Color.DarkRed;
			picBtnFF.Style.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			picBtnFF.Style.ForeColor.Color = Color.Black;
			picBtnFF.Style.GradientAngle = 90;
			picBtnFF.StyleMouseOver.Alignment = StringAlignment.Center;
			picBtnFF.StyleMouseOver.ForeColor.Color = Color.DarkRed;
			picBtnFF.TabIndex = 31;
			picBtnFF.Text = "4";
			picBtnFF.Click += new EventHandler(picFR_Click);
			// 
			// picBtnNext
			// 
			picBtnNext.CanvasColor = SystemColors.Control;
			picBtnNext.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
			picBtnNext.Location = new Point(134, 10);
			picBtnNext.Name = "picBtnNext";
			picBtnNext.Size = new Size(57, 19);
			picBtnNext.Style.Alignment = StringAlignment.Center;
			picBtnNext.Style.BackColor1.Color = Color.FromArgb(241, 241, 240);
			picBtnNext.Style.BackColor2.Color = Color.WhiteSmoke;
			picBtnNext.Style.Border = eBorderType.SingleLine;
			picBtnNext.Style.BorderColor.Color = Color.DarkRed;
			picBtnNext.Style.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			picBtnNext.Style.ForeColor.Color = Color.Black;
			picBtnNext.Style.GradientAngle = 90;
			picBtnNext.StyleMouseOver.Alignment = StringAlignment.Center;
			picBtnNext.StyleMouseOver.ForeColor.Color = Color.DarkRed;
			picBtnNext.TabIndex = 30;
			picBtnNext.Text = "3";
			picBtnNext.Click += new EventHandler(picFR_Click);
			// 
			// picBtnPrevious
			// 
			picBtnPrevious.CanvasColor = SystemColors.Control;
			picBtnPrevious.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
			picBtnPrevious.Location = new Point(71, 10);
			picBtnPrevious.Name = "picBtnPrevious";
			picBtnPrevious.Size = new Size(57, 19);
			picBtnPrevious.Style.Alignment = StringAlignment.Center;
			picBtnPrevious.Style.BackColor1.Color = Color.FromArgb(241, 241, 240);
			picBtnPrevious.Style.BackColor2.Color = Color.WhiteSmoke;
			picBtnPrevious.Style.Border = eBorderType.SingleLine;
			picBtnPrevious.Style.BorderColor.Color = Color.DarkRed;
			picBtnPrevious.Style.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			picBtnPrevious.Style.ForeColor.Color = Color.Black;
			picBtnPrevious.Style.GradientAngle = 90;
			picBtnPrevious.StyleMouseOver.Alignment = StringAlignment.Center;
			picBtnPrevious.StyleMouseOver.ForeColor.Color = Color.DarkRed;
			picBtnPrevious.TabIndex = 29;
			picBtnPrevious.Text = "2";
			picBtnPrevious.Click += new EventHandler(picFR_Click);
			// 
			// UCNewRemote
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.None;
			BackColor = Color.Black;
			Controls.Add(picBtnFR);
			Controls.Add(picBtnFF);
			Controls.Add(picBtnNext);
			Controls.Add(picBtnPrevious);
			Controls.Add(picContainer);
			Name = "UCNewRemote";
			Size = new Size(423, 39);
			Load += new EventHandler(UCRemote_Load);
			((System.ComponentModel.ISupportInitialize)picPlayPause).EndInit();
			((System.ComponentModel.ISupportInitialize)picContainer).EndInit();
			picContainer.ResumeLayout(false);
			picContainer.PerformLayout();
			((System.ComponentModel.ISupportInitialize)picNext).EndInit();
			((System.ComponentModel.ISupportInitialize)picFF).EndInit();
			((System.ComponentModel.ISupportInitialize)picFR).EndInit();
			((System.ComponentModel.ISupportInitialize)picPrevious).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
