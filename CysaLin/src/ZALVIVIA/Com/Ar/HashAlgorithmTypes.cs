/*
 * Lists hash algorithm options; explicit values keep each number independent of declaration order.
 */
using System.Management;
using System.Security.Cryptography;

namespace ZALVIVIA.Com.Ar
{
    public enum HashAlgorithmTypes
    {
        MD5 = 100,
        SHA1 = 200,
        SHA128 = 300,
    }
}
