using System.CodeDom.Compiler;
using System.ServiceModel;

namespace solnotra.ServiceReference1
{
    /// <summary>
    /// SOAP IP查询服务的契约,由IpAddressSearchWebServiceSoapClient调用
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), ServiceContract(ConfigurationName = "ServiceReference1.IpAddressSearchWebServiceSoap")]
    public interface IpAddressSearchWebServiceSoap
    {
        [OperationContract]
        string[] getCountryCityByIp(string theIpAddress);

        [OperationContract]
        string[] getGeoIPContext();

        [OperationContract]
        string getVersionTime();
    }
}
