using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BitSets;
using Xunit;
using Codec = YTT4t6bOH0L9Grj2Om.CellCodec;

namespace App.Tests
{
    public class KeyTableTests
    {
        private static int Cell(string name) => (int)KeyTable.ParseScript(name);

        [Fact]
        public void ClassNamesMapToTheirHands()
        {
            Assert.Equal(169, KeyTable.ScriptNames.Length);
            Assert.Equal(4, KeyTable.CellMasks[Cell("aks")].Length);
            Assert.Equal(12, KeyTable.CellMasks[Cell("AKo")].Length);
            Assert.Equal(6, KeyTable.GetDecompositionLength(Codec.l0PPPx827N("7c7d")));
            KeyTable single = KeyTable.ParseSingle("KhAh");
            Assert.Equal(Cell("AKs"), (int)Codec.GetIndex(single.Single()));
            Assert.Equal(KeyTable.GeneralCategory.Offsuit, KeyTable.GetCategory(Codec.l0PPPx827N("2c7d")));
            // "22" to "55" is one closed run of cells, whichever end comes first.
            Assert.Equal(24, KeyTable.BetweenCells(KeyTable.ParseScript("55"), KeyTable.ParseScript("22")).Count());
            Assert.Equal(169, KeyTable.DeduplicateByBucket(KeyTable.GetUniverse()).Count());
        }

        [Fact]
        public void NotationThroughTheAliasTableStopsAtItsHiddenStrings()
        {
            Assert.Equal(-1, KeyTable.ComputeIndex("A"));
            Assert.Throws<KeyNotFoundException>(() => KeyTable.ComputeIndex("AK"));
            Assert.Throws<KeyNotFoundException>(() => KeyTable.ParseCell("AK*"));
        }

        [Fact]
        public void SetOperatorsCombineHands()
        {
            KeyTable pairs = KeyTable.GetPairs(), hearts = KeyTable.GetHearts();
            Assert.Equal(1326, KeyTable.GetUniverse().Count());
            Assert.Equal(78, pairs.Count());
            Assert.Empty(pairs & hearts);
            Assert.Equal(156, (pairs | hearts).Count());
            Assert.Equal(1326 - 78, (!pairs).Count());
            // Subtracting a card removes every hand that holds it: the three AA hands with Ah.
            Assert.Equal(75, (pairs - Codec.l0PPPx827N("Ah")).Count());
            Assert.True(pairs == new KeyTable(pairs.Reverse().ToArray()));
            Assert.True(pairs != hearts);
            Assert.Equal(new[] { Codec.l0PPPx827N("AhKh") }, KeyTable.FirstOfEachCell(Codec.l0PPPx827N("AhKh"), 0).ToArray());
            // Suited cells with the Ah and without the Kh: AQs down to A2s.
            Assert.Equal(11, KeyTable.FirstOfEachCell(Codec.l0PPPx827N("Ah"), Codec.l0PPPx827N("Kh")).Count(h => KeyTable.GetCategory(h) == KeyTable.GeneralCategory.Suited));
        }
    }

    public class CardCodecTests
    {
        [Fact]
        public void CardRoundTripsThroughItsMask()
        {
            var card = new CardCodec.CardSet();
            card.SetCard("Ah");
            Assert.Equal(1L << 44, card.CardMask);
            // The rank and suit characters are hidden strings: "4d" comes back as rank 2 and suit 1 of them.
            card.SetCard("4d");
            Assert.Equal(1L << 18, card.CardMask);
            Assert.Equal("" + StringTable.YRbBRh3si7(72)[2] + StringTable.YRbBRh3si7(60)[1] + StringTable.YRbBRh3si7(52), card.Describe());
        }
    }

    public class ErrorDialogTests
    {
        [Fact]
        public void ShowErrorDisplaysAndLogsTheException()
        {
            var error = new InvalidOperationException("hand could not be read");
            string shown = null;
            EventHandler closeWhenShown = (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is ErrorReporting.ExceptionDialog && form.Visible)
                    {
                        shown = form.Controls["txtExceptionDetail"].Text;
                        form.Close();
                        return;
                    }
                }
            };
            Application.Idle += closeWhenShown;
            try
            {
                ErrorReporting.ExceptionDialog.ShowError(error);
            }
            finally
            {
                Application.Idle -= closeWhenShown;
            }
            Assert.Contains("hand could not be read", shown);
            Assert.Contains(shown, ErrorLog.TempList);
        }
    }
}
