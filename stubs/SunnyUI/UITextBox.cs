// Stand-in for Sunny.UI's UITextBox (SunnyUI is not served here): a plain WinForms TextBox.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UITextBox : TextBox
    {
    }
}
