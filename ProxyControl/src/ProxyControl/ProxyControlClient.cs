using System;
using System.Configuration;
using System.IO;

namespace ProxyControl
{
    /// <summary>
    /// Datos de conexión al diccionario de Tango: servidor y base de TANGO.INI (como los lee
    /// HTTPProxyServer.GetTangoIniData), usuario y contraseña guardados con Crypto en BALicense, y la
    /// cadena de conexión en el archivo de configuración.
    /// </summary>
    public class ProxyControlClient
    {
        private const string csDiccionario = "Diccionario_000110_026ConnectionString";
        private readonly string carpeta = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BALicense");

        public TangoIniData GetIniData()
        {
            TangoLlaveConfiguracion llave = new TangoLlaveConfiguracion();
            string path = llave.ConfigDir + "\\TANGO.INI";
            if (!File.Exists(path))
                throw new Exception("Archivo no encontrado: " + path);
            IniFile ini = new IniFile(path);
            TangoIniData data = new TangoIniData();
            data.DataBaseName = ini.Read("DataBaseName", "DataBase");
            data.ServerName = ini.Read("ServerName", "DataBase");
            data.UserName = ini.Read("UserName", "DataBase");
            string usuario = Crypto.GetPassFromFile(Path.Combine(carpeta, "puser.dat"));
            if (usuario != "")
                data.UserName = usuario;
            data.Password = Crypto.GetPassFromFile(Path.Combine(carpeta, "pdicc.dat"));
            return data;
        }

        public TangoIniData SetIniData(TangoIniData data)
        {
            Directory.CreateDirectory(carpeta);
            Crypto.SavePassToFile(data.UserName, Path.Combine(carpeta, "puser.dat"));
            Crypto.SavePassToFile(data.Password, Path.Combine(carpeta, "pdicc.dat"));
            ConnectionStringHelper.GuardarConfiguracion(csDiccionario, data.DataBaseName, data.ServerName, data.UserName, data.Password);
            return GetIniData();
        }

        // Se lee el archivo cada vez: Mono no refresca ConfigurationManager.ConnectionStrings
        // después de que GuardarConfiguracion lo guarda.
        public string GetCSDicc()
        {
            return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).ConnectionStrings.ConnectionStrings[csDiccionario].ConnectionString;
        }
    }
}
