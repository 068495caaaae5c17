namespace Selection {
    partial class PlayerSelectPanel {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.lblNet = new System.Windows.Forms.Label();
            this.lblLc = new System.Windows.Forms.Label();
            this.LsM = new System.Windows.Forms.Label();
            this.Risk = new System.Windows.Forms.Label();
            this.rCount = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblNet
            // 
            this.lblNet.BackColor = System.Drawing.Color.Transparent;
            this.lblNet.Font = new System.Drawing.Font("Calibri", 6.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNet.ForeColor = System.Drawing.Color.White;
            this.lblNet.Location = new System.Drawing.Point(0, -2);
            this.lblNet.Name = "lblNet";
            this.lblNet.Size = new System.Drawing.Size(124, 16);
            this.lblNet.TabIndex = 0;
            this.lblNet.Text = "View All Equities";
            this.lblNet.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblNet.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            this.lblNet.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnClicked);
            this.lblNet.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            // 
            // lblLc
            // 
            this.lblLc.BackColor = System.Drawing.Color.Transparent;
            this.lblLc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLc.Font = new System.Drawing.Font("Calibri", 6.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLc.ForeColor = System.Drawing.Color.White;
            this.lblLc.Location = new System.Drawing.Point(-1, 13);
            this.lblLc.Name = "lblLc";
            this.lblLc.Size = new System.Drawing.Size(125, 15);
            this.lblLc.TabIndex = 1;
            this.lblLc.Text = "View All Risks";
            this.lblLc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblLc.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            this.lblLc.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnClicked);
            this.lblLc.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            // 
            // LsM
            // 
            this.LsM.BackColor = System.Drawing.Color.Transparent;
            this.LsM.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LsM.Font = new System.Drawing.Font("Calibri", 6.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LsM.ForeColor = System.Drawing.Color.White;
            this.LsM.Location = new System.Drawing.Point(-1, 27);
            this.LsM.Name = "LsM";
            this.LsM.Size = new System.Drawing.Size(124, 15);
            this.LsM.TabIndex = 2;
            this.LsM.Text = "View All Roll Options";
            this.LsM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LsM.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            this.LsM.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnClicked);
            this.LsM.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            // 
            // Risk
            // 
            this.Risk.BackColor = System.Drawing.Color.Transparent;
            this.Risk.Font = new System.Drawing.Font("Calibri", 6.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Risk.ForeColor = System.Drawing.Color.White;
            this.Risk.Location = new System.Drawing.Point(0, 55);
            this.Risk.Name = "Risk";
            this.Risk.Size = new System.Drawing.Size(123, 17);
            this.Risk.TabIndex = 3;
            this.Risk.Text = "Equity spread";
            this.Risk.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Risk.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            this.Risk.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnClicked);
            this.Risk.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            // 
            // rCount
            // 
            this.rCount.BackColor = System.Drawing.Color.Transparent;
            this.rCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rCount.Font = new System.Drawing.Font("Calibri", 6.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rCount.ForeColor = System.Drawing.Color.White;
            this.rCount.Location = new System.Drawing.Point(-1, 41);
            this.rCount.Name = "rCount";
            this.rCount.Size = new System.Drawing.Size(124, 15);
            this.rCount.TabIndex = 4;
            this.rCount.Text = "View all hit overlap";
            this.rCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rCount.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            this.rCount.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnClicked);
            this.rCount.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            // 
            // IrScreenGraphWidget
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::JaldaVio.Properties.Resources.player_Back;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.rCount);
            this.Controls.Add(this.LsM);
            this.Controls.Add(this.lblLc);
            this.Controls.Add(this.lblNet);
            this.Controls.Add(this.Risk);
            this.Name = "IrScreenGraphWidget";
            this.Size = new System.Drawing.Size(123, 71);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblNet;
        private System.Windows.Forms.Label lblLc;
        private System.Windows.Forms.Label LsM;
        private System.Windows.Forms.Label Risk;
        private System.Windows.Forms.Label rCount;
    }
}
