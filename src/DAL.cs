using System;
using System.Collections;
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace GethospitalDetails
{
    /// <summary>
    /// Calls the service-log stored procedures in MariaDB, on the connection string "ServiceLog"
    /// of Web.config. Every Hashtable entry becomes a parameter of the same name.
    /// </summary>
    public class DAL
    {
        /// <summary>
        /// Runs the procedure and returns the id it gives back (the new log row's id).
        /// </summary>
        public int execute_sprc_with_return(string procedure, Hashtable parameters)
        {
            using (MySqlConnection connection = open())
            using (MySqlCommand command = prepare(connection, procedure, parameters))
            {
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        public void execute_sprc(string procedure, Hashtable parameters)
        {
            using (MySqlConnection connection = open())
            using (MySqlCommand command = prepare(connection, procedure, parameters))
            {
                command.ExecuteNonQuery();
            }
        }

        private static MySqlConnection open()
        {
            MySqlConnection connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["ServiceLog"].ConnectionString);
            connection.Open();
            return connection;
        }

        private static MySqlCommand prepare(MySqlConnection connection, string procedure, Hashtable parameters)
        {
            MySqlCommand command = new MySqlCommand(procedure, connection);
            command.CommandType = CommandType.StoredProcedure;
            foreach (DictionaryEntry entry in parameters)
            {
                command.Parameters.AddWithValue(entry.Key.ToString(), entry.Value);
            }
            return command;
        }
    }
}
