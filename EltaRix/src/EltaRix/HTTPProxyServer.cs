/*
 * Runs an HTTP listener on a background thread. The listener answers license and workstation
 * ("puesto") requests from client programs, using a SQLite database that is rebuilt each time
 * listening starts. Listen loads the TANGO.INI settings and recreates the database through InitDB.
 * It then fills the licencias table from the remote licensing service through GetLicencias,
 * registers the URL prefixes and loops over ProcessRequest. ProcessRequest sends GET requests to
 * the HTML pages and POST requests to the JSON handlers, and each handler returns a ProxyResponse
 * signed by HelperHash. InitializeServer must run before StartServer. A timer started in the
 * constructor calls DAOPuesto.KillDeathPuesto every three minutes, and Dispose ends the request
 * loop.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.IO;
using Newtonsoft.Json;
using System.Threading;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using ZipUnzipTool;
using Newtonsoft.Json.Serialization;
using System.Timers;
using CysaLin;

namespace EltaRix
{
    class HTTPProxyServer
    {
        /// <summary>
        /// Built in the constructor and fires repeatedly on a thread-pool thread, so OnTimedEvent
        /// can run while the request loop is handling a request.
        /// </summary>
        System.Timers.Timer aTimer;
        static HttpListener listener;
        public string Port
        {
            get
            {
                return port.ToString();
            }
        }

        /// <summary>
        /// Milliseconds in one minute; the constructor sets the timer interval to minuto*3, that is
        /// 180000 ms.
        /// </summary>
        int minuto = 60000;
        private int port = 7900;
        /// <summary>
        /// Checked by the while loop in Listen before each request; Dispose sets it to true so the
        /// loop exits once GetContext returns or throws.
        /// </summary>
        private bool dispose = false;
        /// <summary>
        /// Set by ProcessRequest for each incoming context and read by handleGETRequest and
        /// handlePOSTRequest; this works because the loop handles one request at a time on the
        /// listener thread.
        /// </summary>
        public HttpListenerRequest request;
        public HttpListenerResponse response;
        private TangoIniData iniData;
        private Uri wsLicenciamiento;
        
        /// <summary>
        /// Static, so every instance uses the same key configuration; it supplies ConfigDir for
        /// TANGO.INI, the llave and ServerVersion values placed in pages and license data, and the
        /// key passed to every WSClientProxy.
        /// </summary>
        static TangoLlaveConfiguracion llave = new TangoLlaveConfiguracion();
        private Thread listenerThread;
        /// <summary>
        /// The first prefix Listen registers; the host's IPv4 addresses are added after it.
        /// </summary>
        public IPAddress ListeningIPInterface = IPAddress.Loopback;
        public int ListeningPort
        {
            get { return port; }
            set { port = value; }
        }

        /// <summary>
        /// El listener atiende siempre por http; useHttps sólo indica el esquema con que se validó
        /// Config.LicenciamientoUri, la dirección del servidor de licenciamiento que se usa aquí.
        /// </summary>
        public HTTPProxyServer(bool useHttps) : this(new Uri(Config.LicenciamientoUri))
        {
        }

        /// <summary>
        /// Runs the same refresh as GetLicencias on the thread pool; the task result is the license
        /// count, 0 when the service returned no list, or -1 on an exception.
        /// </summary>
        public System.Threading.Tasks.Task<int> LicenciaDataActivacionAsync()
        {
            return System.Threading.Tasks.Task.Run(() => GetLicencias());
        }

        /// <summary>
        /// Only creates the thread; StartServer starts it, so this must be called first.
        /// IsBackground lets the process exit without waiting for the blocking Listen loop.
        /// </summary>
        public void InitializeServer()
        {
            listenerThread = new Thread(Listen);
            listenerThread.IsBackground = true;
        }

        public void StartServer()
        {
            listenerThread.Start();
        }

        /// <summary>
        /// Any exception while setting up the timer is logged and swallowed, so an instance can
        /// exist with a null aTimer.
        /// </summary>
        public HTTPProxyServer(Uri pWsLicenciamiento)
        {
            ProxyLog.Log("Creando instancia HTTPProxyServer");
            ProxyLog.Log(pWsLicenciamiento.ToString());
            try
            {
                ProxyLog.Log(pWsLicenciamiento.ToString());
                wsLicenciamiento = pWsLicenciamiento;
                ProxyLog.Log("new Timer");
                // The interval is minuto*3 = 180000 ms, so stale puestos are purged about every
                // three minutes while the instance lives.
                aTimer = new System.Timers.Timer(minuto*3);
                ProxyLog.Log("new ElapsedEventHandler");
                aTimer.Elapsed += OnTimedEvent;
                ProxyLog.Log("aTimer.Enabled");
                aTimer.Enabled = true;

            }
            catch (Exception ex)
            {

                ProxyLog.Log("Creando instancia HTTPProxyServer");
                ProxyLog.Log(ex.Message);
            }
        }

        /// <summary>
        /// Uses the connection string in db.dat, so it relies on InitDB having written that file.
        /// </summary>
        private void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            DAOPuesto.KillDeathPuesto(getConn());
        }

        /// <summary>
        /// Sets dispose before aborting so the loop in Listen sees it. Abort makes the blocked
        /// GetContext throw; ProcessRequest catches that, and the loop then exits. All exceptions
        /// here are swallowed, and dispose is only set when the listener is still listening.
        /// </summary>
        public void Dispose()
        {
            try 
            {
                aTimer.Dispose();
                if (listener.IsListening)
                {
                    dispose = true;
                    listener.Abort();
                    listener.Close();
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {

            }
        }

        /// <summary>
        /// Runs on the listener thread and keeps this order: the INI data is read first, then the
        /// database is recreated, then licenses are loaded into it, and only then does the listener
        /// start. GetLicencias writes through getConn, so it depends on InitDB having written
        /// db.dat.
        /// </summary>
        public void Listen()
        {
            ProxyLog.Log("GetTangoIniData");
            try
            {
                // If this throws, iniData stays null and GetIniData later returns null; startup
                // continues anyway.
                iniData = GetTangoIniData();


            }
            catch (Exception ex)
            {
                ProxyLog.Log("Error Cargando IniData");
                ProxyLog.Log(ex.Message);
            }

            ProxyLog.Log("InitDB()");
            InitDB();
            GetLicencias();
            listener = new HttpListener();
            string hostName = Dns.GetHostName(); // Retrive the Name of HOST
                                                 // Get the IP  
            IPHostEntry ipEntry = Dns.GetHostEntry(hostName);

            IPAddress[] addr = ipEntry.AddressList;
            listener.Prefixes.Add("http://" + ListeningIPInterface + ":" + port.ToString() + "/");
            foreach (IPAddress _addr in addr)
            {
                string p = "http://" + _addr.ToString() + ":" + port.ToString() + "/";
                
                try
                {
                    
                    // Only IPv4 addresses are registered; IPv6 entries are skipped. A failed
                    // Prefixes.Add, such as a duplicate, is ignored by the empty catch.
                    if (_addr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) {
                        listener.Prefixes.Add(p);
                        
                        ProxyLog.Log("Escuchando en: "+p.ToString());
                    }
                    
                }
                catch
                {

                }

            }
            // Anonymous means no credentials are requested from clients.
            listener.AuthenticationSchemes = AuthenticationSchemes.Anonymous;
            if (listener.Prefixes.Count == 0)
            {
                ProxyLog.Error("No se encontraron Direcciones IPv4 válidas.");
			}
            // If Start fails, for example because the port is taken or the prefix needs rights the
            // process lacks, the error is logged and the thread ends without serving any request.
            try
            {
                listener.Start();
            }
            catch(Exception ex)
            {
                ProxyLog.Log(ex.Message);
                return;
            }
				
            ProxyLog.Log("Entrando en el bucle");
            // The loop is single-threaded, so a slow handler delays every later request.
            while (!dispose)
            {
                 ProcessRequest();
            }

        }

        /// <summary>
        /// Replaces the whole licencias table with the service's list: the table is emptied and
        /// then refilled one Add per license. Returns the count, 0 when the service returns null
        /// (the table is then left untouched), and -1 after any exception. An empty list still
        /// empties the table and returns 0.
        /// </summary>
        private int GetLicencias()
        {
            try
            {
                WSClientProxy wscp = new WSClientProxy(wsLicenciamiento, llave);
                List<Licencia> listaLic = wscp.GetLicencias();
                if (listaLic != null)
                {
                    DAOLicencia.EmptyLicencias(getConn());
                    foreach (Licencia lic in listaLic)
                    {
                        DAOLicencia.Add(getConn(), lic);
                    }
                    return listaLic.Count;
                }
                return 0;
            }
            catch(Exception ex)
            {
                ProxyLog.Debug("GetLicencias", ex);
                return -1;
            }
        }

        /// <summary>
        /// Returns null when the service call throws. QueryRegistro reads resultado.Code without a
        /// null check, so the exception there reaches ProcessRequest, which answers with status
        /// 500.
        /// </summary>
        private APIResult Registrarse(LicenciaDataRegistro licdata)
        {
            try
            {
                WSClientProxy wscp = new WSClientProxy(wsLicenciamiento, llave);
                return wscp.Registrarse(licdata);
             }
             catch (Exception ex)
             {
                ProxyLog.Debug("Registrarse", ex);
                return null;
             }
        }

        /// <summary>
        /// Same pattern as Registrarse: null on exception, which makes QueryRecover throw into
        /// ProcessRequest's 500 path.
        /// </summary>
        private APIResult Recover(LicenciaDataRegistro licdata)
        {
            try
            {
                WSClientProxy wscp = new WSClientProxy(wsLicenciamiento, llave);
                return wscp.Recover(licdata);
            }
            catch (Exception ex)
            {
                ProxyLog.Debug("Recover", ex);
                return null;
            }
        }

        /// <summary>
        /// Builds a fresh database in the BALicense folder under CommonApplicationData. Any
        /// existing sqlite.dat is deleted first, so puestos and licenses from a previous run are
        /// discarded. It then creates the file and saves the connection string to db.dat for
        /// getConn. It also saves a 64-character random string to db.key and creates the licencias
        /// and puestos tables. Errors are only logged, so the server can start without a usable
        /// database.
        /// </summary>
        static void InitDB()
        {
            try
            {
                string path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "BALicense");
                string dba = Path.Combine(path, "sqlite.dat");
                ProxyLog.Log("CreandoDB");
                if (! Directory.Exists(path))
                    Directory.CreateDirectory(path);
                try
                {
                    // A failed delete, for example because the file is locked, is ignored;
                    // CreateFile runs next regardless.
                    File.Delete(dba);
                }
                catch { }
                System.Data.SQLite.SQLiteConnection.CreateFile(dba);
                string key = Crypto.RandomString(64);
                string connString = "Data Source = " + dba + "; Version = 3;";
                // Collapses each doubled backslash in the connection string into one; a path
                // written as C:\\ProgramData\\BALicense becomes C:\ProgramData\BALicense.
                connString = connString.Replace("\\\\", "\\");
                System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(connString);

                
                // getConn reads this file back on every call, so db.dat must exist before any DAO
                // call runs.
                Crypto.SavePassToFile(connString, Path.Combine(path, "db.dat"));
                conn.Open();
                Crypto.SavePassToFile(key, Path.Combine(path, "db.key"));

                if (File.Exists(dba))
                {
                    
                    ProxyLog.Debug("Creando tabla licencias", null);
                    string q = "CREATE TABLE licencias ( `id` INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, `cod_licencia` varchar ( 250 ) NOT NULL, `cod_programa` varchar ( 2 ) NOT NULL, `modulos` varchar ( 250 ) NOT NULL, `id_cliente` bigint ( 20 ) NOT NULL, `puestos` int ( 11 ) NOT NULL, `version` int ( 11 ) NOT NULL, `appVersion` numeric, `desde` date NOT NULL, `hasta` date NOT NULL, `ClientISGUID` TEXT NOT NULL,  `timestamp` date NOT NULL, `created_at` date NOT NULL, `updated_at` date NOT NULL )";
                    System.Data.SQLite.SQLiteCommand c_licencias = new System.Data.SQLite.SQLiteCommand(q, conn);
                    c_licencias.ExecuteNonQuery();
                    ProxyLog.Debug("Creando btala puestos", null);
                    // unqid_puesto is UNIQUE, so two rows cannot share one client id;
                    // ValidarLicencia deletes the puesto before adding it again.
                    q = "CREATE TABLE puestos ( `id` INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, `unqid_puesto` TEXT NOT NULL UNIQUE, `idLicencia` INTEGER NOT NULL, `usuario` TEXT NOT NULL, `cod_modulo` INTEGER NOT NULL, `cod_programa` INTEGER NOT NULL, `timestamp` NUMERIC NOT NULL DEFAULT CURRENT_TIMESTAMP, `IP` TEXT NOT NULL )";
                    System.Data.SQLite.SQLiteCommand c_puestos = new System.Data.SQLite.SQLiteCommand(q, conn);
                    c_puestos.ExecuteNonQuery();
                }
                conn.Close();
            }
            catch (Exception ex)
            {
                Console.Write(ex);
                ProxyLog.Debug("InitDB", ex);
            }
            finally
            {

            }
        }

        /// <summary>
        /// Reads DataBaseName, UserName and ServerName from the DataBase section of TANGO.INI in
        /// llave.ConfigDir. It then takes the password from pdicc.dat and the user name from
        /// puser.dat in the BALicense folder, so the INI's UserName is always overwritten. If the
        /// INI file is missing, it throws.
        /// </summary>
        private TangoIniData GetTangoIniData()
        {
            TangoIniData data = new TangoIniData();
            ProxyLog.Log("Leyendo tango.ini");
            if (llave == null)
            {
                throw new Exception("No se pudo leer la clave de tango");
            }
            string path = llave.ConfigDir + "\\TANGO.INI";
            if (File.Exists(path))
            {
                ProxyLog.Log("El archivo " + path + " existe");
                IniFile ini = new IniFile(path);
                data.DataBaseName = ini.Read("DataBaseName", "DataBase");
                data.UserName = ini.Read("UserName", "DataBase");
                data.ServerName = ini.Read("ServerName", "DataBase");
                string folder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "BALicense");
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
                data.Password = Crypto.GetPassFromFile(Path.Combine(folder, "pdicc.dat"));
                data.UserName = Crypto.GetPassFromFile(Path.Combine(folder, "puser.dat"));
                return data;
            }
            else
            {
                throw new Exception("Archivo no encontrado: " + path);
            }
        }

        public TangoIniData GetIniData()
        {
            return iniData;
        }

        /// <summary>
        /// GetContext blocks until a request arrives or the listener is aborted. Methods other than
        /// GET and POST are only logged. On any exception the response is given status 500 and
        /// closed; the inner catch ignores failures such as a response that is already closed.
        /// </summary>
        private void ProcessRequest()
        {
            try
            {
                var ctx = listener.GetContext();
                
                request = ctx.Request;
                response = ctx.Response;
                if (request.HttpMethod.Equals("GET"))
                {
                    response = handleGETRequest();
                }
                else if (request.HttpMethod.Equals("POST"))
                {
                    response = handlePOSTRequest();
                }
                else
                {
                    ProxyLog.Log("Metodo no soportado");
                }
            }
            catch (Exception ex)
            {
                ProxyLog.Debug("ProcessRequest", ex);
                try
                {
                    response.StatusCode = (int)HttpStatusCode.InternalServerError;
                    response.Close();
                }
                catch { }
            }

        }

        /// <summary>
        /// Reads the whole body with the request's encoding before dispatching. Routes match the
        /// lowercased RawUrl exactly, so "/GetPing" is accepted but "/getping?x=1" falls to the 404
        /// branch.
        /// </summary>
        private HttpListenerResponse handlePOSTRequest()
        {
            string responseString = "";
            string bodyData = new StreamReader(request.InputStream, request.ContentEncoding).ReadToEnd();
            string xUnqIdHeader = "";
            try
            {
                // When the x-id header is absent the indexer returns null and ToString throws; the
                // catch leaves xUnqIdHeader as "", and handlers then sign with an empty id.
                xUnqIdHeader = request.Headers["x-id"].ToString();
            }
            catch (Exception e)
            {

            }

            string rURL = request.RawUrl.ToLower();

            // Status 200 is set before dispatch; only the default branch changes it. The default
            // branch sends plain text while ContentType stays application/json.
            response.StatusCode = (int)HttpStatusCode.OK;
            response.StatusDescription = "OK";
            response.ContentType = "application/json";

            Stream output = response.OutputStream;
            switch (rURL)
            {
                case "/getping":
                    responseString = JsonConvert.SerializeObject(QueryPing(xUnqIdHeader));
                    break;
                case "/proxy/getping":
                    responseString = JsonConvert.SerializeObject(QueryProxyPing());
                    break;
                case "/getinidata":
                    responseString = JsonConvert.SerializeObject(QueryTangoIniData(xUnqIdHeader, bodyData));
                    break;
                case "/puesto/add":
                    responseString = JsonConvert.SerializeObject(AddPuesto(xUnqIdHeader, bodyData));
                    break;
                case "/getlicencia":
                    responseString = JsonConvert.SerializeObject(QueryLicencia(bodyData));
                    break;
                case "/puesto/delete":
                    responseString = JsonConvert.SerializeObject(DeletePuesto(xUnqIdHeader, bodyData));
                    break;
                case "/proxy/update":
                    responseString = JsonConvert.SerializeObject(QueryUpdateLicencia(bodyData));
                    break;
                case "/registro":
                    response.ContentType = "application/json";
                    responseString = JsonConvert.SerializeObject(QueryRegistro(bodyData));
                    break;
                case "/proxy/getpingdb":
                    responseString = JsonConvert.SerializeObject(QueryPingDB(xUnqIdHeader));
                    break;
                case "/proxy/free":
                    responseString = JsonConvert.SerializeObject(QueryFree(xUnqIdHeader));
                    break;
                case "/proxy/kill":
                    responseString = JsonConvert.SerializeObject(QueryKill(xUnqIdHeader));
                    break;
                case "/recover":
                    response.ContentType = "application/json";
                    responseString = JsonConvert.SerializeObject(QueryRecover(bodyData));
                    break;
                default:
                    response.StatusCode = (int)HttpStatusCode.NotFound;
                    response.StatusDescription = "Recurso no disponible";
                    responseString = "Recurso no disponible";
                    break;
            }
            byte[] buffer = Encoding.UTF8.GetBytes(responseString);
            output.Write(buffer, 0, buffer.Length);
            // Closing the output stream ends the response; ProcessRequest only closes it again on
            // the error path.
            output.Close();
            return response;
        }

        #region "Methods to POST and Query"
        /// <summary>
        /// Returns code 200 with "OK" when KillDeathPuesto reports success and 404 with "ERROR"
        /// otherwise. The signature uses the caller's x-id value.
        /// </summary>
        private object QueryKill(string unqId)
        {

            ProxyResponse result = new ProxyResponse();
            if (DAOPuesto.KillDeathPuesto(getConn()))
            {
                result.code = "200";
                result.data = "OK";
            }
            else
            {
                result.code = "404";
                result.data = "ERROR";
            }
            result.hash = HelperHash.GetSignatureProxyResponse(unqId, result);
            return result;
        }

        /// <summary>
        /// Same result shape as QueryKill, driven by DAOPuesto.FreePuestos.
        /// </summary>
        private object QueryFree(string unqId)
        {
            ProxyResponse result = new ProxyResponse();
            if (DAOPuesto.FreePuestos(getConn()))
            {
                result.code = "200";
                result.data = "OK";
            }
            else
            {
                result.code = "404";
                result.data = "ERROR";
            }
            result.hash = HelperHash.GetSignatureProxyResponse(unqId, result);
            return result;
        }

        /// <summary>
        /// The client's codigolicencia is always replaced by CF.HardwareInfo.GenerateUID for
        /// licdata.programa before the registration is sent. A success is signed with
        /// UnqId.GetUnqId() and a failure with the body's unqID. On failure the code is the enum
        /// name, so a 400 from the service becomes "BadRequest", not "400".
        /// </summary>
        private object QueryRegistro(string data)
        {
            LicenciaDataRegistro licdata = JsonConvert.DeserializeObject<LicenciaDataRegistro>(data);
            licdata.codigolicencia = CF.HardwareInfo.GenerateUID(licdata.programa);
            APIResult resultado = Registrarse(licdata);
            if (resultado.Code == HttpStatusCode.OK)
            {
                ProxyResponse okres = new ProxyResponse();
                okres.data = "Registro Exitoso";
                okres.code = "200";
                okres.hash = HelperHash.GetSignatureProxyResponse(UnqId.GetUnqId(), okres);
                return okres;
            }
            else
            {
                ProxyResponse errres = new ProxyResponse();
                errres.data = resultado.Content;
                errres.code = resultado.Code.ToString();
                errres.hash = HelperHash.GetSignatureProxyResponse(licdata.unqID, errres);
                return errres;
            }
        }

        /// <summary>
        /// Mirrors QueryRegistro but calls Recover; the signing ids and error code format are the
        /// same.
        /// </summary>
        private object QueryRecover(string data)
        {
            LicenciaDataRegistro licdata = JsonConvert.DeserializeObject<LicenciaDataRegistro>(data);
            licdata.codigolicencia = CF.HardwareInfo.GenerateUID(licdata.programa);
            APIResult resultado = Recover(licdata);
            if (resultado.Code == HttpStatusCode.OK)
            {
                ProxyResponse okres = new ProxyResponse();
                okres.data = "Recuperación Exitosa";
                okres.code = "200";
                okres.hash = HelperHash.GetSignatureProxyResponse(UnqId.GetUnqId(), okres);
                return okres;
            }
            else
            {
                ProxyResponse errres = new ProxyResponse();
                errres.data = resultado.Content;
                errres.code = resultado.Code.ToString();
                errres.hash = HelperHash.GetSignatureProxyResponse(licdata.unqID, errres);
                return errres;
            }
        }

        /// <summary>
        /// Refreshes the local licencias table from the service. With three licenses returned, data
        /// is "3", and the signature uses UnqId.GetUnqId(). A result of 0 or -1 gives code 200 with
        /// the same message, signed with the body's unqId, so the client cannot tell an empty list
        /// from a failed call.
        /// </summary>
        private ProxyResponse QueryUpdateLicencia(string data)
        {
            LicenciaDataCliente licData = JsonConvert.DeserializeObject<LicenciaDataCliente>(data);
            int licencias = GetLicencias();
            if (licencias > 0)
            {
                ProxyResponse result = new ProxyResponse();

                result.data = licencias.ToString();
                result.code = "200";
                result.hash = HelperHash.GetSignatureProxyResponse(UnqId.GetUnqId(), result);
                return result;
            }
            else if (licencias == 0)
            {
                ProxyResponse result = new ProxyResponse();
                result.data = "No se han recuperado licencias.";
                result.code = "200";
                result.hash = HelperHash.GetSignatureProxyResponse(licData.unqId, result);
                return result;
            }
            else
            {
                ProxyResponse error = new ProxyResponse();
                error.data = "No se han recuperado licencias.";
                error.code = "200";
                error.hash = HelperHash.GetSignatureProxyResponse(licData.unqId, error);
                return error;
            }
        }

        /// <summary>
        /// A body that does not deserialize throws here, and ProcessRequest answers with 500.
        /// </summary>
        private ProxyResponse QueryLicencia(string data)
        {
            LicenciaDataCliente licData = JsonConvert.DeserializeObject<LicenciaDataCliente>(data);
            return ValidarLicencia(licData);
        }

        /// <summary>
        /// Runs a SELECT on licencias inside a transaction to check that the database opens and the
        /// table exists. SQLite table names ignore case, so LICENCIAS matches. A failed query gives
        /// 404 with "ERROR". Open is outside the try, so a connection failure reaches
        /// ProcessRequest instead.
        /// </summary>
        private ProxyResponse QueryPingDB(string unqId)
        {
            ProxyResponse result = new ProxyResponse();
             using (var connection = new System.Data.SQLite.SQLiteConnection(getConn()))
             {
                 connection.Open();

                 using (var command = new System.Data.SQLite.SQLiteCommand(connection))
                 {
                     using (var transaction = connection.BeginTransaction())
                     {
                         try
                         {
                             command.CommandText = "SELECT * FROM LICENCIAS";
                             command.CommandType = System.Data.CommandType.Text;
                             command.ExecuteNonQuery();
                             transaction.Commit();
                             result.code = "200";
                             result.data = "OK";
                         }
                         catch 
                         {
                             transaction.Rollback();
                             result.code = "404";
                             result.data = "ERROR";
                         }
                     }
                 }
             }
             result.hash = HelperHash.GetSignatureProxyResponse(unqId, result);
             return result;
        }

        /// <summary>
        /// Signed with the caller's x-id value, while QueryProxyPing below signs with
        /// UnqId.GetUnqId(); the two pings differ only in that id.
        /// </summary>
        private ProxyResponse QueryPing(string unqId)
        {
            ProxyResponse result = new ProxyResponse();
            result.code ="200";
            result.data = "OK";
            result.hash = HelperHash.GetSignatureProxyResponse(unqId,result);
            return result;
        }

        private ProxyResponse QueryProxyPing()
        {
            ProxyResponse result = new ProxyResponse();
            result.code = "200";
            result.data = "OK";
            result.hash = HelperHash.GetSignatureProxyResponse(UnqId.GetUnqId(), result);
            return result;
        }

        /// <summary>
        /// Re-reads TANGO.INI and the credential files on every call rather than returning the
        /// cached iniData. A missing INI makes GetTangoIniData throw, which becomes a 500.
        /// </summary>
        private ProxyResponse QueryTangoIniData(string unqId, string data)
        {
            ProxyResponse result = new ProxyResponse();
            result.code = "200";
            result.data = this.GetTangoIniData();
            result.hash = HelperHash.GetSignatureProxyResponse(unqId, result);
            return result;
        }
        #endregion "Methods to POST and Query"

        #region "Methods to GET"

        /// <summary>
        /// Fills the registration page template: {{ID}} with the generated id for "ProxyControl",
        /// {{OPTIONS}} with one option per program from the remote service, and {{LLAVE}} with the
        /// key's llave value.
        /// </summary>
        private string GetRegistro()
        {
            string info = GetHTML("registro.html.z");
            info = info.Replace("{{ID}}", CF.HardwareInfo.GenerateUID("ProxyControl"));
            info = info.Replace("{{OPTIONS}}", GetOptionsInfo());
            info = info.Replace("{{LLAVE}}", llave.llave);
            return info;
        }

        /// <summary>
        /// Produces one collapsible list item with a details table for each row returned by
        /// DAOLicencia.GetLicencia. An empty table yields an empty string, so {{LICENCIAS}} is
        /// blanked.
        /// </summary>
        private string GetLicenciasInfo()
        {
            StringBuilder result = new StringBuilder();
            List<Licencia> lista = DAOLicencia.GetLicencia(getConn());
            foreach (Licencia lic in lista)
            {

                result.AppendFormat("<li>");
                result.AppendFormat("<div class=\"collapsible-header teal lighten-2\"><i class=\"material-icons\" ></i>Programa: {0}</div>", lic.CodPrograma);
                result.AppendFormat("     <div class=\"collapsible-body\">");
                result.AppendFormat("        <table class=\"striped condensed\">");
                result.AppendFormat("            <tbody>");
                result.AppendFormat("                <tr>");
                result.AppendFormat("                    <td><b>Licencia</b></td>");
                result.AppendFormat("                    <td>{0}</td>", lic.CodigoLicencia);
                result.AppendFormat("                </tr>");
                result.AppendFormat("                <tr>");
                result.AppendFormat("                    <td><b>Versi&oacute;n del Aplicativo</b></td>");
                // Normalises the decimal separator; an AppVersion that prints as "1,5" under a
                // comma culture is shown as "1.5".
                result.AppendFormat("                    <td>{0}</td>", lic.AppVersion.ToString().Replace(',','.'));
                result.AppendFormat("                </tr>");
                result.AppendFormat("                <tr>");
                result.AppendFormat("                    <td><b>Versi&oacute;n de Tango</b></td>");
                result.AppendFormat("                    <td>{0}</td>", lic.Version);
                result.AppendFormat("                </tr>");
                result.AppendFormat("                <tr>");
                result.AppendFormat("                    <td><b>Modulos</b></td>");
                result.AppendFormat("                    <td>{0}</td>", lic.Modulos);
                result.AppendFormat("                </tr>");
                result.AppendFormat("                <tr>");
                result.AppendFormat("                    <td><b>Desde</b></td>");
                result.AppendFormat("                    <td>{0}</td>", lic.Desde.ToShortDateString());
                result.AppendFormat("                </tr>");
                result.AppendFormat("                <tr>");
                result.AppendFormat("                    <td><b>Hasta</b></td>");
                result.AppendFormat("                    <td>{0}</td>", lic.Hasta.ToShortDateString());
                result.AppendFormat("                </tr>");
                result.AppendFormat("                <tr>");
                result.AppendFormat("                    <td><b>Puestos</b></td>");
                result.AppendFormat("                    <td>{0}</td>", lic.Puestos);
                result.AppendFormat("                </tr>");
                result.AppendFormat("            </tbody>");
                result.AppendFormat("        </table>");
                result.AppendFormat("    </div>");
                result.AppendFormat("</li>");
            }
            return result.ToString();
        }

        /// <summary>
        /// Queries the licensing service on every page render. Each option carries the generated
        /// UID and app id for the program code as data-key and data-app, with the code as its
        /// value.
        /// </summary>
        private string GetOptionsInfo()
        {
            WSClientProxy wscp = new WSClientProxy(wsLicenciamiento, llave);
            StringBuilder options = new StringBuilder();
            foreach (Programa dr in wscp.GetProgramas())
            {
                options.AppendFormat("<option data-key=\"{0}\" data-app=\"{1}\" value=\"{2}\">{3} - {4}</option>.\n", CF.HardwareInfo.GenerateUID(dr.Codigo), CF.HardwareInfo.GenerateAppId(dr.Codigo), dr.Codigo, dr.Codigo, dr.Descripcion);
            }
            return options.ToString();
        } 

        /// <summary>
        /// On an exception the page is returned as far as it was filled: "" if the template could
        /// not be read, or with some placeholders still unreplaced.
        /// </summary>
        private string GetInfo()
        {
            string info = "";
            try
            {
                info = GetHTML("info.html.z");
                info = info.Replace("{{VERSIONTANGO}}", llave.ServerVersion);
                info = info.Replace("{{VERSIONDORVETEC}}", "1.0.0");
                info = info.Replace("{{PUERTO}}", port.ToString());
                info = info.Replace("{{LLAVE}}",llave.llave );
                info = info.Replace("{{LICENCIAS}}", GetLicenciasInfo());
            }
            catch (Exception e)
            {
                ProxyLog.Debug("Get Info", e);
            }
            return info;
        }

        /// <summary>
        /// Templates live under views in the application base directory as compressed text; the
        /// file text is decompressed into the HTML string through HelperZip.DecompressString.
        /// </summary>
        private string GetHTML(string v)
        {
            string result = System.IO.File.ReadAllText(System.AppDomain.CurrentDomain.BaseDirectory + "\\views\\" + v);
            return HelperZip.DecompressString(result);
        }

        #endregion "Methods to GET"

        /// <summary>
        /// Looks up the puesto by the body's unqId and codPrograma but signs with the x-id header
        /// value. The result is prebuilt as 200 "OK", and any exception turns it into 500 with the
        /// exception message.
        /// </summary>
        private ProxyResponse DeletePuesto(string unqid, string data)
        {

            ProxyResponse result = new ProxyResponse();
            result.code = "200";
            result.data = "OK";
            try
            {
                LicenciaDataCliente licData = JsonConvert.DeserializeObject<LicenciaDataCliente>(data);
                Puesto pto = DAOPuesto.GetPuesto(getConn(), licData.unqId, licData.codPrograma);
                DAOPuesto.Delete(getConn(), pto);
                result.hash = HelperHash.GetSignatureProxyResponse(unqid, result);
                return result;
            }
            catch (Exception ex)
            {
                result.code = "500";
                result.data = ex.Message;
                result.hash = HelperHash.GetSignatureProxyResponse(unqid, result);
                return result;
            }
        }

        /// <summary>
        /// The body is deserialized straight into a Puesto and stored; errors give 500 with the
        /// exception message, signed with the header id.
        /// </summary>
        private ProxyResponse AddPuesto(string unqid, string data)
        {

            ProxyResponse result = new ProxyResponse();
            result.code = "200";
            result.data = "OK";
            try
            {
                Puesto pto = JsonConvert.DeserializeObject<Puesto>(data);
                DAOPuesto.Add(getConn(), pto);
                result.hash = HelperHash.GetSignatureProxyResponse(unqid, result);
                return result;
            }
            catch (Exception ex)
            {
                result.code = "500";
                result.data = ex.Message;
                result.hash = HelperHash.GetSignatureProxyResponse(unqid, result);
                return result;
            }
        }

        /// <summary>
        /// Checks run in order: no license for the program gives 403.1, zero puestos gives 403.3,
        /// occupied equal to puestos gives 403.4, and today outside Desde..Hasta gives 403.5. A
        /// license with 3 puestos and 2 occupied passes the seat check. On success data holds the
        /// license fields as a JObject, and the client is recorded as an occupied puesto.
        /// </summary>
        private ProxyResponse ValidarLicencia(LicenciaDataCliente licData)
        {
            ProxyResponse result = new ProxyResponse();
             result.code = "200";
             result.data = "";
             try
             {
                 Licencia licencia = DAOLicencia.GetLicencia(getConn(), licData.codPrograma);
                 if (licencia == null)
                 {
                     result.data = "Este producto no cuenta con licencia.";
                     result.code = "403.1";
                     
                     result.hash = HelperHash.GetSignatureProxyResponse(licData.unqId, result);
                     return result;
                 }

                 JObject joLic = new JObject();
                 joLic.Add("Desde", licencia.Desde);
                 joLic.Add("Hasta", licencia.Hasta);
                 joLic.Add("NroLlave", llave.llave);
                 joLic.Add("Modulos", licencia.Modulos);
                 joLic.Add("CodigoLicencia", licencia.CodigoLicencia);
                 joLic.Add("Version", licencia.Version);
                 joLic.Add("AppVersion", licencia.AppVersion);
                 JObject joResult = joLic;
                 result.data = joResult;

                 int puestos = licencia.Puestos;
                 if (puestos == 0)
                 {
                     result.data = "No cuenta con licencia para el Modulo/Producto especificado.";
                     result.code = "403.3";
                     result.hash = HelperHash.GetSignatureProxyResponse(licData.unqId, result);
                     return result;
                 }

                 List<Puesto> ocupados = DAOPuesto.GetPuestosOcupadosByPrograma(getConn(), licData.codPrograma);
                 if (ocupados.Count == puestos)
                 {
                     result.data = "Todos los puestos estan siendo utilizados.";
                     result.code = "403.4";
                     result.hash = HelperHash.GetSignatureProxyResponse(licData.unqId, result);
                     return result;
                 }

                 // Compares dates only, so both Desde and Hasta count as valid for their whole
                 // day.
                 if (!(DateTime.Now.Date >= licencia.Desde.Date && DateTime.Now.Date <= licencia.Hasta.Date))
                 {
                     result.data = "La licencia ha caducado.";
                     result.code = "403.5";
                     result.hash = HelperHash.GetSignatureProxyResponse(licData.unqId, result);
                     return result;
                 }
                 // The hash is computed here, before the puesto is stored; if Delete or Add then
                 // throws, the catch replaces data, code and hash with the 999 error.
                 result.hash = HelperHash.GetSignatureProxyResponse(licData.unqId, result);

                 Puesto pto = new Puesto();
                 string _addr = "127.0.0.1";
                 pto.codModulo = licData.codModulo;
                 pto.codPrograma = licData.codPrograma;
                 pto.idLicencia = licencia.Id;
                 pto.timestamp = DateTime.Now;
                 pto.unqidPuesto = licData.unqId;
                 pto.usuario = "N/N";
                 pto.IP = _addr;
                 // Delete runs before Add for the same unqidPuesto because the column is UNIQUE;
                 // this lets a client that validates again replace its row with a fresh timestamp.
                 DAOPuesto.Delete(getConn(), pto);
                 DAOPuesto.Add(getConn(), pto);
                 return result;
             }
             catch (Exception ex)
             {
                 result.code = "999";
                 result.data = "Validar Licencia: Ha ocurrido un error. - " + ex.Message + ex.StackTrace;
                 result.hash = HelperHash.GetSignatureProxyResponse(licData.unqId, result);
                 return result;
             }
        }

        /// <summary>
        /// Serves HTML; "/proxy/licencias" returns 200 with an empty body, and unknown paths get
        /// 404 with a plain message.
        /// </summary>
        private HttpListenerResponse handleGETRequest()
        {
            string rURL = request.RawUrl.ToLower();
            string responseString = "";
            response.StatusCode = (int)HttpStatusCode.OK;
            response.StatusDescription = "OK";
            response.ContentType = "text/html; charset=UTF-8";
            Stream output = response.OutputStream;
            switch (rURL)
            {
                case "/info":
                    responseString = GetInfo();
                    break;
                case "/registro":
                    responseString = GetRegistro();
                    break;
                case "/proxy/licencias":
                    break;
                default:
                    response.StatusCode = (int)HttpStatusCode.NotFound;
                    response.StatusDescription = "Recurso no disponible";
                    responseString = "Recurso no disponible";
                    break;
            }
            byte[] buffer = Encoding.UTF8.GetBytes(responseString);
            output.Write(buffer, 0, buffer.Length);
            output.Close();
            return response;
        }

        /// <summary>
        /// Reads the connection string from db.dat on every call, so it reflects whatever InitDB
        /// last wrote.
        /// </summary>
        private string getConn() {
           string path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "BALicense");
           string connString = Crypto.GetPassFromFile(Path.Combine(path, "db.dat"));
           return connString;
        }
    }

}
