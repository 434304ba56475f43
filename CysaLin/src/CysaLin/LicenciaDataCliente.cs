/*
 * Plain data holder of three public string fields; the empty constructor leaves each null until
 * assigned.
 */
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using RestSharp;

namespace CysaLin
{
    public class LicenciaDataCliente
    {
        public LicenciaDataCliente()
        {
        }
        public string codPrograma;
        public string codModulo;
        public string unqId;
    }
}
