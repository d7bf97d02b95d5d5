using System;
using System.Reflection;
using Enterprise.Common.Aop.Implementation;
using Enterprise.Common.Logging;
using Enterprise.Common.Patterns;

namespace Enterprise.Logging.Aop
{
	/// <summary>
	/// Holds everything one traced call needs. All members are set once in the constructor and are
	/// read-only from outside.
	/// </summary>
	public class MethodInvocationLoggerParameters
	{
		public MethodInvocationLoggerParameters(
			MethodInfo methodInfo,
			object target,
			object[] parameters,
			IMethodInvocation invocation,
			IVerboseLogger verboseLogger,
			IComponentLogger normalLogger,
			IHandler<object, string> argumentValueToStringConverter,
			Func<Exception, string> formatException,
			int callsDepth,
			bool logSensitiveData)
		{
			// Values are stored as given, with no null checks; the argument array is kept by
			// reference, not copied.
			MethodInfo = methodInfo;
			Target = target;
			Parameters = parameters;
			Invocation = invocation;
			VerboseLogger = verboseLogger;
			NormalLogger = normalLogger;
			ArgumentValueToStringConverter = argumentValueToStringConverter;
			FormatException = formatException;
			// Sets the tab indent of trace lines; a depth of 1 or less gives no indent.
			CallsDepth = callsDepth;
			LogSensitiveData = logSensitiveData;
		}

		/// <summary>
		/// protected constructor for easy MethodInvocationLoggerParameters clone creation
		/// </summary>
		protected MethodInvocationLoggerParameters(MethodInvocationLoggerParameters parameters)
			: this(parameters.MethodInfo, parameters.Target, parameters.Parameters, parameters.Invocation, parameters.VerboseLogger, parameters.NormalLogger, parameters.ArgumentValueToStringConverter, parameters.FormatException, parameters.CallsDepth, parameters.LogSensitiveData)
		{
		}

		public MethodInfo MethodInfo { get; private set; }
		public object Target { get; private set; }
		public object[] Parameters { get; private set; }
		public IMethodInvocation Invocation { get; private set; }
		public IVerboseLogger VerboseLogger { get; private set; }
		public IComponentLogger NormalLogger { get; private set; }
		public IHandler<object, string> ArgumentValueToStringConverter { get; private set; }
		public Func<Exception, string> FormatException { get; private set; }
		public int CallsDepth { get; private set; }
		/// <summary>
		/// If the method has any parameter or return value annotated with [SensitiveInformation], their values will be replaced with "#sensitive data#" in trace logs if LogSensitiveData == false
		/// Exception object messages are not modified, you always can filter out sensitive data if it is present in the exception error messages before logging a SOAP/Remoting exception
		/// </summary>
		public bool LogSensitiveData { get; private set; }
	}
}
