/*
 * A page URL to visit and whether it has been handled.
 */
namespace Obsalin
{
    public class LeadTarget
    {
        public string Url { get; set; }
        public bool Done { get; set; }
    }
}
