/*
 * Keeps the puestos table of a SQLite database. Each method opens its own connection from the
 * given connection string, runs one statement and disposes everything, so calls share no state
 * except the table itself. The readers turn each row into a Puesto by column position through one
 * repeated mapping, and Texto reads the two code columns. Add calls Delete on the same
 * unqid_puesto first. UpdateTimestamp refreshes the value that KillDeathPuesto later measures when
 * it removes posts idle for more than five minutes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SQLite;

internal class DAOPuesto
{
    // cod_modulo y cod_programa se declaran INTEGER pero guardan códigos de texto ("CF") o números.
    private static string Texto(SQLiteDataReader dr, int i)
    {
        // GetFieldAffinity reports the type SQLite stored for this row's value, not the declared
        // column type. A text code such as "CF" stays text and is read with GetString. A value
        // stored as an integer, such as 12, is read as Int64 and becomes "12", so both kinds come
        // back as strings.
        return dr.GetFieldAffinity(i) == TypeAffinity.Int64 ? dr.GetInt64(i).ToString() : dr.GetString(i);
    }


    /// <summary>
    /// Returns every row of puestos with no filter; an empty table gives an empty list, never null.
    /// </summary>
    public static List<Puesto> GetPuestosOcupados(string m_dbConnection)
    {
        List<Puesto> lst = new List<Puesto>();

        using (SQLiteConnection cnn = new SQLiteConnection(m_dbConnection))
        {
            cnn.Open();
            using (SQLiteCommand comQuery = new SQLiteCommand(cnn))
            {
                // The transaction only wraps a read and changes nothing; it is committed after the
                // reader has been closed.
                using (SQLiteTransaction tran = cnn.BeginTransaction())
                {
                    comQuery.CommandText = "select * from puestos";
                    comQuery.CommandType = CommandType.Text;
                    comQuery.ExecuteNonQuery();

                    using (SQLiteDataReader dr = comQuery.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // Columns are read by position from select *, so this mapping depends
                            // on the table's column order. The same mapping is repeated in every
                            // reader below, so a change to the table's columns must be made in all
                            // of them.
                            Puesto rs = new Puesto(dr.GetInt16(0)
                                                    , dr.GetString(1)
                                                    , dr.GetInt16(2)
                                                    , dr.GetString(3)
                                                    , Texto(dr, 5)
                                                    , Texto(dr, 4)
                                                    , dr.GetDateTime(6)
                                                    , dr.GetString(7)
                                                );
                            lst.Add(rs);
                        }

                        dr.Close();
                        tran.Commit();
                    }
                }
            }
        }
        return lst;
    }

    /// <summary>
    /// Filters with =. Because cod_programa has INTEGER affinity, SQLite turns a numeric-looking
    /// parameter such as "12" into 12 before comparing, while a text code like "CF" is compared as
    /// text.
    /// </summary>
    public static List<Puesto> GetPuestosOcupadosByPrograma(string m_dbConnection , string programa)
    {
        List<Puesto> lst = new List<Puesto>();

        using (SQLiteConnection cnn = new SQLiteConnection(m_dbConnection))
        {
            cnn.Open();
            using (SQLiteCommand comQuery = new SQLiteCommand(cnn))
            {
                using (SQLiteTransaction tran = cnn.BeginTransaction())
                {
                    comQuery.CommandText = @"select *
                                            from puestos
                                            where puestos.cod_programa = @p_programa";
                    comQuery.CommandType = CommandType.Text;
                    comQuery.Parameters.Add(new SQLiteParameter("@p_programa", programa));
                    comQuery.ExecuteNonQuery();

                    using (SQLiteDataReader dr = comQuery.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Puesto rs = new Puesto(dr.GetInt16(0)
                                                    , dr.GetString(1)
                                                    , dr.GetInt16(2)
                                                    , dr.GetString(3)
                                                    , Texto(dr, 5)
                                                    , Texto(dr, 4)
                                                    , dr.GetDateTime(6)
                                                    , dr.GetString(7)
                                                );
                            lst.Add(rs);
                        }

                        dr.Close();
                    }

                    tran.Commit();
                }
                
            }
        }

        return lst;
    }

    /// <summary>
    /// Same as GetPuestosOcupadosByPrograma, except that both the program and the module must
    /// match.
    /// </summary>
    public static List<Puesto> GetPuestosOcupadosByProgramaModulo(string m_dbConnection, string programa, string modulo)
    {
        List<Puesto> lst = new List<Puesto>();

        using (SQLiteConnection cnn = new SQLiteConnection(m_dbConnection))
        {
            cnn.Open();
            using (SQLiteCommand comQuery = new SQLiteCommand(cnn))
            {
                using (SQLiteTransaction tran = cnn.BeginTransaction())
                {
                    comQuery.CommandText = @"select *
                                            from puestos
                                            where puestos.cod_modulo = @p_modulo
                                            and puestos.cod_programa = @p_programa";
                    comQuery.CommandType = CommandType.Text;
                    // Parameters are bound by name, so adding @p_programa before @p_modulo does
                    // not need to follow their order in the SQL.
                    comQuery.Parameters.Add(new SQLiteParameter("@p_programa", programa));
                    comQuery.Parameters.Add(new SQLiteParameter("@p_modulo", modulo));
                    comQuery.ExecuteNonQuery();

                    using (SQLiteDataReader dr = comQuery.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Puesto rs = new Puesto(dr.GetInt16(0)
                                                    , dr.GetString(1)
                                                    , dr.GetInt16(2)
                                                    , dr.GetString(3)
                                                    , Texto(dr, 5)
                                                    , Texto(dr, 4)
                                                    , dr.GetDateTime(6)
                                                    , dr.GetString(7)
                                                );
                            lst.Add(rs);
                        }

                        dr.Close();
                    }

                    tran.Commit();
                }
            }
        }

        return lst;
    }

    /// <summary>
    /// Inserts p as a new row after removing any row with the same unqid_puesto.
    /// </summary>
    public static bool Add(string m_dbConnection , Puesto p)
    {
        // Delete commits on its own connection before this insert opens another. As a result,
        // adding a post whose id already exists replaces that row instead of producing a second
        // one with the same id.
        Delete(m_dbConnection, p);

        bool blnReturn = false;

        using (SQLiteConnection cnn = new SQLiteConnection(m_dbConnection))
        {
            cnn.Open();
            using (SQLiteCommand comQuery = new SQLiteCommand(cnn))
            {
                using (SQLiteTransaction tran = cnn.BeginTransaction())
                {                    
                    // Only these seven columns are written, by name, so any other column of
                    // puestos takes its default. The timestamp comes from p and is not set by the
                    // database here.
                    comQuery.CommandText = @"INSERT INTO [puestos] ([unqid_puesto],[idLicencia],[usuario],[cod_modulo],[cod_programa],[timestamp],[ip]) 
                        VALUES(@p_unqid_puesto,@p_id_licencia, @p_usuario, @p_cod_modulo,@p_cod_programa,@p_timestamp,@p_ip)";
                    comQuery.CommandType = CommandType.Text;
                    comQuery.Parameters.Add(new SQLiteParameter("@p_unqid_puesto", p.unqidPuesto));
                    comQuery.Parameters.Add(new SQLiteParameter("@p_id_licencia", p.idLicencia));
                    comQuery.Parameters.Add(new SQLiteParameter("@p_usuario", p.usuario));
                    comQuery.Parameters.Add(new SQLiteParameter("@p_cod_modulo", p.codModulo));
                    comQuery.Parameters.Add(new SQLiteParameter("@p_cod_programa", p.codPrograma));
                    comQuery.Parameters.Add(new SQLiteParameter("@p_timestamp", p.timestamp));
                    comQuery.Parameters.Add(new SQLiteParameter("@p_ip" , p.IP));
                    
                    // ExecuteNonQuery returns the number of affected rows, which is never
                    // negative, so the result is true whenever the insert does not throw. On an
                    // exception the transaction is disposed without a commit.
                    blnReturn = comQuery.ExecuteNonQuery() >= 0;

                    tran.Commit();
                }
            }
        }

        return blnReturn;
    }

    /// <summary>
    /// Removes the rows whose unqid_puesto matches p's id. A null p counts as nothing to delete, so
    /// the method reports success without touching the database.
    /// </summary>
    internal static bool Delete(string m_dbConnection, Puesto p)
    {
        bool blnReturn = false;

        if (p == null)
        {
            return true;
        }

        using (SQLiteConnection cnn = new SQLiteConnection(m_dbConnection))
        {
            cnn.Open();
            using (SQLiteCommand comQuery = new SQLiteCommand(cnn))
            {
                using (SQLiteTransaction tran = cnn.BeginTransaction())
                {
                    // LIKE follows SQLite's rules: ASCII letters match regardless of case, and a %
                    // or _ in the id acts as a wildcard, so the id is not compared character for
                    // character.
                    comQuery.CommandText = "delete from puestos where unqid_puesto like @p_unqid_puesto";
                    comQuery.CommandType = CommandType.Text;
                    comQuery.Parameters.Add(new SQLiteParameter("@p_unqid_puesto", p.unqidPuesto));

                    // True even when no row matched, because zero affected rows still passes the
                    // >= 0 test.
                    blnReturn = comQuery.ExecuteNonQuery() >= 0;

                    tran.Commit();
                }

            }
        }

        return blnReturn;
    }

    /// <summary>
    /// Passes p's id to the string overload, so p must not be null.
    /// </summary>
    internal static bool UpdateTimestamp(string m_dbConnection, Puesto p)
    {
        return UpdateTimestamp(m_dbConnection, p.unqidPuesto);
    }

    /// <summary>
    /// Sets timestamp to SQLite's current_timestamp, which is UTC in the form YYYY-MM-DD HH:MM:SS,
    /// on every row whose id matches under LIKE. KillDeathPuesto compares this value with the
    /// current time.
    /// </summary>
    internal static bool UpdateTimestamp(string m_dbConnection, string unqid)
    {
        bool blnReturn = false;

        using (SQLiteConnection cnn = new SQLiteConnection(m_dbConnection))
        {
            cnn.Open();
            using (SQLiteCommand comQuery = new SQLiteCommand(cnn))
            {
                using (SQLiteTransaction tran = cnn.BeginTransaction())
                {
                    comQuery.CommandText = "update `puestos` set `timestamp` = current_timestamp where unqid_puesto like @p_unqid_puesto";
                    comQuery.CommandType = CommandType.Text;
                    comQuery.Parameters.Add(new SQLiteParameter("@p_unqid_puesto", unqid));
                                                   
                    // Returns true even if no row matched, so a missing post is not reported here.
                    blnReturn = comQuery.ExecuteNonQuery() >= 0;
                    
                    tran.Commit();
                }

            }
        }

        return blnReturn;
    }

    /// <summary>
    /// Looks up a post by id alone without opening a transaction, and returns null when no row
    /// matches.
    /// </summary>
    internal static Puesto GetPuesto(string m_dbConnection , string unqid)
    {
        Puesto p = null;

        using (SQLiteConnection cnn = new SQLiteConnection(m_dbConnection))
        {
            cnn.Open();
            using (SQLiteCommand comQuery = new SQLiteCommand(cnn))
            {                
                    comQuery.CommandText = "select * from puestos where unqid_puesto like @p_unqid_puesto";
                    comQuery.CommandType = CommandType.Text;
                    comQuery.Parameters.Add(new SQLiteParameter("@p_unqid_puesto", unqid));
                    comQuery.ExecuteNonQuery();

                    using (SQLiteDataReader dr = comQuery.ExecuteReader())
                    {

                        // Each row overwrites p, so when LIKE matches more than one row, the last
                        // row read is returned.
                        while (dr.Read())
                        {
                            p = new Puesto(dr.GetInt16(0)
                                                    , dr.GetString(1)
                                                    , dr.GetInt16(2)
                                                    , dr.GetString(3)
                                                    , Texto(dr, 5)
                                                    , Texto(dr, 4)
                                                    , dr.GetDateTime(6)
                                                    , dr.GetString(7)
                                                );
                        }
                        dr.Close();
                    }

                
            }
        }

        return p;
    }

    /// <summary>
    /// Narrows the lookup to one program and module, with all three values compared through LIKE.
    /// LIKE works on text, so a code stored as the integer 12 matches the parameter "12". Returns
    /// null when nothing matches; otherwise it returns the last matching row.
    /// </summary>
    internal static Puesto GetPuesto(string m_dbConnection, string unqId, string codPrograma, string codModulo)  
    {
        Puesto p = null;

        using (SQLiteConnection cnn = new SQLiteConnection(m_dbConnection))
        {
            cnn.Open();
            using (SQLiteCommand comQuery = new SQLiteCommand(cnn))
            {
                using (SQLiteTransaction tran = cnn.BeginTransaction())
                {
                    comQuery.CommandText = @"select * 
                                            from puestos p
                                            where 
	                                            p.unqid_puesto like @p_unqid_puesto
	                                            and p.cod_programa like @p_cod_programa
	                                            and p.cod_modulo like @p_cod_modulo";
                    comQuery.CommandType = CommandType.Text;
                    comQuery.Parameters.Add(new SQLiteParameter("@p_unqid_puesto", unqId));
                    comQuery.Parameters.Add(new SQLiteParameter("@p_cod_programa", codPrograma));
                    comQuery.Parameters.Add(new SQLiteParameter("@p_cod_modulo", codModulo));
                    comQuery.ExecuteNonQuery();

                    using (SQLiteDataReader dr = comQuery.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            p = new Puesto(dr.GetInt16(0)
                                                    , dr.GetString(1)
                                                    , dr.GetInt16(2)
                                                    , dr.GetString(3)
                                                    , Texto(dr, 5)
                                                    , Texto(dr, 4)
                                                    , dr.GetDateTime(6)
                                                    , dr.GetString(7)
                                                );
                        }
                        dr.Close();
                    }

                    tran.Commit();

                }
            }
        }

        return p;
    }

    /// <summary>
    /// Same as the four-argument GetPuesto without the module condition: null when nothing matches,
    /// otherwise the last matching row.
    /// </summary>
    internal static Puesto GetPuesto(string m_dbConnection, string unqId, string codPrograma)
    {
        Puesto p = null;

        using (SQLiteConnection cnn = new SQLiteConnection(m_dbConnection))
        {
            cnn.Open();
            using (SQLiteCommand comQuery = new SQLiteCommand(cnn))
            {
                using (SQLiteTransaction tran = cnn.BeginTransaction())
                {
                    comQuery.CommandText = @"select * 
                                            from puestos p
                                            where 
	                                            p.unqid_puesto like @p_unqid_puesto
	                                            and p.cod_programa like @p_cod_programa";
                    comQuery.CommandType = CommandType.Text;
                    comQuery.Parameters.Add(new SQLiteParameter("@p_unqid_puesto", unqId));
                    comQuery.Parameters.Add(new SQLiteParameter("@p_cod_programa", codPrograma));
                    comQuery.ExecuteNonQuery();

                    using (SQLiteDataReader dr = comQuery.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            p = new Puesto(dr.GetInt16(0)
                                                    , dr.GetString(1)
                                                    , dr.GetInt16(2)
                                                    , dr.GetString(3)
                                                    , Texto(dr, 5)
                                                    , Texto(dr, 4)
                                                    , dr.GetDateTime(6)
                                                    , dr.GetString(7)
                                                );
                        }
                        dr.Close();
                    }

                    tran.Commit();

                }
            }
        }

        return p;
    }

    /// <summary>
    /// Empties puestos entirely, whatever the timestamps.
    /// </summary>
    internal static bool FreePuestos(string m_dbConnection)
    {
        bool blnReturn = false;

        using (SQLiteConnection cnn = new SQLiteConnection(m_dbConnection))
        {
            cnn.Open();
            using (SQLiteCommand comQuery = new SQLiteCommand(cnn))
            {
                using (SQLiteTransaction tran = cnn.BeginTransaction())
                {
                    comQuery.CommandText = "delete from puestos";
                    comQuery.CommandType = CommandType.Text;

                    // Unlike the insert and update methods, this one catches failures of the
                    // delete or the commit: the transaction is rolled back and false is returned
                    // instead of throwing. Errors from opening the connection still propagate.
                    try
                    {
                        blnReturn = comQuery.ExecuteNonQuery() >= 0;

                        tran.Commit();
                    }
                    catch
                    {
                        tran.Rollback();
                    }

                }
            }
        }

        return blnReturn;
    }
  
    /// <summary>
    /// Removes posts whose timestamp is more than five whole minutes old.
    /// </summary>
    internal static bool KillDeathPuesto(string m_dbConnection)
    {
        bool blnReturn = false ;
        using (SQLiteConnection cnn = new SQLiteConnection(m_dbConnection))
        {
            cnn.Open();
            using (SQLiteCommand comQuery = new SQLiteCommand(cnn))
            {
                using (SQLiteTransaction tran = cnn.BeginTransaction())
                {
                    // The JulianDay difference is in days, and multiplying by 24 * 60 gives
                    // minutes; CAST then truncates toward zero. A row refreshed 5 minutes 59
                    // seconds ago gives about 5.98, which casts to 5, so the row is kept. A row
                    // refreshed 6 minutes ago gives 6 and is deleted. JulianDay('now') is UTC,
                    // like the current_timestamp written by UpdateTimestamp. A timestamp that
                    // JulianDay cannot parse gives NULL, so that row is kept.
                    comQuery.CommandText = "delete from puestos where CAST((JulianDay('now') - JulianDay(puestos.timestamp)) * 24 * 60 As Integer) > 5";
                    comQuery.CommandType = CommandType.Text;

                    // As in FreePuestos, an error rolls the transaction back and the method
                    // returns false.
                    try
                    {
                        blnReturn = comQuery.ExecuteNonQuery() >= 0;

                        tran.Commit();
                    }
                    catch
                    {
                        tran.Rollback();
                    }
                }
            }
            // Returned inside the using block; the connection is still disposed on the way out.
            return blnReturn;
        }
    }
    
}
