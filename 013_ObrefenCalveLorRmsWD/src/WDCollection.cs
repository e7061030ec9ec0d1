/*
 * Declares WDCollection as a Container subclass with no members of its own.
 */
namespace Obrefen.CalveLor.Rms.WD
{
    public class WDCollection : Container
    {
        public WDCollection()
        {
        }
    }
}
