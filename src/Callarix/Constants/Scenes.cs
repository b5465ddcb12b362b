/*
 * Holds scene names as constants so every load uses the same spelling.
 */
namespace Callarix.Constants
{
    public class Scenes
    {
        public const string Shopville = "Shopville";
    }
}
