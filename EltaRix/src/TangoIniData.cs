/*
 * Holds the server, database, user and password for a database connection in a mutable object,
 * built either empty or from all four values, that can be turned into JSON.
 */
using Newtonsoft.Json;

public class TangoIniData
{

    private string serverName;

    public string ServerName
    {
        get { return serverName; }
        set { serverName = value; }
    }
    private string dataBaseName;

    public string DataBaseName
    {
        get { return dataBaseName; }
        set { dataBaseName = value; }
    }

    private string userName;

    public string UserName
    {
        get { return userName; }
        set { userName = value; }
    }

    private string password;
    public string Password
    {
        get { return password; }
        set { password = value; }
    }

    public TangoIniData(string serverName, string dataBaseName, string userName, string password)
    {
        this.ServerName = serverName;
        this.DataBaseName = dataBaseName;
        this.UserName = userName;
        this.Password = password;
    }
    public TangoIniData()
    {

    }
    /// <summary>
    /// Json.NET writes the public properties, so the output includes Password along with the other
    /// three.
    /// </summary>
    public string toJson()
    {
       return JsonConvert.SerializeObject(this);
    }

    /// <summary>
    /// Joins server, database and user with no separator and leaves out the password: "srv", "db"
    /// and "u" give "srvdbu".
    /// </summary>
    public override string ToString()
    {
        return ( 
                 this.serverName
                 + this.dataBaseName
                 + this.userName
        );
    }
}
