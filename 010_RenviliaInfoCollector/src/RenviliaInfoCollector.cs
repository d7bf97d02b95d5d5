using System;
using System.IO;
using System.Reflection;
using Enterprise.Common;
using Enterprise.Common.Archiving;
using Enterprise.InfoCollector;
using Enterprise.InfoCollector.Services;
using Renvilia.InfoCollector.Services;

namespace Renvilia.InfoCollector
{
	internal static class RenviliaInfoCollector
	{
		private const string DefaultArchiveFileNamePrefix = "RENVILIA-Info";

		/// <summary>
		/// The handler is attached in the static constructor so it exists before Main runs and
		/// before any dependency has to be loaded; attaching it later would let the first type load
		/// fail.
		/// </summary>
		static RenviliaInfoCollector()
		{
			AppDomain.CurrentDomain.AssemblyResolve += (_, eventArgs) => ResolveEmbeddedAssembly(eventArgs.Name);
		}

		[STAThread]
		private static int Main(string[] arguments)
		{
			return Run(arguments);
		}

		/// <summary>
		/// Kept out of Main, so that compiling Main needs no type of the embedded assemblies: Mono compiles
		/// Main before the static constructor runs. For the same reason the factory is a method rather than a
		/// lambda, whose cached delegate would share a class with the handler's.
		/// </summary>
		private static int Run(string[] arguments)
		{
			return InfoCollectorProgram.Run(arguments, DefaultArchiveFileNamePrefix, CreateTaskGroupsFactory);
		}

		private static ITaskGroupsFactory CreateTaskGroupsFactory(IArchiveFactory archiveFactory, InfoCollectorSettings settings, InfoCollectorLogger logger)
		{
			return new RenviliaTaskGroupsFactory(archiveFactory, settings, logger);
		}

		private static Assembly ResolveEmbeddedAssembly(string assemblyName)
		{
			string shortName = new AssemblyName(assemblyName).Name;
			// Resources are looked up in the entry assembly, and the resource name is built from
			// its simple name plus ".EmbeddedResources." plus the requested short name and ".dll".
			Assembly entryAssembly = Assembly.GetEntryAssembly();
			string resourcePath = entryAssembly?.GetName().Name + ".EmbeddedResources." + shortName + ".dll";

			using (Stream stream = entryAssembly?.GetManifestResourceStream(resourcePath))
			{
				// Returning null lets the runtime continue its normal probing for assemblies that
				// are not embedded.
				if (stream == null)
				{
					return null;
				}
				using (var reader = new BinaryReader(stream))
				{
					// The cast to int limits this to resources under 2 GB.
					byte[] assemblyData = reader.ReadBytes((int)stream.Length);
					return Assembly.Load(assemblyData);
				}
			}
		}
	}
}
