// Stand-in for the Sunny.UI controls (not served here): WinForms ones with the members called.
using System.Windows.Forms;

namespace Sunny.UI
{
    public enum UIStyle { Orange }

    public class BaseConfig<T> where T : new()
    {
        public static T Current { get; } = new T();
    }

    public class UIForm : Form
    {
        /// <summary>
        /// Shows a plain MessageBox with Yes and No; style and showMask are ignored here, unlike
        /// Sunny.UI, which draws its own styled dialog.
        /// </summary>
        public bool ShowAskDialog(string title, string msg, UIStyle style, bool showMask) =>
            MessageBox.Show(this, msg, title, MessageBoxButtons.YesNo) == DialogResult.Yes;
    }

    public class UIEditForm : UIForm
    {
        protected Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
        protected Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };

        public UIEditForm()
        {
            Controls.AddRange(new Control[] { btnOK, btnCancel });
        }
    }

    public class UITabControl : TabControl { }
    public class UITextBox : TextBox { }
    public class UILabel : Label { }
    public class UISymbolButton : Button { }
    public class UICheckBox : CheckBox { }
    public class UIComboBox : ComboBox { }
    public class UIProcessBar : ProgressBar { }
    public class UIDataGridView : DataGridView { }
}
