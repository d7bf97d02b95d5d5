namespace Enterprise.Ui.Mmc.Presentation
{
    /// <summary>
    /// The advice that traces the calls of the console's attached behaviours for debugging; methods name it in
    /// their MethodExecutionAdvice attribute. Nothing weaves it here.
    /// </summary>
    public sealed class EnterpriseMethodExecutionDebugging
    {
    }
}
