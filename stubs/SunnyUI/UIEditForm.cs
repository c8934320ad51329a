// Stand-in for Sunny.UI's UIEditForm (SunnyUI is not served here): a UIForm with OK and Cancel buttons that close it.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIEditForm : UIForm
    {
        protected UISymbolButton btnOK = new UISymbolButton { Text = "OK", DialogResult = DialogResult.OK };
        protected UISymbolButton btnCancel = new UISymbolButton { Text = "Cancel", DialogResult = DialogResult.Cancel };

        public UIEditForm()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            Controls.Add(buttons);
        }
    }
}
