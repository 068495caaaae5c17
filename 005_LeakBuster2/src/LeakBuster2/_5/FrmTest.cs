/*
 * Two developer test forms. The first hosts a UCStep8 control and, on load, prepares the shared
 * card images, the language and the database configuration. The second plays fixed videos in a
 * Flash host control when it loads or when its button is clicked.
 */
using System;
using System.Windows.Forms;
using Replayer;
using LeakBuster;
using System.Collections.Concurrent;
using System.Diagnostics;
using Utilities;
using HandHistoryAnalysis;
using Licensing2;
using LeakBuster2._;

namespace LeakBuster2._5
{
    public partial class FrmTest : Form
    {
        public FrmTest()
        {
            InitializeComponent();
        }

        private void FrmTest_Load(object sender, EventArgs e)
        {
            DesignModeGuard.Debugger = true;
            PlayerHandStats.LoadCardImages();

            LicenseState.SetLanguage("Russian");
            // The path is set first so that LoadDatabaseConfig runs with the tester path already
            // in place.
            Mainf.HEMConfigPathForTester = @"testserver.example.databaseConfig.xml";
            Mainf.LoadDatabaseConfig();
        }
    }

    public partial class FrmVideoTest : Form
    {
        public FrmVideoTest()
        {
            // Set before InitializeComponent so it is already on while the child controls are
            // built.
            DesignModeGuard.Debugger = true;
            InitializeComponent();
        }

        private void FrmVideoTest_Load(object sender, EventArgs e)
        {
            String strVideoPath = @"C:\test\Video Coach\2.2 Agression Factor.flv";
            String moduleName = @"Aggression Factor";
            ucTutorAblePlayer1.PlayMovie(strVideoPath , moduleName , false);
        }

        private void btnFullScreenToggle_Click(object sender, EventArgs e)
        {
            string strVideoPath = @"C:\Program Files (x86)\Leak Buster 2.12\LeakBusterNL_2_12\Include\Videos\3.1 Great Expectations.flv";
            string moduleName = @"Great Expectations";
            ucTutorAblePlayer1.PlayMovie(strVideoPath, moduleName, false);
        }
    }
}
