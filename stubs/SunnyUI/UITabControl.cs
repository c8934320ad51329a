// Stand-in for Sunny.UI's UITabControl (SunnyUI is not served here): a plain WinForms TabControl.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UITabControl : TabControl
    {
    }
}
