/*
 * Reads and writes the licencias SQLite table, opening a new connection from the given connection
 * string on every call and closing it before returning. Both GetLicencia overloads select the same
 * Columnas list and map each row through Leer, so the column order in Columnas and the ordinals
 * used in Leer must change together. EmptyLicencias and Add each run one statement inside a
 * transaction that is committed before the connection closes, and nothing is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

/// <summary>
/// Acceso a la tabla licencias que crea HTTPProxyServer.InitDB.
/// </summary>
internal class DAOLicencia
{
    /// <summary>
    /// Ordinals 0 to 11 of this list are what Leer reads: id_cliente at 4 is read as a 64-bit
    /// integer, appVersion at 7 may be null, and ClientISGUID at 10 fills UnqId.
    /// </summary>
    private const string Columnas = "id, cod_licencia, cod_programa, modulos, id_cliente, puestos, version, appVersion, desde, hasta, ClientISGUID, timestamp";

    /// <summary>
    /// Builds a Licencia from the current row. The constructor gets empty strings for the license
    /// code and the modules, and those two are then set from ordinals 1 and 3. Only appVersion is
    /// checked for null; every other column is read with no null check.
    /// </summary>
    private static Licencia Leer(SQLiteDataReader dr)
    {
        Licencia l = new Licencia(dr.GetInt32(0), "", dr.GetString(2), "", (int)dr.GetInt64(4), dr.GetInt32(5), dr.GetDateTime(8), dr.GetDateTime(9));
        l.CodigoLicencia = dr.GetString(1);
        l.Modulos = dr.GetString(3);
        l.Version = dr.GetInt32(6);
        // Convert.ToSingle takes whatever numeric storage SQLite returned for the column, so a
        // REAL 1.5 read back as a double gives 1.5f, and a null gives 0.
        l.AppVersion = dr.IsDBNull(7) ? 0 : Convert.ToSingle(dr.GetValue(7));
        l.UnqId = dr.GetString(10);
        l.Timestamp = dr.GetDateTime(11);
        return l;
    }

    /// <summary>
    /// Deletes every row. The result is true whenever the statement ran, because ExecuteNonQuery
    /// returns the number of rows deleted and the check is &gt;= 0, so an already empty table (0
    /// rows) still counts as success.
    /// </summary>
    public static bool EmptyLicencias(string m_dbConnection)
    {
        bool blnReturn = false;

        using (SQLiteConnection cnn = new SQLiteConnection(m_dbConnection))
        {
            cnn.Open();
            using (SQLiteCommand comQuery = new SQLiteCommand(cnn))
            {
                using (SQLiteTransaction tran = cnn.BeginTransaction())
                {
                    comQuery.CommandText = "delete from licencias";
                    comQuery.CommandType = CommandType.Text;
                    blnReturn = comQuery.ExecuteNonQuery() >= 0;
                    tran.Commit();
                }
            }
        }

        return blnReturn;
    }

    /// <summary>
    /// Inserts one row and returns true when at least one row was written. Null strings are stored
    /// as empty text, id is not in the column list, and created_at and updated_at both get the
    /// single DateTime.Now taken when that parameter is built.
    /// </summary>
    public static bool Add(string m_dbConnection, Licencia l)
    {
        bool blnReturn = false;

        using (SQLiteConnection cnn = new SQLiteConnection(m_dbConnection))
        {
            cnn.Open();
            using (SQLiteCommand comQuery = new SQLiteCommand(cnn))
            {
                using (SQLiteTransaction tran = cnn.BeginTransaction())
                {
                    comQuery.CommandText = @"INSERT INTO [licencias] ([cod_licencia],[cod_programa],[modulos],[id_cliente],[puestos],[version],[appVersion],[desde],[hasta],[ClientISGUID],[timestamp],[created_at],[updated_at])
                        VALUES(@p_cod_licencia,@p_cod_programa,@p_modulos,@p_id_cliente,@p_puestos,@p_version,@p_appVersion,@p_desde,@p_hasta,@p_unqid,@p_timestamp,@p_ahora,@p_ahora)";
                    comQuery.CommandType = CommandType.Text;
                    comQuery.Parameters.Add(new SQLiteParameter("@p_cod_licencia", l.CodigoLicencia ?? ""));
                    comQuery.Parameters.Add(new SQLiteParameter("@p_cod_programa", l.CodPrograma ?? ""));
                    comQuery.Parameters.Add(new SQLiteParameter("@p_modulos", l.Modulos ?? ""));
                    comQuery.Parameters.Add(new SQLiteParameter("@p_id_cliente", l.IdCliente));
                    comQuery.Parameters.Add(new SQLiteParameter("@p_puestos", l.Puestos));
                    comQuery.Parameters.Add(new SQLiteParameter("@p_version", l.Version));
                    comQuery.Parameters.Add(new SQLiteParameter("@p_appVersion", l.AppVersion));
                    comQuery.Parameters.Add(new SQLiteParameter("@p_desde", l.Desde));
                    comQuery.Parameters.Add(new SQLiteParameter("@p_hasta", l.Hasta));
                    comQuery.Parameters.Add(new SQLiteParameter("@p_unqid", l.UnqId ?? ""));
                    comQuery.Parameters.Add(new SQLiteParameter("@p_timestamp", l.Timestamp));
                    comQuery.Parameters.Add(new SQLiteParameter("@p_ahora", DateTime.Now));
                    blnReturn = comQuery.ExecuteNonQuery() > 0;
                    tran.Commit();
                }
            }
        }

        return blnReturn;
    }

    /// <summary>
    /// Returns all rows sorted by cod_programa, or an empty list when the table has none.
    /// </summary>
    public static List<Licencia> GetLicencia(string m_dbConnection)
    {
        List<Licencia> lst = new List<Licencia>();

        using (SQLiteConnection cnn = new SQLiteConnection(m_dbConnection))
        {
            cnn.Open();
            using (SQLiteCommand comQuery = new SQLiteCommand(cnn))
            {
                comQuery.CommandText = "select " + Columnas + " from licencias order by cod_programa";
                comQuery.CommandType = CommandType.Text;
                using (SQLiteDataReader dr = comQuery.ExecuteReader())
                {
                    while (dr.Read())
                        lst.Add(Leer(dr));
                    dr.Close();
                }
            }
        }

        return lst;
    }

    /// <summary>
    /// Returns the first row whose cod_programa matches, or null when none does; with several
    /// matches, which one comes first is left to SQLite because no order is given.
    /// </summary>
    public static Licencia GetLicencia(string m_dbConnection, string codPrograma)
    {
        Licencia l = null;

        using (SQLiteConnection cnn = new SQLiteConnection(m_dbConnection))
        {
            cnn.Open();
            using (SQLiteCommand comQuery = new SQLiteCommand(cnn))
            {
                comQuery.CommandText = "select " + Columnas + " from licencias where cod_programa = @p_cod_programa";
                comQuery.CommandType = CommandType.Text;
                comQuery.Parameters.Add(new SQLiteParameter("@p_cod_programa", codPrograma));
                using (SQLiteDataReader dr = comQuery.ExecuteReader())
                {
                    if (dr.Read())
                        l = Leer(dr);
                    dr.Close();
                }
            }
        }

        return l;
    }
}
