namespace ZapDreamBox.WebServiceVersion {
    using System.Data;
    using System.Diagnostics;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WebServiceVersion.WebServiceVersionSoap")]
    public interface WebServiceVersionSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetVersion", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        int GetVersion(string softwareName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetVersionString", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        string GetVersionString(string softwareName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetUpdateXmlFile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.Data.DataSet GetUpdateXmlFile(string softwareName);
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface WebServiceVersionSoapChannel : WebServiceVersion.WebServiceVersionSoap, System.ServiceModel.IClientChannel {
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class WebServiceVersionSoapClient : System.ServiceModel.ClientBase<WebServiceVersion.WebServiceVersionSoap>, WebServiceVersion.WebServiceVersionSoap {
        
        /// <remarks/>
        public WebServiceVersionSoapClient() {
        }
        
        /// <remarks/>
        public WebServiceVersionSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public WebServiceVersionSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public WebServiceVersionSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public WebServiceVersionSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public int GetVersion(string softwareName) {
            return base.Channel.GetVersion(softwareName);
        }
        
        /// <remarks/>
        public string GetVersionString(string softwareName) {
            return base.Channel.GetVersionString(softwareName);
        }
        
        /// <remarks/>
        public System.Data.DataSet GetUpdateXmlFile(string softwareName) {
            return base.Channel.GetUpdateXmlFile(softwareName);
        }
    }
}
