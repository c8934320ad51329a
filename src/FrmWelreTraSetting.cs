/*
 * A settings dialog that copies an AppSettings into its controls, lets the user edit login,
 * phone-filter and timing options, and writes them back into the shared Session.Cfg when OK is
 * pressed. Phone format, save-only-with-phone and phone prefixes are also written to Session.Cfg
 * as soon as they change, before OK. SdhInit stays false while Load fills the controls, so the
 * phone-prefix preview is only rebuilt once the form is populated. The constructor registers the
 * form in App.TranslateForms and translates its labels from CT.Current once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Sunny.UI;
using Z.ExtensionMethods;
using static Module1;
using static System.Convert;
using static System.Linq.Enumerable;

namespace Obsalin
{
    public partial class FrmWelreTraSetting : UIEditForm
    {
        /// <summary>
        /// Shared session whose Cfg this form edits in place; nothing is copied, so a live change
        /// from a handler stays even if the dialog is cancelled.
        /// </summary>
        private AppSession Session;
        /// <summary>
        /// False until Load has run SetCfg, because filling the controls raises TextChanged and
        /// SelectedIndexChanged; the handlers check this flag to skip SetFilterPhoneInitial during
        /// that fill.
        /// </summary>
        private bool SdhInit;
        private IContainer components;
        private UITabControl Tab1;
        private TabPage TabOptions;
        private TabPage TabFilters;
        private UITextBox FilterUrls;
        private UILabel LblFilterUrls;
        private UILabel LblSecond1;
        private UITextBox IntervalListMin;
        private UILabel LblIntervalList;
        private UILabel uiLabel11;
        private UITextBox IntervalListMax;
        private UILabel uiLabel7;
        private UITextBox IntervalNextPageMax;
        private UILabel LblSecond2;
        private UITextBox IntervalNextPageMin;
        private UILabel LblIntervalNextPage;
        private UILabel uiLabel1;
        private UITextBox IntervalDetailMax;
        private UILabel LblSecond3;
        private UITextBox IntervalDetailMin;
        private UILabel LblIntervalDetail;
        private UISymbolButton BtnReset;
        private UITextBox Password;
        private UILabel LblPassword;
        private UITextBox Username;
        private UILabel LblUsername;
        private UILabel LblLogin;
        private UILabel LblInterval;
        private UILabel LblOptions;
        private UICheckBox IsSaveOnlyHasPhone;
        private UILabel FilterPhoneInitialInfo;
        private UITextBox FilterPhoneInitial;
        private UILabel LblPhoneFormat;
        private UILabel LblFilterPhoneInitial;
        private UIComboBox PhoneFormat;

        public FrmWelreTraSetting(AppSession session)
        {
            SdhInit = false;
            components = null;

            // Must come before any control is touched, since every control field is null until the
            // designer code creates it.
            InitializeComponent();

            Session = session;

            TabOptions.BackColor = BackColor;
            TabFilters.BackColor = BackColor;

            // The form is registered in App.TranslateForms before its labels are translated once
            // from the current language.
            App.TranslateForms.Add(this);
            TranslateForm();
        }

        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The format is stored at once, not on OK, so it persists even if the dialog is later
            // cancelled.
            Session.Cfg.PhoneFormat = PhoneFormat.Text;
            if (SdhInit)
                SetFilterPhoneInitial();
        }

        private void FrmWelreTraSetting_Load(object sender, EventArgs e)
        {
            // Order matters: controls are filled first, then the flag is raised, then the preview
            // is built once by hand because the events raised during SetCfg skipped it.
            SetCfg(Session.Cfg);
            SdhInit = true;
            SetFilterPhoneInitial();
        }

        private void BtnReset_Click(object sender, EventArgs e)
        {
            var cfg = new AppSettings();

            // Only the controls get the defaults of a new AppSettings; apart from the live
            // handlers, Session.Cfg keeps its old values until OK.
            SetCfg(cfg);
        }

        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Stage marker (1 to 3) that the catch block logs, to show how far the save got before
            // it failed.
            int i = 0;
            try
            {
                i = 1;
                Session.Cfg.PhoneFormat = PhoneFormat.Text;
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;

                // Fixed interval inputs are rewritten to other fixed values before parsing; each
                // box is handled on its own.
                i = 2;
                if (IntervalListMin.Text == SERT("쳅", 277597425))
                    IntervalListMin.Text = SERT("⎾", 2037785483);
                if (IntervalListMax.Text == SERT("쳘", 1368181988))
                    IntervalListMax.Text = SERT("\uDEBF", 444259974);

                if (IntervalNextPageMin.Text == SERT("사", 1093845144))
                    IntervalNextPageMin.Text = SERT("▉", 2019763636);
                if (IntervalNextPageMax.Text == SERT("ク", 1935552667))
                    IntervalNextPageMax.Text = SERT("燵", 1727492540);

                if (IntervalDetailMin.Text == SERT("뮋", 1285798839))
                    IntervalDetailMin.Text = SERT("軤", 490376913);
                if (IntervalDetailMax.Text == SERT("⤐", 1052453148))
                    IntervalDetailMax.Text = SERT("穅", 2106030700);

                // If the URL filter ends with a fixed character, that one trailing character is
                // dropped.
                if (StringHelper.Right(FilterUrls.Text, 1) == SERT("좿", 721799359))
                    FilterUrls.Text = StringHelper.Left(FilterUrls.Text, FilterUrls.Text.Length - 1);

                i = 3;
                Session.Cfg.Username = Username.Text;
                // The password is kept only in its EncryptRSA form; SetCfg reverses it with
                // DecryptRSA to show it again.
                Session.Cfg.Password = Password.Text.EncryptRSA(SERT("", 4358347));
                Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
                // ToInt32 throws on non-numeric text; if IntervalListMax holds letters, Username,
                // Password, IsSaveOnlyHasPhone and IntervalListMin are already stored when the
                // exception stops the save.
                Session.Cfg.IntervalListMin = ToInt32(IntervalListMin.Text);
                Session.Cfg.IntervalListMax = ToInt32(IntervalListMax.Text);
                Session.Cfg.IntervalNextPageMin = ToInt32(IntervalNextPageMin.Text);
                Session.Cfg.IntervalNextPageMax = ToInt32(IntervalNextPageMax.Text);
                Session.Cfg.IntervalDetailMin = ToInt32(IntervalDetailMin.Text);
                Session.Cfg.IntervalDetailMax = ToInt32(IntervalDetailMax.Text);
                Session.Cfg.FilterUrls = FilterUrls.Text;
                // Reached only when every assignment above succeeds, so a failed save leaves
                // LastUpdate unchanged.
                Session.LastUpdate = DateTime.Now;
            }
            catch (Exception ex)
            {
                App.Debug(string.Format(SERT("", 1979348220), i, ex.Message), SERT("﮶ﮑﮙﮐ", 1819212795));
                ShowWarningDialog(ex.Message, false);
                // Setting DialogResult to None keeps the dialog open after the warning so the user
                // can fix the input.
                DialogResult = DialogResult.None;
            }
        }

        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            if (SdhInit)
                SetFilterPhoneInitial();
        }
        /// <summary>
        /// Thiết lập cấu hình vào các điều khiển trên form
        /// </summary>
        /// <param name="cfg"></param>
        public void SetCfg(AppSettings cfg)
        {
            Username.Text = cfg.Username;
            // Cleared first, so an empty stored password leaves the box empty instead of keeping
            // earlier text.
            Password.Text = "";
            if (cfg.Password.IsNullOrEmpty() == false)
                Password.Text = cfg.Password.DecryptRSA(SERT("", 2091224664));
            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
            // The combo item is chosen by exact text match against the stored format string.
            PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);

            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;

            IntervalListMin.Text = cfg.IntervalListMin.ToString();
            IntervalListMax.Text = cfg.IntervalListMax.ToString();

            IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();

            IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();

            FilterUrls.Text = cfg.FilterUrls;
        }

        /// <summary>
        /// Dịch các điều khiển trên form thành ngôn ngữ lưu trữ hiện tại
        /// </summary>
        public void TranslateForm()
        {
            // Options serves as the window title, the tab caption and the section label; the phone
            // caption is set in SetFilterPhoneInitial instead.
            var ct = CT.Current;

            Text = ct.Options;
            TabOptions.Text = ct.Options;
            TabFilters.Text = ct.Filters;
            LblLogin.Text = ct.Login;
            LblUsername.Text = ct.Username;
            LblPassword.Text = ct.Password;
            LblOptions.Text = ct.Options;
            IsSaveOnlyHasPhone.Text = ct.IsSaveOnlyHasPhone;
            LblInterval.Text = ct.Interval;
            LblIntervalList.Text = ct.GetList;
            LblIntervalNextPage.Text = ct.NextPage;
            LblIntervalDetail.Text = ct.GetDetail;
            LblSecond1.Text = ct.Seconds;
            LblSecond2.Text = ct.Seconds;
            LblSecond3.Text = ct.Seconds;
            LblFilterUrls.Text = ct.FilterBlockedUrls;
            BtnReset.Text = ct.ResetDefault;
        }

        /// <summary>
        /// Chuyển đổi giá trị ở FilterPhoneInitial
        /// Dùng để hiển thị.
        /// </summary>
        public void SetFilterPhoneInitial()
        {
            // Fallback text that stays in place when the format or prefix list is empty or an
            // exception occurs.
            string str = SERT("ቂ\u125Fቛቑሑሑ", 1853035109);
            try
            {
                // A fixed character is stripped from the prefixes, and the cleaned text is stored
                // in Session.Cfg straight away.
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace(SERT("\u18F7", 970397900), "");
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;

                if (PhoneFormat.Text.IsNullOrEmpty() == false && FilterPhoneInitial.Text.IsNullOrEmpty() == false)
                {
                    // x is the part of the selected format between two fixed delimiters; it is
                    // placed at the start of each preview entry.
                    string x = StringHelper.GetBetween(PhoneFormat.Text, SERT("㨋", 435042847), SERT("\uE165", 1723982152));
                    // StringSplitOptions.None keeps empty pieces, so a trailing separator adds an
                    // entry made only of x and the suffix.
                    var str1 = FilterPhoneInitial.Text.Split(SERT("쿂", 1225117685), StringSplitOptions.None);
                    var sls = new List<string>();

                    var index = 0;
                    while (index < str1.Length)
                    {
                        var s = str1[index];
                        // Each prefix piece becomes x, then the piece, then a fixed suffix; three
                        // pieces give three entries.
                        sls.Add(x + s + SERT("\uFA6E\uFA6E", 2142960146));
                        index += 1;
                    }

                    str = string.Join(SERT("涺涶", 561343890), sls);
                }
            }
            catch (Exception ex)
            {
                App.Debug(SERT("", 1458790599) + ex.Message, SERT("쏍쏺쏺쏧쏺", 386253700));
            }
            // Always runs, even after an error, appending fixed text and the translated
            // phone-prefix caption to the preview.
            FilterPhoneInitialInfo.Text = str + SERT("泿泱", 1038511309) + CT.Current.PhoneInitial;
        }

        protected override void Dispose(bool disposing)
        {
            // Only managed designer components are released, and only when disposing explicitly.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
