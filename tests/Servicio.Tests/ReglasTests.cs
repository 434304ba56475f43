/*
 * Calls the rules behind the routes directly, without HTTP: DAOPuesto and DAOLicencia against the
 * database at Proxy.Conexion, and IniFile against a temporary file. The class joins the "proxy"
 * collection so the shared service is running while these tests use its database. It also keeps
 * these tests from running alongside the HTTP tests that change the same seat table.
 */
using System;
using System.IO;
using Xunit;

/// <summary>Reglas en que se apoyan las rutas: puestos, licencias y archivos INI.</summary>
[Collection("proxy")]
public class ReglasTests
{
    private static Puesto Seat(string unqId, string programa, DateTime timestamp)
    {
        // Licence 1 and module 2 are fixed, and the tests vary only the id, the program and the
        // timestamp.
        return new Puesto { unqidPuesto = unqId, idLicencia = 1, usuario = "u", codPrograma = programa, codModulo = "2", timestamp = timestamp, IP = "127.0.0.1" };
    }

    [Fact]
    public void DAOPuesto_AddReplacesTheSameSeat_AndReadsItsColumns()
    {
        // The test clears the seat table at the start and again at the end, so rows left by other
        // tests cannot change the counts.
        DAOPuesto.FreePuestos(Proxy.Conexion);
        DateTime timestamp = new DateTime(2026, 1, 2, 3, 4, 5);
        DAOPuesto.Add(Proxy.Conexion, Seat("R-1", "CF", DateTime.Now));
        // Adding R-1 a second time leaves one row holding the later timestamp. That is why only
        // one CF seat is counted and why the stored timestamp equals the second value.
        DAOPuesto.Add(Proxy.Conexion, Seat("R-1", "CF", timestamp));
        DAOPuesto.Add(Proxy.Conexion, Seat("R-2", "XX", DateTime.Now));
        Assert.Single(DAOPuesto.GetPuestosOcupadosByPrograma(Proxy.Conexion, "CF"));
        Puesto p = DAOPuesto.GetPuesto(Proxy.Conexion, "R-1", "CF", "2");
        Assert.Equal("CF", p.codPrograma);
        Assert.Equal("2", p.codModulo);
        Assert.Equal(timestamp, p.timestamp);
        // R-1 exists only under CF, so a lookup under program XX finds nothing.
        Assert.Null(DAOPuesto.GetPuesto(Proxy.Conexion, "R-1", "XX"));
        DAOPuesto.FreePuestos(Proxy.Conexion);
    }

    [Fact]
    public void DAOLicencia_EmptyTableHasNoLicence()
    {
        // This holds only while nothing stores a licence, and the licence routes in the HTTP tests
        // only ever meet refusals.
        Assert.True(DAOLicencia.EmptyLicencias(Proxy.Conexion));
        Assert.Empty(DAOLicencia.GetLicencia(Proxy.Conexion));
        Assert.Null(DAOLicencia.GetLicencia(Proxy.Conexion, "CF"));
    }

    [Fact]
    public void IniFile_ReadsWritesAndDeletesBySection()
    {
        // A GUID in the name keeps runs from sharing the file.
        string path = Path.Combine(Path.GetTempPath(), "prueba-" + Guid.NewGuid() + ".ini");
        // The first section has spaces around "=", and the read below shows the value comes back
        // trimmed.
        File.WriteAllText(path, "[DataBase]\r\nServerName = SRV\r\n[Otra]\r\nServerName=OTRO\r\n");
        var ini = new IniFile(path);
        // The key and section match even though they are written in a different case.
        Assert.Equal("SRV", ini.Read("servername", "database"));
        // A missing key reads as an empty string, not null.
        Assert.Equal("", ini.Read("UserName", "DataBase"));
        ini.Write("UserName", "axoft", "DataBase");
        ini.Write("Nueva", "1", "Seccion");
        // A fresh IniFile on the same path shows that Write reached the file itself.
        Assert.Equal("axoft", new IniFile(path).Read("UserName", "DataBase"));
        Assert.True(ini.KeyExists("Nueva", "Seccion"));
        ini.DeleteKey("ServerName", "DataBase");
        Assert.False(ini.KeyExists("ServerName", "DataBase"));
        // Deleting a key in one section leaves the key of the same name in another section
        // untouched.
        Assert.Equal("OTRO", ini.Read("ServerName", "Otra"));
        ini.DeleteSection("Otra");
        Assert.False(ini.KeyExists("ServerName", "Otra"));
        Assert.Equal("axoft", ini.Read("UserName", "DataBase"));
        File.Delete(path);
    }
}
