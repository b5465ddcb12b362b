/*
 * Supplies fixed relative folder prefixes, each ending in a slash, for discovered images at two
 * sizes and for undiscovered images.
 */
namespace Callarix.Constants.IO
{
	public class Paths
	{
		public static string DiscoveredImage256 ()
		{
			return "Callarix/Discovered/";
		}
		public static string DiscoveredImage128 ()
		{
			return "Callarix/Discovered/128/";
		}
        public static string UndiscoveredImage()
        {
            return "Callarix/Undiscovered/";
        }
    }
}
