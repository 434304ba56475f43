using EltaRix;
using Jose;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

/// <summary>
/// Manejo de métodos para comunicación con el servidor BETag en su api REST.
/// </summary>
class WSClientProxy
{
    private RestClient client;
    private RestRequest request;
    private string urlBase = "lic/api";
    private string t;

    protected string getToken(TangoLlaveConfiguracion llave)
    {

        Dictionary<string, object> payload = new Dictionary<string, object>()
        {
            { "iss", llave.llave}
        };
        // The signing key is the machine ID, so a token made on another machine will not match it.
        // The claim carries only the licence key under "iss".
        string key = UnqId.GetUnqId();
        byte[] secretKey = Encoding.ASCII.GetBytes(key);
        string token = Jose.JWT.Encode(payload, secretKey, Jose.JwsAlgorithm.HS256);
        return token;
    }

    /// <summary>
    /// Creador de proxy para aplicaciones cliente que desean comunicarse con el servidor API REST BETag.
    /// </summary>
    /// <param name="host">Host de la dirección base del API recibida con el setup de BETag.</param>
    public WSClientProxy(Uri host, TangoLlaveConfiguracion llave)
    {
        client = new RestClient();
        client.BaseUrl = host;       
        request = new RestRequest(Method.POST);
        // The token is built once per proxy. After the machine ID changes, a new proxy is needed
        // to sign with the new ID.
        t = getToken(llave);

        // Only whether a token exists is logged, never its value.
        ProxyLog.Log("x-token: " + (string.IsNullOrEmpty(t) ? "" : "***"));

        // Every call goes through this one request object, so this header rides on all of them.
        // Each method must set Resource, and Method where it matters, before it executes.
        request.AddHeader("x-token", t);
    }

    /// <summary>
    /// Establece el id de máquina permanente
    /// </summary>
    /// <returns></returns>
    private HttpStatusCode setUNQID(string token)
    {
        // The path carries the current machine ID plus the server-issued token from the 402 body.
        request.Resource = urlBase + "/licencias/unqid/" + UnqId.GetUnqId()+"/"+token;
        request.Method = Method.GET;
        // execute the request
        IRestResponse response = client.Execute(request);
        var content = response.Content;
        return response.StatusCode;
    }

    /// <summary>
    /// Registra una licencia con los datos de suscripción exitoso.
    /// </summary>
    /// <param name="licData">LicenciaDataRegistro con datos de la licencia y del cliente para registro en el servidor</param>
    /// <returns>Un APIResult con el estado y contenido de la respuesta del servidor.</returns>
    public APIResult Registrarse(LicenciaDataRegistro licData)
    {
        dynamic jsonObj = new JObject();
        jsonObj.llave = licData.llave;
        jsonObj.codigolicencia =  CF.HardwareInfo.GenerateUID(licData.programa);
        jsonObj.unqID = UnqId.GetUnqId();
        jsonObj.programa = licData.programa;
        jsonObj.name = licData.name;
        jsonObj.email = licData.email;

        APIResult result = new APIResult();
        // The path code is the MD5 of today's local date as yyyyMMdd, the key and the hardware
        // code. For example, "20240131" + "K1" + "H9" hashes "20240131K1H9". A client and server
        // whose dates differ across midnight will produce different codes.
        string code = DateTime.Now.ToString("yyyyMMdd") + jsonObj.llave + jsonObj.codigolicencia;
        string md5_code = HelperHash.GetMD5(code);
        request.Resource = urlBase + "/licencias/registrarse/" + md5_code;
        request.Method = Method.POST;

        request.AddParameter("application/json; charset=utf-8", jsonObj.ToString(), ParameterType.RequestBody);
        request.RequestFormat = DataFormat.Json;

        ProxyLog.Log("llave: " + licData.llave);
        ProxyLog.Log("unqId: " + jsonObj.unqID);
        ProxyLog.Log("programa: " + licData.programa);
        ProxyLog.Log("name: " + licData.name);
        ProxyLog.Log("email: " + licData.email);

        // execute the request
        IRestResponse response = client.Execute(request);
        var content = response.Content; 

        result.Code = response.StatusCode;

        // Only 200 counts as success. A 201 is reported as an error that carries the body, and any
        // other status also records the base URL and resource.
        if (response.StatusCode == HttpStatusCode.OK)
        {
            ProxyLog.Log("response: 1)" + response.Content);
            result.Content = response.StatusCode.ToString();
        }
        else if (response.StatusCode == HttpStatusCode.Created)
        {
            ProxyLog.Log("response: 2)" + response.Content);
            result.Content = "Error: " + response.Content;
        } else {
            ProxyLog.Log("response: 3)" + response.StatusCode.ToString() + client.BaseUrl + request.Resource);
            ProxyLog.Log("response: 3)" + response.Content);
            result.Content = "Error HTTP: " + response.StatusCode.ToString() + client.BaseUrl + request.Resource+ response.Content;
        }

        return result;
    }

