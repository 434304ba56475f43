/*
 * Reads one product configuration from the local machine registry into public string fields, which
 * toJSON then serializes. All the work happens in the constructor. It opens the "llaves" key,
 * falling back to the 32-bit view under Wow6432Node. It then chooses a subkey: the only one if
 * there is just one, otherwise one whose TipoSistema is GESTION.
 */
using Microsoft.Win32;
using System;

public class TangoLlaveConfiguracion
{
    RegistryKey clave;

    public string llave;
    public string Categoria;
    public string Cliente;
    public string ClientVersion;
    public string ConfigDir;
    public string CountryCustomization;
    public string Description;
    public string Plataforma;
    public string PlataformaCliente;
    public string SystemDir;
    public string TipoSistema;
    public string ServerVersion;

    public TangoLlaveConfiguracion()
    {
        // Both paths end in a backslash, so appending a subkey name yields a full path for
        // Registry.GetValue.
        string tango = @"SOFTWARE\Axoft\Tango2000\llaves\";
        string tango32 = @"SOFTWARE\Wow6432Node\Axoft\Tango2000\llaves\";

        string ruta = @"HKEY_LOCAL_MACHINE\" + tango;
        // OpenSubKey opens read-only and returns null when the path is absent, which triggers the
        // fallback below.
        clave = Registry.LocalMachine.OpenSubKey(tango);
        if (clave == null)
        {
            ruta = @"HKEY_LOCAL_MACHINE\" + tango32;
            clave = Registry.LocalMachine.OpenSubKey(tango32);
        }


        if (clave == null) throw new Exception("Clave inexistente");
        // With no subkeys, every field stays null, and the key is still closed below.
        if (clave.SubKeyCount == 0)
        {
        }
        else
        {
            try
            {
                // A single subkey is loaded whatever its TipoSistema, unlike the loop below.
                if (clave.SubKeyCount == 1)
                {
                    llave = clave.GetSubKeyNames()[0];

                    string rutallave = ruta + llave;
                    // Registry.GetValue returns the "" default when the named value is absent. A
                    // value of a non-string type makes the cast throw, and the catch below rewraps
                    // that error.
                    Categoria = (string)Registry.GetValue(rutallave, "Categoria", "");
                    Cliente = (string)Registry.GetValue(rutallave, "Cliente", "");
                    ClientVersion = (string)Registry.GetValue(rutallave, "ClientVersion", "");
                    ConfigDir = (string)Registry.GetValue(rutallave, "ConfigDir", "");
                    CountryCustomization = (string)Registry.GetValue(rutallave, "CountryCustomization", "");
                    Description = (string)Registry.GetValue(rutallave, "Description", "");
                    Plataforma = (string)Registry.GetValue(rutallave, "Plataforma", "");
                    PlataformaCliente = (string)Registry.GetValue(rutallave, "PlataformaCliente", "");
                    SystemDir = (string)Registry.GetValue(rutallave, "SystemDir", "");
                    TipoSistema = (string)Registry.GetValue(rutallave, "TipoSistema", "");
                    ServerVersion = (string)Registry.GetValue(rutallave, "ServerVersion", "");
                }
                else
                {
                    for (int i = 0; i < clave.SubKeyCount; i++)
                    {
                        // llave names the GESTION subkey whose values are loaded; when several
                        // are GESTION, the last one wins.
                        string nombre = clave.GetSubKeyNames()[i];

                        string rutallave = ruta + nombre;

                        // Subkeys whose TipoSistema is not GESTION leave the fields untouched. If
                        // none match, llave and the other fields remain null.
                        if (Registry.GetValue(rutallave, "TipoSistema", "").ToString() == "GESTION")
                        {
                            llave = nombre;
                            Categoria = (string)Registry.GetValue(rutallave, "Categoria", "");
                            Cliente = (string)Registry.GetValue(rutallave, "Cliente", "");
                            ClientVersion = (string)Registry.GetValue(rutallave, "ClientVersion", "");
                            ConfigDir = (string)Registry.GetValue(rutallave, "ConfigDir", "");
                            CountryCustomization = (string)Registry.GetValue(rutallave, "CountryCustomization", "");
                            Description = (string)Registry.GetValue(rutallave, "Description", "");
                            Plataforma = (string)Registry.GetValue(rutallave, "Plataforma", "");
                            PlataformaCliente = (string)Registry.GetValue(rutallave, "PlataformaCliente", "");
                            SystemDir = (string)Registry.GetValue(rutallave, "SystemDir", "");
                            TipoSistema = (string)Registry.GetValue(rutallave, "TipoSistema", "");
                            ServerVersion = (string)Registry.GetValue(rutallave, "ServerVersion", "");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message text survives; the original exception type and stack trace are
                // not kept.
                throw new Exception("Ha ocurrido un error - " + ex.Message);
            }
        }
        clave.Close();
    }

    internal string toJSON()
    {
        // Newtonsoft serializes only the public fields by default, so the private clave handle is
        // not included in the JSON.
        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
    }
}
