#region Usings

using System;
using System.Management;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.IO.MemoryMappedFiles;

#endregion

/// <summary>
/// This code send a custom device ID based on the boot drive, operating system, processor and mainboard.
/// </summary>
public class UnqId
{
    /// <summary>
    /// Never assigned or read in this class.
    /// </summary>
    MemoryMappedFile MemoryMapped;

    /// <summary>
    /// Send the device ID based on the boot drive, operating system, processor and mainboard.
    /// The device id is hashed with SHA256 and stored in a file; later calls read it from there.
    /// </summary>
    public static string GetUnqId()
    {
        // A cached value in unq.dat takes priority; an empty result means no cache and triggers
        // recomputation.
        string unqId = Crypto.GetPassFromFile("unq.dat");

        if (unqId == "")
        {
            string strHDInfo = GetHDInfo();
            string strOSInfo = GetOSInfo();
            string strProcessorInfo = GetProcessorInfo();
            string strMotherboardInfo = GetMBInfo();

            // The four parts are joined without separators before hashing, giving 64 hex
            // characters, uppercased for storage.
            unqId = Sha256(strHDInfo + strOSInfo + strProcessorInfo + strMotherboardInfo).ToUpper();

            Crypto.SavePassToFile(unqId, "unq.dat");

            return unqId;
        } else
        {
            return unqId;
        }
    }

    /// <summary>
    /// Create the SHA256 hashed string
    /// </summary>
    public static string Sha256(string randomString)
    {
        var crypt = new SHA256Managed();
        var hash = string.Empty;
        // ASCII encoding turns any non-ASCII character into '?', so such differences do not change
        // the hash.
        var crypto = crypt.ComputeHash(Encoding.ASCII.GetBytes(randomString), 0, Encoding.ASCII.GetByteCount(randomString));
        foreach (byte theByte in crypto)
        {
            hash += theByte.ToString("x2");
        }
        return hash;
    }

    /// <summary>
    /// Get the model of the drive holding the first partition of the system drive
    /// </summary>
    private static string GetHDInfo()
    {
        // For "C:\Windows\system32" this yields "C:", the DeviceID form Win32_LogicalDisk expects.
        string primary = Path.GetPathRoot(Environment.SystemDirectory).TrimEnd('\\');

        using (ManagementObjectSearcher
            searcherPartition = new ManagementObjectSearcher(
            "ASSOCIATORS OF {Win32_LogicalDisk.DeviceID='" + primary + "'} WHERE " +
            "ResultClass=Win32_DiskPartition"))
        {
            foreach (ManagementObject queryObjPartition in searcherPartition.Get())
            {
                using (ManagementObjectSearcher searcherDrive = new ManagementObjectSearcher(
                    "ASSOCIATORS OF {Win32_DiskPartition.DeviceID='" + queryObjPartition["DeviceID"] + "'} WHERE " +
                    "ResultClass=Win32_DiskDrive"))
                {
                    foreach (ManagementObject queryObjDrive in searcherDrive.Get())
                    {
                        // Only the first drive of the first partition is used; the break also
                        // stops after that partition when it has no drive.
                        return queryObjDrive["Model"].ToString();
                    }
                }
                break;
            }
            return "";
        }
    }

    /// <summary>
    /// Get the serial number of the operating system
    /// </summary>
    private static string GetOSInfo()
    {
        string ret = "";
        try
        {
            ManagementObjectSearcher Search = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_OperatingSystem");
            foreach (ManagementObject mbo in Search.Get())
            {
                // Unlike the other helpers, a ManagementException message becomes part of the ID
                // here instead of an empty string.
                ret = ret + mbo["SerialNumber"].ToString();
            }
            return ret;
        }
        catch (ManagementException e)
        {
            return e.Message;
        }
    }

    /// <summary>
    /// Get the ID of the Processor
    /// </summary>
    private static string GetProcessorInfo()
    {
        string ret = "";
        try
        {
            ManagementObjectSearcher Search = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_Processor");
            foreach (ManagementObject mbo in Search.Get())
            {
                // With several processors or boards, the last one enumerated is kept; a null
                // property throws NullReferenceException, caught here and in GetMBInfo.
                ret = mbo["ProcessorId"].ToString();
            }
            return ret;
        }
        catch (ManagementException e)
        {
            Console.Write(e);
            return "";
        } catch (Exception e)
        {
            Console.Write(e);
            return "";
        }
    }

    /// <summary>
    /// Gets the ID of the motherboard
    /// </summary>
    private static string GetMBInfo()
    {
        string ret = "";
        try
        {
            ManagementObjectSearcher Search = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_BaseBoard");
            foreach (ManagementObject mbo in Search.Get())
            {
                ret = mbo["SerialNumber"].ToString();
            }
            return ret;
        }
        catch (ManagementException e)
        {
            Console.Write(e);
            return "";
        } catch (Exception e)
        {
            Console.Write(e);
            return "";
        }
    }
}
