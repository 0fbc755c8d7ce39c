/*
 * Client proxy for the CheckStatus SOAP operation, which sends an email address and order id and
 * returns the DataSet the service replies with. The constructor fixes the endpoint URL. The Begin
 * and End pair wraps the same call asynchronously, so EndCheckStatus must receive the IAsyncResult
 * from BeginCheckStatus.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace prjstart.ShopServices {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ShoppingServicesSoap", Namespace="http://tempuri.org/")]
    public class ShoppingServices : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public ShoppingServices() {
            // Every instance targets the same local endpoint until Url is changed.
            this.Url = "http://localhost/prjstart/ShoppingServices.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckStatus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet CheckStatus(string emailaddress, int orderid) {
            object[] results = this.Invoke("CheckStatus", new object[] {
                        emailaddress,
                        orderid});
            // Invoke returns the response values in order, and the first one is the DataSet.
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginCheckStatus(string emailaddress, int orderid, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CheckStatus", new object[] {
                        emailaddress,
                        orderid}, callback, asyncState);
        }
        
        public System.Data.DataSet EndCheckStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
    }
}
