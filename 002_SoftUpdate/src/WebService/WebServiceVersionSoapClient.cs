using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Data;

namespace SoftUpdate.WebService
{
	[DebuggerStepThrough()]
	[GeneratedCode("System.ServiceModel", "3.0.0.0")]
	public class WebServiceVersionSoapClient : ClientBase<WebServiceVersionSoap>, WebServiceVersionSoap
	{
		
		public WebServiceVersionSoapClient()
		{
		}
		
		public WebServiceVersionSoapClient(string endpointConfigurationName) : 
				base(endpointConfigurationName)
		{
		}
		
		public WebServiceVersionSoapClient(string endpointConfigurationName, string remoteAddress) : 
				base(endpointConfigurationName, remoteAddress)
		{
		}
		
		public WebServiceVersionSoapClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
				base(endpointConfigurationName, remoteAddress)
		{
		}
		
		public WebServiceVersionSoapClient(Binding binding, EndpointAddress remoteAddress) : 
				base(binding, remoteAddress)
		{
		}
		
		public int GetVersion(string SoftwareName)
		{
			return base.Channel.GetVersion(SoftwareName);
		}
		
		public string GetVersionString(string SoftwareName)
		{
			return base.Channel.GetVersionString(SoftwareName);
		}
		
		public DataSet GetUpdateXmlFile(string SoftwareName)
		{
			return base.Channel.GetUpdateXmlFile(SoftwareName);
		}
	}
}
