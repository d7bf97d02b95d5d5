/*
 * Invokes a method through IMethodInvocation while tracing it: an enter entry with arguments, then
 * the result or exception, then a leave entry with elapsed milliseconds, all indented by call
 * depth. Whether verbose tracing happens is decided once per call by the verbose logger. When it
 * is off, only exceptions reach the normal logger. Arguments and return values marked with
 * SensitiveInformationAttribute are masked unless the parameters allow sensitive data. Trace
 * messages are built inside a delegate passed to the verbose logger.
 */
using System;
using System.Linq;
using System.Reflection;
using Enterprise.Common;
using Enterprise.Common.Aop;
using Enterprise.Common.Aop.Implementation;
using Enterprise.Common.Logging;
using Enterprise.Common.Patterns;
using Enterprise.Common.Collections;

namespace Enterprise.Logging.Aop
{
	/// <summary>
	/// MethodInvocationLogger allows to log events related to method invocation. Usage:
	/// <example><![CDATA[
	/// public TResult LogCall{TResult}(Func{TResult} function, string callerDetails)
	/// {
	/// 	var methodInvocationLogger = CreateMethodInvocationLogger(MethodBase.GetCurrentMethod(), function, callerDetails);
	/// 	return (TResult)methodInvocationLogger.InvokeWithLogging();
	/// }
	/// ]]></example>
	/// 
	/// This class is supposed to be used in Decorators implementations (in GOF sense). Please look at EKA Nova LoggingDecorator implementation. Decorator pattern is 
	/// helpful when you need to add logging functionality to third-party libraries (i.e. without modifying existing code).
	/// 
	/// Depending on how you currently use EKA logging infrastructure, you may need to use LoadTimeWeaver instead of Decorator pattern.
	/// </summary>
	public class MethodInvocationLogger
	{
		private readonly MethodInvocationLoggerParameters _parameters;

		/// <summary>
		/// Used as converted parameter value, when log sensitive data is false.
		/// </summary>
		public const string SensitiveDataMark = "#sensitive data#";

		public MethodInvocationLogger(MethodInvocationLoggerParameters parameters)
		{
			_parameters = parameters;
		}

		/// <summary>
		/// Compares exact runtime types, so an exception derived from the declared type does not
		/// count as expected. Only attributes declared directly on the method are read.
		/// </summary>
		public bool IsExpectedException(Exception targetException)
		{
			return _parameters
				.MethodInfo
				.GetCustomAttributes(typeof(ExpectedExceptionAttribute), false)
				.Cast<ExpectedExceptionAttribute>()
				.Any(attribute => attribute.ExceptionType == targetException.GetType());
		}

		/// <exception cref="Exception">Throws invocation return exceptions</exception>
		public object InvokeWithLogging()
		{
			if (!IsLoggingEnabled())
			{
				return ExceptionLoggingOnlyProceed();
			}

			var executionTimer = new ExecutionTimer();
			LogMethodInvocationEnter();
			try
			{
				var invocationResult = _parameters.Invocation.Invoke(_parameters.Target, _parameters.Parameters);
				LogMethodInvocationResult(invocationResult);
				return invocationResult;
			}
			catch (Exception exception)
			{
				LogMethodInvocationException(exception);
				throw;
			}
			finally
			{
				// Runs in finally, so a leave entry with the elapsed time follows either the
				// result entry or the exception entry.
				LogMethodInvocationReturn(executionTimer);
			}
		}

		protected virtual string GetCallerDetails()
		{
			return string.Empty;
		}

		/// <summary>
		/// Always asks for values to be included. An override can pass false, in which case enter
		/// lines drop the arguments and results show only the type name.
		/// </summary>
		protected virtual void Log(LogFunction createMessage)
		{
			_parameters.VerboseLogger.Write(() => createMessage(doLogArguments: true));
		}

		protected virtual bool IsLoggingEnabled()
		{
			return _parameters.VerboseLogger.WouldWriteNow;
		}

		private object ExceptionLoggingOnlyProceed()
		{
			try
			{
				return _parameters.Invocation.Invoke(_parameters.Target, _parameters.Parameters);
			}
			catch (Exception exception)
			{
				LogMethodInvocationException(exception);
				throw;
			}
		}

		/// <summary>
		/// An unexpected exception is preceded by an Information entry listing the call's
		/// arguments, and is then written with WriteException. An expected exception gets a single
		/// verbose line using FormatException.
		/// </summary>
		private void LogMethodInvocationException(Exception exception)
		{
			if (!IsExpectedException(exception))
			{
				_parameters.NormalLogger.Write(EventSeverity.Information, GetExpandedMethodCallPrefix() + " was called with arguments: " + GetInputParametersString());
			}

			if (IsExpectedException(exception))
			{
				_parameters.NormalLogger.WriteVerbose(GetExpandedMethodCallPrefix() + ": threw exception: " + _parameters.FormatException(exception));
			}
			else
			{
				_parameters.NormalLogger.WriteException(GetExpandedMethodCallPrefix() + ": threw exception", exception);
			}
		}

