// Stands in for the interop of the scanning engines and of the cloud reputation client that the product's
// cloud switchers and statistics permission checkers talk to: the anti-malware PDK (Enterprise.AmPDK), the
// antispam and antiphishing engines, the updater PDK (Enterprise.UpdaterPDK), the cloud client
// (Enterprise.AI) and the scanning framework's cloud contracts (Enterprise.Scanning). No package served here
// provides them and the engines are not on this machine. It declares only the members that the product calls;
// nothing here creates an engine.
namespace Enterprise.AI.Interfaces
{
    /// <summary>Tells the cloud client which statistics it may send.</summary>
    public interface ICytazoStatisticsPermissionChecker
    {
        bool IsStatisticAllowed(uint statisticId);
    }
}

namespace Enterprise.AI.Interop
{
    /// <summary>The cloud client's statistics sender.</summary>
    public abstract class CytazoSenderInfrastructure
    {
        public abstract void SetCytazoState(bool enabled);
    }
}

namespace Enterprise.Scanning.Common.Cytazo
{
    /// <summary>Tells whether statistics may go to the cloud.</summary>
    public interface ICytazoStatisticsEnabledChecker
    {
        bool IsCytazoStatisticsEnabled();
    }
}

namespace Enterprise.Scanning.Antivirus
{
    using Enterprise.Scanning.Common.Cytazo;

    /// <summary>Adds the anti-virus engine's cloud reputation lookups (UDS).</summary>
    public interface IAntivirusCytazoStatisticsEnabledChecker : ICytazoStatisticsEnabledChecker
    {
        bool IsUdsEnabled();
    }
}

namespace Enterprise.AmPDK.Interop
{
    /// <summary>The anti-malware engine.</summary>
    public abstract class AntivirusInfrastructure
    {
        public abstract void SetCytazoPermissions(bool enabled, bool udsEnabled);
    }
}

namespace Exchange.Scanning.Antispam.Interop
{
    /// <summary>The antispam engine.</summary>
    public abstract class AntispamInfrastructure
    {
        public abstract void SetCytazoState(bool enabled);
    }
}

namespace Enterprise.Antiphishing.Interop
{
    /// <summary>The antiphishing engine.</summary>
    public abstract class AntiphishingInfrastructure
    {
        public abstract void SetCytazoState(bool enabled);
    }
}

namespace Enterprise.UpdaterPDK.AI.Interop
{
    /// <summary>The updater's cloud part.</summary>
    public interface IUpdaterInfrastructure
    {
        void SetCytazoState(bool enabled);
    }
}
