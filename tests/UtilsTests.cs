/*
 * Checks a batch of helpers that need no database: tax id building with its Verhoeff check digit,
 * Persian calendar conversion and validation, two custom controls, saved grid column layouts, the
 * size limit of the debug log and the texts made from errors. The assembly attribute below turns
 * off parallel test runs, so tests that touch shared files such as the log and the grid-size
 * folder run one at a time.
 */
using System;
using System.IO;
using System.Windows.Forms;
using TstJWS.Components;
using TstJWS.MoadianLib.ErrorHandling;
using TstJWS.MoadianLib.Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TstJWS.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void TaxIdJoinsMemoryIdDaySerialAndVerhoeffDigit()
        {
            TaxIdProvider provider = new TaxIdProvider(new VerhoeffAlgorithm());
            // The expected id is fixed for this memory id, number and UTC day, so any change in
            // how the parts are joined or checked shows up here.
            Assert.Equal("A1121604C29000000001A7", provider.GenerateTaxId("A11216", 26, new DateTime(2023, 5, 20, 0, 0, 0, DateTimeKind.Utc)));

            VerhoeffAlgorithm verhoeff = new VerhoeffAlgorithm();
            // The check digit makes the whole string "2363" valid. Changing the last digit breaks
            // it. So does swapping adjacent digits, which is the kind of error the Verhoeff scheme
            // catches.
            Assert.Equal("3", verhoeff.GenerateCheckDigit("236"));
            Assert.True(verhoeff.ValidateCheckDigit("2363"));
            Assert.False(verhoeff.ValidateCheckDigit("2364"));
            Assert.False(verhoeff.ValidateCheckDigit("2633"));
        }

        [Fact]
        public void PersianDateConvertsBothWaysAndCountsDays()
        {
            PersianDate date = new PersianDate("1402/01/01");
            Assert.Equal(new DateTime(2023, 3, 21), date.getDateTime());
            // Going back one day from the first of 1402 gives the 29th of month 12, so 1401 is
            // expected to be a common year.
            Assert.Equal("1401/12/29", date.subDays(1).ToString());
            // Month 1 has 31 days, so 31 days on lands on the first of month 2; simpleStr drops
            // the separators.
            Assert.Equal("14020201", date.addDays(31).simpleStr());
            Assert.Equal(31, date.addDays(31).diff(date));
            // diff is expected to give 0, not a negative count, when its argument is the later
            // date.
            Assert.Equal(0, date.diff(date.addDays(3)));
            Assert.Equal(new DateTime(2023, 5, 20, 10, 15, 20), PersianDate.persianToDateTime("1402/02/30 10:15:20"));
            Assert.Equal("1402/02/30", PersianDate.addSeparator("14020230"));
            Assert.True(new PersianDate(1403, 1, 1).isLeapYear());
            // The 33-year cycle: 1408 is leap though 1407 has the year mod 4 of 1403.
            Assert.False(new PersianDate(1407, 1, 1).isLeapYear());
            Assert.True(new PersianDate(1408, 1, 1).isLeapYear());
        }

        [Fact]
        public void PersianDateRefusesADayTheMonthLacks()
        {
            // Months 7 to 12 have at most 30 days, so day 31 of month 7 is refused like month 13,
            // while a non-digit year fails earlier, at number parsing.
            Assert.Throws<DateException>(() => new PersianDate(1402, 7, 31));
            Assert.Throws<DateException>(() => new PersianDate("1402/13/01"));
            Assert.Throws<FormatException>(() => new PersianDate("140x/01/01"));
        }

        [Fact]
        public void HintTextBoxShowsItsHintUntilTextIsTyped()
        {
            using (Form form = new Form())
            {
                HintTextBox box = new HintTextBox { HintText = "mobile" };
                form.Controls.Add(box);
                // With no real text the box shows the hint, but RealText stays empty.
                Assert.Equal("mobile", box.Text);
                Assert.Equal("", box.RealText);

                box.RealText = "0912";
                Assert.Equal("0912", box.Text);
                Assert.Equal("0912", box.RealText);

                // Text equal to the hint counts as no text, so RealText stays empty and the gray
                // hint colour returns.
                box.RealText = "mobile";
                Assert.Equal("", box.RealText);
                Assert.Equal(System.Drawing.Color.Gray, box.ForeColor);
            }
        }

        [Fact]
        public void ChipButtonTogglesOnEachClick()
        {
            using (Form form = new Form())
            {
                ChipButton chip = new ChipButton();
                form.Controls.Add(chip);
                // The form is shown first because PerformClick raises Click only on a control that
                // can be selected.
                form.Show();
                chip.PerformClick();
                Assert.True(chip.Pressed);
                Assert.NotNull(chip.Image);
                chip.PerformClick();
                Assert.False(chip.Pressed);
                Assert.Null(chip.Image);
            }
        }

        [Fact]
        public void GridColumnLayoutIsSavedAndRestoredPerFormAndGrid()
        {
            using (Form form = new Form { Name = "FrmLayoutTest" })
            {
                DataGridView grid = new DataGridView { Name = "Grid1" };
                form.Controls.Add(grid);
                grid.Columns.Add("faknum", "faknum");
                grid.Columns.Add("kind", "kind");
                grid.Columns["faknum"].Width = 150;
                grid.Columns["kind"].Visible = false;
                GridViewColumnManager.SaveToFile(grid);

                grid.Columns["faknum"].Width = 60;
                grid.Columns["kind"].Visible = true;
                GridViewColumnManager.LoadFromFile(grid);
                Assert.Equal(150, grid.Columns["faknum"].Width);
                Assert.False(grid.Columns["kind"].Visible);
                // The layout file is named after the form and the grid, joined by an underscore.
                Assert.True(File.Exists(DirectoryMng.GetGridSizesFolder() + "FrmLayoutTest_Grid1"));
            }
        }

        [Fact]
        public void DebugLogIsAppendedThenDroppedPastFiveMegabytes()
        {
            string log = DirectoryMng.GetAppPath() + "log.txt";
            DebugMng.debug("first entry");
            DebugMng.debug(System.Text.Encoding.UTF8.GetBytes("دوم"));
            string text = File.ReadAllText(log);
            Assert.Contains("first entry" + Environment.NewLine, text);
            Assert.Contains("دوم", text);

            // A small log survives cleaning; the added 5,000,001 characters push it past the
            // limit, so the next cleaning deletes it.
            DebugMng.CleanDebugFile();
            Assert.True(File.Exists(log));
            File.AppendAllText(log, new string('x', 5000001));
            DebugMng.CleanDebugFile();
            Assert.False(File.Exists(log));
        }

        [Fact]
        public void ErrorTextsGuideTheUserOrPassTheMessageOn()
        {
            // A null error gives the text "NULL" instead of throwing.
            Assert.Equal("NULL", MoadianLib.MoadianErrHandler.AnalyseError(null));
            // An unreachable-server message gets a connection hint put before it, while a database
            // error below passes through unchanged.
            Assert.StartsWith("لطفااتصال به اینترنت را بررسی نمایید.\nServer Unavailable",
                MoadianLib.MoadianErrHandler.AnalyseError(new Exception("Server Unavailable")));
            Assert.Equal("Violation of PRIMARY KEY constraint 'PK_faktor01'",
                MoadianLib.MoadianErrHandler.AnalyseError(new Exception("Violation of PRIMARY KEY constraint 'PK_faktor01'")));
        }
    }
}
