using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LeakBuster2._5;

namespace LeakBuster2._
{
    /// <summary>
    /// The leak-analysis window: the step header above the step screens, one shown at a time.
    /// </summary>
    public class Mainf : Form
    {
        internal static Mainf instance;

        private UCHeader header;
        private Panel stepPanel;
        private readonly Dictionary<int, Control> steps = new Dictionary<int, Control>();

        internal int CurrentStep;

        public Mainf()
        {
            instance = this;
            InitializeComponent();
        }

        // Adds a step screen under its number.
        internal void AddStep(int step, Control screen)
        {
            screen.Dock = DockStyle.Fill;
            screen.Visible = false;
            steps[step] = screen;
            stepPanel.Controls.Add(screen);
        }

        // Shows step N; a step not in the build is not shown.
        internal void ShowStep(int step)
        {
            if (!steps.ContainsKey(step))
            {
                return;
            }
            foreach (KeyValuePair<int, Control> pair in steps)
            {
                pair.Value.Visible = pair.Key == step;
            }
            CurrentStep = step;
        }

        private void InitializeComponent()
        {
            this.header = new UCHeader();
            this.stepPanel = new Panel();
            this.SuspendLayout();
            this.header.Dock = DockStyle.Top;
            this.stepPanel.Dock = DockStyle.Fill;
            this.Controls.Add(this.stepPanel);
            this.Controls.Add(this.header);
            this.ClientSize = new Size(1000, 700);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Leak analysis";
            this.ResumeLayout(false);
        }
    }
}
