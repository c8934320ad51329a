// Stand-in for Sunny.UI's UIForm (SunnyUI is not served here): a Form whose dialogs are plain modal message boxes.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIForm : Form
    {
        public void ShowWarningDialog(string message, bool showMask)
        {
            MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public void ShowSuccessDialog(string message, bool showMask)
        {
            MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
