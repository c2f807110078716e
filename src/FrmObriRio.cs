using Module;
using System;
using System.Linq;
using AngleSharp.Dom;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.DevTools.Dom;
using Mapster;
using Obsalin.Shared;
using Serenity.Services;
using static ProgramExe.cDataAccess;
using static ProgramExe.tUser;
using Newtonsoft.Json.Serialization;
using Microsoft.Web.WebView2.DevToolsProtocolExtension;

namespace Obsalin
{
    public partial class FrmObriRio : FrmWithCallBack
    {
        private void RestoreStateFromLastProcess()
        {
            BtnContinue.Visible = false;
            if (Session.LastProcess == Module1.SERT("", 921657984))
            {
                Category.Enabled = false;
                LimitResults.Enabled = false;
                SaveToList.Enabled = false;
                BtnOtherOptions.Enabled = false;
                BtnActions.Enabled = false;
                Progres.Visible = true;
                BtnExportToExcel.Visible = false;

                Session.IsProcessing = true;
                Session.IsStopScroll = true;
                BtnProses.Text = FormTranslation.Current.Stop;
                BtnProses.Enabled = true;
                timerSaveSetting.Enabled = true;
                timerSaveToDb.Enabled = true;
                GetDetail();
            }

        }

        private void HideWaitingIndicator()
        {
            TimerWaiting.Stop();
            Waiting.Visible = false;
        }
        private void ApplyFilterUrls()
        {
            if (!string.IsNullOrEmpty(Session.Cfg.FilterUrls))
            {
                var arr = Session.Cfg.FilterUrls.Split(Module1.SERT("ᢚ", 742988006), StringSplitOptions.None);
                Browser.InitFilterUrl(arr, CoreWebView2WebResourceContext.All);
            }
        }

        private void ApplyIdleState()
        {
            Session.IsStopScroll = true;
            Session.IsProcessing = false;
            Category.Enabled = true;
            LimitResults.Enabled = true;
            SaveToList.Enabled = true;
            BtnAddList.Enabled = true;
            BtnRefreshList.Enabled = true;
            BtnOtherOptions.Enabled = true;
            BtnActions.Enabled = true;
            BtnProses.Text = FormTranslation.Current.Start;
            BtnProses.Enabled = true;

            Progres.Visible = false;

            BtnExportToExcel.Visible = Result.Datas.Count > 0;

            timerSaveSetting.Enabled = false;
            timerSaveToDb.Enabled = false;

            Session.LastUpdate = DateTime.Now;
            SaveSession(false);

        }

        private void DecreaseProgressValue()
        {
            Progres.Value += 1;
        }
    }
}
