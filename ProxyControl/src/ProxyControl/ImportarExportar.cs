using System;

namespace ProxyControl
{
    /// <summary>
    /// Los scripts .qry del producto vienen cifrados y no se incluyen (las carpetas script/ van
    /// vacías); aquí no hay descifrado.
    /// </summary>
    internal static class ImportarExportar
    {
        public static string decryptFromFile(string file, byte[] key, byte[] iv)
        {
            throw new NotSupportedException("No se incluye el descifrado de scripts: " + file);
        }
    }
}
