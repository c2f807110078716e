/*
 * Holds a showroom's postal address and map coordinates as settable strings without validation.
 */
namespace Obsalin
{
    public class ObriRioShowroomAddress
    {
        public string Pincode { get; set; }
        public string addressLine1 { get; set; }
        public string addressLine2 { get; set; }
        public string locality { get; set; }
        public string City { get; set; }
        public string state { get; set; }
        /// <summary>
        /// Stored as text, so numeric use needs parsing first.
        /// </summary>
        public string latitude { get; set; }
        public string longitude { get; set; }
    }
}
