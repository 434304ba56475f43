using System.Net;

namespace EltaRix
{
    /// <summary>
    /// Estado y contenido de una respuesta del servidor de licenciamiento.
    /// </summary>
    public class APIResult
    {
        public HttpStatusCode Code;
        public string Content;
    }

    public enum Importance
    {
        Info,
        Log,
        Warning,
        Error
    }
}
