/*
 * Starts one DorveTecService in-process for the whole "proxy" test collection and gives the tests
 * small HTTP helpers to call it. The constructor passes the licensing address as the service
 * argument, then polls /getping until it answers 200, so tests start only once the listener
 * responds. Dispose stops the server when the collection ends. Pedir turns every HTTP outcome,
 * errors included, into a status and body pair, and Post parses that body as a ProxyResponse.
 */
extern alias cysalin;
using System;
using System.IO;
using System.Net;
using System.Text;
using Xunit;

/// <summary>
/// El servicio DorveTec arrancado como lo arranca mono-service, con la dirección del servidor de
/// licenciamiento (el stand-in de stubs/) como argumento; lo comparten todas las pruebas.
/// </summary>
public class Proxy : IDisposable
{
    /// <summary>
    /// This is host and port with no scheme, as given on the command line, and ServicioTests
    /// expects Config.LicenciamientoUri to be built from it.
    /// </summary>
    public const string Licenciamiento = "127.0.0.1:18080";
    public static readonly string Url = "http://127.0.0.1:" + DorveTecService.Puerto;
    public readonly DorveTecService Servicio = new DorveTecService();

    public Proxy()
    {
        // Process receives the same argument array the service would get at startup.
        Servicio.Process(new[] { Licenciamiento });
        // Polls at most 100 times, 100 ms apart, plus the time each request takes. If the service
        // never answers, the loop simply ends and the tests fail on their own calls.
        for (int i = 0; i < 100 && Pedir("POST", "/getping", "").Item1 != HttpStatusCode.OK; i++)
            System.Threading.Thread.Sleep(100);
    }

    public void Dispose()
    {
        Servicio.StopServer();
    }

    /// <summary>La cadena de conexión de la base de puestos, como la guarda InitDB.</summary>
    public static string Conexion => cysalin::Crypto.GetPassFromFile(Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BALicense", "db.dat"));

    public static Tuple<HttpStatusCode, string> Pedir(string metodo, string ruta, string cuerpo, int timeout = 5000)
    {
        var req = (HttpWebRequest)WebRequest.Create(Url + ruta);
        req.Method = metodo;
        req.Timeout = timeout;
        // Every request carries x-id PUESTO-PRUEBA, the id that ServicioTests expects responses to
        // be signed for.
        req.Headers.Add("x-id", "PUESTO-PRUEBA");
        try
        {
            // Only POST writes a body, so GET callers may pass null.
            if (metodo == "POST")
            {
                byte[] datos = Encoding.UTF8.GetBytes(cuerpo);
                req.ContentType = "application/json";
                using (Stream s = req.GetRequestStream()) s.Write(datos, 0, datos.Length);
            }
            using (var resp = (HttpWebResponse)req.GetResponse())
                return Tuple.Create(resp.StatusCode, new StreamReader(resp.GetResponseStream()).ReadToEnd());
        }
        catch (WebException e) when (e.Response is HttpWebResponse r)
        {
            // Error statuses such as 404 or 500 arrive as a WebException carrying a response, and
            // they are returned like any other status so tests can assert on them.
            return Tuple.Create(r.StatusCode, new StreamReader(r.GetResponseStream()).ReadToEnd());
        }
        catch (WebException)
        {
            // A failure with no response at all, such as a timeout or a refused connection,
            // becomes status 0 with an empty body.
            return Tuple.Create((HttpStatusCode)0, "");
        }
    }

    public static ProxyResponse Post(string ruta, string cuerpo)
    {
        // The body is parsed whatever the status, so an empty body gives null.
        return Newtonsoft.Json.JsonConvert.DeserializeObject<ProxyResponse>(Pedir("POST", ruta, cuerpo).Item2);
    }
}

/// <summary>
/// Ties the "proxy" collection name to one shared Proxy instance. The test classes in that
/// collection share it and do not run in parallel with one another.
/// </summary>
[CollectionDefinition("proxy")]
public class ProxyCollection : ICollectionFixture<Proxy>
{
}
