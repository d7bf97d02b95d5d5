/*
 * A decorator wraps a controller that records every Reload call and a bases status with a fixed
 * answer. The tests check that the reload passes through with the caller's flag unchanged when the
 * bases are consistent, and never reaches the controller when they are not.
 */
using Common.Bases;
using Enterprise.Common.Licensing;
using Enterprise.Common.Patterns.ObjectsPooling;
using Enterprise.Common.Services;
using Enterprise.Common.Services.ServiceProcessManagement;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The service process is reloaded only while the anti-malware bases are consistent.
    /// </summary>
    public sealed class BasesDependentReloadTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ConsistentBasesLetTheReloadThroughAsAsked(bool stopProcessRudely)
        {
            var controller = new RecordingController();
            var decorator = new BasesStatusDependentProcessServiceInstanceControllerDecorator(controller, new BasesStatus(true));

            decorator.Reload(stopProcessRudely);

            // Exactly one reload must reach the controller, carrying the same stopProcessRudely
            // value that was asked for.
            Assert.Equal(new[] { stopProcessRudely }, controller.Reloads.ToArray());
        }

        [Fact]
        public void InconsistentBasesKeepTheProcessRunning()
        {
            var controller = new RecordingController();
            var decorator = new BasesStatusDependentProcessServiceInstanceControllerDecorator(controller, new BasesStatus(false));

            // Even a rude reload is held back while the bases are inconsistent.
            decorator.Reload(true);

            Assert.Empty(controller.Reloads);
        }

        private sealed class BasesStatus : IBasesStatus
        {
            private readonly bool _areConsistent;

            public BasesStatus(bool areConsistent) => _areConsistent = areConsistent;

            public bool AreBasesConsistent() => _areConsistent;
        }

        private sealed class RecordingController : IProcessServiceInstanceController
        {
            public System.Collections.Generic.List<bool> Reloads { get; } = new System.Collections.Generic.List<bool>();

            public IObjectAccessTicket<IProvider, TResult> GetAccessTicket<TResult>() => null;

            /// <summary>
            /// Each call records its flag, so a test can check both how many reloads arrived and
            /// with which value.
            /// </summary>
            public void Reload(bool stopProcessRudely = false) => Reloads.Add(stopProcessRudely);
        }
    }
}
