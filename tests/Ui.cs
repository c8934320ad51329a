/*
 * Helpers that let tests drive the program's forms on the test's own thread. Controls are found by
 * designer field name through reflection, and file URIs point into the data folder. The main menu
 * starts with no saved sessions, and its button opens the tool window. Tests can wait for a
 * condition while pumping messages, and act on a modal window while the call that opened it is
 * still blocked.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Obsalin")]

namespace Obsalin.Tests
{
    // Drives the program's windows as a user would: messages pumped on the test's thread.
    public static class Ui
    {
        public static T Get<T>(object owner, string field)
        {
            // Reads instance fields, public or not. A name with no such field throws
            // NullReferenceException, and a wrong T throws InvalidCastException.
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
        }

        public static string Data(string file)
        {
            return new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", file)).AbsoluteUri;
        }

        // The program's main window, shown, with no session saved before.
        public static FrmMenu Menu()
        {
            // Async continuations in the program then come back to this thread and run whenever
            // messages are pumped.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var sessions = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sessions");
            // Removing the Sessions folder keeps saved state from an earlier test out of this one.
            if (Directory.Exists(sessions))
                Directory.Delete(sessions, true);
            var menu = new FrmMenu();
            menu.Show();
            // Pumping lets the messages queued by Show, such as Load, run before the test reads
            // controls.
            Application.DoEvents();
            return menu;
        }

        // The tool window that the menu's button opens.
        public static FrmWelreTra Tool(FrmMenu menu)
        {
            Get<Button>(menu, "BtnWelreTra").PerformClick();
            Application.DoEvents();
            // Single throws if the click opened no tool window for this menu, or more than one.
            return Application.OpenForms.OfType<FrmWelreTra>().Single(t => t.FrmMenu == menu);
        }

        public static void CloseAll()
        {
            // The forms are copied to a list first, because each Close changes
            // Application.OpenForms during the loop.
            foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
        }

        /// <summary>
        /// Polls done every 10 ms while pumping messages, and fails the test once the given number
        /// of seconds has passed.
        /// </summary>
        public static void Until(Func<bool> done, int seconds = 30)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        // Runs open, which shows a modal window; act is done on that window, which then closes.
        public static void OnModal(Action open, Action<Form> act)
        {
            ExceptionDispatchInfo error = null;
            var seen = false;
            // The timer ticks on this thread, inside the nested message loop that the modal window
            // runs while open() is blocked.
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                // The last open form that is modal is taken; while none is open yet, the tick does
                // nothing and the timer keeps running.
                var modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (modal == null)
                    return;
                // The timer is stopped before act runs, so the same window is not handled twice if
                // act pumps messages.
                timer.Stop();
                seen = true;
                try
                {
                    act(modal);
                }
                catch (Exception ex)
                {
                    // An exception thrown in a tick would surface inside the message loop, so it
                    // is kept here and rethrown after open() returns, with its stack trace intact.
                    error = ExceptionDispatchInfo.Capture(ex);
                }
                // If act did not give the window a DialogResult, closing it ends the modal loop so
                // that open() can return.
                if (modal.DialogResult == DialogResult.None)
                    modal.Close();
            };
            timer.Start();
            open();
            timer.Dispose();
            error?.Throw();
            // The test fails if no modal window appeared before open() returned.
            Assert.True(seen, "no modal window");
        }
    }
}
