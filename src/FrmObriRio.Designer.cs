using System.Drawing;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using Sunny.UI;

namespace Obsalin
{
    partial class FrmObriRio
    {
        private System.ComponentModel.IContainer components = null;
        private UIComboBox Category, SaveToList;
        private UITextBox LimitResults;
        private UISymbolButton BtnAddList, BtnRefreshList, BtnOtherOptions, BtnActions, BtnProses, BtnContinue, BtnExportToExcel;
        private UIProcessBar Progres;
        private UILabel Waiting;
        private WebView2 WebView;
        private DataGrid<Log> Log;
        private DataGrid<Lead> Result;
        private Timer TimerWaiting, timerSaveSetting, timerSaveToDb;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            void Put(Control control, string name, int x, int y, int width, int height = 23)
            {
                control.Name = name;
                control.Bounds = new Rectangle(x, y, width, height);
                Controls.Add(control);
            }

            components = new System.ComponentModel.Container();
            Put(Category = new UIComboBox(), "Category", 12, 12, 300);
            Put(LimitResults = new UITextBox(), "LimitResults", 320, 12, 60);
            Put(SaveToList = new UIComboBox(), "SaveToList", 388, 12, 150);
            Put(BtnAddList = new UISymbolButton { Text = "Add list" }, "BtnAddList", 546, 11, 75);
            Put(BtnRefreshList = new UISymbolButton { Text = "Refresh" }, "BtnRefreshList", 627, 11, 75);
            Put(BtnOtherOptions = new UISymbolButton { Text = "Other options" }, "BtnOtherOptions", 708, 11, 100);
            Put(BtnActions = new UISymbolButton { Text = "Actions" }, "BtnActions", 814, 11, 75);
            Put(BtnProses = new UISymbolButton { Text = "Start" }, "BtnProses", 895, 11, 93);
            Put(BtnContinue = new UISymbolButton { Text = "Continue", Visible = false }, "BtnContinue", 895, 42, 93);
            Put(BtnExportToExcel = new UISymbolButton { Text = "Export to Excel", Visible = false }, "BtnExportToExcel", 776, 42, 113);
            Put(Progres = new UIProcessBar { Visible = false }, "Progres", 12, 44, 526, 20);
            Put(Waiting = new UILabel { Text = "Waiting...", Visible = false }, "Waiting", 546, 46, 150, 20);
            Put(WebView = new WebView2 { BackColor = Color.White }, "WebView", 12, 74, 480, 594);
            Put(Log = new DataGrid<Log>(), "Log", 500, 74, 488, 290);
            Put(Result = new DataGrid<Lead>(), "Result", 500, 372, 488, 296);
            TimerWaiting = new Timer(components);
            timerSaveSetting = new Timer(components) { Interval = 5000 };
            timerSaveToDb = new Timer(components);

            BtnProses.Click += BtnProses_Click;
            BtnOtherOptions.Click += BtnOtherOptions_Click;
            BtnContinue.Click += BtnContinue_Click;
            TimerWaiting.Tick += TimerWaiting_Tick;
            timerSaveSetting.Tick += timerSaveSetting_Tick;

            ClientSize = new Size(1000, 680);
            Name = "FrmObriRio";
            Text = "Obsalin";
            Load += FrmObriRio_Load;
        }
    }
}
