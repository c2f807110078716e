/*
 * Wraps one ObriRioUserData record under a property named data.
 */
namespace Obsalin
{
	public class ObriRioUser
	{
		public ObriRioUserData data { get; set; }
	}
}
