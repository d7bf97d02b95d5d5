namespace Enterprise.Logging.ComponentLogging
{
  using Eka.Interfaces;

  public class TrivialComponentMaximumTraceLevelProvider : IComponentMaximumTraceLevelProvider
  {
    /// <summary>
    /// Always returns the same level and reads no settings.
    /// </summary>
    public EkaTraceLevel GetMaximumTraceLevel()
    {
      return EkaTraceLevel.LOW;
    }
  }
}
