/// <summary>
/// The checks written in the global namespace (ChecksProcessor.cs) implement this name; it is the
/// ChecksEngine interface, so ExecuteProgrammedCheck takes them.
/// </summary>
public interface ICheckInterface : ChecksEngine.ICheckInterface
{
}
