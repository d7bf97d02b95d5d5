/*
 * Creates COM objects out of process: a KavHost instance activates an application manifest,
 * returns the hosting process ID, then creates the requested object by CLSID. The shorter
 * overloads either default the manifest to the entry assembly's location plus ".manifest" or
 * discard the process ID.
 */
using System;
using System.Reflection;
using Common.Interop;
using Enterprise.Common;

namespace Common.SideBySide
{
	public class Activator
	{
		public static string AppManifestPath
		{
			get
			{
				return Assembly.GetEntryAssembly().Location + ".manifest";
			}
		}

		public static T CreateObjectOutproc<T>( string manifestPath, Guid clsid )
		{
			var processId = 0;
			return CreateObjectOutproc<T>( manifestPath, clsid, out processId );
		}

		public static T CreateObjectOutproc<T>( Guid clsid, out int processId )
		{
			return CreateObjectOutproc<T>( AppManifestPath, clsid, out processId );
		}

		public static T CreateObjectOutproc<T>( string manifestPath, Guid clsid, out int processId )
		{
			Guard.CheckNotEmpty( manifestPath, "manifestPath" );

			// Throws if the KavHost CLSID is not registered, because throwOnError is true.
			var type = Type.GetTypeFromCLSID( typeof( KavHost ).GUID, true );
			var kavHost = System.Activator.CreateInstance( type );

			// Builds late-bound member names from dispatch IDs; for example ActivateManifest has
			// ordinal 1, giving "[DispID=1]".
			Func<KavHostMethodType, string> getDispId =
				x =>
					string.Format( "[DispID={0}]", ( int )x );

			const BindingFlags bindingFlags = BindingFlags.InvokeMethod;

			var pId = ( uint )type.InvokeMember( getDispId( KavHostMethodType.ActivateManifest ),
			                                     bindingFlags,
			                                     null,
			                                     kavHost,
			                                     new object[]
			                                     {
			                                     	manifestPath
			                                     } );

			// The unsigned process ID returned by the host is reinterpreted as int.
			processId = ( int )pId;

			// The CLSID is passed as a string in the braced "B" format.
			var result = type.InvokeMember( getDispId( KavHostMethodType.CreateObjectFromClsid ),
			                                bindingFlags,
			                                null,
			                                kavHost,
			                                new object[]
			                                {
			                                	clsid.ToString( "B" )
			                                } );

			return ( T )result;
		}
	}
}
