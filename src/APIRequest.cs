using System;
using System.IO;
using System.Net;

namespace GethospitalDetails
{
    /// <summary>
    /// Calls the core system over HTTP.
    /// </summary>
    public class APIRequest
    {
        /// <summary>
        /// GETs url and writes the reply into response as its status code, "_" and its body, so a
        /// good reply reads 200_{...}. A failed call, or a reply other than 2xx, throws.
        /// </summary>
        public void callApi(string url, ref string response)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            using (HttpWebResponse reply = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(reply.GetResponseStream()))
            {
                response = (int)reply.StatusCode + "_" + reader.ReadToEnd();
            }
        }
    }
}
