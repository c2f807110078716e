/*
 * A Sunny.UI dialog for editing the crawl settings held in Session.Cfg: login, phone-number
 * filters, the three wait ranges and blocked URLs. On Load, SetCfg copies the config into the
 * controls. Only after that does the SdhInit flag let change handlers rebuild the phone-prefix
 * preview. Some handlers write straight into Session.Cfg as the user edits, while the OK handler
 * checks the rest and writes it back. Reset fills the controls from a fresh AppSettings.
 */
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Obsalin
{
    /// <summary>
    /// 设置选项
    /// </summary>
    public partial class FrmObriRioSetting : UIEditForm
    {
        /// <summary>
        /// Shared session whose Cfg this form reads and writes, and whose LastUpdate is stamped
        /// when OK succeeds.
        /// </summary>
        AppSession Session = null;
        /// <summary>
        /// Stays false while Load runs SetCfg, so control events fired by filling the fields do not
        /// rebuild the preview early.
        /// </summary>
        bool SdhInit = false;
        private System.ComponentModel.IContainer components = null;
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

        /// <summary>
        /// InitializeComponent must run first, because every control used below is created there.
        /// </summary>
        public FrmObriRioSetting(AppSession session)
        {
            InitializeComponent();
            Session = session;
            // Tab pages get the form's background colour so they blend with it.
            TabOptions.BackColor = this.BackColor;
            TabFilters.BackColor = this.BackColor;
            App.TranslateForms.Add(this);
            TranslateForm();
        }

        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Written at once, not only on OK, so the value stays in Session.Cfg even if the
            // dialog is later cancelled.
            Session.Cfg.PhoneFormat = PhoneFormat.Text;
            if (SdhInit) SetFilterPhoneInitial();
        }
        private void FrmObriRioSetting_Load(object sender, EventArgs e)
        {
            // The flag is set only after SetCfg, and the preview is then built once explicitly.
            SetCfg(Session.Cfg);
            SdhInit = true;
            SetFilterPhoneInitial();
        }
        private void BtnReset_Click(object sender, EventArgs e)
        {
            // Only the controls are reset, apart from fields whose change handlers write
            // Session.Cfg directly; the rest reaches Session.Cfg only when OK is pressed.
            SetCfg(new AppSettings());
        }

        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // index records which stage was reached, so the debug log shows where an exception
            // came from.
            int index = 0;
            try
            {
                index = 1;
                Session.Cfg.PhoneFormat = PhoneFormat.Text;
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;

                index = 2;
                // Empty interval boxes fall back to 1 (min) or 5 (max) before parsing.
                if (IntervalListMin.Text == "")
                    IntervalListMin.Text = "1";
                if (IntervalListMax.Text == "")
                    IntervalListMax.Text = "5";
                if (IntervalNextPageMin.Text == "")
                    IntervalNextPageMin.Text = "1";
                if (IntervalNextPageMax.Text == "")
                    IntervalNextPageMax.Text = "5";
                if (IntervalDetailMin.Text == "")
                    IntervalDetailMin.Text = "1";
                if (IntervalDetailMax.Text == "")
                    IntervalDetailMax.Text = "5";
                // Parses every box once before anything is assigned, so text like "abc" or
                // "3000000000" throws here, and no interval field is half-updated. The phone
                // fields from stage 1 are already saved. Min is not checked against max.
                foreach (var box in new[] { IntervalListMin, IntervalListMax, IntervalNextPageMin, IntervalNextPageMax, IntervalDetailMin, IntervalDetailMax })
                    Convert.ToInt32(box.Text);

                if (FilterUrls.Text.Right(1) == "<BR>")
                    FilterUrls.Text = FilterUrls.Text.Left(FilterUrls.Text.Length - 1);

                index = 3;
                Session.Cfg.Username = Username.Text;
                // The password is stored encrypted; SetCfg decrypts it for display.
                Session.Cfg.Password = Password.Text.EncryptRSA("");
                Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
                Session.Cfg.IntervalListMin = Convert.ToInt32(IntervalListMin.Text);
                Session.Cfg.IntervalListMax = Convert.ToInt32(IntervalListMax.Text);
                Session.Cfg.IntervalNextPageMin = Convert.ToInt32(IntervalNextPageMin.Text);
                Session.Cfg.IntervalNextPageMax = Convert.ToInt32(IntervalNextPageMax.Text);
                Session.Cfg.IntervalDetailMin = Convert.ToInt32(IntervalDetailMin.Text);
                Session.Cfg.IntervalDetailMax = Convert.ToInt32(IntervalDetailMax.Text);
                Session.Cfg.FilterUrls = FilterUrls.Text;
                Session.LastUpdate = DateTime.Now;
            }
            catch (Exception ex)
            {
                App.Debug($"OK 操作异常 {index}, 错误信息: {ex.Message}");
                // DialogResult.None keeps the dialog open so the user can correct the input after
                // the message.
                DialogResult = DialogResult.None;
                MessageBox.Show(ex.Message);
            }
        }

        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            if (SdhInit) SetFilterPhoneInitial();
        }

        /// <summary>
        /// Fills the controls only. Setting PhoneFormat and IsSaveOnlyHasPhone can fire their
        /// handlers, which copy the new values into Session.Cfg.
        /// </summary>
        public void SetCfg(AppSettings cfg)
        {
            // 数据综合设置
            Username.Text = cfg.Username;
            // Cleared first so the box is blank when the config holds no password.
            Password.Text = "";
            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
            // FindStringExact returns -1 when the saved format is not in the list, which leaves
            // nothing selected.
            PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);
            if (String.IsNullOrEmpty(cfg.Password) == false)
                Password.Text = cfg.Password.DecryptRSA("");
            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;
            IntervalListMin.Text = cfg.IntervalListMin.ToString();
            IntervalListMax.Text = cfg.IntervalListMax.ToString();
            IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();
            IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();
            FilterUrls.Text = cfg.FilterUrls;
        }
        public void TranslateForm()
        {
            // The form and tab titles all use t.Options. The phone filter captions are not set
            // here; the preview appends t.PhoneInitial itself.
            FormTranslation t = BaseConfig<FormTranslation>.Current;

            this.Text = t.Options;
            TabOptions.Text = t.Options;
            TabFilters.Text = t.Filters;

            LblLogin.Text = t.Login;
            LblUsername.Text = t.Username;
            LblPassword.Text = t.Password;
            LblOptions.Text = t.Options;
            IsSaveOnlyHasPhone.Text = t.IsSaveOnlyHasPhone;
            LblInterval.Text = t.Interval;
            LblIntervalList.Text = t.GetList;
            LblIntervalNextPage.Text = t.NextPage;
            LblIntervalDetail.Text = t.GetDetail;
            LblSecond1.Text = t.Seconds;
            LblSecond2.Text = t.Seconds;
            LblSecond3.Text = t.Seconds;
            LblFilterUrls.Text = t.FilterBlockedUrls;

            BtnReset.Text = t.ResetDefault;
        }

        /// <summary>
        /// Rebuilds the preview under the phone filter box from the current format and initials.
        /// </summary>
        public void SetFilterPhoneInitial()
        {
            // Shown as is when no format is chosen, when the format contains <无>, or when the
            // initials are empty.
            string res = "www";
            try
            {
                // Full-width commas become ASCII ones, so "13，15" is saved as "13,15".
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace("，", ",");
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;

                if (String.IsNullOrEmpty(PhoneFormat.Text) == false &&
                    PhoneFormat.Text.Contains("<无>") == false &&
                    String.IsNullOrEmpty(FilterPhoneInitial.Text) == false)
                {
                    // The prefix is whatever GetBetween returns for the <前缀> and <后缀> markers.
                    var prefix = PhoneFormat.Text.GetBetween("<前缀>", "<后缀>");
                    if (String.IsNullOrEmpty(FilterPhoneInitial.Text) == false)
                    {
                        var initials = FilterPhoneInitial.Text.Split(new string[] { "，", "," }, StringSplitOptions.None);
                        var ss = new List<string>();
                        foreach (var s in initials)
                        {
                            // Each initial is joined to the prefix and ends with ❖. With prefix
                            // "P" and initials "13,15", this gives "P13❖❚❙P15❖". Duplicate
                            // initials give duplicate entries.
                            ss.Add(prefix + s + "❖");
                        }
                        res = String.Join("❚❙", ss);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the label below is still updated, with the
                // placeholder if needed.
                App.Debug("FilterPhoneInitial_TextChanged " + ex.Message);
            }
            FilterPhoneInitialInfo.Text = res + " " + BaseConfig<FormTranslation>.Current.PhoneInitial;
        }

        /// <summary>
        /// Standard designer disposal of the component container, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
