namespace Enterprise.Common.AutoTests
{
    /// <summary>
    /// A test facade that keeps state between a test's calls, which the autotests reset between tests.
    /// </summary>
    public interface IStatefulTestFacade
    {
        void ResetState();
    }
}
