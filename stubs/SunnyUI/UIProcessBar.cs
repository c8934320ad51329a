// Stand-in for Sunny.UI's UIProcessBar (SunnyUI is not served here): a plain WinForms ProgressBar.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIProcessBar : ProgressBar
    {
    }
}
