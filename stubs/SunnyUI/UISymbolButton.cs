// Stand-in for Sunny.UI's UISymbolButton (SunnyUI is not served here): a plain WinForms Button.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UISymbolButton : Button
    {
    }
}
