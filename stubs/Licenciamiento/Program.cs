// Stand-in for the licensing server (lic/api), which this machine cannot reach. It always refuses:
// every licence, programme, registration, recovery and machine-id request gets 401 Unauthorized.
// Only the availability probe, GET lic/api/, answers "OK". Binds to 127.0.0.1 only.
// Start: mono stubs/Licenciamiento/bin/Debug/LicenciamientoStandIn.exe [port]   (default 18080)
using System;
using System.Net;
using System.Text;

class Program
{
    static void Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : "18080";
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("Licenciamiento (stand-in) escuchando en 127.0.0.1:" + port);
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            try
            {
                string path = ctx.Request.Url.AbsolutePath.TrimEnd('/').ToLower();
                bool probe = ctx.Request.HttpMethod == "GET" && path == "/lic/api";
                Console.WriteLine(ctx.Request.HttpMethod + " " + ctx.Request.RawUrl + " -> " + (probe ? 200 : 401));
                ctx.Response.StatusCode = probe ? 200 : 401;
                byte[] body = Encoding.UTF8.GetBytes(probe ? "OK" : "Acceso no autorizado.");
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
