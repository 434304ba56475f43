using System.Configuration;

namespace EltaRix
{
    /// <summary>
    /// Valores globales del servicio. La dirección del servidor de licenciamiento toma por defecto
    /// el setting "LicenciamientoUri" del archivo de configuración; el argumento del servicio la
    /// reemplaza.
    /// </summary>
    public static class Config
    {
        public static string LicenciamientoUri = ConfigurationManager.AppSettings["LicenciamientoUri"];
        public static string ProxyIdPuesto = "0";
    }

    public class Settings
    {
        public Settings(bool debug, string idPuesto)
        {
            Config.ProxyIdPuesto = idPuesto;
        }
    }
}
