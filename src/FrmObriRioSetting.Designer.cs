using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    partial class FrmObriRioSetting
    {
        private void InitializeComponent()
        {
            void Put(Control control, int x, int y, int width, Control page = null)
            {
                control.Bounds = new Rectangle(x, y, width, 23);
                (page ?? TabOptions).Controls.Add(control);
            }

            Tab1 = new UITabControl { Bounds = new Rectangle(0, 0, 480, 400) };
            Tab1.TabPages.AddRange(new[] { TabOptions = new TabPage(), TabFilters = new TabPage() });
            Put(LblLogin = new UILabel(), 10, 10, 200);
            Put(LblUsername = new UILabel(), 20, 35, 120);
            Put(Username = new UITextBox(), 150, 32, 200);
            Put(LblPassword = new UILabel(), 20, 62, 120);
            Put(Password = new UITextBox { PasswordChar = '*' }, 150, 59, 200);
            Put(LblOptions = new UILabel(), 10, 92, 200);
            Put(IsSaveOnlyHasPhone = new UICheckBox(), 20, 114, 300);
            Put(LblPhoneFormat = new UILabel { Text = "Phone format" }, 20, 145, 120);
            Put(PhoneFormat = new UIComboBox(), 150, 142, 200);
            PhoneFormat.Items.AddRange(new object[] { "<无>", "<前缀>0<后缀>", "<前缀>+62<后缀>" });
            Put(LblFilterPhoneInitial = new UILabel { Text = "Phone initials" }, 20, 172, 120);
            Put(FilterPhoneInitial = new UITextBox(), 150, 169, 200);
            Put(FilterPhoneInitialInfo = new UILabel(), 150, 196, 310);
            Put(LblInterval = new UILabel(), 10, 225, 200);
            Put(LblIntervalList = new UILabel(), 20, 252, 120);
            Put(IntervalListMin = new UITextBox(), 150, 249, 50);
            Put(uiLabel11 = new UILabel { Text = "~" }, 205, 252, 15);
            Put(IntervalListMax = new UITextBox(), 225, 249, 50);
            Put(LblSecond1 = new UILabel(), 280, 252, 80);
            Put(LblIntervalNextPage = new UILabel(), 20, 279, 120);
            Put(IntervalNextPageMin = new UITextBox(), 150, 276, 50);
            Put(uiLabel7 = new UILabel { Text = "~" }, 205, 279, 15);
            Put(IntervalNextPageMax = new UITextBox(), 225, 276, 50);
            Put(LblSecond2 = new UILabel(), 280, 279, 80);
            Put(LblIntervalDetail = new UILabel(), 20, 306, 120);
            Put(IntervalDetailMin = new UITextBox(), 150, 303, 50);
            Put(uiLabel1 = new UILabel { Text = "~" }, 205, 306, 15);
            Put(IntervalDetailMax = new UITextBox(), 225, 303, 50);
            Put(LblSecond3 = new UILabel(), 280, 306, 80);
            Put(BtnReset = new UISymbolButton(), 20, 336, 120);
            Put(LblFilterUrls = new UILabel(), 10, 10, 200, TabFilters);
            Put(FilterUrls = new UITextBox { Multiline = true }, 10, 35, 450, TabFilters);
            FilterUrls.Height = 325;
            Controls.Add(Tab1);
            ClientSize = new Size(480, 436);

            Load += FrmObriRioSetting_Load;
            PhoneFormat.SelectedIndexChanged += PhoneFormat_SelectedIndexChanged;
            IsSaveOnlyHasPhone.CheckedChanged += IsSaveOnlyHasPhone_CheckedChanged;
            FilterPhoneInitial.TextChanged += FilterPhoneInitial_TextChanged;
            BtnReset.Click += BtnReset_Click;
            btnOK.Click += btnOK_Click;
        }
    }
}
