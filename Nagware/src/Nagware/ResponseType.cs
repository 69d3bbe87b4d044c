namespace Nagware
{
    /// <summary>
    /// Evaluation status sent with a call-home request (the same values as NagwareDLL.EvalType).
    /// </summary>
    public class ResponseType
    {
        public const int InEvaluation = (int)NagwareDLL.EvalType.EVALUATION;
        public const int ExpiredEvaluation = (int)NagwareDLL.EvalType.EVALUATION_EXPIRED;
    }
}
