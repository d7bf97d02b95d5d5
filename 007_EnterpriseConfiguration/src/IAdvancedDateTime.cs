namespace Enterprise.Configuration
{
    using System;

    /// <summary>
    ///   A moment stored as UTC time together with the local offset it was recorded in.
    /// </summary>
    public interface IAdvancedDateTime
    {
        DateTime UtcTime { get; set; }

        int LocalTimeOffsetInMinutes { get; set; }
    }
}
