using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    partial class FrmWelreTraSetting
    {
        private void InitializeComponent()
        {
            var bold = new Font(Font, FontStyle.Bold);
            Tab1 = new UITabControl { Dock = DockStyle.Fill };
            TabOptions = new TabPage();
            TabFilters = new TabPage();
            LblLogin = new UILabel { Location = new Point(16, 14), AutoSize = true, Font = bold };
            LblUsername = new UILabel { Location = new Point(24, 44), AutoSize = true };
            Username = new UITextBox { Location = new Point(190, 40), Width = 260 };
            LblPassword = new UILabel { Location = new Point(24, 76), AutoSize = true };
            Password = new UITextBox { Location = new Point(190, 72), Width = 260, PasswordChar = '*' };
            LblOptions = new UILabel { Location = new Point(16, 114), AutoSize = true, Font = bold };
            LblPhoneFormat = new UILabel { Location = new Point(24, 144), AutoSize = true, Text = "Phone format" };
            PhoneFormat = new UIComboBox { Location = new Point(190, 140), Width = 260, DropDownStyle = ComboBoxStyle.DropDownList };
            PhoneFormat.Items.AddRange(new object[] { "###########", "+## ###-####-####", "(###) ###-####" });
            LblFilterPhoneInitial = new UILabel { Location = new Point(24, 176), AutoSize = true, Text = "Phone initials" };
            FilterPhoneInitial = new UITextBox { Location = new Point(190, 172), Width = 260 };
            FilterPhoneInitialInfo = new UILabel { Location = new Point(190, 200), AutoSize = true };
            IsSaveOnlyHasPhone = new UICheckBox { Location = new Point(24, 226), AutoSize = true };
            LblInterval = new UILabel { Location = new Point(16, 264), AutoSize = true, Font = bold };
            LblIntervalList = new UILabel { Location = new Point(24, 294), AutoSize = true };
            IntervalListMin = new UITextBox { Location = new Point(190, 290), Width = 60 };
            uiLabel11 = new UILabel { Location = new Point(256, 294), AutoSize = true, Text = "-" };
            IntervalListMax = new UITextBox { Location = new Point(272, 290), Width = 60 };
            LblSecond1 = new UILabel { Location = new Point(340, 294), AutoSize = true };
            LblIntervalNextPage = new UILabel { Location = new Point(24, 326), AutoSize = true };
            IntervalNextPageMin = new UITextBox { Location = new Point(190, 322), Width = 60 };
            uiLabel7 = new UILabel { Location = new Point(256, 326), AutoSize = true, Text = "-" };
            IntervalNextPageMax = new UITextBox { Location = new Point(272, 322), Width = 60 };
            LblSecond2 = new UILabel { Location = new Point(340, 326), AutoSize = true };
            LblIntervalDetail = new UILabel { Location = new Point(24, 358), AutoSize = true };
            IntervalDetailMin = new UITextBox { Location = new Point(190, 354), Width = 60 };
            uiLabel1 = new UILabel { Location = new Point(256, 358), AutoSize = true, Text = "-" };
            IntervalDetailMax = new UITextBox { Location = new Point(272, 354), Width = 60 };
            LblSecond3 = new UILabel { Location = new Point(340, 358), AutoSize = true };
            BtnReset = new UISymbolButton { Location = new Point(24, 396), Size = new Size(180, 30) };
            LblFilterUrls = new UILabel { Location = new Point(16, 14), AutoSize = true };
            FilterUrls = new UITextBox { Location = new Point(16, 40), Size = new Size(500, 360), Multiline = true, ScrollBars = ScrollBars.Vertical };

            TabOptions.Controls.AddRange(new Control[] { LblLogin, LblUsername, Username, LblPassword, Password, LblOptions, LblPhoneFormat, PhoneFormat, LblFilterPhoneInitial, FilterPhoneInitial, FilterPhoneInitialInfo, IsSaveOnlyHasPhone, LblInterval, LblIntervalList, IntervalListMin, uiLabel11, IntervalListMax, LblSecond1, LblIntervalNextPage, IntervalNextPageMin, uiLabel7, IntervalNextPageMax, LblSecond2, LblIntervalDetail, IntervalDetailMin, uiLabel1, IntervalDetailMax, LblSecond3, BtnReset });
            TabFilters.Controls.AddRange(new Control[] { LblFilterUrls, FilterUrls });
            Tab1.TabPages.AddRange(new[] { TabOptions, TabFilters });
            Controls.Add(Tab1);
            Tab1.BringToFront();

            Load += FrmWelreTraSetting_Load;
            PhoneFormat.SelectedIndexChanged += PhoneFormat_SelectedIndexChanged;
            BtnReset.Click += BtnReset_Click;
            IsSaveOnlyHasPhone.CheckedChanged += IsSaveOnlyHasPhone_CheckedChanged;
            btnOK.Click += btnOK_Click;
            FilterPhoneInitial.TextChanged += FilterPhoneInitial_TextChanged;

            ClientSize = new Size(560, 510);
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
