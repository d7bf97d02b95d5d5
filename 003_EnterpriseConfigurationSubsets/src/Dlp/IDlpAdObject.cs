/*
 * Identifies an Active Directory object by GUID and flags whether it is a container.
 */
using System;

namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IDlpAdObject
    {
        Guid ObjectGuid { get; set; }
        bool IsContainer { get; set; }
    }
}
