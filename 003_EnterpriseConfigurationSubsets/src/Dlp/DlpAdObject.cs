/*
 * Implements IDlpAdObject as a serializable object carrying an AutoToString aspect.
 */
using System;
using Enterprise.Common.Aspects;

namespace Enterprise.Configuration.Subsets.Dlp
{
    [AutoToString]
    [Serializable]
    public class DlpAdObject : IDlpAdObject
    {
        public Guid ObjectGuid { get; set; }
        public bool IsContainer { get; set; }
    }
}
