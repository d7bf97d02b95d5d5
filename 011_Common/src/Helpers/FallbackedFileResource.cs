/*
 * Implements a Spring resource, registered under the "firstOf" protocol, whose URI lists several
 * comma-separated file paths to try in order. Register must be called to make the protocol known.
 * SetReferencePath must run before InputStream is read, because each path is combined with that
 * shared base directory. Reading returns the first file that opens; missing-directory,
 * missing-file, access and security failures are recorded and the next path is tried. If no path
 * opens, one exception summarises every recorded failure.
 */
using System;
using System.IO;
using System.Security;
using System.Linq;
using Spring.Core.IO;
using Enterprise.Common;
using System.Collections.Generic;

namespace Common.Helpers
{
	public class FallbackedFileResource : AbstractResource
    {
        private const char FilesSeparator = ',';
        private const string ProtocolName = "firstOf";
		private readonly string _uri;
	    /// <summary>
	    /// Static, so one base directory is shared by every instance of this resource type.
	    /// </summary>
	    private static string _referencePath;

        public FallbackedFileResource(string uri) : base(uri)
        {
            _uri = Guard.GetNotNull(uri, "uri");
        }

        public static void SetReferencePath(string referencePath)
		{
	        _referencePath = referencePath;
		}

        public static void Register()
        {
            ResourceHandlerRegistry.RegisterResourceHandler(ProtocolName, typeof(FallbackedFileResource));
        }

        public override string Description { get { return _uri; } }
        protected override bool SupportsRelativeResources { get { return true; } }

	    public override Stream InputStream
	    {
	        get
	        {
	            Guard.CheckNotNull((object)_referencePath, "ReferencePath not set");
	            var exceptions = new List<KeyValuePair<string, Exception>>();
		        string[] sources = GetSources(_uri);
		        foreach (var source in sources)
		        {
		            string path = source;
		            // The lambda pairs each suppressed exception with the path that raised it.
		            Action<Exception> trackAndSuppressException = path_exception =>
		            {
		                exceptions.Add(new KeyValuePair<string, Exception>(path, path_exception));
		            };
		            // Only the four exception types caught below move on to the next source; any
		            // other exception leaves the getter at once.
		            try
		            {
		                return File.OpenRead(Path.Combine(_referencePath, source));
		            }
		            catch (DirectoryNotFoundException exception)
		            {
		                trackAndSuppressException(exception);
		                continue;
		            }
		            catch (FileNotFoundException exception)
		            {
		                trackAndSuppressException(exception);
		                continue;
		            }
		            catch (UnauthorizedAccessException exception)
		            {
		                trackAndSuppressException(exception);
		                continue;
		            }
		            catch (SecurityException exception)
		            {
		                trackAndSuppressException(exception);
		                continue;
		            }
		        }
	            // Reached only when no source opened. The message joins one "while reading path:
	            // message" entry per failure with commas, so sources a.xml and b.xml both missing
	            // give two entries, and the last failure becomes the inner exception.
	            throw new ApplicationException("Unable to read either of the sources due to the following errors:" + exceptions.Select(pair => String.Format("while reading {0}: {1}", pair.Key, pair.Value.Message)).Aggregate((first, second) => first + FilesSeparator + second), exceptions.Last().Value);
		    }
	    }

	    private static string[] GetSources(string uri)
		{
			string[] sources = GetResourceNameWithoutProtocol(uri).Split(FilesSeparator);
			if (sources.Length < 1)
			{
				throw new ArgumentException("uri must contain file paths separated with '" + FilesSeparator + "'");
			}
		    return sources;
		}
    }
}
