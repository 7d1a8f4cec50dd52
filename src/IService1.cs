/*
 * Declares one web operation: a POST to /ESB_Gethospitaldetails whose JSON body binds to Request
 * and whose string result goes back as a JSON string value.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace GethospitalDetails
{
    [ServiceContract]
    public interface IService1
    {

        [OperationContract]
        [WebInvoke(
              UriTemplate = "/ESB_Gethospitaldetails",
              RequestFormat = WebMessageFormat.Json,
          
               ResponseFormat = WebMessageFormat.Json,
               Method = "POST")]
        string dropreq(Request request);


    }
}
