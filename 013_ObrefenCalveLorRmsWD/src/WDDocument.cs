/*
 * Declares an empty Document subclass with only a parameterless constructor.
 */
namespace Obrefen.CalveLor.Rms.WD
{
    public class WDDocument : Document
    {
        public WDDocument()
        {
        }
    }
}
