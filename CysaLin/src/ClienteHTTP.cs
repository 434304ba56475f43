/*
 * Supplies the client side of a licence exchange: encrypting small values to disk, hashing,
 * reading JWT parts, data classes filled from server JSON, a registry reader for the installed key
 * configuration, and ClienteHTTP, which hands each call to a fresh WSClientHTTP.
 * Crypto.SavePassToFile and GetPassFromFile persist a value with a random suffix. HelperHash signs
 * a ProxyResponse as an MD5 of its code, its data and the machine id from UnqId. ClienteHTTP.Ping
 * checks that signature before returning, so replies must be signed the same way to pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Web.Configuration;
using RestSharp;
using System.Management;
using System.Security.Cryptography;

using System.Web;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Microsoft.Win32;
using Jose;
using CysaLin;
using ZALVIVIA.Com.Ar;

public class Crypto
{
    /// <summary>
    /// One instance is shared by all calls, so calls made in quick succession don't each build a
    /// generator from the same time-based seed.
    /// </summary>
    private static Random random = new Random();
    public static string RandomString(int length)
    {
        // Repeats the 16-character alphabet length times and picks one random character from each
        // copy, so the result is length upper-case hex characters; length 0 gives an empty string.
        return new string(Enumerable.Repeat("ABCDEF0123456789", length).Select(s => s[random.Next(s.Length)]).ToArray());
    }
    public static void SavePassToFile(string pass, string file)
    {
        // Encrypt always gives the same output for the same input, so the '@' plus 128 random hex
        // characters make each saved file differ even for the same pass; GetPassFromFile cuts the
        // suffix off at the last '@', which hex characters can never contain.
        string passNew = Encrypt(pass + "@" +RandomString(128));
        // Overwrites any earlier content (append is false); WriteLine adds a line break after the
        // base64 text.
        StreamWriter outputFile = new StreamWriter(file, false);
        outputFile.WriteLine(passNew);
        outputFile.Flush();
        outputFile.Close();
    }
    public static string GetPassFromFile(string file)
    {
        // A missing file yields an empty string, which UnqId.GetUnqId treats as the signal to
        // compute and save a new id.
        if (File.Exists(file))
        {
            StreamReader inputFile = new StreamReader(file);
            string descifrado = Decrypt( inputFile.ReadToEnd());
            inputFile.Close();
            // Cuts at the last '@', so a pass that itself contains '@' survives: "a@b@" followed
            // by the random suffix returns "a@b".
            return descifrado.Substring(0, descifrado.LastIndexOf('@'));
        }
        else
        {

            return "";

        }
    }

    public static string Encrypt(string clearText)
    {
        string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
        // UTF-16 little-endian bytes; Decrypt decodes with the same encoding, so both methods must
        // agree on it.
        byte[] clearBytes = Encoding.Unicode.GetBytes(clearText);
        using (Aes encryptor = Aes.Create())
        {
            // Key and IV are successive outputs of one PBKDF2 stream built from a fixed password
            // and salt; Decrypt must request 32 and then 16 bytes in this same order to obtain
            // matching values.
            Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(EncryptionKey, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
            encryptor.Key = pdb.GetBytes(32);
            encryptor.IV = pdb.GetBytes(16);

            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(clearBytes, 0, clearBytes.Length);
                    // Closing the CryptoStream writes the final padded block into ms before
                    // ToArray reads it.
                    cs.Close();
                }
                clearText =Convert.ToBase64String(ms.ToArray());
            }
        }
        return clearText;
    }

    public static string Decrypt(string cipherText)
    {
        string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
        // Restores '+' characters that become spaces when base64 text passes through URL encoding.
        cipherText = cipherText.Replace(" ", "+");
        // FromBase64String skips white space, such as the line break that SavePassToFile appended.
        byte[] cipherBytes = Convert.FromBase64String(cipherText);
        using (Aes encryptor = Aes.Create())
        {
            Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(EncryptionKey, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
            encryptor.Key = pdb.GetBytes(32);
            encryptor.IV = pdb.GetBytes(16);
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(cipherBytes, 0, cipherBytes.Length);
                    cs.Close();
                }
                cipherText = Encoding.Unicode.GetString(ms.ToArray());
            }
        }
        return cipherText;
    }
}


public class HelperHash
{
        private static string ByteArrayToString(byte[] arrInput)
        {
            int i;
            StringBuilder sOutput = new StringBuilder(arrInput.Length);
            for (i = 0; i < arrInput.Length - 1; i++)
            {
                sOutput.Append(arrInput[i].ToString("X2"));
            }
            return sOutput.ToString();
        }

        public static string GetSignatureProxyResponse(string unqId, ProxyResponse pr) {
            
            // pr.data is joined through its ToString; a null code or data adds nothing to the
            // hashed text.
            return HelperHash.GetHash(pr.code + pr.data + unqId, HashAlgorithmTypes.MD5);

        }

        /// <summary>
        /// Same signature, but with this machine's id, obtained through UnqId, which reads unq.dat
        /// on each call.
        /// </summary>
        public static string GetSignatureProxyResponse(ProxyResponse pr)
        {
            string unqId = UnqId.GetUnqId();
            return HelperHash.GetHash(pr.code + pr.data + unqId, HashAlgorithmTypes.MD5);

        }

    /// <summary>
    /// data is encoded as ASCII, so any non-ASCII character is hashed as '?'; the result is
    /// upper-case hex from ByteArrayToString.
    /// </summary>
    public static string GetHash(string data, HashAlgorithmTypes type)
        {
            string result = "";
            byte[] source = System.Text.Encoding.ASCII.GetBytes(data);
            switch (type)
            {

                case HashAlgorithmTypes.MD5:
                    result = ByteArrayToString(new System.Security.Cryptography.MD5CryptoServiceProvider().ComputeHash(source));
                    break;
                case HashAlgorithmTypes.SHA1:
                    result = ByteArrayToString(new System.Security.Cryptography.SHA1CryptoServiceProvider().ComputeHash(source));
                    break;
                case HashAlgorithmTypes.SHA128:
                    result = ByteArrayToString(new System.Security.Cryptography.SHA256CryptoServiceProvider().ComputeHash(source));
                    break;

                default:
                    result = ByteArrayToString(new System.Security.Cryptography.SHA256CryptoServiceProvider().ComputeHash(source));
                    break;

            }
            return result;
        }

        /// <summary>
        /// Lower-case hex of the UTF-8 bytes, whereas GetHash uses ASCII input and gives upper-case
        /// output, so the results of the two methods cannot be swapped for each other.
        /// </summary>
        public static string GetMD5(string source)
        {
            MD5 md5Hash = MD5.Create();
            return GetMd5Hash(md5Hash, source);
        }
        static bool VerifyMd5Hash(MD5 md5Hash, string input, string hash)
        {
            string hashOfInput = GetMd5Hash(md5Hash, input);
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;
            // The comparison ignores case, so an expected hash in upper case still matches the
            // lower-case output of GetMd5Hash.
            if (0 == comparer.Compare(hashOfInput, hash))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// HashMD5
        /// </summary>
        static string GetMd5Hash(MD5 md5Hash, string input)
        {
            // Each of the 16 MD5 bytes becomes two lower-case hex digits, giving 32 characters.
            byte[] data = md5Hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));
            StringBuilder sBuilder = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }
            return sBuilder.ToString();
        }
}

/// <summary>
/// Only iss is copied into a field from the decoded claims; Sub and Aud return "" and the other
/// accessors return null.
/// </summary>
public class JWTPayload
{
    private string raw;
    private dynamic payload;
    private string iss;
    private string sub = "";
    private string aud = "";
    private string exp;
    private string nbf;
    private string iat;
    private string jti;
    private string name;

    public string Iss { get => iss; }
    public string Sub { get => sub;  }
    public string Aud { get => aud;  }
    public string Exp { get => exp;  }
    public string Nbf { get => nbf;  }
    public string Iat { get => iat;  }
    public string Jti { get => jti;  }
    public string Name { get => name; }
    public string Raw { get => raw; }
    public dynamic Payload { get => payload; }

    public JWTPayload(string token) {
        // JWT.Payload decodes the middle segment without checking the signature; JWToken.Validar
        // does the verification separately.
        raw = JWT.Payload(token);
        payload=JsonConvert.DeserializeObject<dynamic>(raw);
        // payload is dynamic, so a token without an iss claim leaves iss null rather than failing.
        this.iss = payload.iss;
        
    }


}

public class JWTHeader
{
    private string alg;
    private string typ = "JWT";
    private string cty = "application/json";
    private string raw = "";
    IDictionary<string, object> headers;

    public string Alg => alg;
    public string Typ => typ;
    public string Cty => cty;
    public string Raw => raw;

    public IDictionary<string, object> Headers { get => headers; }

    public JWTHeader(string token) {
            headers = JWT.Headers(token);

            // alg is required: if the header lacks it, the dictionary lookup throws. typ and cty
            // keep their defaults when absent, and Raw stays "".
            this.alg = headers["alg"].ToString();
            object valor;
            if (headers.TryGetValue("typ", out valor)) this.typ = valor.ToString();
            if (headers.TryGetValue("cty", out valor)) this.cty = valor.ToString();

       
    }

}

public class JWTSignature
{
    private string signature;

    public string Signature => signature;

    public JWTSignature(string pSignature) {
        // Expects the full compact token, whose third dot-separated segment is the signature;
        // "a.b" has only two parts, so values[2] throws and the error is reported as an
        // HttpException with status 500.
        string[] values = pSignature.Split(new char[] { '.' });
        try
        {
            this.signature = values[2];
        }
        catch (IndexOutOfRangeException e)
        {
            throw new HttpException("JWTSignature::"+e.Message, 500);
        }

    }

}

public class JWToken
{

    public JWTHeader Header;
    public JWTPayload Payload;
    public JWTSignature Signture;
    private string raw;

    public string Raw => raw;

    /// <summary>
    /// Parses header, payload and signature from the same string without checking the signature; a
    /// malformed token fails in whichever constructor reaches the problem first.
    /// </summary>
    public JWToken(string pToken) {
        this.raw = pToken;
        this.Header = new JWTHeader(this.raw);
        this.Payload = new JWTPayload(raw);
        this.Signture = new JWTSignature(raw);

    }



    /// <summary>
    /// Checks the HMAC by decoding with the ASCII bytes of key and then discards the decoded text,
    /// so success is signalled only by returning without an exception; a token made by
    /// WSClientHTTP.getToken validates with the machine id as key.
    /// </summary>
    public void Validar(string key) {

        ASCIIEncoding encoding = new ASCIIEncoding();
        byte[] keyByte = encoding.GetBytes(key);

        
            try
            {
                string data = Jose.JWT.Decode(this.raw, keyByte);

            }
            catch (IntegrityException ie)
            {
            // Rethrows with a fixed message in place of the original details; other exception
            // types from Decode pass through unchanged.
            throw new IntegrityException("IntegrityException");
            }
        
    
    }

}

public class Licencia
{
    private int id;
    private string nroLlave;
    private string codigoLicencia;
    private string unqId;
    private string codPrograma;
    private string codModulo;
    private int idCliente;
    private int puestos;
    private DateTime desde;
    private DateTime hasta;
    private DateTime timestamp;
    private string modulos;
    private int version;
    private float appVersion;

    public int Version { get => version; set => version = value; }
    public float AppVersion { get => appVersion; set => appVersion = value; }
    public int Id { get => id; set => id = value; }
    public string NroLlave { get => nroLlave; set => nroLlave = value; }
    public string Modulos { get => modulos; set => modulos = value; }
    public string CodPrograma { get => codPrograma; set => codPrograma = value; }
    public string CodModulo { get => codModulo; set => codModulo = value; }
    public int IdCliente { get => idCliente; set => idCliente = value; }
    public int Puestos { get => puestos; set => puestos = value; }
    public DateTime Desde { get => desde; set => desde = value; }
    public DateTime Hasta { get => hasta; set => hasta = value; }
    public DateTime Timestamp { get => timestamp; set => timestamp = value; }
    public string CodigoLicencia { get => codigoLicencia; set => codigoLicencia = value; }
    public string UnqId { get => unqId; set => unqId = value; }

    /// <summary>
    /// Uses no instance state; an instance is needed only to reach the method.
    /// </summary>
    public List<Licencia> GetFromJSON(string json)
    {
        try
        {
            // Strips every backslash, so text like [{\"Id\":1}] parses as [{"Id":1}]; escapes
            // inside values are stripped too. Any failure returns null instead of throwing.
            var data = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Licencia>>(json.Replace(@"\", ""));
            return data;
        }
        catch (Exception ex)
        {
            return null;
        }

    }




    /// <summary>
    /// Leaves codigoLicencia, unqId, timestamp, modulos, version and appVersion at their default
    /// values.
    /// </summary>
    public Licencia(int id, string nroLlave, string codPrograma, string codModulo, int idCliente, int puestos, DateTime desde, DateTime hasta)
    {
        this.Id = id;
        this.NroLlave = nroLlave;
        this.CodPrograma = codPrograma;
        this.CodModulo = codModulo;
        this.IdCliente = idCliente;
        this.Puestos = puestos;
        this.Desde = desde;
        this.Hasta = hasta;
    }

    public Licencia()
    {

    }


}

public class Programa
{
    private string codigo;
    private string descripcion;
    private int id;

    public string Codigo { get => codigo; set => codigo = value; }
    public string Descripcion { get => descripcion; set => descripcion = value; }
    public int Id { get => id; set => id = value; }

    public List<Programa> GetFromJSON(string json)
    {
        // Strips backslashes the same way as Licencia.GetFromJSON, but here parse errors reach the
        // caller.
        var data = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Programa>>(json.Replace(@"\", ""));
        return data;
    }


}

/// <summary>
/// ClienteHTTP.ValidarProxyResponse compares hash with HelperHash.GetSignatureProxyResponse of code
/// and data.
/// </summary>
public class ProxyResponse
{
    public string code;
    public object data;
    public string hash;
}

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

    public string toJson() {
        // Serializes all four public properties, Password included.
        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
    }

    public override string ToString()
    {
        // Joins server, database and user with no separator and leaves out the password.
        return this.serverName + this.dataBaseName + this.userName;
    }

}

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

    public TangoLlaveConfiguracion()
    {
        // The native path under HKEY_LOCAL_MACHINE is tried first and the Wow6432Node path for
        // 32-bit software second; bsKey records which one opened, and its trailing backslash lets
        // bsKey plus a subkey name form the full path for Registry.GetValue.
        string key = @"SOFTWARE\axoft\Tango2000\llaves\";
        string key86 = @"SOFTWARE\Wow6432Node\axoft\Tango2000\llaves\";

        string bsKey = @"HKEY_LOCAL_MACHINE\" + key;
        clave = Registry.LocalMachine.OpenSubKey(key);
        if (clave == null)
        {
            bsKey = @"HKEY_LOCAL_MACHINE\" + key86;
            clave = Registry.LocalMachine.OpenSubKey(key86);
        }

        // If neither path exists, construction fails; if the key has no subkeys, every field stays
        // null.
        if (clave == null) throw new Exception("Clave inexistente");
        if (clave.SubKeyCount == 0)
        {
            

        }
        else if (clave.SubKeyCount == 1)
        {
            //toma la primera llave
            this.llave = clave.GetSubKeyNames()[0];

            // With exactly one subkey, that subkey is used whatever its TipoSistema;
            // Registry.GetValue returns the "" default for a value that is missing.
            string bsKeyHija = bsKey + llave;

            Categoria = (string)Registry.GetValue(bsKeyHija, "Categoria", "");
            Cliente = (string)Registry.GetValue(bsKeyHija, "Cliente", "");
            ClientVersion = (string)Registry.GetValue(bsKeyHija, "ClientVersion", "");
            ConfigDir = (string)Registry.GetValue(bsKeyHija, "ConfigDir", "");
            CountryCustomization = (string)Registry.GetValue(bsKeyHija, "CountryCustomization", "");
            Description = (string)Registry.GetValue(bsKeyHija, "Description", "");
            Plataforma = (string)Registry.GetValue(bsKeyHija, "Plataforma", "");
            PlataformaCliente = (string)Registry.GetValue(bsKeyHija, "PlataformaCliente", "");
            SystemDir= (string)Registry.GetValue(bsKeyHija, "SystemDir", "");
            TipoSistema = (string)Registry.GetValue(bsKeyHija, "TipoSistema", "");
        }
        else {

            // With several subkeys, only those whose TipoSistema is "GESTION" are read: if several
            // match, the last one overwrites the earlier ones, and if none matches, every field
            // stays null.
            for (int i=0;i<clave.SubKeyCount;i++) {
                string nombre = clave.GetSubKeyNames()[i];
                string bsKeyHija = bsKey + nombre;
                if (Registry.GetValue(bsKeyHija, "TipoSistema", "").ToString()=="GESTION") {
                    this.llave = nombre;
                    Categoria = (string)Registry.GetValue(bsKeyHija, "Categoria", "");
                    Cliente = (string)Registry.GetValue(bsKeyHija, "Cliente", "");
                    ClientVersion = (string)Registry.GetValue(bsKeyHija, "ClientVersion", "");
                    ConfigDir = (string)Registry.GetValue(bsKeyHija, "ConfigDir", "");
                    CountryCustomization = (string)Registry.GetValue(bsKeyHija, "CountryCustomization", "");
                    Description = (string)Registry.GetValue(bsKeyHija, "Description", "");
                    Plataforma = (string)Registry.GetValue(bsKeyHija, "Plataforma", "");
                    PlataformaCliente = (string)Registry.GetValue(bsKeyHija, "PlataformaCliente", "");
                    SystemDir = (string)Registry.GetValue(bsKeyHija, "SystemDir", "");
                    TipoSistema = (string)Registry.GetValue(bsKeyHija, "TipoSistema", "");

                }
               
            }

        }
        clave.Close();
    }

    internal string toJSON()
    {
        // Only the public fields are serialized; the private RegistryKey is left out.
        return JsonConvert.SerializeObject(this);
    }

}

/// <summary>
/// Each operation builds a new WSClientHTTP from Host, so every request starts with only the x-id
/// header and no body left over from an earlier call; Host must hold an absolute URI before any
/// call.
/// </summary>
public class ClienteHTTP
{
    private string host;
    private TangoLlaveConfiguracion llave;

    public string Host
    {
        get
        {
            return host;
        }

        set
        {
            host = value;
        }
    }

    

    public TangoLlaveConfiguracion Llave { get => llave; set => llave = value; }

    public ClienteHTTP()
    {
    }

    public ClienteHTTP(string pHost)
    {
        this.host = pHost;
    }

    public static Licencia GetLicencia() {

        Licencia l = new Licencia();
        return l;
        


    }

    public ProxyResponse GetTangoIniData() {

        WSClientHTTP wsclient = new WSClientHTTP(host);
        // Returns the server's ProxyResponse without checking it, or null for a non-200 status.
        return wsclient.GetTangoIniData();

    }

    public ProxyResponse ValidarLicencia(LicenciaDataCliente lic)
    {
        WSClientHTTP wsclient = new WSClientHTTP(host);
        return wsclient.ValidarLicencia(lic);
    }



    public ProxyResponse Ping()
    {
        WSClientHTTP wsclient = new WSClientHTTP(host);
        ProxyResponse pr = wsclient.Ping();
        // Unlike the other calls, this reply is verified: a non-200 reply is signed locally by
        // WSClientHTTP.Ping and passes, while a 200 reply must carry a hash computed with this
        // machine's id, or an exception is thrown.
        if (this.ValidarProxyResponse(pr))
        {
            return pr;



        }
        else {

            throw new Exception("Error de validación en ProxyResponse");

        }

    }

    public void Salir(LicenciaDataCliente lic) {
        WSClientHTTP wsclient = new WSClientHTTP(host);
        // The returned ProxyResponse is discarded.
        wsclient.Salir(lic);
    }

    public void SalirAsync(LicenciaDataCliente lic, Action<ProxyResponse> callback)
    {
        WSClientHTTP wsclient = new WSClientHTTP(host);
        // callback receives null for a non-200 status; it runs when the response arrives, after
        // this method has returned.
        wsclient.SalirAsync(lic, callback);
    }





    public bool ValidarProxyResponse(ProxyResponse pr)
    {


        // An exact, case-sensitive match, so hash must equal GetHash's upper-case output; for code
        // "OK" and data "x", the MD5 input is "OKx" followed by the machine id.
        return pr.hash == HelperHash.GetSignatureProxyResponse(pr);
        

    }


}
