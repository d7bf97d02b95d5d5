/*
 * Drives StrictLiteContainer over LiteIocContainer, and the XML-overridable factory, with a logger
 * that records messages. Singleton accessors are Func delegates returned at registration.
 * OnProvidersRegistrationIsComplete marks the end of registration: eager objects are made then,
 * and the strict container refuses later registrations. Override files are written next to the
 * executing assembly and deleted when the test instance is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common;
using Enterprise.Common;
using Enterprise.Common.Helpers;
using Enterprise.Common.LiteContainer;
using Enterprise.Common.LiteContainer.EagerInitialization;
using Enterprise.Common.Logging;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The lite container as the product's containers use it: a singleton made once, on its first request; the made
    /// objects disposed with the container, the last made first; eager objects made when the registration is
    /// complete; the strict container's registration closed after that; the XML file's overrides of registered types.
    /// </summary>
    public sealed class LiteContainerTests : IDisposable
    {
        /// <summary>
        /// Failures the container does not rethrow, such as a failing disposal, are expected to
        /// show up here.
        /// </summary>
        private readonly RecordingLogger _logger = new RecordingLogger();
        private readonly List<string> _overrideFiles = new List<string>();

        public void Dispose()
        {
            // xUnit makes a new instance for each test and disposes it afterwards, so each test's
            // override files are removed.
            _overrideFiles.ForEach(File.Delete);
        }

        [Fact]
        public void SingletonIsMadeOnceOnItsFirstRequest()
        {
            var container = CreateContainer();
            int made = 0;
            // Registration returns the accessor; the factory is not run yet.
            Func<object> singleton = container.RegisterSingleton(() => { made++; return new object(); });
            container.OnProvidersRegistrationIsComplete();

            // Completing registration does not make plain singletons; only the first request does.
            Assert.Equal(0, made);
            object first = singleton();
            Assert.Same(first, singleton());
            Assert.Equal(1, made);
        }

        [Fact]
        public void DisposingDisposesTheMadeObjectsLastMadeFirstEvenWhenOneFails()
        {
            var container = CreateContainer();
            var disposed = new List<string>();
            var a = container.RegisterSingleton(() => new Disposable(() => disposed.Add("a")));
            var failing = container.RegisterSingleton(() => new Disposable(() => { throw new InvalidOperationException("b"); }));
            var c = container.RegisterSingleton(() => new Disposable(() => disposed.Add("c")));
            var neverMade = container.RegisterSingleton(() => new Disposable(() => disposed.Add("d")));
            container.OnProvidersRegistrationIsComplete();
            // Made in order c, b, a, and d is never requested. Disposal runs in reverse order of
            // making: a, then b, which throws and is logged, then c. d was never made and is never
            // disposed.
            c(); failing(); a();

            container.Dispose();

            Assert.Equal(new[] { "a", "c" }, disposed);
            Assert.Contains(_logger.Messages, message => message.Contains("b"));
        }

        [Fact]
        public void EagerObjectsAreMadeInOrderWhenTheRegistrationIsComplete()
        {
            var container = CreateContainer();
            // The initializer is attached before registration, so its Adds are held until
            // completion.
            var initializer = new EagerObjectsInitializer(container);
            var made = new List<string>();
            var first = container.RegisterSingleton(() => { made.Add("first"); return new object(); });
            var second = container.RegisterSingleton(() => { made.Add("second"); return new object(); });
            // Added second then first, and made in that order, not in registration order.
            initializer.Add(() => second());
            initializer.Add(() => first());
            Assert.Empty(made);

            container.OnProvidersRegistrationIsComplete();

            Assert.Equal(new[] { "second", "first" }, made);
            // After completion, Add runs the action at once.
            initializer.Add(() => made.Add("late"));
            Assert.Equal("late", made[2]);
        }

        [Fact]
        public void StrictContainerRefusesRegistrationAfterItIsComplete()
        {
            var container = CreateContainer();
            var registered = container.RegisterSingleton(() => "registered");
            container.OnProvidersRegistrationIsComplete();

            // Both a late registration and a second completion are refused, while the accessor
            // registered earlier still works.
            Assert.Throws<InvalidOperationException>(() => container.RegisterSingleton(() => "late"));
            Assert.Throws<InvalidOperationException>(() => container.OnProvidersRegistrationIsComplete());
            Assert.Equal("registered", registered());
        }

        [Fact]
        public void OverrideFileMakesTheOverridingTypeInsteadOfTheRegisteredFunction()
        {
            // WriteOverrides returns a bare name; the factory is expected to find name +
            // ".overrides.xml" beside the executing assembly.
            string name = WriteOverrides(Override(typeof(IGreeter), typeof(OverridingGreeter)));

            var container = new StrictXmlOverridableLiteContainerFactory(_logger).CreateContainer(name);
            var greeter = container.RegisterSingleton<IGreeter>(() => new RegisteredGreeter());
            var other = container.RegisterSingleton<object>(() => "not overridden");
            container.OnProvidersRegistrationIsComplete();

            // The overriding type is made in place of the registered function and is still a
            // singleton. Other registrations are untouched, and the container stays strict.
            Assert.IsType<OverridingGreeter>(greeter());
            Assert.Same(greeter(), greeter());
            Assert.Equal("not overridden", other());
            Assert.Throws<InvalidOperationException>(() => container.RegisterSingleton(() => 1));
        }

        [Fact]
        public void WithoutAnOverrideFileTheRegisteredFunctionsMakeTheObjects()
        {
            // A fresh random name, so no override file exists for it.
            var container = new StrictXmlOverridableLiteContainerFactory(_logger).CreateContainer(Guid.NewGuid().ToString("N"));
            var greeter = container.RegisterSingleton<IGreeter>(() => new RegisteredGreeter());
            container.OnProvidersRegistrationIsComplete();

            Assert.IsType<RegisteredGreeter>(greeter());
        }

        [Fact]
        public void OverrideOfATypeThatDoesNotLoadOrDoesNotFitIsRefused()
        {
            var factory = new StrictXmlOverridableLiteContainerFactory(_logger);
            // string does not implement IGreeter, and No.Such.Type does not load. Both files are
            // refused when the container is created, before any registration.
            string notFitting = WriteOverrides(Override(typeof(IGreeter), typeof(string)));
            string notLoading = WriteOverrides("<override type=\"" + typeof(IGreeter).AssemblyQualifiedName + "\" with=\"No.Such.Type\"/>");

            Assert.Throws<InvalidOperationException>(() => factory.CreateContainer(notFitting));
            Assert.Throws<InvalidOperationException>(() => factory.CreateContainer(notLoading));
        }

        private ILiteContainer CreateContainer()
        {
            // The strict wrapper enforces the closing of registration that the strictness tests
            // check.
            return new StrictLiteContainer(new LiteIocContainer(_logger));
        }

        private static string Override(Type type, Type with)
        {
            // Builds one override element from assembly-qualified names.
            return "<override type=\"" + type.AssemblyQualifiedName + "\" with=\"" + with.AssemblyQualifiedName + "\"/>";
        }

        private string WriteOverrides(string overrides)
        {
            string name = "LiteContainerTests" + Guid.NewGuid().ToString("N");
            string file = Path.Combine(PathHelper.GetExecutingAssemblyDirectoryFullPath(), name + ".overrides.xml");
            // The root element wraps the given override elements.
            File.WriteAllText(file, "<overrides>" + overrides + "</overrides>");
            _overrideFiles.Add(file);
            return name;
        }

        public interface IGreeter
        {
        }

        public sealed class RegisteredGreeter : IGreeter
        {
        }

        /// <summary>
        /// Has only an implicit parameterless constructor; the override makes it without any
        /// registered function.
        /// </summary>
        public sealed class OverridingGreeter : IGreeter
        {
        }

        private sealed class Disposable : IDisposable
        {
            private readonly Action _dispose;

            public Disposable(Action dispose)
            {
                _dispose = dispose;
            }

            public void Dispose()
            {
                // Runs the test's action, which may record a name or throw.
                _dispose();
            }
        }

        private sealed class RecordingLogger : IComponentLogger
        {
            public readonly List<string> Messages = new List<string>();

            public void Write(EventSeverity severity, string eventMessage)
            {
                // Writes are taken under a lock on the list.
                lock (Messages) Messages.Add(eventMessage);
            }
        }
    }
}
