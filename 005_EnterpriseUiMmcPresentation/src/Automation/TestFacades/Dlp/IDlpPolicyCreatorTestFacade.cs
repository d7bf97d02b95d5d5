using System.ServiceModel;

namespace Enterprise.Automation.TestFacades.Dlp
{
    /// <summary>
    /// The autotests' facade that adds DLP policies.
    /// </summary>
    [ServiceContract]
    public interface IDlpPolicyCreatorTestFacade
    {
        [OperationContract]
        void AddPolicy(CommonPolicyParameters parameters);
    }
}
