/*
 * One run's state, written to JSON by FrmWithCallBack: settings, counters, run flags, targets,
 * logs and results; LastUpdate decides whether an onlyIfChanged save writes.
 */
using System;
using System.Collections.Generic;

namespace Obsalin
{
    public class AppSession
    {
        public AppSettings Cfg = new AppSettings();
        public int Page = 1;
        public int ScrollKe = 1;
        public bool IsProcessing;
        public bool IsStopScroll;
        public List<LeadTarget> Targets = new List<LeadTarget>();
        public List<Log> Logs = new List<Log>();
        public List<Lead> Results = new List<Lead>();
        public DateTime LastUpdate;
        public string LastProcess;
    }
}
