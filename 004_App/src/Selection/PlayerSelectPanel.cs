/*
 * Menu of labels for choosing which kind of data to show, reported through SelectionMade. Hovering
 * recolours a label's text unless it is highlighted; clicking maps the label to a SeatKind, hides
 * the panel and raises the event; HighlightSeat marks the current choice with a DarkRed
 * background, which the hover handlers check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SeatKind = CardImaging.CardHelper.SeatKind;


namespace Selection {
    internal partial class PlayerSelectPanel : UserControl {


        // constructor
        internal PlayerSelectPanel() {
            InitializeComponent();
        }


        internal event EventHandler SelectionMade;
        void OnMouseEnter(object sender, EventArgs e) {
            Label lbl = sender as Label;
            // The highlighted label keeps its black text instead of taking hover colours.
            if (lbl.BackColor == Color.DarkRed) return;
            lbl.ForeColor = Color.DarkRed;
        }

        void OnMouseLeave(object sender, EventArgs e) {
            Label lbl = sender as Label;
            if (lbl.BackColor == Color.DarkRed) return;
            lbl.ForeColor = Color.White;
        }




        private void OnClicked(object sender, MouseEventArgs e) {
            int particularCount=0;
            SeatKind rdt;


            // Any other wired label, which here is only Risk, opens the count dialog.
            if (sender == lblNet) rdt = SeatKind.RollEq;
            else if (sender == lblLc) rdt = SeatKind.RollRsk;
            else if (sender == LsM) rdt = SeatKind.RollHits;
            else if (sender == rCount) rdt = SeatKind.Qlt;
            else{
                 BestEquityPicker.ValuePickerDialog SeqCntForm= new BestEquityPicker.ValuePickerDialog();
                 // On cancel the method returns without raising SelectionMade, leaving the panel
                 // hidden.
                 this.Hide();
                 if (SeqCntForm.ShowDialog() == DialogResult.OK)
                     {
                         rdt = SeatKind.RollEq_Cnt;
                         particularCount=SeqCntForm.EqCountToShow;
                     }
                 else
	                  return;
            }

            // Subscribers get an object array {SeatKind, count} as sender and null args; count
            // stays 0 except after the dialog.
            if (this.SelectionMade != null)
                this.SelectionMade(new object[] { rdt, particularCount }, null);
            this.Hide();
        }

        internal void HighlightSeat(SeatKind dataType,int eqCount) {
            // first, drop all widgets to their out-of-focus colors
            foreach (Label lbl in new Label[] { lblNet, lblLc, LsM, Risk }) {
                lbl.BackColor = Color.Black;
                lbl.ForeColor = Color.White;
            }
            // The RollEq_Cnt case replaces this caption, e.g. eqCount 5 gives "View best 5
            // equities", so it is restored first.
            Risk.Text="Equity spread";

            // light up the appropriate widget
            Label selectedLabel = null;
            if (dataType == SeatKind.RollEq) selectedLabel = lblNet;
            else if (dataType == SeatKind.RollRsk) selectedLabel = lblLc;
            else if (dataType == SeatKind.RollHits) selectedLabel = LsM;
            else if (dataType == SeatKind.RollEq_Cnt) {
                    selectedLabel = Risk;
                    Risk.Text = "View best " + eqCount.ToString()+ " equities";
                }
            // Kinds with no matching label, such as Qlt, leave no label highlighted.
            if (selectedLabel != null) {
                selectedLabel.BackColor = Color.DarkRed;
                selectedLabel.ForeColor = Color.Black;
            }
        }
    }
}
