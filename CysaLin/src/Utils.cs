/*
 * Identifies the machine and talks to the licensing server. UnqId derives an id from WMI hardware
 * and operating-system data, stores it encrypted in unq.dat through Crypto, and returns the stored
 * value on later calls. WSClientHTTP wraps one RestClient and one reusable RestRequest whose
 * constructor sets the id (and optionally a JWT and key name) as headers; each operation then sets
 * the resource and optionally a JSON body, executes the request, and turns the reply into a
 * ProxyResponse. Failed replies from Ping and ValidarLicencia become locally signed ProxyResponse
 * objects, so ClienteHTTP validates them like server replies.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Management;
using RestSharp;
using System.Net;
using Newtonsoft.Json;
using System.Threading;
using System.Web.Configuration;

using Jose;
using CysaLin;

public class UnqId
{

    public static string GetUnqId()
    {

        // A relative path, so the file is looked up in the process's current directory; an empty
        // result means no id has been saved yet.
        string unqId = Crypto.GetPassFromFile("unq.dat");
        if (unqId == "")
        {
            string hddInfo = GetHDInfo();
            string osInfo = GetOSInfo();
            string cpuInfo = GetProcessorInfo();
            string mbInfo = GetMBInfo();
            // The lower-case SHA-256 hex is upper-cased, giving 64 characters. Once the id is
            // saved, later hardware changes don't alter it until unq.dat is removed.
            unqId = Sha256(hddInfo + osInfo + cpuInfo + mbInfo).ToUpper();
            Crypto.SavePassToFile(unqId, "unq.dat");
            return unqId;
        }
        else {
            return unqId;

        }


    }

    private static string Sha256(string randomString)
    {
        var crypt = new SHA256Managed();
        string hash = String.Empty;
        // Hashes the ASCII bytes of the input; the output is 64 lower-case hex characters built by
        // string concatenation.
        byte[] crypto = crypt.ComputeHash(Encoding.ASCII.GetBytes(randomString), 0, Encoding.ASCII.GetByteCount(randomString));
        foreach (byte theByte in crypto)
        {
            hash += theByte.ToString("x2");
        }
        return hash;
    }


    private static string GetHDInfo()
    {
        string drive = Path.GetPathRoot(Environment.SystemDirectory);
        // For example, "C:\" is trimmed to "C:" to match the DeviceID format of Win32_LogicalDisk.
        drive = drive.TrimEnd('\\');

        // query WMI
        using (var logicalDiskSearcher = new ManagementObjectSearcher(
                 "ASSOCIATORS OF {Win32_LogicalDisk.DeviceID='" + drive +
                     @"'} WHERE ResultClass=Win32_DiskPartition"))
        {
            // Walks from the logical disk to its partitions and then to the physical drive,
            // returning the Model of the first drive found for the first partition; break stops
            // after that partition even if it yields no drive, which gives "". WMI errors are not
            // caught here.
            foreach (ManagementBaseObject logicalDiskManagementObject in logicalDiskSearcher.Get())
            {
                using (var diskPartitionSearcher = new ManagementObjectSearcher(
                        "ASSOCIATORS OF {Win32_DiskPartition.DeviceID='"
                            + logicalDiskManagementObject["DeviceID"]
                            + @"'} WHERE ResultClass=Win32_DiskDrive"))
                {
                    foreach (ManagementBaseObject partitionManagmentObject in
                                          diskPartitionSearcher.Get())
                    {
                        return partitionManagmentObject["Model"].ToString();
                    }
                }
                break;
            }
        }
        return "";
    }




    /// <summary>
    /// RETURNS OPERATING SYSTEM (OS)INFO
    /// </summary>
    /// <returns></returns>
    private static string GetOSInfo()
    {
        string OsInfo = "";

        try
        {
            System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_OperatingSystem");
            // Joins the SerialNumber of every instance; on a ManagementException the error message
            // itself is returned and so becomes part of the hashed id.
            foreach (ManagementObject osObject in searcher.Get())
            {
                OsInfo +=  osObject["SerialNumber"].ToString();

            }
            return OsInfo;
        }
        catch (ManagementException err)
        {
            return err.Message;
        }
    }

    /// <summary>
    /// RETURNS PROCESSOR INFO'S
    /// </summary>
    /// <returns></returns>
    private static string GetProcessorInfo()
    {
        string cpuInfo = "";
        try
        {

            System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_Processor");
            // Each pass overwrites cpuInfo, so only the last processor's ProcessorId is kept; any
            // failure is written to the console and yields "".
            foreach (ManagementObject cpuObject in searcher.Get())
            {
                cpuInfo = cpuObject["ProcessorId"].ToString();
            }
            return cpuInfo;
        }
        catch(ManagementException err)
        {
            Console.Write(err);
            return "";
        }
        catch (Exception err)
        {
            Console.Write(err);
            return "";
        }

    }

    /// <summary>
    /// RETURNS MotherBoard INFO
    /// </summary>
    /// <returns></returns>
    private static string GetMBInfo()
    {
        string mbInfo = "";
        try
        {
            System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_BaseBoard");
            // Same pattern for the baseboard: the last SerialNumber wins, and errors give "".
            foreach (ManagementObject mbObject in searcher.Get())
            {
                mbInfo = mbObject["SerialNumber"].ToString();
            }
            return mbInfo;
        }
        catch (ManagementException err)
        {
            Console.Write(err);
            return "";
        }
        catch (Exception err)
        {
            Console.Write(err);
            return "";
        }



    }
}

internal class WSClientHTTP
{

    /// <summary>
    /// One client and one request are reused by the operations, so an instance serves a single
    /// call, and the constructor's headers go with every later Execute.
    /// </summary>
    private RestClient client;
    private RestRequest request;

    public static void WriteLog(string s)
    {
        // Opens log.txt in the application base directory, appends one timestamped line and closes
        // the file again on each call.
        StreamWriter outputFile = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "\\log.txt", true);
        outputFile.WriteLine(DateTime.Now.ToString() + ": " + s);
        outputFile.Flush();
        outputFile.Close();
    }


    protected string getToken(TangoLlaveConfiguracion llave) {

        // Builds an HS256 JWT whose only claim, iss, is the machine id, signed with the ASCII
        // bytes of that same id as key.
        Dictionary<string, object> payload = new Dictionary<string, object>()
        {
            { "iss", UnqId.GetUnqId() }
        };

        string k = UnqId.GetUnqId();
        byte[] secretKey = System.Text.Encoding.ASCII.GetBytes(k);



        string token = Jose.JWT.Encode(payload, secretKey, JwsAlgorithm.HS256);

       
        return token;
    }

    protected string HttpStatusCode2Mensaje(HttpStatusCode codeResult)
    {
        string codeResultMsg = "";
        switch (codeResult)
        {
            // StatusCode 0 is what RestSharp reports when no HTTP response arrived, as on a
            // timeout or a refused connection.
            case 0:
                codeResultMsg = "Coneccion no disponible";
                break;
            case HttpStatusCode.OK:
                codeResultMsg = "OK";
                break;
            case HttpStatusCode.BadRequest:
                codeResultMsg = "Error desconocido";
                break;
            case HttpStatusCode.Unauthorized:
                codeResultMsg = "Acceso no autorizado.";
                break;
            case HttpStatusCode.PaymentRequired:
                codeResultMsg = "Se requiere una validacion.";
                break;
            case HttpStatusCode.Forbidden:
                codeResultMsg = "Acceso no permitido.";
                break;
            case HttpStatusCode.NotFound:
                codeResultMsg = "Recurso no encontrado.";
                break;
            case HttpStatusCode.MethodNotAllowed:
                codeResultMsg = "Metodo no disponible.";
                break;
            case HttpStatusCode.RequestTimeout:
                codeResultMsg = "Se ha superado el tiempo de espera";
                break;
            case HttpStatusCode.Gone:
                codeResultMsg = "El recurso solicitado ya no se encuentra disponible";
                break;
            case HttpStatusCode.InternalServerError:
                codeResultMsg = "Ocurrido un error en el servidor";
                break;
            case HttpStatusCode.NotImplemented:
                codeResultMsg = "Metodo no implementado";
                break;
            case HttpStatusCode.ServiceUnavailable:
                codeResultMsg = "Servicio no disponible";
                break;
            case HttpStatusCode.GatewayTimeout:
                codeResultMsg = "Se ha superado el tiempo de espera del Servidor Proxy";
                break;
            case HttpStatusCode.HttpVersionNotSupported:
                codeResultMsg = "Version de protocolo HTTP no soportada";
                break;
            default:
                // Unlisted codes show the enum name; for example, 409 gives "Ha ocurrido un
                // error(Conflict). ".
                codeResultMsg = "Ha ocurrido un error(" + codeResult.ToString() + "). ";
                break;
        }
        return codeResultMsg;
    }



    public WSClientHTTP(TangoLlaveConfiguracion llave)
    {
        client = new RestClient();
        // Uses a fixed base URL; llave must not be null, since its llave field becomes the x-llave
        // header.
        this.client.BaseUrl = new Uri("https://www.licencias.example");
        request = new RestRequest(Method.POST);
        this.request.AddHeader("x-token", this.getToken(llave));
        this.request.AddHeader("x-llave", llave.llave);
        this.request.AddHeader("x-id", UnqId.GetUnqId());
    }


    public WSClientHTTP(TangoLlaveConfiguracion llave,string host)
    {
        client = new RestClient();
        // Sets the same three headers as the fixed-URL constructor, but against the given host.
        this.client.BaseUrl = new Uri(host);
        request = new RestRequest(Method.POST);
        this.request.AddHeader("x-token", this.getToken(llave));
        this.request.AddHeader("x-llave", llave.llave);
        this.request.AddHeader("x-id", UnqId.GetUnqId());
    }

    public WSClientHTTP(string host)
    {
        client = new RestClient();
        // The constructor ClienteHTTP uses: only x-id is sent, with no token or key header.
        this.client.BaseUrl = new Uri(host);
        request = new RestRequest(Method.POST);
        this.request.AddHeader("x-id", UnqId.GetUnqId());
    }

    private HttpStatusCode setUNQID(string token)
    {
        // Sends the id and the server-issued token in the URL path with GET; the request stays GET
        // afterwards, which GetLicencias reverses before retrying. Only the status is used; the
        // body is not read.
        this.request.Resource = "/balic/public/licencias/unqid/" + UnqId.GetUnqId() + "/" + token;
        this.request.Method = Method.GET;
        var response = client.Execute(request);
        var content = response.Content;




        return response.StatusCode;
    }

    public ProxyResponse GetTangoIniData()
    {

        // Sent with the constructor's POST method and no body; a non-200 status gives null.
        this.request.Resource = "/getinidata";
        IRestResponse response = client.Execute(request);
        var content = response.Content;
        if (response.StatusCode == HttpStatusCode.OK)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ProxyResponse>(content);
        }
         return null;


    }


    //Metodos asincronicos

    public void SalirAsync(LicenciaDataCliente lic, Action<ProxyResponse> callback)
    {
        
        this.request.Resource = "/puesto/delete";
        // Adds lic as the JSON body of the shared request.
        this.request.AddJsonBody(lic);

        client.ExecuteAsync(this.request, response => 
        {
            var content = response.Content;
            // The lambda runs when the response arrives, and content is deserialized only for a
            // 200 status.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                callback(Newtonsoft.Json.JsonConvert.DeserializeObject<ProxyResponse>(content));
            }
            else
            {
                callback(null);
            }
        });


    }


    public ProxyResponse Salir(LicenciaDataCliente lic)
    {

        this.request.Resource = "/puesto/delete";
        this.request.AddJsonBody(lic);

        IRestResponse response = client.Execute(request);
        var content = response.Content;
        if (response.StatusCode == HttpStatusCode.OK)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ProxyResponse>(content);
        }

        return null;


    }

    public ProxyResponse Ping()
    {
        
        string key = UnqId.GetUnqId();

        this.request.Resource = "/getping";
        // A 2000 ms limit makes an unreachable server fail quickly, with status 0.
        this.request.Timeout = 2000;
        IRestResponse response = client.Execute(request);
        var content = response.Content;
        if (response.StatusCode != HttpStatusCode.OK)
        {
            // Builds the failure reply locally and signs it with this machine's id, so
            // ClienteHTTP.ValidarProxyResponse accepts it; with no connection, code is "0" and
            // data is "Coneccion no disponible".
            ProxyResponse pr = new ProxyResponse();
            pr.code = response.StatusCode.ToString();
            pr.data = HttpStatusCode2Mensaje(response.StatusCode);
            pr.hash = HelperHash.GetSignatureProxyResponse(pr);
            return pr;
        }
         // A 200 body is returned as sent; the caller, not this method, checks its hash.
         return Newtonsoft.Json.JsonConvert.DeserializeObject<ProxyResponse>(content);
       
    }



    public  ProxyResponse ValidarLicencia(LicenciaDataCliente data)
    {
        this.request.Resource = "/getlicencia";
        this.request.AddJsonBody(data);

        IRestResponse response = client.Execute(this.request);
        var content = response.Content;
        if (response.StatusCode != HttpStatusCode.OK)
        {
            // Signs the failure reply locally, as Ping does, so a refused licence comes back as a
            // ProxyResponse that passes ValidarProxyResponse and carries the status name and
            // message.
            ProxyResponse lpr = new ProxyResponse();
            lpr.code = response.StatusCode.ToString();
            lpr.data = HttpStatusCode2Mensaje(response.StatusCode);
            lpr.hash = HelperHash.GetSignatureProxyResponse(lpr);
            return lpr; 
        }
        return Newtonsoft.Json.JsonConvert.DeserializeObject<ProxyResponse>(content);
    }

    public ProxyResponse GetLicencias()
    {
        request.Resource = "/balic/public/licencias";
        IRestResponse response = client.Execute(request);
        var content = response.Content;
        if (response.StatusCode == HttpStatusCode.OK)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ProxyResponse>(content);

        }
        else
        {
            if (response.StatusCode == HttpStatusCode.PaymentRequired)
            {
                // A 402 status means the server wants this machine's id registered: the reply
                // body, with backslashes stripped, supplies the token that setUNQID sends back
                // before one retry.
                var definition = new { token = "", unqID = "", certificado = "" };
                var m = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(response.Content.Replace(@"\", ""), definition);

                HttpStatusCode result = this.setUNQID(m.token);
                if (result == HttpStatusCode.OK)
                {
                    // setUNQID left the request as GET, so the method and resource are restored
                    // before the retry.
                    request.Method = Method.POST;
                    request.Resource = "/balic/public/licencias";
                    response = client.Execute(request);
                    content = response.Content;
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<ProxyResponse>(content);

                    }
                }
                else
                {
                    return null;
                }
            }
            // Reached for any other status, and also when the retry fails again; the caller gets
            // null.
            return null;
        }
    }



}
