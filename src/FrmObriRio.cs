/*
 * Scrapes a paged listing for user links and then fetches each user's JSON detail, keeping the
 * leads that pass a phone filter. OnDriverReady starts the run. WaitThenLoad stores the next URL
 * and passes a random delay to LoadSite, and TimerWaiting_Tick navigates to that URL, which leads
 * to OnPageLoaded. Session.IsStopScroll picks the phase: while false, each loaded page adds links
 * to Session.Targets; once true, GetDetail fetches undone targets one at a time until none remain.
 * Session.LastProcess lets a reopened form resume the detail phase.
 */
using System;
using System.Linq;
using AngleSharp.Dom;
using AngleSharp.Html.Parser;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json.Serialization;

namespace Obsalin
{
    public partial class FrmObriRio : FrmWithCallBack
    {
        /// <summary>
        /// Resumes only when LastProcess holds the value GetDetail writes; it locks the options
        /// controls, re-enables both save timers and continues with the next undone target.
        /// </summary>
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
                // Keeping IsStopScroll true makes OnPageLoaded read the resumed pages as detail
                // JSON rather than list HTML.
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
            // A null or empty filter list installs no filters; otherwise each separated entry is
            // passed to the browser for all resource kinds.
            if (!string.IsNullOrEmpty(Session.Cfg.FilterUrls))
            {
                var arr = Session.Cfg.FilterUrls.Split(new[] { Module1.SERT("ᢚ", 742988006) }, StringSplitOptions.None);
                Browser.InitFilterUrl(arr, CoreWebView2WebResourceContext.All);
            }
        }

        /// <summary>
        /// Returns the form to its start state; the export button shows only when there is at least
        /// one result.
        /// </summary>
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

        private void IncreaseProgressValue()
        {
            Progres.Value += 1;
        }

        private readonly xBrowser Browser;
        private string nextUrl;

        public FrmObriRio()
        {
            InitializeComponent();
            Browser = new xBrowser(this, WebView);
        }

        private void FrmObriRio_Load(object sender, EventArgs e)
        {
            Log.Datas = Session.Logs;
            Log.AdaPerubahan = true;
            Result.Datas = Session.Results;
            Result.AdaPerubahan = true;
            // Read before RestoreStateFromLastProcess, which can set IsProcessing to true itself.
            IsLastSessionNotCompleted = Session.IsProcessing;
            RestoreStateFromLastProcess();
        }

        private void BtnOtherOptions_Click(object sender, EventArgs e)
        {
            if (new FrmObriRioSetting(Session).ShowDialog(this) == DialogResult.OK)
                SaveSession(false);
        }

        private void BtnContinue_Click(object sender, EventArgs e)
        {
            // Both values are cleared first because the guard in OnDriverReady returns while
            // either is set.
            BtnContinue.Visible = Session.IsProcessing = false;
            OnDriverReady();
        }

        private void timerSaveSetting_Tick(object sender, EventArgs e)
        {
            SaveSession(true);
        }

        public override void OnDriverReady()
        {
            ApplyFilterUrls();
            // Filters are reapplied on every call, but a run starts only when none is active and
            // the continue button is hidden.
            if (BtnContinue.Visible || Session.IsProcessing) return;
            Session.IsProcessing = true;
            BtnProses.Text = FormTranslation.Current.Stop;
            Progres.Value = 0;
            Progres.Visible = true;
            // A finished list phase goes straight to details; otherwise the list resumes at the
            // saved Session.Page.
            if (Session.IsStopScroll) GetDetail();
            else WaitThenLoad(Category.Text + "?page=" + Session.Page, Session.Cfg.IntervalListMin, Session.Cfg.IntervalListMax);
        }

        private void WaitThenLoad(string url, int minSeconds, int maxSeconds)
        {
            nextUrl = url;
            // Random.Next excludes its upper bound, so the +1 makes the maximum reachable: min 3
            // and max 5 give 3, 4 or 5 seconds.
            LoadSite(new Random().Next(minSeconds, maxSeconds + 1));
        }

        private void TimerWaiting_Tick(object sender, EventArgs e)
        {
            HideWaitingIndicator();
            Browser.Navigate(nextUrl);
        }

