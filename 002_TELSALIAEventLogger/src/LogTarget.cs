/*
 * Destinations Log can write to; None is the default before initialization.
 */
namespace TELSALIA.EventLogger
{
    public enum LogTarget
    {
        None, EventViewer, File, Database
    }
}
