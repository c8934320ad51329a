// Stand-in for Sunny.UI's UICheckBox (SunnyUI is not served here): a plain WinForms CheckBox.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UICheckBox : CheckBox
    {
    }
}
