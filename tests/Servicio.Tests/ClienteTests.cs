/*
 * Drives the cysalin client library, loaded through the extern alias, against the service that the
 * "proxy" collection fixture runs, so every client call travels over HTTP to Proxy.Url. Each test
 * checks the response codes or signatures the client gets back. Some tests also read the seat
 * table directly with DAOPuesto and Proxy.Conexion to see what a client call changed.
 */
extern alias cysalin;
using System;
using System.Collections.Generic;
using System.Threading;
using Jose;
using Xunit;
using Cliente = cysalin::ClienteHTTP;
using LicenciaCliente = cysalin::CysaLin.LicenciaDataCliente;
using RespuestaCliente = cysalin::ProxyResponse;

/// <summary>La biblioteca CysaLin contra el proxy en marcha, como la usan los programas cliente.</summary>
[Collection("proxy")]
public class ClienteTests
{
    /// <summary>
    /// xUnit builds a new ClienteTests instance for each test, so each test gets its own client,
    /// but all of them point at the same running service.
    /// </summary>
    private readonly Cliente cliente = new Cliente(Proxy.Url);
    /// <summary>
    /// The request always uses program CF and module 1, and only unqId varies, so each test works
    /// on its own seat id.
    /// </summary>
    private static LicenciaCliente Licencia(string unqId) => new LicenciaCliente { codPrograma = "CF", codModulo = "1", unqId = unqId };

    [Fact]
    public void Ping_ChecksTheProxysSignature()
    {
        RespuestaCliente pr = cliente.Ping();
        Assert.Equal("200", pr.code);
        Assert.True(cliente.ValidarProxyResponse(pr));
        // Re-signing the response for a different caller id must make validation fail, which shows
        // that the check depends on the id the signature was made for.
        pr.hash = cysalin::HelperHash.GetSignatureProxyResponse("OTRA-MAQUINA", pr);
        Assert.False(cliente.ValidarProxyResponse(pr));
    }

    [Fact]
    public void ValidarLicencia_GetInidata_AndSalir()
    {
        // With no licence stored, the service refuses with 403.1.
        Assert.Equal("403.1", cliente.ValidarLicencia(Licencia("CLIENTE-1")).code);
        Assert.Equal("DICCIONARIO", (string)((dynamic)cliente.GetTangoIniData().data).DataBaseName);
        // The seat is inserted through the route so that Salir has a row to remove, and the
        // assertion after Salir shows the row is gone.
        Proxy.Post("/puesto/add", "{\"unqidPuesto\":\"CLIENTE-1\",\"idLicencia\":1,\"usuario\":\"u\",\"codPrograma\":\"CF\",\"codModulo\":\"1\",\"timestamp\":\"" + DateTime.Now.ToString("s") + "\",\"IP\":\"127.0.0.1\"}");
        cliente.Salir(Licencia("CLIENTE-1"));
        Assert.Null(DAOPuesto.GetPuesto(Proxy.Conexion, "CLIENTE-1"));
    }

    [Fact]
    public void SalirAsync_HandsTheAnswerToTheCallback()
    {
        RespuestaCliente recibida = null;
        var listo = new ManualResetEventSlim();
        // The callback runs away from the test thread, so the event is how the test waits. Wait
        // returns false after ten seconds and fails the test instead of hanging. CLIENTE-2 was
        // never added, yet the answer is still 200.
        cliente.SalirAsync(Licencia("CLIENTE-2"), pr => { recibida = pr; listo.Set(); });
        Assert.True(listo.Wait(10000));
        Assert.Equal("200", recibida.code);
    }

    [Fact]
    public void JWToken_ParsesAndValidatesItsKey()
    {
        // The token is signed with HS256 over the ASCII bytes of the key. Both JWToken classes,
        // the aliased cysalin one and the unaliased one, must parse it and accept only that key.
        string token = JWT.Encode(new Dictionary<string, object> { { "iss", "TG-0001" } }, System.Text.Encoding.ASCII.GetBytes("clave-correcta"), JwsAlgorithm.HS256);
        var deCysaLin = new cysalin::JWToken(token);
        var deEltaRix = new JWToken(token);
        Assert.Equal("HS256", deEltaRix.Header.Alg);
        Assert.Equal("TG-0001", deEltaRix.Payload.Iss);
        // The third dot-separated part of a JWS is its signature, so the cysalin parser must keep
        // it unchanged in Signture.Signature.
        Assert.Equal(token.Split('.')[2], deCysaLin.Signture.Signature);
        deCysaLin.Validar("clave-correcta");
        deEltaRix.Validar("clave-correcta");
        // A wrong key must throw the Jose library's IntegrityException from both implementations.
        Assert.Throws<IntegrityException>(() => deCysaLin.Validar("otra"));
        Assert.Throws<IntegrityException>(() => deEltaRix.Validar("otra"));
    }
}
