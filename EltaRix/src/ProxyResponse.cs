using Newtonsoft.Json;

/// <summary>
/// Model do Response do Proxy, este models responde em rotas RestFull, e sao convertidas 
/// em JSON responses
/// </summary>
public class ProxyResponse
{
    /// <summary>
    /// Retorno de erros ou descrição de status,  
    /// </summary>
    public string code;
    /// <summary>
    ///  Dados retornada pela API
    /// </summary>
    public dynamic data;
    /// <summary>
    /// Hash/Signature da ProxyResponse
    /// </summary>
    public string hash;
    
    /// <summary>
    /// The constructor sets nothing, so code, data and hash stay null until assigned.
    /// </summary>
    public ProxyResponse()
    {
                
    }
          
}
