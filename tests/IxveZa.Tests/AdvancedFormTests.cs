/*
 * These tests run the dialog on the test thread. The constructor deletes the settings key and
 * sends Console.Out to a StringWriter. Save seeds registry values, and Open shows the form and
 * pumps its messages. Find looks up controls by name, and Click answers any other open form with a
 * timer. Each test then checks the engine getters, the controls, the registry key or the captured
 * output, and Dispose puts the console back.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// The engine and the registry key are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IxveZa.Tests
{
    /// <summary>
    /// Drives the "Advanced" dialog as the program does: shown with its events run, its controls
    /// set and its buttons clicked. Each test starts from a deleted settings key; what the engine
    /// was sent is read from Console.Out.
    /// </summary>
    public class AdvancedFormTests : IDisposable
    {
        private const string szKey = "Software\\GARTEDOR\\IxveZa";
        /// <summary>
        /// Kept from before the constructor's SetOut, so Dispose can put the real console back.
        /// </summary>
        private readonly TextWriter consoleOut = Console.Out;
        /// <summary>
        /// Collects all console output while a test runs. Tests search it for call text such as
        /// "DigitizeEngine.SetInches(200)".
        /// </summary>
        private readonly StringWriter sent = new StringWriter();
        private AdvancedForm form;

        public AdvancedFormTests()
        {
            // With false, a missing key raises no error. Every test starts without saved settings,
            // and the Cancel test depends on the key still being absent.
            Registry.CurrentUser.DeleteSubKeyTree(szKey, false);
            Console.SetOut(sent);
        }

        public void Dispose()
        {
            Console.SetOut(consoleOut);
            // The field is null if a test failed before Open. When a test opens the form twice,
            // only the last form is disposed here.
            if (form != null) form.Dispose();
        }

        /// <summary>
        /// Takes name/value pairs, so an odd count reads past the end and throws. SetValue picks
        /// the kind from the value: an int is stored as a DWORD and a bool as the string "True" or
        /// "False".
        /// </summary>
        private static void Save(params object[] nameValues)
        {
            using (RegistryKey rKey = Registry.CurrentUser.CreateSubKey(szKey))
            {
                for (int i = 0; i < nameValues.Length; i += 2)
                    rKey.SetValue((string)nameValues[i], nameValues[i + 1]);
            }
        }

        private void Open()
        {
            form = new AdvancedForm();
            form.Show();
            // Show does not block, so DoEvents runs the queued messages, including the load
            // handlers, before the test reads anything.
            Application.DoEvents();
        }

        private T Find<T>(string szName) where T : Control
        {
            // Searches nested containers too. It throws if no control has the name or if the
            // control has another type.
            return (T)form.Controls.Find(szName, true)[0];
        }

        // Clicks the dialog's button szName, and szAnswer on each dialog or message box it opens.
        private void Click(string szName, string szAnswer)
        {
            // A Windows Forms timer ticks on this thread through the message loop. It still fires
            // while PerformClick waits inside a modal loop, scanning Application.OpenForms every
            // 100 ms.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form dialog in Application.OpenForms)
                        if (dialog != form)
                            foreach (Control button in dialog.Controls)
                                if (button is Button && button.Text == szAnswer)
                                {
                                    ((Button)button).PerformClick();
                                    // Only one button is clicked per tick. The timer keeps
                                    // running, so a later dialog is answered on a later tick.
                                    return;
                                }
                };
                // Started before the click, because PerformClick does not return while a modal
                // dialog is open.
                timer.Start();
                // When PerformClick returns, the using block disposes the timer and the ticks
                // stop.
                Find<Button>(szName).PerformClick();
            }
        }

        [Fact]
        public void OpenWithSavedSettings_PutsThemIntoEngineAndControls()
        {
            Save("LUTIndex", 1, "12BitHigh", true, "WhiteIsZero", true, "InvertDisplay", true,
                 "FileDir", "/tmp/saved scans", "TkLogging", true, "DSMode", true);
            Open();

            // A new engine instance still reports what the form set, so the engine state is
            // shared.
            DigitizeEngine DE = new DigitizeEngine();
            Assert.Equal(1, DE.GetScanLUTIndex());
            Assert.True(DE.Get12BitHigh() && DE.GetWhiteIsZero() && DE.GetInvertDisplay());
            Assert.True(DE.GetToolkitLog() && DE.GetDSMode());
            Assert.Equal("/tmp/saved scans", DE.GetFolderName());
            // The saved LUTIndex 1 appears as the combo text "Linear".
            Assert.Equal("Linear", Find<ComboBox>("cbxLut").Text);
            Assert.Equal("/tmp/saved scans", Find<TextBox>("tbxImgFolder").Text);
            foreach (string szName in new[] { "ckb12BitHigh", "ckbWhiteIsZero", "ckbInvertDisplay", "ckbToolkitLog", "ckbDSMode" })
                Assert.True(Find<CheckBox>(szName).Checked, szName);
        }

        [Fact]
        public void OpenWithOtherDigitizerModel_ResetsLutBitsFolderAndLogging()
        {
            // A DigitizerModel other than the one the dialog expects makes it reset its settings
            // instead of applying them.
            Save("DigitizerModel", 7, "LUTIndex", 1, "12BitHigh", true, "WhiteIsZero", true,
                 "FileDir", "/tmp/other model", "TkLogging", true);
            Open();

            DigitizeEngine DE = new DigitizeEngine();
            Assert.Equal(0, Find<ComboBox>("cbxLut").SelectedIndex);
            Assert.Equal(0, DE.GetScanLUTIndex());
            Assert.False(Find<CheckBox>("ckb12BitHigh").Checked);
            Assert.False(Find<CheckBox>("ckbToolkitLog").Checked);
            // The folder box falls back to a fixed default instead of the saved folder.
            Assert.Equal("C:\\GARTEDOR Images\\", Find<TextBox>("tbxImgFolder").Text);
            // The saved settings are not applied: the rest keeps its state.
            Assert.False(Find<CheckBox>("ckbWhiteIsZero").Checked);
            Assert.NotEqual("/tmp/other model", DE.GetFolderName());
        }

        [Fact]
        public void ChangingLutAndCheckboxes_ReachesEngineAtOnce()
        {
            Open();
            ComboBox cbxLut = Find<ComboBox>("cbxLut");
            // No key: the controls keep their designer defaults.
            Assert.Equal(-1, cbxLut.SelectedIndex);
            Assert.Equal("", Find<TextBox>("tbxImgFolder").Text);

            DigitizeEngine DE = new DigitizeEngine();
            // Setting SelectedIndex runs the change handler at once, so the engine changes before
            // OK is clicked.
            cbxLut.SelectedIndex = 1;
            Assert.Equal(1, DE.GetScanLUTIndex());
            cbxLut.SelectedIndex = 0;
            Assert.Equal(0, DE.GetScanLUTIndex());

            // Pairs each control name with its engine getter. The name is also the assert message,
            // so a failure names the box.
            var checkBoxes = new[]
            {
                Tuple.Create("ckb12BitHigh", (Func<bool>)DE.Get12BitHigh),
                Tuple.Create("ckbWhiteIsZero", (Func<bool>)DE.GetWhiteIsZero),
                Tuple.Create("ckbInvertDisplay", (Func<bool>)DE.GetInvertDisplay),
                Tuple.Create("ckbToolkitLog", (Func<bool>)DE.GetToolkitLog),
                Tuple.Create("ckbDSMode", (Func<bool>)DE.GetDSMode),
            };
            foreach (var checkBox in checkBoxes)
            {
                // Each box is turned on and then off, so both directions must reach the engine.
                Find<CheckBox>(checkBox.Item1).Checked = true;
                Assert.True(checkBox.Item2(), checkBox.Item1);
                Find<CheckBox>(checkBox.Item1).Checked = false;
                Assert.False(checkBox.Item2(), checkBox.Item1);
            }
        }

        [Fact]
        public void Ok_SavesEngineSettingsSendsAveragingAndInchesAndCloses()
        {
            Open();
            Find<ComboBox>("cbxLut").SelectedIndex = 1;
            Find<CheckBox>("ckbDSMode").Checked = true;
            Find<TextBox>("tbxAvgCnt").Text = "64";
            Find<TextBox>("tbxInch").Text = "200";
            Click("btnOK", "OK");

            Assert.True(form.IsDisposed);
            using (RegistryKey rKey = Registry.CurrentUser.OpenSubKey(szKey))
            {
                // Compared as text, so the check holds whether LUTIndex was stored as a number or
                // a string.
                Assert.Equal("1", rKey.GetValue("LUTIndex").ToString());
                Assert.Equal("True", rKey.GetValue("DSMode"));
                // FileDir must equal whatever folder the engine holds when OK is clicked.
                Assert.Equal(new DigitizeEngine().GetFolderName(), rKey.GetValue("FileDir"));
            }
            // Averaging and inches are checked only as sent calls, not as registry values.
            Assert.Contains("DigitizeEngine.SetAverageCount(64)", sent.ToString());
            Assert.Contains("DigitizeEngine.SetInches(200)", sent.ToString());
        }

        [Fact]
        public void Cancel_ClosesAndWritesNothing()
        {
            Open();
            Find<CheckBox>("ckbDSMode").Checked = true;
            Click("btnCancel", "OK");

            Assert.True(form.IsDisposed);
            // OpenSubKey returns null when the key is missing, which shows Cancel created nothing.
            Assert.Null(Registry.CurrentUser.OpenSubKey(szKey));
        }

        [Fact]
        public void Browse_OkTakesTheFolderAndCancelLeavesIt()
        {
            // CreateDirectory also returns a folder that already exists. FullName gives the
            // absolute path that the engine line will contain.
            string szFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "IxveZa scans")).FullName;
            string szSetFolder = "DigitizeEngine.SetFolderName(" + szFolder + ")";
            Save("FileDir", szFolder);
            // Opening sends the saved folder once, so the count is 1 after the browser is
            // cancelled.
            Open();
            TextBox tbxImgFolder = Find<TextBox>("tbxImgFolder");
            tbxImgFolder.Text = "typed";

            Click("btnDirBrowser", "Cancel");
            Assert.Equal("typed", tbxImgFolder.Text);
            // Counts whole matching lines. Trim removes a trailing carriage return left by
            // splitting on '\n'.
            Func<int> timesSet = () => Array.FindAll(sent.ToString().Split('\n'), line => line.Trim() == szSetFolder).Length;
            Assert.Equal(1, timesSet());

            // The test expects OK to replace the typed text with the saved folder and to send it a
            // second time.
            Click("btnDirBrowser", "OK");
            Assert.Equal(szFolder, tbxImgFolder.Text);
            Assert.Equal(2, timesSet());
        }

        [Fact]
        public void SavedBool_IsOffOnlyForTheExactTextFalse()
        {
            Save("12BitHigh", "False", "WhiteIsZero", "False", "InvertDisplay", "False", "TkLogging", "False", "DSMode", "False");
            Open();
            DigitizeEngine DE = new DigitizeEngine();
            Assert.False(DE.Get12BitHigh() || DE.GetWhiteIsZero() || DE.GetInvertDisplay() || DE.GetToolkitLog() || DE.GetDSMode());
            // The first form is disposed here because the next Open overwrites the field.
            form.Dispose();

            // Only the exact text "False" turns a setting off: "false", "0", an empty string and
            // "no" all leave it on.
            Save("12BitHigh", "false", "WhiteIsZero", "0", "InvertDisplay", "", "TkLogging", "no", "DSMode", "True");
            Open();
            // The engine instance from the first open shows the new values, again because the
            // engine state is shared.
            foreach (bool bValue in new[] { DE.Get12BitHigh(), DE.GetWhiteIsZero(), DE.GetInvertDisplay(), DE.GetToolkitLog(), DE.GetDSMode() })
                Assert.True(bValue);
        }

        [Fact]
        public void Ok_OutOfRangeFallsBackAfterWarningAndHiddenAveragingIsNotSent()
        {
            Open();
            // The test expects non-numeric text to give an averaging count of 1, and 201 to give
            // 51 inches once the warning is answered.
            Find<TextBox>("tbxAvgCnt").Text = "abc";
            Find<TextBox>("tbxInch").Text = "201";
            Click("btnOK", "OK");
            Assert.True(form.IsDisposed);
            Assert.Contains("DigitizeEngine.SetAverageCount(1)", sent.ToString());
            Assert.Contains("DigitizeEngine.SetInches(51)", sent.ToString());

            // Clears the captured output so the second half sees only its own calls.
            sent.GetStringBuilder().Clear();
            Open();
            // When the averaging box is hidden, OK sends no averaging count at all.
            Find<TextBox>("tbxAvgCnt").Visible = false;
            Find<TextBox>("tbxInch").Text = "1";
            Click("btnOK", "OK");
            Assert.DoesNotContain("SetAverageCount", sent.ToString());
            Assert.Contains("DigitizeEngine.SetInches(1)", sent.ToString());
        }
    }
}
