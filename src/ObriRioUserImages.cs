/*
 * Carries one user image's identifiers, height and URL as plain settable properties.
 */
namespace Obsalin
{
    public class ObriRioUserImages
    {
        public string external_id { get; set; }
        public int height { get; set; }
        public long Id { get; set; }
        public string Url { get; set; }
    }
}