		private void LogMethodInvocationReturn(ExecutionTimer executionTimer)
		{
			Log(_ => string.Format("{2}{0}: leave ({1:F0} ms)",
				GetInvocationName(), executionTimer.ElapsedTime.TotalMilliseconds, GetCurrentOffset()));
		}

		private void LogMethodInvocationEnter()
		{
			Log(FormatMethodInvocationEnter);
		}

		private string FormatMethodInvocationEnter(bool doLogArguments)
		{
			return doLogArguments
				? GetExpandedMethodCallPrefix() + " enter: " + GetInputParametersString()
				: GetExpandedMethodCallPrefix();
		}

		private string GetExpandedMethodCallPrefix()
		{
			// Lists the interfaces of the method's reflected type, separated by commas, for
			// example "method Repo.Get (IRepo, IDisposable) " followed by caller details, with the
			// indentation in front.
			string ifaceNames = _parameters.MethodInfo.ReflectedType.GetInterfaces().JoinToString(", ", iface => iface.Name);
			return GetCurrentOffset() + GetInvocationName() + " (" + ifaceNames + ") " + GetCallerDetails();
		}

		private string GetInvocationName()
		{
			return "method " + GetReadableTypeName(_parameters.MethodInfo.ReflectedType) + "." + _parameters.MethodInfo.Name;
		}

		/// <summary>
		/// Adds one tab per level below the top: depth 3 gives two tabs, while depth 0 or 1 gives
		/// none.
		/// </summary>
		private string GetCurrentOffset()
		{
			return new string('\t', Math.Max(0, _parameters.CallsDepth - 1));
		}

		/// <summary>
		/// Null Parameters yields an empty string. Each value's position is matched to
		/// MethodInfo.GetParameters by index to check that parameter for the sensitive attribute.
		/// </summary>
		private string GetInputParametersString()
		{
			return (_parameters.Parameters ?? Enumerable.Empty<object>()).Select(
				(parameterValue, index) =>

					ConvertParameterValueToString(
						IsSensitiveInformationContainingParameter(_parameters.MethodInfo, index),
						parameterValue))
				.JoinToString(", ");
		}

		/// <param name="doLogValue">if false, parameter types will be printed instead of parameter values</param>
		private string ConvertParameterValueToString(bool parameterContainsSensitiveData, object parameterValue, bool doLogValue = true)
		{
			// The checks run in order: masking first, then null, then either the converter's text
			// or, when doLogValue is false, the runtime type name. The second delegate handles a
			// failed conversion by writing a verbose note and returning an empty string in place
			// of the value.
			return ExceptionHandling.CriticalExceptionSafeHandle(() =>
				_parameters.LogSensitiveData == false && parameterContainsSensitiveData == true
					? MethodInvocationLogger.SensitiveDataMark
					: (parameterValue != null)
						? (doLogValue == true)
							? _parameters.ArgumentValueToStringConverter.Handle(parameterValue)
							: parameterValue.GetType().ToString()
						: "null",

				exception =>
				{
					Log(_ =>
						"Cannot convert parameter value to string. Invocation: " + _parameters.MethodInfo.DeclaringType.FullName + "." +
						_parameters.MethodInfo.Name + "; " +
						string.Format("parameter type: {0}; Exception: {1}", parameterValue.GetType().FullName, exception));
					return string.Empty;
				});
		}

		private void LogMethodInvocationResult(object result)
		{
			Log(doLogArguments => FormatMethodInvocationResult(result, doLogArguments));
		}

		private string FormatMethodInvocationResult(object result, bool doLogValue)
		{
			string invocationName = GetInvocationName();
			// Void methods report "finished execution" with no value. Otherwise the sensitive
			// attribute on the return parameter decides whether the value is masked.
			if (_parameters.MethodInfo.ReturnType == typeof (void))
			{
				return GetCurrentOffset() + invocationName + " finished execution";
			}
			string resultString = ConvertParameterValueToString(
				IsSensitiveInformationContainingReturnValue(_parameters.MethodInfo), result, doLogValue);
			return GetCurrentOffset() +
			       invocationName + 
					   " returned: " + 
				     resultString;
		}

		private bool IsSensitiveInformationContainingParameter(MethodInfo methodInfo, int parameterIndex)
		{
			return methodInfo.GetParameters()[parameterIndex].IsDefined(typeof(SensitiveInformationAttribute), false);
		}

		private bool IsSensitiveInformationContainingReturnValue(MethodInfo methodInfo)
		{
			return methodInfo.ReturnParameter.IsDefined(typeof(SensitiveInformationAttribute), false);
		}

		private static string GetReadableTypeName(Type type)
		{
			// Rebuilds generic names recursively; for example, Dictionary`2 of string and int
			// becomes "Dictionary<String,Int32>".
			return !type.IsGenericType 
				? type.Name 
				: type.Name.Split('`').First() + "<" + type.GetGenericArguments().JoinToString(",", GetReadableTypeName) + ">";
		}
	}
}
