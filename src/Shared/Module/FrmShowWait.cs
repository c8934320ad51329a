using System.Drawing;
using System.Windows.Forms;

namespace Obsalin.Shared.Module
{
    // A small window over its owner that counts the seconds of a wait down and then closes.
    public class FrmShowWait : Form
    {
        public int inSecond;

        private readonly Label LblWait = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Timer TimerWait = new Timer { Interval = 1000 };

        public FrmShowWait(Form owner)
        {
            Owner = owner;
            Text = owner.Text;
            Size = new Size(220, 100);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            Controls.Add(LblWait);
            TimerWait.Tick += (s, e) =>
            {
                // It decrements before testing, so ShowAndClose(3) shows 3, then 2 and 1, and
                // closes on the third tick.
                if (--inSecond > 0)
                    LblWait.Text = inSecond.ToString();
                else
                    Close();
            };
            // The timer belongs to no container, so closing the form must dispose it.
            FormClosed += (s, e) => TimerWait.Dispose();
        }

        public void ShowAndClose(int seconds)
        {
            inSecond = seconds;
            LblWait.Text = seconds.ToString();
            Show();
            TimerWait.Start();
        }
    }
}
