// Stand-in for Sunny.UI's UIComboBox (SunnyUI is not served here): a plain WinForms ComboBox.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIComboBox : ComboBox
    {
    }
}
