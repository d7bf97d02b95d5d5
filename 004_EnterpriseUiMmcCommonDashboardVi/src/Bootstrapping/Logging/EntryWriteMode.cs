namespace Enterprise.Ui.Mmc.Common.Bootstrapping.Logging
{
    /// <summary>
    /// Which records of a call the event log aspect writes.
    /// </summary>
    public enum EntryWriteMode
    {
        EntryAndExit,
        ExitOnly
    }
}
