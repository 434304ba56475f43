/*
 * Runs as a Windows service that hosts a local HTTP proxy on port Puerto and reports progress both
 * to the event log and to ProxyLog. On start, an optional single argument names a licensing host.
 * It gets an https prefix when needed, is probed at its /lic/api/ path, and the accepted address
 * is stored in Config.LicenciamientoUri. The proxy is then built with the chosen scheme and bound
 * to loopback. LicenciaDataActivacionAsync, InitializeServer and StartServer are called in that
 * order, and a ten-second repeating timer is enabled. Stopping disposes the proxy, aborts the
 * worker thread and disables the timer.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using EltaRix;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace EltaRix
{
    /// <summary>
    /// Plain holder of six public string fields, each null until assigned.
    /// </summary>
    class LicenciaDataRegistro{
        public string llave;
        public string codigolicencia;
        public string unqID;
        public string programa;
        public string name;
        public string email;
    }
}

public partial class DorveTecService : ServiceBase
{
    /// <summary>Puerto en que escucha el proxy.</summary>
    public const int Puerto = 49090;
    private System.Threading.Thread thread;
    private HTTPProxyServer httpServer;
    private EventLog _eventLog;
    System.Timers.Timer tim = null;
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// InitializeComponent must run first because it creates _eventLog, whose Log property the
    /// source check below reads. It also sets ServiceName to "Service1", which the next line
    /// replaces.
    /// </summary>
    public DorveTecService()
    {
        InitializeComponent();
        this.ServiceName = "DorveTec";
        this.CanStop = true;
        if (!EventLog.SourceExists(this.ServiceName)) {
            //An event log source should not be created and immediately used.
            //There is a latency time to enable the source, it should be created
            //prior to executing the application that uses the source.
            //Execute this sample a second time to use the new source.
            EventLog.CreateEventSource(this.ServiceName, _eventLog.Log);
        }
        _eventLog.Source = this.ServiceName;
        _eventLog.EnableRaisingEvents = true;
        // Turns off the base class's automatic start and stop entries, so only the explicit
        // WriteEntry calls reach the event log.
        this.AutoLog = false;
    }

    protected override void OnStart(string[] args)
    {
        this.Process(args);
    }

    /// <summary>
    /// Each step has its own try, so a failure disposing the proxy, such as when it was never
    /// created, still lets the thread abort be attempted. All errors are discarded.
    /// </summary>
    public void StopServer()
    {
        try
        {
           httpServer.Dispose();
        }
        catch (Exception e) {}
        try
        {
            this.thread.Abort();
        }
        catch (Exception e) {}
    }

    public void Process(string[] args)
    {
        try
        {
            bool exists = System.IO.Directory.Exists(@"C:\DorveTec\Log");
            if (!exists)
                System.IO.Directory.CreateDirectory(@"C:\DorveTec\Log");

            String sLicenciamiento = "";
            bool useHttps = false;
            // Exactly one argument selects a licensing host. With none or several arguments, no
            // probe runs and useHttps stays false.
            if (args.Length == 1) {
                sLicenciamiento = args[0];
                if (!sLicenciamiento.ToLower().Contains("http"))
                    sLicenciamiento = "https://" + sLicenciamiento;
                // The validator tries the given scheme first and then falls back to http, so the
                // returned Uri's scheme can differ from sLicenciamiento.
                Uri sLicenciamientoValidado = ValidarUriLicenciamiento(sLicenciamiento);
                String aprobado = !string.IsNullOrEmpty(sLicenciamientoValidado.ToString()) ? "Aprobado" : "No Aprobado";
                ProxyLog.Log(String.Format("[Service.Start] Validación de Uri Servidor Licencia {0} {1}", sLicenciamiento, aprobado));
                _eventLog.WriteEntry(String.Format("[Service.Start] Validación de Uri Servidor Licencia {0} {1}", sLicenciamiento, aprobado), EventLogEntryType.Information);
                Config.LicenciamientoUri = sLicenciamientoValidado.ToString();
                _eventLog.Source = "DorveTecService";
                _eventLog.WriteEntry("La llave proporcionada fue: " + sLicenciamiento, EventLogEntryType.Information);

                // The scheme of the accepted Uri picks the proxy mode: "https" ends in s, "http"
                // does not.
                useHttps = sLicenciamientoValidado.Scheme.EndsWith("s");
                Config.LicenciamientoUri = useHttps ? Config.LicenciamientoUri.Replace("http", "https") : Config.LicenciamientoUri.Replace("https", "http");
            }

            Settings settings = new Settings(false, "0");

            _eventLog.Source = "DorveTecService";
            _eventLog.WriteEntry("La llave proporcionada fue: " + sLicenciamiento, EventLogEntryType.Information);

            // Instantiate the server
            ProxyLog.Info("[Service.START] Iniciando el servicio..");
            httpServer = new HTTPProxyServer(useHttps);

            if (args.Length >= 1)
            {
                if (useHttps)
                    httpServer.ListeningIPInterface = System.Net.IPAddress.Parse("127.0.0.1");
                else
                    httpServer.ListeningIPInterface = System.Net.IPAddress.Parse("127.0.0.1");

                httpServer.ListeningPort = Puerto;
            }
            else
            {
                httpServer.ListeningIPInterface = System.Net.IPAddress.Loopback;
                httpServer.ListeningPort = Puerto;
            }

            // The Async call's result is not awaited here, so InitializeServer may start before it
            // completes.
            httpServer.LicenciaDataActivacionAsync();
            httpServer.InitializeServer();
            httpServer.StartServer();

            ProxyLog.Log("[Service.START] El servidor está escuchando en " + System.Net.IPAddress.Loopback + ":" + Puerto);
            // Raises tim_Tick every 10000 ms on a pool thread, repeating because AutoReset is
            // true.
            tim = new System.Timers.Timer();
            tim.Elapsed += new System.Timers.ElapsedEventHandler(tim_Tick);
            tim.Interval = 10000;
            tim.AutoReset = true;
            tim.Enabled = true;
            ProxyLog.Log("[Service.START] Timer Iniciado..");

            _eventLog.Source = "DorveTecService";
            _eventLog.WriteEntry("El servicio inició con éxito.", EventLogEntryType.Information);
        }
        catch (ArgumentException e)
        {
            // These two exception types are written only to ProxyLog. Unlike the general case
            // below, they reach neither error.log nor the event log.
            ProxyLog.Error("[SERVICE.Start][Everything] ArgumentException en {" + e.ParamName + "}" + e.Message + e.StackTrace);
        }
        catch (PlatformNotSupportedException e)
        {
            ProxyLog.Error("[SERVICE.Start][Everything] PlatformNotSupportedException en {" + e.Source + "}" + e.Message + e.StackTrace);
        }
        catch (Exception e)
        {
            // A null httpServer means the failure came before the proxy was constructed, for
            // example while creating the log folder or probing the licensing host. Otherwise the
            // message attributes it to the listener.
            if (httpServer == null)
            {
                ProxyLog.Error("[Service.START][Everything] Excepción al iniciar el servidor:" + e.Message +
                               e.ToString());
                LogError("[Service.START][Everything] Excepción al iniciar el servidor:" + e.Message + e.ToString());
                _eventLog.Source = "DorveTecService";
                _eventLog.WriteEntry("[Service.START] El servicio falló al iniciar debido a: " + e.Source, EventLogEntryType.Error);
            }
            else
            {
                ProxyLog.Error("[Service.START][Everything] Excepción en ListenerThread del Servidor:" + e.Message +
                               " " + e.ToString());
                LogError("[Service.START][Everything] Excepción en ListenerThread del Servidor:" + e.Message +
                         e.ToString());
                _eventLog.Source = "DorveTecService";
                _eventLog.WriteEntry("[Service.START] El servicio falló al iniciar debido a: " + e.Source, EventLogEntryType.Error);
            }
        }
    }

    Uri ValidarUriLicenciamiento(string sLicenciamiento) {
        var ws = String.Format("{0}/lic/api/", sLicenciamiento);
        var response = TestUri(ws);
        if (response.StatusCode != 0 && response.Content == "OK")
            return new Uri(sLicenciamiento);
        else {
            sLicenciamiento = sLicenciamiento.Replace("https", "http");
            ws = String.Format("{0}/lic/api/", sLicenciamiento);
            response = TestUri(ws);
            if (response.StatusCode != 0 && response.Content == "OK")
                return new Uri(sLicenciamiento);
        }
        return null;
    }
    /// <summary>
    /// Builds a new client for each probe and sends a synchronous GET. The caller reads StatusCode
    /// 0 as no answer.
    /// </summary>
    IRestResponse TestUri(string ws) {
        RestClient client = new RestClient(ws);
        RestRequest request = new RestRequest(Method.GET);
        return client.Execute(request);
    }

    private void tim_Tick(object sender, System.Timers.ElapsedEventArgs e)
    {
    }

    /// <summary>
    /// Hands control to the service control manager, which then calls OnStart and OnStop.
    /// </summary>
    public static void Main(string[] args)
    {
        ServiceBase.Run(new DorveTecService());
    }

    /// <summary>
    /// Appends one timestamped line to error.log in the folder that Process creates. Write failures
    /// are swallowed so logging cannot break the caller.
    /// </summary>
    public void LogError(string s)
    {
        try
        {
            File.AppendAllText(@"C:\DorveTec\Log\error.log", "[" + DateTime.Now.ToString() + "] " + s + Environment.NewLine);
        }
        catch { }
    }

    /// <summary>
    /// StopServer runs first. The later null check guards the repeated Abort of the same thread,
    /// which sits outside any try.
    /// </summary>
    protected override void OnStop()
    {
        StopServer();
        if (this.thread != null)
            this.thread.Abort();
        _eventLog.WriteEntry("El servicio se detuvo con éxito.", EventLogEntryType.Information);
        // tim is only created once startup gets past StartServer.
        if (tim != null)
            tim.Enabled = false;
    }

    /// <summary>
    /// Disposes the designer components container, if present, before the base service cleanup.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Creates _eventLog between BeginInit and EndInit so its properties are applied as one batch.
    /// </summary>
    private void InitializeComponent()
    {
        this._eventLog = new System.Diagnostics.EventLog();
        ((System.ComponentModel.ISupportInitialize)(this._eventLog)).BeginInit();
        // 
        // Service1
        // 
        this.ServiceName = "Service1";
        ((System.ComponentModel.ISupportInitialize)(this._eventLog)).EndInit();

    }
}
