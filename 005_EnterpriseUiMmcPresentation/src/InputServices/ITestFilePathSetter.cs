namespace Enterprise.Ui.Mmc.InputServices
{
    /// <summary>
    /// The UI tests' hook into a file path requester: from then on it asks nothing and gives the test's path.
    /// </summary>
    public interface ITestFilePathSetter
    {
        void SetSilentModeWithTestFilePath(string filePath);
    }
}
