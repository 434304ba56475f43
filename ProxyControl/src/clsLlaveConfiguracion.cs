/*
 * Finds an installed system's entry in the registry under HKEY_LOCAL_MACHINE and copies its values
 * into public string fields, and also defines a small record of server, database and login data.
 * The constructor opens the llaves key and picks one subkey: the only one, or else the last one
 * whose TipoSistema is "GESTION". It then reads each named value as a string with an empty
 * default. Both classes serialize themselves to JSON through Newtonsoft.Json.
 */
using Microsoft.Win32;
using System;
using System.Windows.Forms;

/// <summary>
/// A plain holder of connection details; the parameterless constructor leaves every field null.
/// </summary>
public class TangoIniData
{
    private string serverName;
    private string dataBaseName;
    private string userName;
    private string password;

    public string ServerName { get => serverName; set => serverName = value; }
    public string DataBaseName { get => dataBaseName; set => dataBaseName = value; }
    public string UserName { get => userName; set => userName = value; }
    public string Password { get => password; set => password = value; }

    public TangoIniData(string serverName, string dataBaseName, string userName, string password)
    {
        this.ServerName = serverName;
        this.DataBaseName = dataBaseName;
        this.UserName = userName;
        this.Password = password;
    }

    public TangoIniData() { }

    /// <summary>
    /// Serializes the four public properties under their own names, Password included.
    /// </summary>
    public string toJson()
    {
        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
    }

    public override string ToString()
    {
        // Joins the parts with no separator and leaves out the password. For example, server "S",
        // database "D" and user "U" give "SDU".
        return serverName + dataBaseName + userName;
    }
}

public class TangoLlaveConfiguracion
{
    /// <summary>
    /// The registry key opened by the constructor, kept for the object's lifetime. Because it is
    /// private, toJSON does not emit it.
    /// </summary>
    private Microsoft.Win32.RegistryKey clave;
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
        // The trailing backslash lets a subkey name be appended directly.
        string dir64 = @"SOFTWARE\Axoft\Tango2000\llaves\";
        string dir32 = @"SOFTWARE\Wow6432Node\Axoft\Tango2000\llaves\";
        string ruta = "HKEY_LOCAL_MACHINE\\" + dir64;
        // The native key is tried first and the Wow6432Node view only if it is missing; ruta
        // must follow whichever was opened, because Registry.GetValue needs the full path.
        this.clave = Registry.LocalMachine.OpenSubKey(dir64);

        if (this.clave == null)
        {
            ruta = "HKEY_LOCAL_MACHINE\\" + dir32;
            this.clave = Registry.LocalMachine.OpenSubKey(dir32);
        }

        if (this.clave == null)
        {
            // Thrown when neither registry view has the key, so no instance is created.
            throw new Exception("Clave inexistente");
        }
        else
        {
            // With no subkeys, llave and every value field stay null and the constructor returns
            // normally.
            if (this.clave.SubKeyCount == 0)
            {
            }
            else
            {
                try
                {
                    // A single subkey is read whatever its TipoSistema is.
                    if (this.clave.SubKeyCount == 1)
                    {
                        this.llave = this.clave.GetSubKeyNames()[0];
                        string subKey = ruta + this.llave;

                        // Registry.GetValue returns the "" default when the value name is absent.
                        // The cast throws if a value is stored as a non-string type, such as a
                        // DWORD, and that stops reading at that field.
                        this.Categoria = (string)Registry.GetValue(subKey, "Categoria", "");
                        this.Cliente = (string)Registry.GetValue(subKey, "Cliente", "");
                        this.ClientVersion = (string)Registry.GetValue(subKey, "ClientVersion", "");
                        this.ConfigDir = (string)Registry.GetValue(subKey, "ConfigDir", "");
                        this.CountryCustomization = (string)Registry.GetValue(subKey, "CountryCustomization", "");
                        this.Description = (string)Registry.GetValue(subKey, "Description", "");
                        this.Plataforma = (string)Registry.GetValue(subKey, "Plataforma", "");
                        this.PlataformaCliente = (string)Registry.GetValue(subKey, "PlataformaCliente", "");
                        this.SystemDir = (string)Registry.GetValue(subKey, "SystemDir", "");
                        this.TipoSistema = (string)Registry.GetValue(subKey, "TipoSistema", "");
                        this.ServerVersion = (string)Registry.GetValue(subKey, "ServerVersion", "");

                    }
                    else
                    {
                        // Every entry whose TipoSistema is "GESTION" overwrites the fields and
                        // llave, so the last match wins.
                        for (int i = 0; i < this.clave.SubKeyCount; i++)
                        {
                            // If no subkey matches, llave and all value fields stay null.
                            string nombre = this.clave.GetSubKeyNames()[i];
                            string subKey = ruta + nombre;

                            // The comparison is exact and case-sensitive, so "gestion" does not
                            // match.
                            if (Registry.GetValue(subKey, "TipoSistema", "").ToString() == "GESTION")
                            {
                                this.llave = nombre;
                                this.Categoria = (string)Registry.GetValue(subKey, "Categoria", "");
                                this.Cliente = (string)Registry.GetValue(subKey, "Cliente", "");
                                this.ClientVersion = (string)Registry.GetValue(subKey, "ClientVersion", "");
                                this.ConfigDir = (string)Registry.GetValue(subKey, "ConfigDir", "");
                                this.CountryCustomization = (string)Registry.GetValue(subKey, "CountryCustomization", "");
                                this.Description = (string)Registry.GetValue(subKey, "Description", "");
                                this.Plataforma = (string)Registry.GetValue(subKey, "Plataforma", "");
                                this.PlataformaCliente = (string)Registry.GetValue(subKey, "PlataformaCliente", "");
                                this.SystemDir = (string)Registry.GetValue(subKey, "SystemDir", "");
                                this.TipoSistema = (string)Registry.GetValue(subKey, "TipoSistema", "");
                                this.ServerVersion = (string)Registry.GetValue(subKey, "ServerVersion", "");
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while reading is shown in a message box and swallowed, so
                    // construction still completes with whatever fields were set before the
                    // failure.
                    MessageBox.Show(ex.Message);
                }
            }
        }
    }

    internal string toJSON()
    {
        // Newtonsoft serializes public fields by default, so llave and every value field appear in
        // the output, with unset ones written as null.
        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
    }
}
