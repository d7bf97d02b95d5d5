/*
 * Sets out the root category contract that every other category interface extends: a GUID plus a
 * name.
 */
using System;

namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IDlpCategory
    {
        Guid Id { get; set; }
        string Name { get; set; }
    }
}
