namespace Enterprise.Pelnelix.Interfaces
{
    /// <summary>
    /// Encapsulates environment-specific operations.
    /// </summary>
    public interface IPelnelixEnvironment
    {
        /// <summary> Replaces the name of each environment variable embedded in the specified string with the string equivalent of the value of the variable,
        /// then returns the resulting string. Returns <b>false</b> if environment settings were not refereshed, otherwise <b>true</b>.</summary>
        bool ExpandEnvironmentVariable(string variableName, out string result);
    }
}
