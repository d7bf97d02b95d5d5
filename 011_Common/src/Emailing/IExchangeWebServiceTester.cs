/*
 * WCF probe that tries to send a test email through a web service address with a login and
 * password, and reports success as a bool.
 */
using System.ServiceModel;

namespace Common.Emailing
{
    [ServiceContract]
    public interface IExchangeWebServiceTester
    {
        [OperationContract]
        bool TrySendTestEmail(string webServiceAddress, string login, string password, string recipient);
    }
}
