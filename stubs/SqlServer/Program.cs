// Stand-in for Microsoft SQL Server: a TDS server on 127.0.0.1 that Mono's System.Data.SqlClient logs in to
// (without encryption) and whose SQL runs on SQLite, one <database>.sqlite file per database.
//
// Start it (after `dotnet build stubs/SqlServer`):
//   mono stubs/SqlServer/bin/Debug/SqlServerStandIn.exe [port] [datadir]
// port defaults to appSettings "Port" in SqlServerStandIn.exe.config (14330); datadir to "DataDir" there, else
// the "data" folder beside the exe. When datadir holds no files it is seeded from seed/*.sql (one database per
// file); delete its files to reset. Logins are in seed/logins.txt (user:password[:default database]).
// Connect with e.g. "Data Source=127.0.0.1,14330;Initial Catalog=DICCIONARIO;User ID=axoft;Password=Axoft.2024".
// Set SQLSTANDIN_TRACE=1 to log every TDS message.
using System;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        public static readonly bool Trace = Environment.GetEnvironmentVariable("SQLSTANDIN_TRACE") == "1";
        static readonly string Home = AppDomain.CurrentDomain.BaseDirectory;
        static string dataDir;

        static void Main(string[] args)
        {
            string Setting(int i, string key) => args.Length > i ? args[i] : ConfigurationManager.AppSettings[key];
            int port = int.Parse(Setting(0, "Port") is string p && p.Length > 0 ? p : "14330");
            dataDir = Path.GetFullPath(Setting(1, "DataDir") is string d && d.Length > 0 ? d : Path.Combine(Home, "data"));
            Seed();
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:{0}, databases in {1}", port, dataDir);
            for (;;)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(new Session(client).Run) { IsBackground = true }.Start();
            }
        }

        // An empty (or missing) data folder gets one SQLite database per seed/*.sql file.
        static void Seed()
        {
            Directory.CreateDirectory(dataDir);
            if (Directory.EnumerateFileSystemEntries(dataDir).Any()) return;
            foreach (var sql in Directory.GetFiles(Path.Combine(Home, "seed"), "*.sql"))
            {
                string file = Path.Combine(dataDir, Path.GetFileNameWithoutExtension(sql) + ".sqlite");
                using (var c = new SQLiteConnection("Data Source=" + file + ";Pooling=False"))
                {
                    c.Open();
                    using (var cmd = new SQLiteCommand(File.ReadAllText(sql), c)) cmd.ExecuteNonQuery();
                }
                Console.WriteLine("seeded {0}", file);
            }
        }

        public static bool CheckLogin(string user, string password, out string defaultDb)
        {
            defaultDb = "master";
            foreach (var line in File.ReadAllLines(Path.Combine(Home, "seed", "logins.txt")))
            {
                var f = line.Trim().Split(':');
                if (f.Length < 2 || f[0].StartsWith("#") || !f[0].Equals(user, StringComparison.OrdinalIgnoreCase)) continue;
                if (f.Length > 2) defaultDb = f[2];
                return f[1] == password;
            }
            return false;
        }

        // Database names are case-insensitive, as on a server with a CI collation.
        public static string DatabaseFile(string name) =>
            Directory.GetFiles(dataDir, "*.sqlite").FirstOrDefault(f => Path.GetFileNameWithoutExtension(f).Equals(name, StringComparison.OrdinalIgnoreCase));
    }
}
