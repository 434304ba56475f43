using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using ZALVIVIA.Com.Ar;

public class HelperHash
{
    private static string ByteArrayToString(byte[] arrInput)
    {
        int i;
        StringBuilder sOutput = new StringBuilder(arrInput.Length);
        for (i = 0; i < arrInput.Length - 1; i++)
        {
            sOutput.Append(arrInput[i].ToString("X2"));
        }
        return sOutput.ToString();
    }
         

    public static string GetSignatureProxyResponse(string unqId , ProxyResponse pr)
    {
        return GetHash(pr.code + pr.data?.ToString() + unqId, HashAlgorithmTypes.MD5);        
    }

    public static string GetSignatureProxyResponse( ProxyResponse pr )
    {
        string unqId = UnqId.GetUnqId();
        return GetHash(pr.code + pr.data?.ToString() + unqId, HashAlgorithmTypes.MD5);
    }
    
    public static string GetHash(string data, HashAlgorithmTypes type)
    {
        string retorno = "";
        byte[] buffer = System.Text.Encoding.ASCII.GetBytes(data);

        switch (type)
        {
            case HashAlgorithmTypes.MD5:

                retorno = ByteArrayToString(new MD5CryptoServiceProvider().ComputeHash(buffer));
                break;

            case HashAlgorithmTypes.SHA1:

                retorno = ByteArrayToString(new SHA1CryptoServiceProvider().ComputeHash(buffer));
                break;

            case HashAlgorithmTypes.SHA128:

                retorno = ByteArrayToString(new SHA256CryptoServiceProvider().ComputeHash(buffer));
                break;

            default :

                retorno = ByteArrayToString(new SHA256CryptoServiceProvider().ComputeHash(buffer));
                break;

        }

        return retorno;
    }

    public static string GetMD5(string source)
    {
        // Create a new instance of the MD5 object.
        MD5 md5Hasher = MD5.Create();

        // Convert the input string to a byte array and compute the hash.
        return GetMd5Hash(md5Hasher, source);
    }

    static bool VerifyMd5Hash(MD5 md5Hash, string input, string hash)
    {
        // Hash the input.
        string hashOfInput = GetMd5Hash(md5Hash, input);

        // Create a StringComparer an compare the hashes.
        StringComparer comparer = StringComparer.OrdinalIgnoreCase;

        if (0 == comparer.Compare(hashOfInput, hash))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    static string GetMd5Hash(MD5 md5Hash, string input)
    {
        // Convert the input string to a byte array and compute the hash.
        byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

        // Create a new Stringbuilder to collect the bytes
        // and create a string.
        StringBuilder sBuilder = new StringBuilder();

        // Loop through each byte of the hashed data 
        // and format each one as a hexadecimal string.
        for (int i = 0; i < data.Length; i++)
        {
            sBuilder.Append(data[i].ToString("x2"));
        }

        // Return the hexadecimal string.
        return sBuilder.ToString();
    }

}
