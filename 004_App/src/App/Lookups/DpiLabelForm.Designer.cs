using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace App.Lookups
{
    partial class DpiLabelForm : JaldaVio.FrmDPI
    {
        private System.ComponentModel.IContainer components;

        private List<string> CreateItemList()
        {
            return new List<string>(new string[] {
            StringTable.YRbBRh3si7(294482),
            StringTable.YRbBRh3si7(294490),
            StringTable.YRbBRh3si7(294498),
            StringTable.YRbBRh3si7(294506),
            StringTable.YRbBRh3si7(294514),
            StringTable.YRbBRh3si7(294522),
            StringTable.YRbBRh3si7(294530),
            StringTable.YRbBRh3si7(294538),
            StringTable.YRbBRh3si7(294548),
            StringTable.YRbBRh3si7(294558),
            StringTable.YRbBRh3si7(294568),
            StringTable.YRbBRh3si7(294578),
            StringTable.YRbBRh3si7(294588),
            StringTable.YRbBRh3si7(294598),
            StringTable.YRbBRh3si7(294608),
            StringTable.YRbBRh3si7(294618),
            StringTable.YRbBRh3si7(294628),
            StringTable.YRbBRh3si7(294638),
            StringTable.YRbBRh3si7(294648),
            StringTable.YRbBRh3si7(294658),
            StringTable.YRbBRh3si7(294668),
            StringTable.YRbBRh3si7(294678),
            StringTable.YRbBRh3si7(294688),
            StringTable.YRbBRh3si7(294698),
            StringTable.YRbBRh3si7(294708),
            StringTable.YRbBRh3si7(294718),
            StringTable.YRbBRh3si7(294728),
            StringTable.YRbBRh3si7(294738),
            StringTable.YRbBRh3si7(294748),
            StringTable.YRbBRh3si7(294758),
            StringTable.YRbBRh3si7(294768),
            StringTable.YRbBRh3si7(294778),
            StringTable.YRbBRh3si7(294788),
            StringTable.YRbBRh3si7(294798),
            StringTable.YRbBRh3si7(294808),
            StringTable.YRbBRh3si7(294818),
            StringTable.YRbBRh3si7(294828),
            StringTable.YRbBRh3si7(294838),
            StringTable.YRbBRh3si7(294848),
            StringTable.YRbBRh3si7(294858),
            StringTable.YRbBRh3si7(294868),
            StringTable.YRbBRh3si7(294878),
            StringTable.YRbBRh3si7(294888),
            StringTable.YRbBRh3si7(294898),
            StringTable.YRbBRh3si7(294908),
            StringTable.YRbBRh3si7(294918),
            StringTable.YRbBRh3si7(294928),
            StringTable.YRbBRh3si7(294938),
            StringTable.YRbBRh3si7(294948),
            StringTable.YRbBRh3si7(294958),
            StringTable.YRbBRh3si7(294968),
            StringTable.YRbBRh3si7(294978),
            StringTable.YRbBRh3si7(294988),
            StringTable.YRbBRh3si7(294998),
            StringTable.YRbBRh3si7(295008),
            StringTable.YRbBRh3si7(295018),
            StringTable.YRbBRh3si7(295028),
            StringTable.YRbBRh3si7(295038)});
        }

        private void OnOkClicked(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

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
