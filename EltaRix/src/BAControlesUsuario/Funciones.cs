using System;
using System.IO;

namespace BAControlesUsuario
{
    public static class Funciones
    {
        /// <summary>
        /// Registra el error del proxy de licenciamiento en errores.log, junto al programa.
        /// </summary>
        public static void QueryRegistrarErrorProxyLicenciamiento(string idPuesto, string texto, bool registrar)
        {
            if (!registrar) return;
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errores.log"),
                "[" + DateTime.Now.ToString("s") + "] [Puesto " + idPuesto + "] " + texto + Environment.NewLine);
        }
    }
}
