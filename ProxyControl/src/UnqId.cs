/*
 * Produces a machine identifier and keeps it in an encrypted file, so it is computed once per
 * working directory. UnqId.GetUnqId first asks Crypto to read unq.dat. When that yields an empty
 * string, it queries WMI for the system disk model, OS serial, processor id and baseboard serial,
 * hashes their concatenation with SHA-256, and saves the uppercase hex through
 * Crypto.SavePassToFile. Crypto wraps text in AES with a key and IV derived from fixed strings, so
 * encryption and decryption must use the same pair and the same UTF-16 encoding.
 */
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.IO.MemoryMappedFiles;

/// <summary>
/// Stores strings in files, optionally AES-encrypted, and reads them back without what follows
/// their '@': GetPassFromFile cuts at the last '@', GetFromFile at the first.
/// </summary>
internal class Crypto
{
    private static Random random = new Random();
    /// <summary>
    /// Each of the length characters is drawn independently from the 16 uppercase hex digits, so
    /// length 128 yields 128 characters.
    /// </summary>
    public static string RandomString(int length)
    {
        return new string(Enumerable.Repeat("ABCDEF0123456789", length)
          .Select(s => s[random.Next(s.Length)]).ToArray());
    }
    /// <summary>
    /// The '@' plus 128 random hex characters makes each save produce different ciphertext.
    /// GetPassFromFile drops everything from the last '@', so pass may contain '@' itself.
    /// The file is overwritten, not appended to.
    /// </summary>
    public static void SavePassToFile(string pass, string file)
    {
        var cipherText = Crypto.Encrypt(pass + "@" + RandomString(128));
        StreamWriter miSW = new StreamWriter(file, false);
        miSW.WriteLine(cipherText);
        miSW.Flush();
        miSW.Close();
    }
    public static string GetPassFromFile(string file)
    {
        if (File.Exists(file))
        {
            StreamReader miSR = new StreamReader(file);
            // ReadToEnd includes the newline that WriteLine added, and Convert.FromBase64String
            // ignores that whitespace.
            var clearText = Crypto.Decrypt(miSR.ReadToEnd());
            miSR.Close();
            // Text with no '@' makes LastIndexOf return -1 and Substring throw; for example,
            // "ABC@9F0" gives "ABC".
            return clearText.Substring(0, clearText.LastIndexOf('@'));
        }
        else
        {
            // A missing file yields an empty string, which GetUnqId treats as not yet generated.
            return "";
        }
    }
    public static void SaveToFile(string content, string file)
    {
        StreamWriter miSW = new StreamWriter(file, false);
        miSW.WriteLine(content);
        miSW.Flush();
        miSW.Close();

    }
    public static string GetFromFile(string file)
    {
        if (File.Exists(file))
        {
            StreamReader miSR = new StreamReader(file);
            var content = miSR.ReadToEnd();
            miSR.Close();
            // Content without '@' comes back whole, including the trailing newline SaveToFile
            // wrote; for example, "a@b" followed by a newline gives "a".
            return content.Split('@')[0];
        }
        else
        {
            return "";
        }
    }
    public static string Encrypt(string clearText)
    {
        var key = "ENCRYPTION_KEY_PLACEHOLDER";
        var salt = "SALT_PLACEHOLDER";
        byte[] clearBytes = Encoding.Unicode.GetBytes(clearText);
        using (Aes encryptor = Aes.Create())
        {
            // Rfc2898DeriveBytes is PBKDF2. The first 32 derived bytes become an AES-256 key and
            // the next 16 the IV, so the same plaintext always gives the same ciphertext, which is
            // what the random suffix in SavePassToFile varies.
            Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(key, Encoding.ASCII.GetBytes(salt));
            encryptor.Key = pdb.GetBytes(32);
            encryptor.IV = pdb.GetBytes(16);
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(clearBytes, 0, clearBytes.Length);
                    // Closing the CryptoStream flushes the final padded block into ms before
                    // ToArray reads it.
                    cs.Close();
                }
                clearText = Convert.ToBase64String(ms.ToArray());
            }
        }
        return clearText;
    }
    public static string Decrypt(string cipherText)
    {
        var key = "ENCRYPTION_KEY_PLACEHOLDER";
        var salt = "SALT_PLACEHOLDER";
        // Spaces are mapped back to '+' so a Base64 string whose '+' characters became spaces, as
        // in URL form decoding, still parses.
        cipherText = cipherText.Replace(" ", "+");
        byte[] cipherBytes = Convert.FromBase64String(cipherText);
        using (Aes encryptor = Aes.Create())
        {
            Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(key, Encoding.ASCII.GetBytes(salt));
            encryptor.Key = pdb.GetBytes(32);
            encryptor.IV = pdb.GetBytes(16);
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(cipherBytes, 0, cipherBytes.Length);
                    cs.Close();
                }
                // Must decode with Encoding.Unicode to match the bytes Encrypt produced.
                cipherText = Encoding.Unicode.GetString(ms.ToArray());
            }
        }
        return cipherText;
    }
}
public class UnqId
{
    private MemoryMappedFile MemoryMapped;
    public static string GetUnqId()
    {
        // unq.dat is a relative path, resolved against the process's current directory.
        string unqId = Crypto.GetPassFromFile("unq.dat");
        if (unqId == "")
        {
            string hDInfo = GetHDInfo();
            string oSInfo = GetOSInfo();
            string processorInfo = GetProcessorInfo();
            string mBInfo = GetMBInfo();


            // The stored value is already uppercase, so both return paths give the same form: a
            // 64-character hex string.
            unqId = Sha256(hDInfo + oSInfo + processorInfo + mBInfo).ToUpper();

            Crypto.SavePassToFile(unqId, "unq.dat");
            return unqId;
        }
        else return unqId;

    }
    public static string Sha256(string randomString)
    {
        var crypt = new SHA256Managed();
        string hash = String.Empty;
        // ASCII encoding turns any non-ASCII character in the WMI strings into '?', so such values
        // hash as if those characters were '?'.
        byte[] crypto = crypt.ComputeHash(Encoding.ASCII.GetBytes(randomString), 0, Encoding.ASCII.GetByteCount(randomString));
        foreach (byte theByte in crypto)
        {
            // Two lowercase hex digits per byte, so 32 bytes give 64 characters.
            hash += theByte.ToString("x2");
        }
        return hash;
    }
    private static string GetHDInfo()
    {
        // Reduces the system directory's root, for example C:\ to C:, the form
        // Win32_LogicalDisk.DeviceID uses.
        string drive = Path.GetPathRoot(Environment.SystemDirectory).TrimEnd('\\');
        using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"ASSOCIATORS OF {Win32_LogicalDisk.DeviceID='"
                + drive + @"'} WHERE ResultClass=Win32_DiskPartition"))
        {
            // Walks from logical disk to partition to physical drive and returns the model of the
            // first drive found. The break stops after the first partition, and no match gives an
            // empty string.
            foreach (ManagementObject partition in searcher.Get())
            {
                using (ManagementObjectSearcher partitionSearch = new ManagementObjectSearcher(@"ASSOCIATORS OF {Win32_DiskPartition.DeviceID='"
                    + partition["DeviceID"] + @"'} WHERE ResultClass=Win32_DiskDrive"))
                {
                    foreach (ManagementObject disk in partitionSearch.Get())
                    {
                        return (disk["Model"].ToString());
                    }
                }
                break;
            }
        }
        return "";
    }
    private static string GetOSInfo()
    {
        string osInfo = "";
        try
        {
            ManagementObjectSearcher searcher =
                new ManagementObjectSearcher("root\\CIMV2",
                    "SELECT * FROM Win32_OperatingSystem");
            foreach (ManagementObject queryObj in searcher.Get())
            {
                // Serials of every returned instance are concatenated. On a ManagementException,
                // the message text itself becomes this part of the hash input.
                osInfo += queryObj["SerialNumber"].ToString();
            }
            return osInfo;
        }
        catch (ManagementException e)
        {
            return e.Message;
        }
    }
    private static string GetProcessorInfo()
    {
        string cpuInfo = "";
        try
        {
            ManagementObjectSearcher searcher =
                new ManagementObjectSearcher("root\\CIMV2",
                    "SELECT * FROM Win32_Processor");
            foreach (ManagementObject queryObj in searcher.Get())
            {
                // Assignment, not append: with several processors, only the last instance's
                // ProcessorId is kept.
                cpuInfo = queryObj["ProcessorId"].ToString();
            }
            return cpuInfo;
        }
        catch (ManagementException e)
        {
            Console.Write(e);
            return "";
        }
        catch (Exception ex)
        {
            Console.Write(ex);
            return "";
        }
    }
    private static string GetMBInfo()
    {
        string mbInfo = "";
        try
        {
            ManagementObjectSearcher searcher =
                new ManagementObjectSearcher("root\\CIMV2",
                    "SELECT * FROM Win32_BaseBoard");
            foreach (ManagementObject queryObj in searcher.Get())
            {
                // Same last-wins rule as GetProcessorInfo; failures are written to the console and
                // contribute an empty string.
                mbInfo = queryObj["SerialNumber"].ToString();
            }
            return mbInfo;
        }
        catch (ManagementException e)
        {
            Console.Write(e);
            return "";
        }
        catch (Exception ex)
        {
            Console.Write(ex);
            return "";
        }
    }
}
