/*
 * Appends formatted text and a newline and returns the builder for chaining: ("{0}", "a.zip") adds
 * "a.zip" and a line break.
 */
using System;
using System.Text;

namespace Enterprise.InfoCollector.Services
{
    static public class StringBuilderExtensions
    {
        public static StringBuilder AppendLineFormat(this StringBuilder builder, string format, params Object[] arguments)
        {
            return builder.AppendFormat(format, arguments).AppendLine();
        }
    }
}
