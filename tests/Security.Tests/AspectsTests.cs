/*
 * These tests check the interceptor weaving, the not-empty argument check and the generated object
 * text, each through small local doubles. Calculator and Recorder write into one shared trace
 * list, so a single assertion on that list can prove both the order of the calls and their
 * nesting.
 */
using System;
using System.Collections.Generic;
using AopAlliance.Intercept;
using Enterprise.Common;
using Enterprise.Common.Aspects;
using PostSharp.Aspects;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The product's aspects: interceptors woven around services, the argument check and the generated text of
    /// an object.
    /// </summary>
    public sealed class AspectsTests
    {
        [Fact]
        public void WovenInterceptorsRunAroundEachCallInTheirOrderAndSeeItsArgumentsAndResult()
        {
            var trace = new List<string>();
            var service = new Calculator(trace);

            // The interceptors are passed outer first, and the expected trace shows that the first
            // one in the array wraps all the others.
            ICalculator woven = AspectWeaver.Weave<ICalculator>(new[] { new Recorder("outer", trace), new Recorder("inner", trace) }, service);

            Assert.Equal(5, woven.Add(2, 3));
            // Each Recorder logs once before Proceed and once after it, so the order outer, inner,
            // service, inner, outer proves the nesting. The arguments appear as "2, 3" because
            // string.Join separates them with a comma.
            Assert.Equal(new[] { "outer Add(2, 3)", "inner Add(2, 3)", "service", "inner 5", "outer 5" }, trace);
            // This is the single-interceptor overload, and a null service is expected to fail at
            // weaving time rather than on the first call.
            Assert.Throws<ArgumentNullException>(() => AspectWeaver.Weave<ICalculator>(new Recorder("r", trace), null));
        }

        [Fact]
        public void InterceptorCanReplaceTheResultAndAnExceptionOfTheServiceReachesTheCaller()
        {
            var trace = new List<string>();
            ICalculator doubled = AspectWeaver.Weave<ICalculator>(new Doubler(), new Calculator(trace));

            // Doubler multiplies the value that Proceed returns, so 2 + 3 = 5 comes back as 10.
            Assert.Equal(10, doubled.Add(2, 3));
            // Doubler has no catch, and the test expects the service's own DivideByZeroException,
            // not a wrapped one.
            Assert.Throws<DivideByZeroException>(() => doubled.Divide(1, 0));
        }

        [Fact]
        public void NotEmptyCheckRejectsTheFirstEmptyCheckedArgumentByName()
        {
            // Only argument positions 0 and 2 are checked, so whatever is passed at position 1 is
            // never looked at.
            var aspect = new CheckNotEmptyArgumentsAspect(new[] { new ParameterDescriptor(0, "name"), new ParameterDescriptor(2, "path") });

            // The empty string sits at unchecked position 1, so no exception is expected.
            aspect.OnEntry(new MethodExecutionArgs(new Arguments(new object[] { "a", "", "c" })));
            // Position 0 holds "a", which passes, and the null at position 1 is ignored, so the
            // empty string at position 2 is what the check rejects.
            var exception = Assert.Throws<ArgumentException>(() => aspect.OnEntry(new MethodExecutionArgs(new Arguments(new object[] { "a", null, "" }))));
            Assert.Equal("path", exception.ParamName);
        }

        [Fact]
        public void AutoTextListsPublicPropertiesByNameLeavingOutMarkedOnesAndSurvivingFailingGetters()
        {
            string text = new AutoToStringAttribute { Instance = new Sample() }.ToString();

            // Properties are expected in name order, Alpha before Broken, even though Zeta is
            // declared first. A null is printed as <null>, and a throwing getter appears as the
            // reflection wrapper around the exception it raised.
            Assert.StartsWith("Sample(Alpha = <null>, Broken = System.Reflection.TargetInvocationException", text);
            Assert.Contains("System.InvalidOperationException: broken", text);
            Assert.EndsWith(", Zeta = 7)", text);
            // Both marked properties must be left out: the test checks that neither the name
            // Hidden nor the value secret appears in the text.
            Assert.DoesNotContain("Hidden", text);
            Assert.DoesNotContain("secret", text);
        }

        public interface ICalculator
        {
            int Add(int left, int right);

            int Divide(int left, int right);
        }

        private sealed class Calculator : ICalculator
        {
            private readonly List<string> _trace;

            public Calculator(List<string> trace)
            {
                _trace = trace;
            }

            public int Add(int left, int right)
            {
                _trace.Add("service");
                return left + right;
            }

            public int Divide(int left, int right) => left / right;
        }

        private sealed class Recorder : IMethodInterceptor
        {
            private readonly string _name;
            private readonly List<string> _trace;

            public Recorder(string name, List<string> trace)
            {
                _name = name;
                _trace = trace;
            }

            public object Invoke(IMethodInvocation invocation)
            {
                _trace.Add(_name + " " + invocation.Method.Name + "(" + string.Join(", ", invocation.Arguments) + ")");
                object result = invocation.Proceed();
                _trace.Add(_name + " " + result);
                return result;
            }
        }

        private sealed class Doubler : IMethodInterceptor
        {
            /// <summary>
            /// The cast to int means this interceptor fits only methods that return an int.
            /// </summary>
            public object Invoke(IMethodInvocation invocation) => (int)invocation.Proceed() * 2;
        }

        private sealed class Sample
        {
            public int Zeta => 7;

            public string Alpha => null;

            public string Broken => throw new InvalidOperationException("broken");

            [NotInStringPresentation]
            public string Hidden => "hidden";

            [SensitiveInformation]
            public string Password => "secret";
        }
    }
}
