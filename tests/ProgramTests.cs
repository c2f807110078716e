/*
 * End-to-end tests of the main window and the settings dialog. Each test writes a session.json,
 * opens the real forms and drives them through private fields found by reflection. The tests then
 * check the grids, the saved file and the session. A Python site on a free local port, started for
 * each test, serves the pages that the runs fetch.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json;
using Obsalin;
using Xunit;

public class ProgramTests : IDisposable
{
    private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
    private static readonly string SessionFile = Path.Combine(Folder, "session.json");
    private readonly Process site;
    private readonly string siteUrl;

    public ProgramTests()
    {
        // Port 0 lets the system pick a free port; the listener is stopped so that the site can
        // bind it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        siteUrl = "http://127.0.0.1:" + port;
        // The script path is relative to the test output folder, and the port follows as its
        // argument.
        site = Process.Start("python3", Path.Combine(Folder, "../../../../stubs/site.py ") + port);
    }

    /// <summary>
    /// xUnit builds a fresh instance for each test, so each site lives for one test only.
    /// </summary>
    public void Dispose() => site.Kill();

    [Fact]
    public void StartShowsTheSavedResults()
    {
        var session = new AppSession();
        session.Results.AddRange(new[] { new Lead(), new Lead() });
        using (var main = Start(session))
            Assert.Equal(2, ((DataGridView)Get(main, "Result")).Rows.Count);
    }

    [Fact]
    public void OptionsAreSavedWithThePasswordEncrypted()
    {
        using (var main = Start(new AppSession()))
            Modal(main, "BtnOtherOptions", dialog =>
            {
                Get(dialog, "Username").Text = "ana";
                Get(dialog, "Password").Text = "secret";
                Click(dialog, "btnOK");
            });
        // After the dialog closes, the saved file must hold the username but not the plain
        // password.
        var saved = File.ReadAllText(SessionFile);
        Assert.Contains("\"Username\":\"ana\"", saved);
        Assert.DoesNotContain("secret", saved);
        string password = null;
        // Start(null) keeps the file just written, so reopening the dialog shows whether the
        // stored password reads back as typed.
        using (var main = Start(null))
            Modal(main, "BtnOtherOptions", dialog => { password = Get(dialog, "Password").Text; dialog.Close(); });
        Assert.Equal("secret", password);
    }

    [Fact]
    public void OptionsPreviewInitialsResetAndFillEmptyIntervals()
    {
        var session = new AppSession();
        using (var dialog = new FrmObriRioSetting(session))
        {
            dialog.Show();
            var info = Get(dialog, "FilterPhoneInitialInfo");
            ((ComboBox)Get(dialog, "PhoneFormat")).SelectedItem = "<前缀>0<后缀>";
            Get(dialog, "FilterPhoneInitial").Text = "8，9";
            Assert.Equal("08❖❚❙09❖ " + FormTranslation.Current.PhoneInitial, info.Text);
            ((ComboBox)Get(dialog, "PhoneFormat")).SelectedItem = "<无>";
            Assert.Equal("www " + FormTranslation.Current.PhoneInitial, info.Text);

            Get(dialog, "Username").Text = "ana";
            Click(dialog, "BtnReset");
            Assert.Equal("", Get(dialog, "Username").Text);

            // With both list bounds blank, saving must fill them with 1 and 5.
            Get(dialog, "IntervalListMin").Text = Get(dialog, "IntervalListMax").Text = "";
            Click(dialog, "btnOK");
            Assert.Equal(new[] { 1, 5 }, new[] { session.Cfg.IntervalListMin, session.Cfg.IntervalListMax });

            // A non-number in a bound makes OK show a message box, which Modal closes; the dialog
            // must then give no result and leave the username unsaved.
            Get(dialog, "Username").Text = Get(dialog, "IntervalDetailMax").Text = "x";
            Modal(dialog, "btnOK", box => box.Close());
            Assert.Equal((DialogResult.None, ""), (dialog.DialogResult, session.Cfg.Username));
        }
    }

    [Fact]
    public void StartCollectsEveryUserOfTheCategory()
    {
        using (var main = Run(new AppSession(), ""))
        {
            var saved = JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(SessionFile));
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, saved.Results.Select(r => r.Id));
            Assert.True(Get(main, "BtnExportToExcel").Visible);
        }
    }

    [Fact]
    public void RunKeepsTheLimitThePhoneRulesAndTheBlockedUrls()
    {
        var session = new AppSession();
        // With a limit of 4, the phone rules and user 3 blocked, only user 1 may be kept, and the
        // blocked URL must be logged.
        session.Cfg = new AppSettings { IsSaveOnlyHasPhone = true, PhoneFormat = "<前缀>0<后缀>", FilterPhoneInitial = "8,9", FilterUrls = "*/api/users/3" };
        using (var main = Run(session, "4"))
        {
            Assert.Equal(new[] { 1 }, main.Session.Results.Select(r => r.Id));
            Assert.Contains(main.Session.Logs, log => log.Message == $"{FormTranslation.Current.PageNotLoaded} {siteUrl}/api/users/3");
        }
    }

    [Fact]
    public void RunSavedInTheDetailStageGoesOnAtStartUp()
    {
        // A session saved mid-run, with both flags set and user 1 already done, must resume by
        // itself on opening and append users 3 and 4.
        var session = new AppSession { IsProcessing = true, IsStopScroll = true, LastProcess = Module1.SERT("", 921657984) };
        foreach (var id in new[] { 1, 3, 4 })
            session.Targets.Add(new LeadTarget { Url = $"{siteUrl}/api/users/{id}", Done = id == 1 });
        session.Results.Add(new Lead { Id = 1 });
        using (var main = Start(session))
        {
            WaitUntil(() => !main.Session.IsProcessing);
            Assert.Equal(new[] { 1, 3, 4 }, main.Session.Results.Select(r => r.Id));
        }
    }

    private static FrmObriRio Start(AppSession session)
    {
        if (session != null)
        {
            // Every interval maximum is capped at 1 so that runs in tests wait only briefly.
            session.Cfg.IntervalListMax = session.Cfg.IntervalNextPageMax = session.Cfg.IntervalDetailMax = 1;
            File.WriteAllText(SessionFile, JsonConvert.SerializeObject(session));
        }
        var main = new FrmObriRio();
        main.Show();
        // DoEvents lets the Load handler and queued messages run before the test reads the form.
        Application.DoEvents();
        return main;
    }

    private FrmObriRio Run(AppSession session, string limit)
    {
        var main = Start(session);
        Get(main, "Category").Text = siteUrl + "/cars";
        Get(main, "LimitResults").Text = limit;
        Click(main, "BtnProses");
        WaitUntil(() => !main.Session.IsProcessing);
        return main;
    }

    private static void Modal(Form owner, string button, Action<Form> act)
    {
        // When the click opens a modal window, PerformClick returns only after it closes, so this
        // timer runs act on the newest open form from inside that window's message loop.
        using (var timer = new Timer { Interval = 200, Enabled = true })
        {
            timer.Tick += (s, e) => { timer.Stop(); act(Application.OpenForms.Cast<Form>().Last()); };
            Click(owner, button);
        }
    }

    private static void WaitUntil(Func<bool> done)
    {
        // Pumps messages every 20 ms until the condition holds, failing after 30 seconds.
        for (var end = DateTime.Now.AddSeconds(30); !done(); System.Threading.Thread.Sleep(20))
        {
            Assert.True(DateTime.Now < end, "timed out");
            Application.DoEvents();
        }
    }

    private static void Click(Form form, string name) => ((Button)Get(form, name)).PerformClick();

    /// <summary>
    /// Controls are read from non-public instance fields by name, so renaming a designer field
    /// breaks these tests.
    /// </summary>
    private static Control Get(Form form, string name) =>
        (Control)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
}
