/*
 * Holds user-editable options as a plain class with public getters and setters, a shape that
 * Json.NET can serialize and deserialize. The constructor gives every property a default, so a new
 * instance is usable before any saved values are applied.
 */
using Newtonsoft.Json;
using System.Windows.Forms;

namespace Obsalin
{
    public class AppSettings
    {
        public string PhoneFormat { get; set; }
        public string FilterPhoneInitial { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool IsSaveOnlyHasPhone { get; set; }

        /// <summary>
        /// Each Min/Max pair defaults to 1 and 5. Nothing in this class checks that Min stays at or
        /// below Max, so loaded values can break that order.
        /// </summary>
        public int IntervalListMin { get; set; }
        public int IntervalListMax { get; set; }

        public int IntervalNextPageMin { get; set; }
        public int IntervalNextPageMax { get; set; }

        public int IntervalDetailMin { get; set; }
        public int IntervalDetailMax { get; set; }
        public string FilterUrls { get; set; }
        public AppSettings()
        {

            // Credentials start as empty strings rather than null.
            Username = "";
            Password = "";
            // Text defaults here and for FilterUrls are produced at runtime by Module1.SERT from
            // an encoded literal and a number, so their values cannot be read from the source.
            PhoneFormat = Module1.SERT("536937299753287927", 900378061);
            FilterPhoneInitial = Module1.SERT("184484588854881184", 433614229);
            IsSaveOnlyHasPhone = false;
            IntervalListMin = 1;
            IntervalListMax = 5;

            IntervalNextPageMin = 1;
            IntervalNextPageMax = 5;

            IntervalDetailMin = 1;
            IntervalDetailMax = 5;
            FilterUrls = Module1.SERT("༿༼༰ཱི༳༯\u0f70༹༼༩༼ཱི༳༸༩༡༾༯༴༩༸༲ཱི༾༲༰༡༹༲༨༿༱༸༾༱༴༾༶ཱི༳༸༩༡༻༼༾༸༿༲༲༶ཱི༳༸༩༡༻༾༺\u0f70༼༭༴ཱི༸༥༭༲༳༸༼ཱི༾༲༰༡༺༲༲༺༱༸\u0f70༼༳༼༱༤༩༴༾༮ཱི༾༲༰༡༺༲༲༺༱༸༼༹༮༸༯༫༴༾༸༮ཱི༾༲༰༡༺༲༲༺༱༸༮༤༳༹༴༾༼༩༴༲༳ཱི༾༲༰༡༺༲༲༺༱༸༨༮༸༯༾༲༳༩༸༳༩ཱི༾༲༰༡༺༮༩༼༩༴༾ཱི༾༲༰༡༰༺༴ཱི༹༾༲༰༡༩༴༶༩༲༶ཱི༾༲༰༡༩༯༼༾༶༴༳༺ཱི༐༼༱༩༼༭༱༼༧༼༞༲༰\u0f70༮༩ཱི༾༲༰༡༪༧༯༶༩ཱི༾༲༰", 1317146461);
        }
    }

}
