/*
 * Applies the current promotion to the control by setting the selectedAt and lastRefreshed bounds,
 * showing the range text as a bold title sized by its length, and reloading the view. It also
 * opens a details window and disposes components.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HandAnalysis
{
    internal partial class HandAnalysisControl : UserControl
    {
        #region Private methods

        private void ApplyPromotion()
        {
            // When AllDates is set, the bounds run from a fixed early date to tomorrow instead of
            // the promotion's own dates.
            if (CurrentPromotion.AllDates)
            {
                selectedAt = new DateTime(1970, 1, 10);
                lastRefreshed = DateTime.Today.AddDays(1);

                TitleCaption.Text = CurrentPromotion.RangeText;
            }
            else
            {
                selectedAt = CurrentPromotion.FromDate;
                lastRefreshed = CurrentPromotion.ToDate;


                TitleCaption.Text = CurrentPromotion.RangeText;
            }

            var _length = TitleCaption.Text.Length;
            // Longer captions get a smaller font: under 30 characters gives 7 points, 30 to 39
            // gives 6.5, and 40 or more gives 6.
            TitleCaption.Font = new Font(TitleCaption.Font.FontFamily, _length < 30 ? 7 : _length < 40 ? 6.5f : 6, FontStyle.Bold);

            ReloadView();
        }

        private void OnDetailsClick(object sender, EventArgs e)
        {
            var details = new DetailsForms.DetailsForm();
            details.Show();
            details.ShowContent("Request", "Стандарты Плавности", false);
        }
        private void OnBannerLoad(object sender, EventArgs e)
        {
        }
        #endregion Private methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
