/*
 * Writes two append-only text logs next to the executable: log.txt for leveled messages and
 * httplog.txt for HTTP request records. Each call opens and closes its file. The four level
 * methods set the calling thread's level and then let WriteLog turn it into a prefix. Debug
 * instead assembles exception details and passes them to an external registration call with
 * Config.ProxyIdPuesto. Every write swallows its own errors.
 */
using System;
using System.IO;
using System.Text;
using EltaRix;

/// <summary>
/// Static logger shared by the whole service; the level is kept per thread, so each line carries
/// the prefix of its own call.
/// </summary>
public class ProxyLog
{

    [ThreadStatic]
    static Importance importance;

    public static void Info(string s){

        importance = Importance.Info;
        WriteLog(s, null);
    }

    public static void Log(string s){

        importance = Importance.Log;
        WriteLog(s, null);
    }

    public static void Warning(string s){

        importance = Importance.Warning;
        WriteLog(s, null);
    }

    public static void Error(string s){

        importance = Importance.Error;
        WriteLog(s, null);
    }

	/// <summary>
	/// Nothing is recorded when exc is null, because the text is sent only inside that branch. With
	/// an exception, its message and stack trace, plus one level of inner exception, follow the
	/// separator line. "Error " is then removed and single quotes become double quotes before the
	/// text goes out.
	/// </summary>
	public static void Debug(string s, Exception exc){
		try	{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("==================================================================================");
			sb.AppendLine(s);
			if (exc != null){
				sb.AppendLine(exc.Message);
				sb.AppendLine(exc.StackTrace);
				if (exc.InnerException != null){
					sb.AppendLine(exc.InnerException.Message);
					sb.AppendLine(exc.InnerException.StackTrace);
				}
				s = sb.ToString();
				s = s.Replace("Error ", "");
				s = s.Replace("Error ", "");
				s = s.Replace("'", "\"");
				BAControlesUsuario.Funciones.QueryRegistrarErrorProxyLicenciamiento(Config.ProxyIdPuesto, s, true);
			}
		} catch (Exception) {
		}
    }

    //Write the log
    private static void WriteLog(string s, Exception exc) {
        string prefix = "";

        switch (importance) {
            case Importance.Info:
                prefix = "[Inf]";
                break;
            case Importance.Log:
                prefix = "[Log]";
                break;
            case Importance.Warning:
                prefix = "[War]";
                break;
            case Importance.Error:
                prefix = "[Err]";
                break;
            default:
                prefix = "[Otr]";
                break;
        }

        try {
            // Opened in append mode on every call. The path joins BaseDirectory with a leading
            // backslash.
            StreamWriter sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\log.txt", true);
            string Line = " [" + DateTime.Now.ToString() + "] : ";
            sw.WriteLine(prefix + Line + s);
            if (exc != null) {
                sw.WriteLine(Line + exc.Message);
                sw.WriteLine(Line + exc.StackTrace);
            }
            sw.Flush();
            sw.Close();
        }
        catch {
            //empty, not worried if we fail here
        }
    }

    //Write the log
    // Public function to write to the log file
    public static void LogServer(System.Net.HttpListenerRequest request, System.Net.HttpListenerResponse response)
    {

        StringBuilder log = new StringBuilder();
        log.AppendLine("--------------------------------------------------------------------------------------");
        // The first line reads like "<ip> - [<time>] \"GET /path\" 200": client address, time,
        // quoted method and raw URL, then the response status.
        log.AppendFormat("{0} - [{1}] \"{2} {3}\" {4}", request.RemoteEndPoint.Address, DateTime.Now.ToString(), request.HttpMethod, request.RawUrl, response.StatusCode);

        foreach (string k in request.Headers.Keys)
        {
            try
            {
                log.AppendLine();
                // Only the first value of each header is logged. A header that throws is skipped,
                // so the remaining headers are still written.
                log.AppendFormat("{0}: {1}", k, request.Headers.GetValues(k)[0]);
            }
            catch
            {
            }
        }

        WriteLogServer(log.ToString());
    }

	/// <summary>
	/// Writes free-form text under the same separator line used for request records.
	/// </summary>
	public static void LogServer(String s)
	{

		StringBuilder log = new StringBuilder();
		log.AppendLine("--------------------------------------------------------------------------------------");
		log.AppendLine(s);

		WriteLogServer(log.ToString());
	}

    private static void WriteLogServer(string s) {    
        
		try {
            StreamWriter sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\httplog.txt", true);
            sw.WriteLine(s);
            sw.Flush();
            sw.Close();
        }
        catch {
            //empty, not worried if we fail here
        }
    }
}
