namespace LeakBuster2._5
{
    partial class FrmVideoTest
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ucTutorAblePlayer1 = new FlashHost.FlashHostControl();
            this.btnFullScreenToggle = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ucTutorAblePlayer1
            // 
            this.ucTutorAblePlayer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucTutorAblePlayer1.Location = new System.Drawing.Point(0, 0);
            this.ucTutorAblePlayer1.Name = "ucTutorAblePlayer1";
            this.ucTutorAblePlayer1.Size = new System.Drawing.Size(697, 449);
            this.ucTutorAblePlayer1.TabIndex = 0;
            // 
            // btnFullScreenToggle
            // 
            this.btnFullScreenToggle.Location = new System.Drawing.Point(0, 12);
            this.btnFullScreenToggle.Name = "btnFullScreenToggle";
            this.btnFullScreenToggle.Size = new System.Drawing.Size(75, 23);
            this.btnFullScreenToggle.TabIndex = 1;
            this.btnFullScreenToggle.Text = "button1";
            this.btnFullScreenToggle.UseVisualStyleBackColor = true;
            this.btnFullScreenToggle.Click += new System.EventHandler(this.btnFullScreenToggle_Click);
            // 
            // FrmVideoTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(697, 449);
            this.Controls.Add(this.btnFullScreenToggle);
            this.Controls.Add(this.ucTutorAblePlayer1);
            this.Name = "FrmVideoTest";
            this.Text = "FrmVideoTest";
            this.Load += new System.EventHandler(this.FrmVideoTest_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private FlashHost.FlashHostControl ucTutorAblePlayer1;
        private System.Windows.Forms.Button btnFullScreenToggle;
    }
}
