/*
 * Runs end to end against the live service on port 8080 and the MariaDB log database, so both must
 * be up before the tests run. Each test first records the highest log Id, then posts a party code,
 * then reads only the log rows added after that Id. Rows left by earlier runs therefore stay out
 * of the counts. The service's reply is a JSON string that wraps the profile JSON, so it is
 * decoded twice: once to a string in Post, then into Getparty_RES.
 */
using System.Collections.Generic;
using System.Net;
using System.Web.Script.Serialization;
using MySqlConnector;
using Xunit;

namespace GethospitalDetails.Tests
{
    /// <summary>
    /// The job as users run it: a POST to the service that start.sh started, with the stub's
    /// sample party HSP1001 (stubs/parties), and the log rows it leaves in MariaDB.
    /// </summary>
    public class JobTests
    {
        const string ServiceUrl = "http://127.0.0.1:8080/Service1.svc/ESB_Gethospitaldetails";
        const string LogDatabase = "Server=127.0.0.1;Port=3306;Database=hospital_service_log;User ID=hospital_service;Password=hospital_service";

        static string Post(string partyCode)
        {
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                // The party code is spliced into the body as it is, so the body for the sample
                // party is exactly {"partyCode":"HSP1001"}. The log assertion compares against
                // that text character for character.
                string reply = client.UploadString(ServiceUrl, "{\"partyCode\":\"" + partyCode + "\"}");
                // The reply body is a JSON string literal, and deserializing it as a string
                // unwraps it to the profile JSON text that the tests then parse again.
                return new JavaScriptSerializer().Deserialize<string>(reply);
            }
        }

        static List<string[]> LogRowsAfter(int id)
        {
            List<string[]> rows = new List<string[]>();
            using (MySqlConnection connection = new MySqlConnection(LogDatabase))
            using (MySqlCommand command = new MySqlCommand("SELECT RequestUri, RequestMessage, ResMessage FROM ServiceLog WHERE Id > @Id ORDER BY Id", connection))
            {
                command.Parameters.AddWithValue("@Id", id);
                connection.Open();
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Using as string turns a NULL column (DBNull) into null instead of
                        // throwing.
                        rows.Add(new[] { reader[0] as string, reader[1] as string, reader[2] as string });
                    }
                }
            }
            return rows;
        }

        static int LastLogId()
        {
            // COALESCE gives 0 on an empty table, and LogRowsAfter(0) then returns every row.
            using (MySqlConnection connection = new MySqlConnection(LogDatabase))
            using (MySqlCommand command = new MySqlCommand("SELECT COALESCE(MAX(Id), 0) FROM ServiceLog", connection))
            {
                connection.Open();
                return System.Convert.ToInt32(command.ExecuteScalar());
            }
        }

        [Fact]
        public void PostForHeldPartyReturnsProfileAndLogsBothCalls()
        {
            int before = LastLogId();

            string profile = Post("HSP1001");

            Details details = new JavaScriptSerializer().Deserialize<Getparty_RES>(profile).Details;
            Assert.Equal("Sunrise Multispeciality Hospital", details.Hospital_name);
            Assert.Equal("12 Main Road, Pune, MH, 411001", details.Hospital_address_city_state_pincode);
            Assert.Equal("150", details.Total_Bed_strength_of_the_Hospital);
            Assert.Equal("PUNE", details.HOSPITAL_City);

            List<string[]> rows = LogRowsAfter(before);
            // There must be exactly two new rows, ordered by Id: the service's own request and
            // reply first, then its getParty call. Any other writer to the log during the test
            // would change this count.
            Assert.Equal(2, rows.Count);
            Assert.Equal(ServiceUrl, rows[0][0]);
            Assert.Equal("{\"partyCode\":\"HSP1001\"}", rows[0][1]);
            Assert.Equal(profile, rows[0][2]);
            Assert.StartsWith("http://127.0.0.1:8053/", rows[1][0]);
            Assert.EndsWith("/getParty?partyCode=HSP1001", rows[1][0]);
            Assert.Contains("\"businessName\": \"Sunrise Multispeciality Hospital\"", rows[1][2]);
        }

        [Fact]
        public void PostForPartyTheCoreSystemLacksFailsAndLogsTheError()
        {
            int before = LastLogId();

            // WebClient throws WebException for the non-2xx reply, and the exception's Response
            // still carries the status code.
            WebException failure = Assert.Throws<WebException>(() => Post("NO-SUCH-PARTY"));

            Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)failure.Response).StatusCode);
            // The first new row's response column must hold the 404 that getParty returned.
            Assert.Contains("404", LogRowsAfter(before)[0][2]);
        }
    }
}
