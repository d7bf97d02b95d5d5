/*
 * Eleven trace levels spaced 100 apart, from None at 0 to Any at 1000.
 */
namespace Enterprise.Pelnelix.Interfaces
{
    public enum PelnelixTraceLevel
    {
        None = 0,
        Always = 100,
        Critical = 200,
        Error = 300,
        Dangers = 400,
        Warnings = 500,
        Important = 600,
        Information = 700,
        Debug = 800,
        Paranoic = 900,
        Any = 1000
    }
}
