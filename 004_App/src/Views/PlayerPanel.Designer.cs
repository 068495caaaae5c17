using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using DevComponents.DotNetBar;
using JaldaVio.Properties;
using System.Windows.Forms;

namespace Views
{
    partial class PlayerPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        private void InitializeComponent()
        {
            panelGame = new PanelEx();
            labelTournament = new System.Windows.Forms.Label();
            labelName = new System.Windows.Forms.Label();
            pictureKind = new System.Windows.Forms.PictureBox();
            labelValue = new System.Windows.Forms.Label();
            panelGame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureKind)).BeginInit();
            SuspendLayout();
            // 
            // panelGame
            // 
            panelGame.CanvasColor = SystemColors.Control;
            panelGame.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            panelGame.Controls.Add(labelTournament);
            panelGame.Controls.Add(labelName);
            panelGame.Controls.Add(pictureKind);
            panelGame.Controls.Add(labelValue);
            panelGame.Location = new System.Drawing.Point(0, 0);
            panelGame.Name = "pexGameButton";
            panelGame.Size = new System.Drawing.Size(294, 44);
            panelGame.Style.Alignment = StringAlignment.Center;
            panelGame.Style.BackColor1.Color = Color.Black;
            panelGame.Style.BackColor2.Color = Color.Black;
            panelGame.Style.BackgroundImage = Resources.player_Back;
            panelGame.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            panelGame.Style.BorderDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            panelGame.Style.BorderSide = eBorderSide.None;
            panelGame.Style.BorderWidth = 0;
            panelGame.Style.ForeColor.Color = Color.White;
            panelGame.Style.GradientAngle = 90;
            panelGame.TabIndex = 6;
            // 
            // labelTournament
            // 
            labelTournament.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Bold, GraphicsUnit.Point, 0);
            labelTournament.ForeColor = Color.DarkRed;
            labelTournament.Location = new System.Drawing.Point(114, 17);
            labelTournament.Name = "labelX4";
            labelTournament.Size = new System.Drawing.Size(78, 13);
            labelTournament.TabIndex = 5;
            labelTournament.Text = "tournamentName";
            labelTournament.TextAlign = ContentAlignment.MiddleCenter;
            labelTournament.Visible = false;
            // 
            // labelName
            // 
            labelName.AutoSize = true;
            labelName.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Bold, GraphicsUnit.Point, 0);
            labelName.ForeColor = Color.White;
            labelName.Location = new System.Drawing.Point(34, 17);
            labelName.Name = "label1";
            labelName.Size = new System.Drawing.Size(78, 13);
            labelName.TabIndex = 4;
            labelName.Text = "labelX1";
            // 
            // pictureKind
            // 
            pictureKind.Image = Resources.stack;
            pictureKind.Location = new System.Drawing.Point(7, 11);
            pictureKind.Name = "pictureBox1";
            pictureKind.Size = new System.Drawing.Size(24, 24);
            pictureKind.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            pictureKind.TabIndex = 1;
            pictureKind.TabStop = false;
            // 
            // labelValue
            // 
            labelValue.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Bold, GraphicsUnit.Point, 0);
            labelValue.ForeColor = Color.WhiteSmoke;
            labelValue.Location = new System.Drawing.Point(207, 17);
            labelValue.Name = "labelX1";
            labelValue.Size = new System.Drawing.Size(70, 13);
            labelValue.TabIndex = 0;
            labelValue.Text = "05";
            labelValue.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // PlayerPanel
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(panelGame);
            Name = "LBEmbedTitleControl";
            Size = new System.Drawing.Size(294, 45);
            panelGame.ResumeLayout(false);
            panelGame.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureKind)).EndInit();
            ResumeLayout(false);

        }

        #endregion

        private PanelEx panelGame;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.PictureBox pictureKind;
        private System.Windows.Forms.Label labelValue;
        private System.Windows.Forms.Label labelTournament;
    }
}
