using Jose;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

public class JWTPayload
{
    /// <summary>
    /// identifica a empresa que creou e asinou o token
    /// </summary>  
    private string iss;
    public string Iss { get { return iss; } }
    /// <summary>
    ///  identifica o cliente da aplicação cliente-servidor e é exclusivo para cada cliente.
    ///  Sua declaração geralmente inclui um UUID e um algoritmo de hash conhecido no servidor e no cliente.
    /// </summary>
    private string sub = "";
    public string Sub { get { return sub; } }
    /// <summary>
    /// Lista de URI que se espera que sejam recebidas pelo API ou serviços. 
    /// As URI identificam o(s) serviço(s) que devem ser recebidos pelo API.
    /// </summary>
    private string aud = "";
    public string Aud { get { return aud; } }
    /// <summary>
    /// Tempo de expiração do token. (tempo de epoch)
    /// </summary>
    private string exp;
    public string Exp { get { return exp; } }
    /// <summary>
    /// Not Before, tempo de inicio do uso do token
    /// </summary>
    private string nbf;
    public string Nbf { get { return nbf; }}
    /// <summary>
    /// Tempo de inicio do token
    /// </summary>
    private string iat;
    public string Iat { get { return iat; } }
    /// <summary>
    /// JWT ID, número único identificando o JWT
    /// </summary>
    private string jti;
    public string Jti { get { return jti; } }
    /// <summary>
    /// nombre o asunto de la licencia.
    /// </summary>
    private string name;
    public string Name { get { return name; } }

    /// <summary>
    /// Payload recebido no construtor deste objeto
    /// </summary>
    private string raw;
    public string Raw { get { return raw; } }
    /// <summary>
    /// Payload em forma de Object deserializado.
    /// </summary>
    private object payload;
    public object Payload { get { return payload;} }

    /// <summary>
    /// Construtor da Classe Payload, a partir das informações disponíveis na classe JWToken
    /// </summary>
    public JWTPayload(string token)
    {
        raw = Jose.JWT.Payload(token);
        payload = JsonConvert.DeserializeObject<object>(raw);        
        this.iss = ((dynamic)payload).iss;
    }
}

public class JWTHeader
{
    /// <summary>
    /// Assinatura do Algoritmo RSA
    /// </summary>
    private string alg;
    public string Alg { get { return alg; } }
    /// <summary>
    /// Opcional, é o tipo de Mídia do token. JWT é o Padrão 
    /// </summary>
    private string typ = "JWT";
    public string Typ { get { return typ; } }
    /// <summary>
    /// Opcional, Content Type of the Payload e é usado 
    /// enviar uma mensagem como contenido de um JWT (nested).
    /// </summary>
    private string cty = "application/json";
    public string Cty { get { return cty; } }
    /// <summary>
    /// Variáveis de cabecera em forma de string
    /// </summary>
    private string raw = "";
    public string Raw { get { return raw; } }
    /// <summary>
    /// Variáveis de cabecera deserializadas
    /// </summary>
    private IDictionary<string, object> headers;
    public IDictionary<string, object> Headers { get { return headers; } }

    /// <summary>
    /// Construtor da Classe Header, a partir das informações disponíveis na classe JWToken
    /// </summary>
    public JWTHeader(string token)
    {
        headers = Jose.JWT.Headers(token);
        alg = headers["alg"].ToString();
        object typValue;
        if (headers.TryGetValue("typ", out typValue) && typValue != null)
        {
            typ = typValue.ToString();
        }
        object ctyValue;
        if (headers.TryGetValue("cty", out ctyValue) && ctyValue != null)
        {
            cty = ctyValue.ToString();
        }
    }

}


public class JWTSignature
{
    private string signature;
    public string Signature { get { return signature; } }

    public JWTSignature(string pSignature)
    {
        string[] tPart = pSignature.Split('.');
        try
        {
            signature = tPart[2];
        }
        catch (IndexOutOfRangeException ex)
        {
            throw new System.Web.HttpException("JWTSignature::" + ex.Message, 500);
        }
    }

}


/// <summary>
/// Summary description for JWToken
/// </summary>
public class JWToken
{
    /// <summary>
    /// Cabeçalho do Token
    /// </summary>
    public JWTHeader Header;
    /// <summary>
    /// Infomações pertencetes ao Token
    /// </summary>
    public JWTPayload Payload;
    /// <summary>
    /// Signature do token, chave de criptografia
    /// </summary>
    public JWTSignature Signture;
    
    
    /// <summary>
    /// Payload recebido no construtor deste objeto
    /// </summary>
    private string raw; 
    public string Raw { get { return raw; } }

    /// <summary>
    /// Construtor da Classe JWToken,
    /// </summary>
    public JWToken(string pToken)
    {
        this.raw = pToken;
        this.Header = new JWTHeader(this.raw);
        this.Payload = new JWTPayload(this.raw);
        this.Signture = new JWTSignature(this.raw);
    }
    public void Validar(string key)
    {
        ASCIIEncoding encoding = new ASCIIEncoding();
        byte[] k = encoding.GetBytes(key);

        try
        {
            string s = Jose.JWT.Decode(raw, k );
        }
        catch (Jose.IntegrityException)
        {
            throw new Jose.IntegrityException("IntegrityException");
        }
        
    }
}
