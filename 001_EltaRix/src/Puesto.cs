using System;

/// <summary>
/// Plain data record for a seat; fields are public and set directly.
/// </summary>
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
        // The timestamp argument is ignored; the record always gets the creation time.
        this.timestamp = DateTime.Now;
        this.IP = ip;
    }
}
