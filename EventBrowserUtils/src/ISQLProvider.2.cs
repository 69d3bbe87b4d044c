/*
 * Declares an interface exposing two read-only strings, a command text and a count command.
 */
namespace EventBrowserUtils
{
    public interface ISQLProvider
    {
        string CommandText { get; }
        string CountCommand { get; }

    }
}
