extern alias cysalin;
using System;
using System.Net;
using EltaRix;
using Xunit;

[Collection("proxy")]
public class ServicioTests
{
    private static string Seat(string unqId, DateTime timestamp)
    {
        // This is the JSON body for /puesto/add. The timestamp uses the sortable "s" format, which
        // lets a test age a seat by passing an earlier time.
        return "{\"unqidPuesto\":\"" + unqId + "\",\"idLicencia\":1,\"usuario\":\"u\",\"codPrograma\":\"CF\",\"codModulo\":\"1\",\"timestamp\":\"" +
            timestamp.ToString("s") + "\",\"IP\":\"127.0.0.1\"}";
    }

    [Fact]
    public void Start_AcceptsTheLicensingAddressOverHttpAndListens()
    {
        // From the host:port argument, the service builds the address with an http scheme and a
        // trailing slash.
        Assert.Equal("http://127.0.0.1:18080/", Config.LicenciamientoUri);
        Assert.Equal("200", Proxy.Post("/proxy/getpingdb", "").code);
    }

    [Fact]
    public void Start_WithAnUnreachableLicensingAddress_DoesNotTakeIt()
    {
        var servicio = new DorveTecService();
        // The assertion after this call shows the service keeps the address it already had instead
        // of taking the unreachable one.
        servicio.Process(new[] { "127.0.0.1:9" });
        Assert.Equal("http://127.0.0.1:18080/", Config.LicenciamientoUri);
        servicio.Stop();
    }

    [Fact]
    public void Getping_IsSignedForTheCaller()
    {
        // The bare path and the /proxy-prefixed path both answer the ping.
        foreach (string ruta in new[] { "/getping", "/proxy/getping" })
        {
            ProxyResponse pr = Proxy.Post(ruta, "");
            Assert.Equal("200", pr.code);
            Assert.Equal("OK", (string)pr.data);
        }
        // The hash is computed here for PUESTO-PRUEBA, the x-id that Pedir sends, and a second
        // ping must carry that same hash.
        Assert.Equal(HelperHash.GetSignatureProxyResponse("PUESTO-PRUEBA", Proxy.Post("/getping", "")), Proxy.Post("/getping", "").hash);
    }

    [Fact]
    public void Getinidata_ReturnsTheTangoIniSettings()
    {
        ProxyResponse pr = Proxy.Post("/getinidata", "");
        Assert.Equal("200", pr.code);
        // pr.data is read dynamically, so each field is cast to string before it is compared.
        Assert.Equal("127.0.0.1,14330", (string)pr.data.ServerName);
        Assert.Equal("DICCIONARIO", (string)pr.data.DataBaseName);
        // Un programa de otra máquina de la red: la petición sale de 127.0.0.2.
        var req = (HttpWebRequest)WebRequest.Create(Proxy.Url + "/getinidata");
        req.Method = "POST";
        req.ContentLength = 0;
        // A separate connection group keeps this request off pooled connections that are already
        // bound to 127.0.0.1.
        req.ConnectionGroupName = "127.0.0.2";
        req.ServicePoint.BindIPEndPointDelegate = (sp, remoto, intentos) => new IPEndPoint(IPAddress.Parse("127.0.0.2"), 0);
        try
        {
            using (var resp = req.GetResponse())
                pr = Newtonsoft.Json.JsonConvert.DeserializeObject<ProxyResponse>(new System.IO.StreamReader(resp.GetResponseStream()).ReadToEnd());
        }
        finally
        {
            // The ServicePoint is shared by every request to this host, so the delegate is cleared
            // and later requests bind normally.
            req.ServicePoint.BindIPEndPointDelegate = null;
        }
        Assert.Equal("200", pr.code);
        Assert.Equal("DICCIONARIO", (string)pr.data.DataBaseName);
        string pdicc = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BALicense", "pdicc.dat");
        // Once this file exists, getinidata returns the saved value as Password, and the file is
        // deleted afterwards.
        cysalin::Crypto.SavePassToFile("Clave@2024", pdicc);
        Assert.Equal("Clave@2024", (string)Proxy.Post("/getinidata", "").data.Password);
        System.IO.File.Delete(pdicc);
    }

    [Fact]
    public void Getlicencia_IsRefusedWithoutLicence()
    {
        ProxyResponse pr = Proxy.Post("/getlicencia", "{\"codPrograma\":\"CF\",\"codModulo\":\"1\",\"unqId\":\"X\"}");
        Assert.Equal("403.1", pr.code);
        Assert.Equal("Este producto no cuenta con licencia.", (string)pr.data);
        // The refusal leaves the licence table empty.
        Assert.Empty(DAOLicencia.GetLicencia(Proxy.Conexion));
        // Malformed JSON gives HTTP 500 rather than a ProxyResponse with an error code.
        Assert.Equal(HttpStatusCode.InternalServerError, Proxy.Pedir("POST", "/getlicencia", "{", 2000).Item1);
    }

