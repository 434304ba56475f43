// Ejemplo de uso de CysaLin: un programa cliente que habla con el proxy DorveTec en marcha.
// Uso: mono EjemploCysaLin.exe [http://127.0.0.1:49090]
using System;
using System.Threading;
using CysaLin;
using Newtonsoft.Json;

class Program
{
    static void Main(string[] args)
    {
        ClienteHTTP cliente = new ClienteHTTP(args.Length > 0 ? args[0] : "http://127.0.0.1:49090");
        LicenciaDataCliente lic = new LicenciaDataCliente { codPrograma = "CF", codModulo = "1", unqId = UnqId.GetUnqId() };

        Mostrar("Ping", cliente.Ping());
        Mostrar("ValidarLicencia", cliente.ValidarLicencia(lic));
        Mostrar("GetTangoIniData", cliente.GetTangoIniData());
        cliente.Salir(lic);
        Console.WriteLine("Salir: puesto liberado");

        ManualResetEvent listo = new ManualResetEvent(false);
        cliente.SalirAsync(lic, pr => { Mostrar("SalirAsync", pr); listo.Set(); });
        listo.WaitOne(10000);
    }

    static void Mostrar(string metodo, ProxyResponse pr)
    {
        Console.WriteLine(metodo + ": " + JsonConvert.SerializeObject(pr));
    }
}
