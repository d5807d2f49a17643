/*
 * Kinds of log entries, numbered as int values from zero.
 */
namespace Zalvivia.Logs
{
    public enum ESLogEntryType : int
    {
        Notification,
        Error,
        Warning,
        UserChoice,
        AddInfo
    }
}
