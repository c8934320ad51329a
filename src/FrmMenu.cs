using System.Drawing;
using System.Windows.Forms;

namespace Obsalin
{
    // The program's main window: it opens the tool and shows the tool's counter of leads.
    public class FrmMenu : Form
    {
        private readonly Button BtnWelreTra = new Button { Text = "WelreTra", Location = new Point(20, 20), Size = new Size(160, 32) };
        private readonly Label LblCounter = new Label { Text = "0", Location = new Point(200, 28), AutoSize = true };

        public Account Account { get; } = new Account();

        public FrmMenu()
        {
            Text = "Obsalin";
            ClientSize = new Size(320, 72);
            Controls.Add(BtnWelreTra);
            Controls.Add(LblCounter);
            BtnWelreTra.Click += (s, e) => new FrmWelreTra { FrmMenu = this, Account = Account }.Show();
        }

        public void UpdateCounter(Account account, string count)
        {
            LblCounter.Text = count;
        }
    }
}
