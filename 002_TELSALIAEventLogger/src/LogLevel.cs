/*
 * Severity levels; DatabaseLogger stores their integer values, Debug 0 through Critical 4.
 */
namespace TELSALIA.EventLogger
{
    public enum LogLevel
    {
        Debug, Info, Warning, Error, Critical
    }
}
