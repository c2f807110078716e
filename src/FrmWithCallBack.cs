/*
 * Loads the session from session.json beside the program when the form is built and writes it back
 * on request; xBrowser calls the two virtual hooks when its driver is ready and when a page
 * finishes.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Sunny.UI;

namespace Obsalin
{
    // A window that its browser calls back; its session is kept beside the program.
    public class FrmWithCallBack : UIForm
    {
        private static readonly string SessionFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "session.json");
        private DateTime savedUpdate;

        public AppSession Session = File.Exists(SessionFile) ? JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(SessionFile)) : new AppSession();
        public bool IsLastSessionNotCompleted;
        public string Account => Session.Cfg.Username;

        public void SaveSession(bool onlyIfChanged)
        {
            // The write is skipped only when asked and LastUpdate has not moved since the last
            // write.
            if (onlyIfChanged && Session.LastUpdate == savedUpdate) return;
            savedUpdate = Session.LastUpdate;
            File.WriteAllText(SessionFile, JsonConvert.SerializeObject(Session));
        }

        public virtual void OnDriverReady() { }

        public virtual void OnPageLoaded(string url, string content) { }
    }
}
