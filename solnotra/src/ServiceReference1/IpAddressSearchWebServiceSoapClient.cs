/*
 * Wraps calls to a SOAP service in a typed client. Each method forwards its arguments unchanged to
 * the channel that ClientBase builds from the constructor's endpoint configuration name, or from
 * the binding and address it is given, and returns the reply as is.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;

namespace solnotra.ServiceReference1
{
    [DebuggerStepThrough, GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class IpAddressSearchWebServiceSoapClient : ClientBase<IpAddressSearchWebServiceSoap>, IpAddressSearchWebServiceSoap
    {
        public IpAddressSearchWebServiceSoapClient()
        {
        }

        public IpAddressSearchWebServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }

        public IpAddressSearchWebServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public IpAddressSearchWebServiceSoapClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// Binding and address are supplied in code here, so this constructor needs no endpoint
        /// entry in the configuration file.
        /// </summary>
        public IpAddressSearchWebServiceSoapClient(Binding binding, EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        public string[] getCountryCityByIp(string theIpAddress)
        {
            // ClientBase creates the channel when it is first used. Transport errors and SOAP
            // faults are not handled in this class and reach the caller as exceptions.
            return base.Channel.getCountryCityByIp(theIpAddress);
        }

        public string[] getGeoIPContext()
        {
            return base.Channel.getGeoIPContext();
        }

        public string getVersionTime()
        {
            return base.Channel.getVersionTime();
        }
    }
}
