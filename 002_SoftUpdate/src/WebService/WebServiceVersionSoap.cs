using System;
using System.ServiceModel;
using System.CodeDom.Compiler;
using System.Data;


namespace SoftUpdate.WebService
{
	
	
	[GeneratedCode("System.ServiceModel", "3.0.0.0")]
	[ServiceContractAttribute(ConfigurationName="WebService.WebServiceVersionSoap")]
	public interface WebServiceVersionSoap
	{
		
		[OperationContract(Action="http://tempuri.org/GetVersion", ReplyAction="*")]
		[XmlSerializerFormat()]
		int GetVersion(string SoftwareName);
		
		[OperationContract(Action="http://tempuri.org/GetVersionString", ReplyAction="*")]
		[XmlSerializerFormat()]
		string GetVersionString(string SoftwareName);
		
		[OperationContract(Action="http://tempuri.org/GetUpdateXmlFile", ReplyAction="*")]
		[XmlSerializerFormat()]
		DataSet GetUpdateXmlFile(string SoftwareName);
	}
}