    /// <summary>
    /// Recupera tus datos de suscripción luego de cambiar de computador. 
    /// </summary>
    /// <param name="licData">Datos con la llave con la que se registró la licencia</param>
    /// <returns></returns>
    public APIResult Recover(LicenciaDataRegistro licData)
    {
        dynamic jsonObj = new JObject();
        jsonObj.llave = licData.llave;
        jsonObj.codigolicencia = CF.HardwareInfo.GenerateUID(licData.programa);
        jsonObj.unqID = UnqId.GetUnqId();
        jsonObj.programa = licData.programa;
        jsonObj.name = licData.name;
        jsonObj.email = licData.email;

        APIResult result = new APIResult();

        // Unlike registration, the recover code leaves out the hardware code, so recovery works
        // from a new computer with only the key and date.
        string code = DateTime.Now.ToString("yyyyMMdd") + jsonObj.llave;
        string md5_code = HelperHash.GetMD5(code);
        request.Resource = urlBase + "/licencias/recover/" + md5_code;
        request.Method = Method.POST;

        request.AddParameter("application/json; charset=utf-8", jsonObj.ToString(), ParameterType.RequestBody);
        request.RequestFormat = DataFormat.Json;

        ProxyLog.Log("llave: " + licData.llave);
        ProxyLog.Log("unqId: " + jsonObj.unqID);
        ProxyLog.Log("programa: " + licData.programa);
        ProxyLog.Log("name: " + licData.name);
        ProxyLog.Log("email: " + licData.email);

        // execute the request
        IRestResponse response = client.Execute(request);
        var content = response.Content;

        result.Code = response.StatusCode;

        if (response.StatusCode == HttpStatusCode.OK)
        {
            ProxyLog.Log("response: 1)" + response.Content);
            result.Content = response.StatusCode.ToString();
        }
        else if (response.StatusCode == HttpStatusCode.Created)
        {
            ProxyLog.Log("response: 2)" + response.Content);
            result.Content = "Error: " + response.Content;
        } else {
            ProxyLog.Log("response: 3)" + response.StatusCode.ToString() + client.BaseUrl + request.Resource);
            ProxyLog.Log("response: 3)" + response.Content);
            result.Content = "Error HTTP: " + response.StatusCode.ToString() + client.BaseUrl + request.Resource + response.Content;
        }
        return result;
    }

    /// <summary>
    /// Establece el código de ID de este aparato de forma permanente. No necesita autenticación.
    /// </summary>
    /// <returns></returns>
    private HttpStatusCode setRegistro()
    {
        string jsonString = "";
        request.Resource = urlBase + "/registro/" + jsonString;
        request.Method = Method.GET;
        // execute the request
        IRestResponse response = client.Execute(request);
        var content = response.Content;
        return response.StatusCode;
    }

    /// <summary>
    /// Method is not set here. The call uses whatever method the previous call left, which is POST
    /// on a fresh proxy.
    /// </summary>
    public string PingToWS()
    {
        // Returns "OK" on 200, otherwise an error text. Callers compare against the status name,
        // not a boolean.
        string RetVal = "ERROR";
        // set the target application folder
        request.Resource =urlBase + "/ping";

        IRestResponse response = client.Execute(request);
        var content = response.Content;

        if (response.StatusCode == HttpStatusCode.OK)
        {
            RetVal = response.StatusCode.ToString();
        }
        else
        {
            RetVal = "Error HTTP: " + response.StatusCode.ToString() + client.BaseUrl + request.Resource;
        }
        return RetVal;
    }

    /// <summary>
    /// Método que obtiene la lista de programas registrados en el servidor, con su codigo univoco
    /// </summary>
    /// <returns>Lista de programas</returns>
    public List<Programa> GetProgramas()
    {
        // This instance exists only to reach GetFromJSON.
        Programa p = new Programa();
        // set the target application folder
        request.Resource =urlBase + "/programas";

        IRestResponse response = client.Execute(request);
        var content = response.Content; // raw content as string
        if (response.StatusCode == HttpStatusCode.OK)
        {
            return p.GetFromJSON(content);
        }

        return null;
    }

    /// <summary>
    /// Optiene la lista de licencias que el proxy tenga asociadas por el token usado por la api
    /// </summary>
    /// <returns>Una lista de LicenciaData.</returns>
    public List<Licencia> GetLicencias()
    {
        Licencia l = new Licencia();
        // set the target application folder
        request.Resource =urlBase + "/licencias";

        IRestResponse response = client.Execute(request);
        var content = response.Content; // raw content as string

        // Reports on the outcome: 200 gives the parsed licences, 404 gives an empty list, and null
        // means unauthorized, a failed rebind or a failed retry.
        ProxyLog.LogServer("GetLicencias()");
        if (response.StatusCode == HttpStatusCode.OK)
        {
            ProxyLog.LogServer(content);
            return l.GetFromJSON(content);
        }
        else if (response.StatusCode == HttpStatusCode.NotFound)
        {
            // A 404 means no licences are bound to this token, which is not an error.
            return new List<Licencia>();
        }
        else
        {
            //Difiere el unqid y retorna 402 con un nuevo token
            if (response.StatusCode == HttpStatusCode.PaymentRequired)
            {
                //petición de cambio de unqid  con confirmación de token y se reintenta GetFromJson
                var definition = new { time = "", serial = "", token = "" };
                // Backslashes are stripped first because the 402 body may arrive as escaped JSON.
                // Only the token field is used afterwards.
                var nvToken = JsonConvert.DeserializeAnonymousType(response.Content.Replace("\\", ""), definition);
 
                // Rebinding the machine ID requires the server token. Only a 200 leads to one
                // retry of the listing.
                if (setUNQID(nvToken.token) == HttpStatusCode.OK)
                {
                    ProxyLog.LogServer("Nuevo unqID" + nvToken.token);
                    // setUNQID switched the shared request to GET, so the method and resource are
                    // restored before the retry.
                    request.Method = Method.POST;
                    request.Resource = urlBase + "/licencias";
                    response = client.Execute(request);
                    content = response.Content;
                    //si el unqID se normalizo se trae de nuevo la licencia
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        // The retry runs once and falls through to null on any status other than
                        // 200. There is no further loop.
                        return l.GetFromJSON(content);
                    }
                }
                else
                {
                    return null;
                }
            }
            else if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return null;
            }
            return null;
        }
    }
}
