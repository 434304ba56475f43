/*
 * Carries one record's fields as public, mutable values. The three constructors set no fields,
 * only unqidPuesto, or all eight.
 */
using System;

class Puesto
{
    public int    id;
    public string unqidPuesto;
    public int    idLicencia;
    public string usuario;
    public string codPrograma;
    public string codModulo;
    public DateTime  timestamp;
    public string IP;

    public Puesto()
    {
    }

    /// <summary>
    /// All other fields keep their defaults: 0, null or DateTime.MinValue.
    /// </summary>
    public Puesto(string _unqIdPuesto)
    {
        unqidPuesto = _unqIdPuesto;
    }

    public Puesto(int id, string unqidPuesto, int idLicencia, string usuario, string codPrograma, string codModulo, DateTime timestamp, string ip)
    {
        this.id = id;
        this.unqidPuesto = unqidPuesto;
        this.idLicencia = idLicencia;
        this.usuario = usuario;
        this.codPrograma = codPrograma;
        this.codModulo = codModulo;
        this.timestamp = timestamp;
        this.IP = ip;
    }
}
