using System;
using System.Collections.Generic;
using System.Linq;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// The statuses of an incident still being dealt with (new or in progress) and of a closed one (every other).
    /// </summary>
    public static class DlpIncidentStatusExtensions
    {
        public static readonly DlpIncidentStatus[] Opened = { DlpIncidentStatus.New, DlpIncidentStatus.InProgress };

        public static readonly DlpIncidentStatus[] Closed =
            Enum.GetValues(typeof(DlpIncidentStatus)).Cast<DlpIncidentStatus>().Except(Opened).ToArray();

        public static bool IsClosed(this DlpIncidentStatus status)
        {
            return Closed.Contains(status);
        }
    }
}
