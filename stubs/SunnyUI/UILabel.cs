// Stand-in for Sunny.UI's UILabel (SunnyUI is not served here): a plain WinForms Label.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UILabel : Label
    {
    }
}