    [Fact]
    public void PuestoAddAndDelete_ChangeTheSeatTable()
    {
        Assert.Equal("200", Proxy.Post("/puesto/add", Seat("SEAT-A", DateTime.Now)).code);
        Assert.NotNull(DAOPuesto.GetPuesto(Proxy.Conexion, "SEAT-A"));
        // Delete is keyed by unqId, program and module, the same fields as the client's licence
        // request.
        ProxyResponse pr = Proxy.Post("/puesto/delete", "{\"codPrograma\":\"CF\",\"codModulo\":\"1\",\"unqId\":\"SEAT-A\"}");
        Assert.Equal("200", pr.code);
        Assert.Null(DAOPuesto.GetPuesto(Proxy.Conexion, "SEAT-A"));
    }

    [Fact]
    public void ProxyKill_RemovesOnlySeatsIdleOverFiveMinutes_AndFreeRemovesAll()
    {
        // SEAT-OLD is ten minutes old, past the five-minute limit the test name states, while
        // SEAT-NEW is current, so kill must keep it.
        Proxy.Post("/puesto/add", Seat("SEAT-OLD", DateTime.Now.AddMinutes(-10)));
        Proxy.Post("/puesto/add", Seat("SEAT-NEW", DateTime.Now));
        Assert.Equal("200", Proxy.Post("/proxy/kill", "").code);
        Assert.Null(DAOPuesto.GetPuesto(Proxy.Conexion, "SEAT-OLD"));
        Assert.NotNull(DAOPuesto.GetPuesto(Proxy.Conexion, "SEAT-NEW"));
        // free removes every seat, which leaves the table empty for the tests that follow.
        Assert.Equal("200", Proxy.Post("/proxy/free", "").code);
        Assert.Empty(DAOPuesto.GetPuestosOcupados(Proxy.Conexion));
    }

    [Fact]
    public void ProxyUpdate_RecoversNoLicences()
    {
        ProxyResponse pr = Proxy.Post("/proxy/update", "{\"unqId\":\"X\"}");
        // Only the message is checked, not the code.
        Assert.Equal("No se han recuperado licencias.", (string)pr.data);
    }

    [Fact]
    public void RegistroAndRecover_ReturnTheLicensingServersRefusal()
    {
        foreach (string ruta in new[] { "/registro", "/recover" })
        {
            ProxyResponse pr = Proxy.Post(ruta, "{\"llave\":\"TG-0001\",\"programa\":\"CF\",\"name\":\"n\",\"email\":\"e@x\",\"unqID\":\"X\"}");
            Assert.Equal("Unauthorized", pr.code);
            // The licensing server's HTTP status name becomes the response code and also starts
            // the data message.
            Assert.StartsWith("Error HTTP: Unauthorized", (string)pr.data);
        }
    }

    [Fact]
    public void Info_ShowsTangoVersionPortAndLlave()
    {
        // Pedir writes no body for GET, so null is allowed here.
        var r = Proxy.Pedir("GET", "/info", null);
        Assert.Equal(HttpStatusCode.OK, r.Item1);
        Assert.Contains("20.01.000.3000", r.Item2);
        Assert.Contains("<td>49090</td>", r.Item2);
        Assert.Contains(new TangoLlaveConfiguracion().llave, r.Item2);
        // With another, non-GESTION system installed, llave still names the GESTION one.
        string llaves = @"SOFTWARE\Axoft\Tango2000\llaves\";
        // This adds a temporary key whose TipoSistema is not GESTION, reads the configuration
        // while that key exists, and deletes the key before asserting.
        using (var otra = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(llaves + "ZZ-OTRA"))
            otra.SetValue("TipoSistema", "CONTABILIDAD");
        var llave = new TangoLlaveConfiguracion();
        Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(llaves + "ZZ-OTRA");
        // The llave read with the extra key present must still be the one /info showed.
        Assert.Contains(llave.llave, r.Item2);
    }

    [Fact]
    public void RegistroPage_IsNotBuiltWhileTheLicensingServerRefuses()
    {
        // A refusal means the page is not served with 200. A timeout shows up as status 0, which
        // passes this assertion too.
        Assert.NotEqual(HttpStatusCode.OK, Proxy.Pedir("GET", "/registro", null, 2000).Item1);
    }

    [Fact]
    public void UnknownRoute_Is404()
    {
        // Unknown paths must answer 404 for both methods, and only the GET body text is checked.
        var post = Proxy.Pedir("POST", "/nada", "");
        var get = Proxy.Pedir("GET", "/nada", null);
        Assert.Equal(HttpStatusCode.NotFound, post.Item1);
        Assert.Equal(HttpStatusCode.NotFound, get.Item1);
        Assert.Equal("Recurso no disponible", get.Item2);
    }
}
