namespace Enterprise.Configuration
{
    using System;
    using Enterprise.Common;

    /// <summary>
    ///   Provides extensions for <see cref="IAdvancedDateTime" /> interface.
    /// </summary>
    public static class AdvancedDateTimeExtensions
    {
        /// <summary>
        ///   Sets the current time based on the supplied <paramref name="currentTimeProvider" />.
        /// </summary>
        /// <param name="advancedDateTime"><see cref="IAdvancedDateTime" /> instance to operate upon.</param>
        /// <param name="currentTimeProvider"><see cref="ICurrentTimeProvider" /> instance to use.</param>
        public static void SetCurrentTime(this IAdvancedDateTime advancedDateTime, ICurrentTimeProvider currentTimeProvider)
        {
            // UtcTime and the offset are read in two separate calls, so they describe the same
            // instant only if the provider's offset does not change between them.
            advancedDateTime.UtcTime = currentTimeProvider.GetCurrentUtcTime();
            // TotalMinutes is truncated to int, so an offset with leftover seconds loses them;
            // whole-minute offsets such as +05:30 give 330.
            advancedDateTime.LocalTimeOffsetInMinutes = (int)currentTimeProvider.GetUtcOffset().TotalMinutes;
        }

        /// <summary>
        ///   Sets the current time based on the supplied <see cref="DateTimeOffset" /> instance.
        /// </summary>
        /// <param name="advancedDateTime"><see cref="IAdvancedDateTime" /> instance to operate upon.</param>
        /// <param name="dateTimeOffset">The offset of the date and time relative to UTC.</param>
        public static void SetTime(this IAdvancedDateTime advancedDateTime, DateTimeOffset dateTimeOffset)
        {
            advancedDateTime.UtcTime = dateTimeOffset.UtcDateTime;
            // The offset is stored in minutes beside the UTC value, so the local reading can be
            // rebuilt later without knowing the time zone that recorded it.
            advancedDateTime.LocalTimeOffsetInMinutes = (int)dateTimeOffset.Offset.TotalMinutes;
        }

        /// <summary>
        ///   Gets the local time as it was recorded when the advanced time value was created/updated.
        /// </summary>
        /// <param name="advancedDateTime"><see cref="IAdvancedDateTime" /> instance to operate upon.</param>
        /// <returns>The local specific time.</returns>
        public static DateTime ToOriginalLocalTime(this IAdvancedDateTime advancedDateTime)
        {
            DateTime utcTime = advancedDateTime.UtcTime;
            // Adds the stored offset back to UTC, e.g. 10:00 UTC with offset 120 gives 12:00. The
            // result is marked Local even when that offset differs from the machine's own zone.
            return DateTime.SpecifyKind(utcTime.AddMinutes(advancedDateTime.LocalTimeOffsetInMinutes), DateTimeKind.Local);
        }
    }
}
