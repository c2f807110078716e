/*
 * One collected user with id, name and phone, shown in the result grid.
 */
namespace Obsalin
{
    public class Lead
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
    }
}
