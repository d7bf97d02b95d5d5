namespace Enterprise.Common.Cytazo
{
    /// <summary>
    /// Is told by the cloud reputation client of a component when the cloud's limited state or the segment of the
    /// client changes.
    /// </summary>
    public interface ICytazoStateChangeNotifier
    {
        void CytazoLimitedStateChanged(string component, bool isInLimitedState);

        void CytazoSegmentStateChanged(string component, string oldSegmentName, string newSegmentName, bool needToNotifyUser);
    }
}
