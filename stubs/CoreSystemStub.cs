// Stand-in for the core system's getParty API, which can't be had here. It listens on
// 127.0.0.1:8053 and answers GET .../getParty?partyCode=X with the file X.json of the folder
// given as its argument (stubs/parties by default), as it is, or with 404 where there is none.
// It maps nothing: the service does.
using System.IO;
using System.Net;

namespace CoreSystemStub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : "stubs/parties";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:8053/");
            listener.Start();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string partyCode = context.Request.QueryString["partyCode"];
                string file = Path.Combine(folder, partyCode + ".json");
                bool found = context.Request.Url.AbsolutePath.EndsWith("/getParty") && !string.IsNullOrEmpty(partyCode) && File.Exists(file);
                byte[] body = found ? File.ReadAllBytes(file) : new byte[0];
                context.Response.StatusCode = found ? 200 : 404;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
