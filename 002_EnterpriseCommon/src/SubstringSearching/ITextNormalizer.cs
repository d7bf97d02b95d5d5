/*
 * Turns text from a reader into a sequence of character records.
 */
namespace Enterprise.Common.SubstringSearching
{
    using System.Collections.Generic;
    using System.IO;

    public interface ITextNormalizer
    {
        IEnumerable<CharRecord> Normalize(TextReader textReader);
    }
}
