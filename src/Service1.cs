using System;
using System.Web;
using System.Web.Script.Serialization;

namespace GethospitalDetails
{
    public class Service1 : IService1
    {
        /// <summary>
        /// Logs the inbound request and the outbound call, fetches the party and maps it. Any
        /// failure stores its message as the inbound row's response and reaches the caller as a
        /// fault.
        /// </summary>
        public string dropreq(Request request)
        {
            // A missing partyCode throws here before any logging, and the caller gets a fault.
            string id = request.partyCode.ToString();
            string reqmsg = string.Empty;string res_string = string.Empty; string result = string.Empty;
            // The party code is URL-escaped so codes with reserved characters stay a single query
            // value.
            string mainurl = System.Configuration.ConfigurationManager.AppSettings["GetPartyUrl"] + Uri.EscapeDataString(id);
            APIRequest apiRequest = new APIRequest();
            System.Collections.Hashtable htable = new System.Collections.Hashtable();
            DAL dal = new DAL();
            gethospitaldetail gethospitaldetail = new gethospitaldetail();
            int majorlogid = 0;
            try
            {
                reqmsg = new JavaScriptSerializer().Serialize(request);
                htable.Clear();
                htable.Add("@RequestUri", System.ServiceModel.OperationContext.Current.IncomingMessageHeaders.To.ToString());
                htable.Add("@RequestMessage", reqmsg);
                // Two log rows are written before the call: one for the inbound request and one
                // for the core-system call. Their ids are used later to store each response. If
                // the fetch or mapping throws, the minor row keeps no response.
                majorlogid = dal.execute_sprc_with_return("sp_TPA_InsertServiceLog", htable);
                htable.Clear();
                htable.Add("@RequestUri", mainurl);
                htable.Add("@RequestMessage", "");
                int minorlogid = dal.execute_sprc_with_return("sp_TPA_InsertServiceLog", htable);
                apiRequest.callApi(mainurl, ref res_string);
                // Strips every "200_" occurrence so the remaining text parses as JSON. This also
                // removes that text wherever it appears inside values.
                res_string = res_string.Replace("200_", "");
                result = gethospitaldetail.getres(res_string);
                htable.Clear();
                htable.Add("@Id", majorlogid);
                // The major log row stores the mapped profile.
                htable.Add("@ResMessage", result);
                dal.execute_sprc("SP_UpdateLogs", htable);
                htable.Clear();
                htable.Add("@Id", minorlogid);
                // The minor log row stores the raw core-system reply after the "200_" removal.
                htable.Add("@ResMessage", res_string);
                dal.execute_sprc("SP_UpdateLogs", htable);
            }
            catch (Exception ex)
            {
                htable.Clear();
                htable.Add("@Id", majorlogid);
                htable.Add("@ResMessage", ex.Message);
                dal.execute_sprc("SP_UpdateLogs", htable);
                throw;
            }


            return result;
        }
    }
}
