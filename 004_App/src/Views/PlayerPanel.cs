/*
 * Shows one measurement in a fixed-size row: the constructor builds the designer controls first,
 * then fills them from the measurement's source name, label, kind and fallback value.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using JaldaVio.Properties;
using MeasurementModels;

namespace Views
{
    internal partial class PlayerPanel : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal PlayerPanel(Measurement e)
        {
            InitializeComponent();
            ShowMeasurement(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]

        private void ShowMeasurement(Measurement e)
        {
            labelName.Text = e.Source.Name;
            labelTournament.Visible = e.Kind != 0;
            pictureKind.Image = (e.Kind == 0 ? Resources.stack : Resources.chip);
            labelTournament.Text = e.Label;
            labelValue.Text = e.Fallback.ToString();
            // A shown label takes the icon's place: the picture hides and the name moves to the
            // picture's left edge at the label's height.
            if (labelTournament.Visible)
            {
                pictureKind.Hide();
                labelName.Location = new Point(pictureKind.Left, labelTournament.Top);
            }
            // Runs after the move above, so a hidden label may still leave the name shifted.
            if (e.Kind == Measurement.MarkerKind.Untitled)
            {
                labelTournament.Hide();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]

        protected override void Dispose(bool e)
        {
            if (e && components != null)
            {
                components.Dispose();
            }
            base.Dispose(e);
        }
    }
}