        public override void OnPageLoaded(string url, string content)
        {
            var t = FormTranslation.Current;
            AddLog((content == null ? t.PageNotLoaded : Session.IsStopScroll ? t.GetDetail : t.GetList) + " " + url,
                Module1.SERT("\uF654\uF673\uF67B\uF672", 506066461), true);
            Session.LastUpdate = DateTime.Now;
            if (!Session.IsStopScroll)
            {
                // Null content parses as an empty document, which yields no links and no next
                // link, so the list phase ends and details start.
                var page = new HtmlParser().ParseDocument(content ?? "");
                // A failed parse leaves 0, so text that is not a number, zero or a negative value
                // all mean no limit.
                int.TryParse(LimitResults.Text, out int limit);
                if (limit <= 0) limit = int.MaxValue;
                foreach (var link in page.QuerySelectorAll("a[href*='/api/users/']"))
                {
                    var target = new Uri(new Uri(url), link.GetAttribute("href")).ToString();
                    if (Session.Targets.Count < limit && !Session.Targets.Exists(x => x.Url == target))
                        Session.Targets.Add(new LeadTarget { Url = target });
                }
                // Paging stops once the limit is reached or the page has no rel=next link.
                if (Session.Targets.Count < limit && page.QuerySelector("a[rel=next]") != null)
                {
                    Session.Page++;
                    WaitThenLoad(Category.Text + "?page=" + Session.Page, Session.Cfg.IntervalNextPageMin, Session.Cfg.IntervalNextPageMax);
                }
                else
                {
                    Session.IsStopScroll = true;
                    GetDetail();
                }
                return;
            }
            if (content != null)
            {
                // A detail response is read as JSON whose data object supplies id, name and phone.
                var user = JsonConvert.DeserializeObject<ObriRioUser>(content).data;
                if (IsPhoneAllowed(user.phone))
                    Result.Datas.Add(new Lead { Id = user.id, Name = user.name, Phone = user.phone });
            }
            // GetDetail also loads the first undone target, so this marks the page just handled,
            // even after a failed load, which is therefore not retried.
            Session.Targets.First(x => !x.Done).Done = true;
            IncreaseProgressValue();
            Result.AdaPerubahan = true;
            GetDetail();
        }

        private void GetDetail()
        {
            Session.LastProcess = Module1.SERT("", 921657984);
            // Recomputed on each call because the target count can grow during the list phase.
            Progres.Maximum = Session.Targets.Count;
            var next = Session.Targets.FirstOrDefault(x => !x.Done);
            if (next != null)
            {
                WaitThenLoad(next.Url, Session.Cfg.IntervalDetailMin, Session.Cfg.IntervalDetailMax);
                return;
            }
            // Clearing LastProcess stops RestoreStateFromLastProcess from resuming a finished run.
            Session.LastProcess = null;
            AddLog(FormTranslation.Current.Finished, Module1.SERT("\uF654\uF673\uF67B\uF672", 506066461), true);
            ApplyIdleState();
        }

        // No phone: kept unless only phones are saved. With prefix and initials set, a phone starts with both.
        private bool IsPhoneAllowed(string phone)
        {
            // The prefix is whatever GetBetween returns for the text between the two markers in
            // PhoneFormat.
            var prefix = Session.Cfg.PhoneFormat.GetBetween("<前缀>", "<后缀>");
            if (string.IsNullOrEmpty(phone)) return !Session.Cfg.IsSaveOnlyHasPhone;
            if (prefix == "" || string.IsNullOrEmpty(Session.Cfg.FilterPhoneInitial)) return true;
            // Initials can be split by fullwidth or ASCII commas: prefix "+62" with initials
            // "81,82" accepts "+62812…" but not "+62831…".
            return Session.Cfg.FilterPhoneInitial.Split(new[] { "，", "," }, StringSplitOptions.None).Any(i => phone.StartsWith(prefix + i));
        }

        /// <summary>
        /// Every call appends the entry; the refresh flag only decides whether Log.AdaPerubahan is
        /// set.
        /// </summary>
        private void AddLog(string message, string type, bool refresh)
        {
            Log.Datas.Add(new Log { Time = DateTime.Now, Type = type, Message = message });
            if (refresh) Log.AdaPerubahan = true;
        }
    }
}
