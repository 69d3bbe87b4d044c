/*
 * Names border styles; Black and Red alias Simple and Error.
 */
namespace CalvaTro.UI
{
    public enum BorderType
    {
        Simple,
        Valid,
        Error,
        None,
        Black = Simple,
        Red = Error
    }
}
