/*
 * Stores and checks SQL Server connection settings in the running executable's config file.
 * GuardarConfiguracion builds a connection string from catalog, server, user and password. It
 * overwrites an existing named entry, saves the file and refreshes the cached section so later
 * reads see it. Both TestearConfiguracion overloads open and close a connection, turning any
 * exception into false.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;

namespace ProxyControl
{
    internal class ConnectionStringHelper
    {
        public static void GuardarConfiguracion(string cs, string catalogo, string servidor, string usuario, string password)
        {
            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder();
            sb.InitialCatalog = catalogo;
            sb.Password = password;
            sb.DataSource = servidor;
            sb.UserID = usuario;

            System.Configuration.Configuration cfg = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            ConnectionStringsSection cs_section = (ConnectionStringsSection)cfg.GetSection("connectionStrings");
            // The entry named cs must already exist; a missing name gives null here and this line
            // throws.
            cs_section.ConnectionStrings[cs].ConnectionString = sb.ConnectionString;

            cfg.Save();
            ConfigurationManager.RefreshSection("connectionStrings");
        }

        // Probar conexion existente
        public static bool TestearConfiguracion(string cs)
        {
            ConfigurationManager.RefreshSection("connectionStrings");
            try
            {
                // Here cs is used directly as a full connection string, not looked up by name.
                SqlConnection connection = new SqlConnection(cs);
                connection.Open();
                connection.Close();
                return true;
            }
            catch (Exception)
            {
                // A malformed string and an unreachable server both end here as false, with the
                // error discarded.
                return false;
            }
        }

        // Probar conexion nueva
        public static bool TestearConfiguracion(string catalogo, string servidor, string usuario, string password)
        {
            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder();
            try
            {
                sb.InitialCatalog = catalogo;
                sb.DataSource = servidor;
                // Forces SQL authentication, so the supplied user and password are what gets
                // tested.
                sb.IntegratedSecurity = false;
                sb.UserID = usuario;
                sb.Password = password;

                SqlConnection connection = new SqlConnection(sb.ConnectionString);
                connection.Open();
                connection.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }
    }
}
