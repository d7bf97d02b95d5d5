namespace Enterprise.Common.Licensing
{
    /// <summary>
    /// The current status of the anti-malware bases.
    /// </summary>
    public interface IBasesStatus
    {
        bool AreBasesConsistent();
    }
}
