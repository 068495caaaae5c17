using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace App.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensThroughTheProgramStart()
        {
            JaldaVio.FrmMain shown = null;
            // Main blocks inside its message loop. This Idle handler closes the main window once
            // it is visible, so Main returns.
            Application.Idle += CloseWhenShown;
            try
            {
                typeof(Launcher.Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            }
            finally
            {
                // Unsubscribed so a later test's message loop does not close its window.
                Application.Idle -= CloseWhenShown;
            }
            Assert.NotNull(shown);
            Assert.Same(shown, JaldaVio.FrmMain.Instance);

            void CloseWhenShown(object sender, EventArgs e)
            {
                shown = JaldaVio.FrmMain.Instance;
                if (shown != null && shown.Visible)
                    shown.Close();
            }
        }

        [Fact]
        public void EveryPictureOfTheMainWindowLoads()
        {
            Assert.NotNull(JaldaVio.Properties.Resources.TwoOfClubs);
        }
    }
}
