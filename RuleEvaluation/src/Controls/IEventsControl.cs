namespace RuleEvaluation.Controls
{
    /// <summary>An event parameters control of MainPage: evaluates its event against the rules.</summary>
    public interface IEventsControl
    {
        void Evaluate();
    }
}
