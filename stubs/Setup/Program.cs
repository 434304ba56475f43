// Setup steps for hosts this machine lacks (stand-ins, see README):
//   tango <configDir> <server> <database> <user>
//     The Tango install: writes the Mono registry key HKLM\SOFTWARE\Axoft\Tango2000\llaves\<llave>
//     and <configDir>/TANGO.INI, whose [DataBase] section points at the SQL Server stand-in.
//   unq <dir>...
//     Windows' hardware query (WMI), which Mono lacks: writes unq.dat in each dir with this
//     machine's id (SHA-256 of /etc/machine-id and the host name), stored as Crypto.SavePassToFile
//     stores it, so UnqId.GetUnqId reads it.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

class Program
{
    const string Llave = "TG-0001";

    static void Main(string[] args)
    {
        if (args.Length >= 5 && args[0] == "tango")
        {
            Directory.CreateDirectory(args[1]);
            File.WriteAllText(Path.Combine(args[1], "TANGO.INI"),
                "[DataBase]\r\nServerName=" + args[2] + "\r\nDataBaseName=" + args[3] + "\r\nUserName=" + args[4] + "\r\n");
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Axoft\Tango2000\llaves\" + Llave))
            {
                k.SetValue("TipoSistema", "GESTION");
                k.SetValue("ConfigDir", args[1]);
                k.SetValue("SystemDir", args[1]);
                k.SetValue("ServerVersion", "20.01.000.3000");
                k.SetValue("ClientVersion", "20.01.000.3000");
                k.SetValue("Categoria", "Resto");
                k.SetValue("Cliente", "Cliente de prueba");
                k.SetValue("Description", "Tango Gestion");
                k.SetValue("Plataforma", "SQL");
                k.SetValue("PlataformaCliente", "WINDOWS");
                k.SetValue("CountryCustomization", "ARG");
            }
        }
        else if (args.Length >= 2 && args[0] == "unq")
        {
            string identidad = (File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : "") + Environment.MachineName;
            StringBuilder hash = new StringBuilder();
            foreach (byte b in SHA256.Create().ComputeHash(Encoding.ASCII.GetBytes(identidad)))
                hash.Append(b.ToString("X2"));
            for (int i = 1; i < args.Length; i++)
            {
                Directory.CreateDirectory(args[i]);
                Crypto.SavePassToFile(hash.ToString(), Path.Combine(args[i], "unq.dat"));
            }
        }
        else
        {
            Console.Error.WriteLine("Uso: StandInSetup tango <configDir> <server> <database> <user> | unq <dir>...");
            Environment.Exit(2);
        }
    }
}
