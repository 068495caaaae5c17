/*
 * Renders a list of NamedIndex values as one dark-red bar series on the designer's ZedGraph
 * control. UpdateChart restyles the pane, turns each entry into a bar of height Index captioned by
 * Key, then recalculates axes, adds value labels and repaints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Models;
using ZedGraph;

namespace Charting {
    internal partial class BarChartControl : UserControl {

        // constructor
        public BarChartControl() {
            InitializeComponent();
        }


        // drawing methods




        internal void UpdateChart(List<NamedIndex> allCombos) {

            GraphPane pane = zedGraphControl1.GraphPane;
            pane.Title.FontSpec.Size = 1;
            pane.XAxis.Title.Text = "Player";
            pane.XAxis.Title.IsVisible = false;
            pane.XAxis.Title.FontSpec.Size = 18;
            pane.XAxis.Type = AxisType.Text;
            pane.YAxis.Title.Text = "";
            pane.YAxis.Title.FontSpec.Size = 10;
            pane.YAxis.Title.IsVisible = false;
            pane.Legend.IsVisible = false;



            PointPairList scatterPointList = new PointPairList();
            List<string> xtics = new List<string>();
            // Entry i becomes a point at x = (i + 1) * 10, y = Index, tagged with Key; three
            // entries give x values 10, 20 and 30. An empty list yields no bars and no captions.
            for (int rCtCounter = 0; rCtCounter < allCombos.Count; rCtCounter++) {
                var combo = allCombos[rCtCounter];
                scatterPointList.Add((rCtCounter + 1) * 10, combo.Index, combo.Key);
                xtics.Add(combo.Key);
            }
            // The text X axis captions bars with these keys in list order.
            pane.XAxis.Scale.TextLabels = xtics.ToArray();

            pane.Fill = new Fill(Color.WhiteSmoke, Color.FromArgb(104, 104, 104), 45.0f);
            pane.Chart.Fill = new Fill(Color.FromArgb(39, 39, 39), Color.FromArgb(12, 12, 12), 45f);

            pane.XAxis.MajorTic.IsBetweenLabels = false;
            pane.XAxis.Scale.FontSpec.Size = 8;
            pane.YAxis.Scale.FontSpec.Size = 8;
            pane.XAxis.Color = Color.White;
            pane.XAxis.Scale.FontSpec.IsBold = true;
            pane.YAxis.Scale.FontSpec.IsBold = true;


            // Bars rise from a zero baseline; the upper limits are left to auto-scaling.
            pane.YAxis.Scale.Min = 0;
            pane.XAxis.Scale.MaxAuto = true;
            pane.YAxis.Scale.MaxAuto = true;

            // Clearing both lists drops earlier bars and value labels, so repeated calls replace
            // the chart instead of stacking onto it.
            pane.CurveList.Clear();
            pane.GraphObjList.Clear();

            var dPnt = pane.AddBar("", scatterPointList, Color.DarkRed);
            dPnt.Bar.Fill = new Fill(Color.DarkRed);

            pane.Legend.IsVisible = false;

            // AxisChange runs before CreateBarLabels so the labels are placed against the newly
            // computed scales.
            this.zedGraphControl1.AxisChange();
            BarItem.CreateBarLabels(pane, true, "", this.Font.FontFamily.Name, (float)20, Color.Black, true, false, false);
            zedGraphControl1.Refresh();
        }
        /// <summary>
        /// Supplies an empty string as the point-value text for every point.
        /// </summary>
        private string zedGraphControl1_PointValueEvent(ZedGraphControl sender, GraphPane pane, CurveItem curve, int iPt) {
            return "";
        }
    }
}
