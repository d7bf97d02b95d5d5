namespace Enterprise.Automation.TestFacades
{
    /// <summary>
    /// Manages the reactive events that the autotests have received.
    /// </summary>
    public interface IReactiveTestsManagement
    {
        /// <summary>
        /// Forgets the events received so far, so that a wait that follows sees only the events raised after it.
        /// </summary>
        void ClearEvents();
    }
}
