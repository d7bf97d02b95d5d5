/*
 * Exposes the current StreamWriter, rolls the file on demand and raises AfterRoll.
 */
using System;
using System.IO;

namespace Enterprise.Logging.TraceListeners
{
    public interface IFileRoller
    {
        StreamWriter Writer { get; }
        StreamWriter RollIfNecessary();

        event Action<TextWriter> AfterRoll;
    }
}
