/*
 * Supplies a fixed maximum trace level: every call returns PelnelixTraceLevel.Always.
 */
namespace Enterprise.Logging.ComponentLogging
{
  using Enterprise.Pelnelix.Interfaces;

  public class TrivialComponentMaximumTraceLevelProvider : IComponentMaximumTraceLevelProvider
  {
    public PelnelixTraceLevel GetMaximumTraceLevel()
    {
      return PelnelixTraceLevel.Always;
    }
  }
}
