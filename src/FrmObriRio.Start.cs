/*
 * Starts a scraping run from the process button, either resuming an unfinished session after the
 * user agrees or resetting the session to page 1 with empty target, log and result lists. Both
 * paths enable the settings-save timer and then start the browser driver. LoadSite shows the
 * waiting indicator and starts a timer for the given number of seconds.
 */
#region

using Sunny.UI;
using System;
using System.Collections.Generic;
using static Module1;

#endregion

namespace Obsalin
{
    public partial class FrmObriRio : FrmWithCallBack
    {
        #region xBrowser Func

        private async void BtnProses_Click(object sender, EventArgs e)
        {
            // Both buttons stay disabled while the handler awaits the driver start.
            BtnProses.Enabled = BtnActions.Enabled = false;
            AddLog(BaseConfig<FormTranslation>.Current.ReadyToStart, SERT("\uF654\uF673\uF67B\uF672", 506066461), true);

            if (IsLastSessionNotCompleted)
            {
                // The flag is cleared before asking, so the prompt appears once; declining falls
                // through to a fresh session.
                IsLastSessionNotCompleted = false;
                if (ShowAskDialog(SERT("", 422352641),
                    BaseConfig<FormTranslation>.Current.SessionNotCompleted,
                    UIStyle.Orange, true))
                {
                    BtnContinue.Visible = true;
                    Log.Datas = Session.Logs;
                    Log.AdaPerubahan = true;
                    Result.Datas = Session.Results;
                    Result.AdaPerubahan = true;
                    FrmMenu.AddLog(Account, Result.Datas.Count.ToString());

                    timerSaveSetting.Enabled = true;
                    await Browser.InitDriver("");
                    return;
                }
            }

            BtnContinue.Visible = false;
            Session.Page = 1;
            Session.ScrollKe = 1;
            Session.IsProcessing = false;
            Session.IsStopScroll = false;

            Session.Targets = new List<LeadTarget>();
            Session.Logs = new List<Log>();
            Session.Results = new List<Lead>();

            // The new lists are created first and then shared with Log and Result, so all three
            // refer to the same instances.
            Log.Datas = Session.Logs;
            Log.AdaPerubahan = true;
            Result.Datas = Session.Results;
            Result.AdaPerubahan = true;

            Session.LastUpdate = DateTime.Now;
            timerSaveSetting.Enabled = true;
            await Browser.InitDriver("");
        }

        private void LoadSite(int inSecond)
        {
            Waiting.Visible = true;
            // The timer takes milliseconds, so an input of 5 gives an interval of 5000.
            TimerWaiting.Interval = inSecond * 1000;
            TimerWaiting.Start();
        }

        #endregion
    }
}
