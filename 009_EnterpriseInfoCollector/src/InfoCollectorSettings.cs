/*
 * Turns the command-line arguments into the silent flag and the product-log day limit, and derives
 * the three archive paths from the prefix and the application's base folder. The constructor
 * parses the arguments once. The path properties are rebuilt on each read from the settable
 * ArchiveFolder, so changing it moves all three archives.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Enterprise.InfoCollector
{
    public sealed class InfoCollectorSettings
    {
        #region Fields

        private const string SilentModeArgumentName = "/silent";
        private const string LogsDaysLimitArgumentName = "/log-days-limit";

        private readonly string _archiveFileNamePrefix;
        private const string DefaultInfoCollectorLogPath = "InfoCollector.log";

        private const string GeneralInfoArchiveFileSuffix = "GeneralInfo";
        private const string ProductLogsArchiveFileSuffix = "ProductLogs";
        private const string DumpsArchiveFileSuffix = "Dumps";
        #endregion

        #region Ctor, Properties

        public InfoCollectorSettings(string[] commandLineArguments, string archiveFileNamePrefix)
        {
            _archiveFileNamePrefix = archiveFileNamePrefix;
            ArchiveFolder = AppDomain.CurrentDomain.BaseDirectory;

            var arguments = ParseArguments(commandLineArguments);

            IsSilentMode = arguments.ContainsKey(SilentModeArgumentName);
            // A missing key gives the default. A key given without a value maps to an empty
            // string, which int.Parse rejects with a FormatException, as it does any non-integer.
            ProductLogsMaxDaysLimit = arguments.ContainsKey(LogsDaysLimitArgumentName) ? int.Parse(arguments[LogsDaysLimitArgumentName]) : DefaultLogsDaysLimit;

            // Example: "/log-days-limit 0" parses and is then refused here.
            if (ProductLogsMaxDaysLimit <= 0)
                throw new ArgumentException("/log-days-limit value must be greater than 0");


        }

        public bool IsSilentMode { get; private set; }

        public int ProductLogsMaxDaysLimit { get; private set; }

        public int DefaultLogsDaysLimit { get { return 28; } }

        public string ArchiveFolder { get; set; }

        #endregion

        /// <summary>
        /// A relative name, so the log file lands in the current working directory, not in
        /// ArchiveFolder.
        /// </summary>
        public string InfoCollectorLogPath
        {
            get
            {
                return DefaultInfoCollectorLogPath;
            }
        }

        public string GeneralInfoArchivePath
        {
            get
            {
                return MakeArchivePartFileName(GeneralInfoArchiveFileSuffix);
            }
        }

        public string ProductLogsArchivePath
        {
            get
            {
                return MakeArchivePartFileName(ProductLogsArchiveFileSuffix);
            }
        }

        public string DumpsArchivePath
        {
            get
            {
                return MakeArchivePartFileName(DumpsArchiveFileSuffix);
            }
        }

        #region Private methods

        /// <summary>
        /// Example: prefix "P", ArchiveFolder "C:\App\" and part "Dumps" give "C:\App\P-Dumps.zip".
        /// </summary>
        private string MakeArchivePartFileName(string partName)
        {
            var fileName = _archiveFileNamePrefix + "-" + partName + ".zip";
            return Path.Combine(ArchiveFolder, fileName);
        }

        /// <summary>
        /// Keys are lower-cased and values kept as given; a value is taken only if the next
        /// argument does not start with '/'. Example: "/Silent /log-days-limit 7" gives "/silent"
        /// with an empty value and "/log-days-limit" with "7". A repeated key makes Dictionary.Add
        /// throw, and any bare word that is not a key's value is refused.
        /// </summary>
        private static Dictionary<string, string> ParseArguments(string[] arguments)
        {
            var parsedArguments = new Dictionary<string, string>();
            for(var i = 0; i < arguments.Length; i++)
            {
                if (arguments[i][0] == '/')
                {
                    var key = arguments[i].ToLower();
                    if (i != arguments.Length - 1 && arguments[i + 1][0] != '/')
                    {
                        var value = arguments[i + 1];
                        parsedArguments.Add(key, value);
                        i++;
                    }
                    else
                    {
                        parsedArguments.Add(key, string.Empty);
                    }
                }
                else
                {
                    throw new ArgumentException("Unknown argument: '" + arguments[i] + "'. Argument keys must start with '/' symbol");
                }
            }

            return parsedArguments;
        }

        #endregion
    }
}
