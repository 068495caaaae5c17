/*
 * Process-wide holder for one shared Log; null until a caller assigns it.
 */
namespace TELSALIA.EventLogger
{
    public static class StaticLog
    {
        public static Log Log { get; set; }
    }
}
