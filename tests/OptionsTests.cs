/*
 * Tests the settings dialog that the tool's BtnOtherOptions opens. Values stored with OK must come
 * back after every window is closed and a new menu is built. The reset button must refill
 * defaults, and the phone-initial info line must follow its filter. A non-numeric interval must
 * leave the dialog open and the settings unchanged. Each test reaches controls through Ui.Get by
 * designer field name, and modal windows through Ui.OnModal.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Obsalin.Tests
{
    public class OptionsTests
    {
        private static void OtherOptions(FrmWelreTra tool, System.Action<Form> act)
        {
            // The click opens the settings as a modal window and blocks, so act runs on that
            // window from OnModal's timer, and OnModal closes it afterwards unless act gave it a
            // DialogResult.
            Ui.OnModal(() => Ui.Get<Button>(tool, "BtnOtherOptions").PerformClick(), act);
        }

        [Fact]
        public void OptionsStoredWithOkComeBackAfterRestart()
        {
            var menu = Ui.Menu();
            OtherOptions(Ui.Tool(menu), f =>
            {
                Ui.Get<TextBox>(f, "Username").Text = "ana";
                Ui.Get<TextBox>(f, "Password").Text = "s3cret";
                Ui.Get<ComboBox>(f, "PhoneFormat").SelectedIndex = 1;
                Ui.Get<TextBox>(f, "IntervalDetailMax").Text = "9";
                Ui.Get<TextBox>(f, "FilterUrls").Text = "blocked.example";
                Ui.Get<CheckBox>(f, "IsSaveOnlyHasPhone").Checked = true;
                // Clicking OK is what stores the values; it also sets DialogResult, so OnModal
                // leaves the closing to the dialog.
                Ui.Get<Button>(f, "btnOK").PerformClick();
            });
            Ui.CloseAll();
            // The new menu is built directly rather than through Ui.Menu, which deletes the
            // Sessions folder, so what the tool loads now is what the first dialog saved.
            menu = new FrmMenu();
            menu.Show();

            var tool = Ui.Tool(menu);
            // The password held in the session's settings differs from the typed text, yet the
            // dialog below must show it as typed.
            Assert.NotEqual("s3cret", tool.Session.Cfg.Password);
            OtherOptions(tool, f =>
            {
                Assert.Equal("ana", Ui.Get<TextBox>(f, "Username").Text);
                Assert.Equal("s3cret", Ui.Get<TextBox>(f, "Password").Text);
                Assert.Equal(1, Ui.Get<ComboBox>(f, "PhoneFormat").SelectedIndex);
                Assert.Equal("9", Ui.Get<TextBox>(f, "IntervalDetailMax").Text);
                Assert.Equal("blocked.example", Ui.Get<TextBox>(f, "FilterUrls").Text);
                Assert.True(Ui.Get<CheckBox>(f, "IsSaveOnlyHasPhone").Checked);
            });
            Ui.CloseAll();
        }

        /// <summary>
        /// The dialog is shown without being modal, so the test thread can set its fields and read
        /// its labels directly; DoEvents pumps the messages that showing it queues before any
        /// control is read.
        /// </summary>
        private static FrmWelreTraSetting Dialog(AppSession session)
        {
            var dialog = new FrmWelreTraSetting(session);
            dialog.Show();
            Application.DoEvents();
            return dialog;
        }

        [Fact]
        public void ResetFillsTheDefaultsAndTheInfoLineFollowsTheFilter()
        {
            // Username and IntervalListMin hold values that differ from the defaults, so the reset
            // further down shows a change: Username goes to "" and IntervalListMin goes from 3 to
            // "1".
            var session = new AppSession("t", "t", new AppSettings { Username = "ana", IntervalListMin = 3 });
            var dialog = Dialog(session);
            var info = Ui.Get<Label>(dialog, "FilterPhoneInitialInfo");
            // This is the info text for an empty filter, and clearing the filter further down must
            // bring back exactly this text.
            var none = info.Text;

            var format = Ui.Get<ComboBox>(dialog, "PhoneFormat");
            format.SelectedIndex = 0;
            // Selecting a format writes the combo's text straight into the session's settings,
            // without OK being pressed.
            Assert.Equal(format.Text, session.Cfg.PhoneFormat);
            // The filter is "8", then a string from Module1.SERT, then "9". The info line must
            // start with 8, contain 9 and end with CT.Current.PhoneInitial, and the settings must
            // keep the filter exactly as typed.
            Ui.Get<TextBox>(dialog, "FilterPhoneInitial").Text = "8" + Module1.SERT("쿂", 1225117685) + "9";
            Assert.StartsWith("8", info.Text);
            Assert.Contains("9", info.Text);
            Assert.EndsWith(CT.Current.PhoneInitial, info.Text);
            Assert.Equal("8" + Module1.SERT("쿂", 1225117685) + "9", session.Cfg.FilterPhoneInitial);
            Ui.Get<TextBox>(dialog, "FilterPhoneInitial").Text = "";
            Assert.Equal(none, info.Text);

            // After the reset, Username is empty, IntervalListMin is "1" and IntervalDetailMax is
            // "5".
            Ui.Get<Button>(dialog, "BtnReset").PerformClick();
            Assert.Equal("", Ui.Get<TextBox>(dialog, "Username").Text);
            Assert.Equal("1", Ui.Get<TextBox>(dialog, "IntervalListMin").Text);
            Assert.Equal("5", Ui.Get<TextBox>(dialog, "IntervalDetailMax").Text);
            dialog.Close();
        }

        [Fact]
        public void NonNumberIntervalTakesTheErrorPath()
        {
            // The trace output of the error path is captured in a StringWriter. The listener is
            // removed right after the click, so later tests do not write into it.
            var debug = new StringWriter();
            var listener = new TextWriterTraceListener(debug);
            Trace.Listeners.Add(listener);
            var session = new AppSession("t", "t", new AppSettings { IntervalListMin = 3 });
            var dialog = Dialog(session);
            Ui.Get<TextBox>(dialog, "Username").Text = "ana";
            Ui.Get<TextBox>(dialog, "IntervalListMin").Text = "two";

            // Whatever modal window the failing OK opens is closed with no action taken on it.
            Ui.OnModal(Ui.Get<Button>(dialog, "btnOK").PerformClick, f => { });
            Trace.Listeners.Remove(listener);

            // DialogResult still None means OK did not close the dialog, and IntervalListMin keeps
            // 3 because "two" was not stored.
            Assert.Equal(DialogResult.None, dialog.DialogResult);
            Assert.Equal(3, session.Cfg.IntervalListMin);
            Assert.Contains(Module1.SERT("﮶ﮑﮙﮐ", 1819212795), debug.ToString());
            dialog.Close();
        }
    }
}
