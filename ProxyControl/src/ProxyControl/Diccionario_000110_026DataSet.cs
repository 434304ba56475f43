/*
 * Defines an in-memory DataSet of two tables plus table adapters that read and save them against
 * SQL Server. Each table gets its schema from TablaDiccionario, and the adapter builds its SELECT,
 * INSERT, UPDATE and DELETE text at call time from the table's primary key and remaining columns,
 * so the column names given in the DataTable constructors must match the database. The connection
 * is created lazily from ProxyControlClient.GetCSDicc on first use of Connection. Fill loads rows,
 * and Update sends added, changed and deleted rows back, reading the new ids through
 * SCOPE_IDENTITY.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace ProxyControl
{
    /// <summary>
    /// DataSet tipado de las tablas propias en el diccionario de Tango: BA_Empresa y BA_Usuario.
    /// </summary>
    public class Diccionario_000110_026DataSet : DataSet
    {
        public BA_EmpresaDataTable BA_Empresa { get; } = new BA_EmpresaDataTable();
        public BA_UsuarioDataTable BA_Usuario { get; } = new BA_UsuarioDataTable();

        public Diccionario_000110_026DataSet()
        {
            DataSetName = "Diccionario_000110_026DataSet";
            Tables.Add(BA_Empresa);
            Tables.Add(BA_Usuario);
        }

        // Tabla con clave id autonumérica y columnas tipadas; las bit no admiten nulo y valen false.
        public abstract class TablaDiccionario : DataTable
        {
            protected TablaDiccionario(string nombre, string clave, params (string, Type)[] columnas)
            {
                TableName = nombre;
                DataColumn id = Columns.Add(clave, typeof(int));
                id.AutoIncrement = true;
                // Rows added locally get ids -1, -2, -3 and so on, until Update replaces each with
                // the row the insert command reads back.
                id.AutoIncrementSeed = -1;
                id.AutoIncrementStep = -1;
                PrimaryKey = new[] { id };
                foreach (var (columna, tipo) in columnas)
                {
                    DataColumn c = Columns.Add(columna, tipo);
                    if (tipo == typeof(bool))
                    {
                        c.AllowDBNull = false;
                        c.DefaultValue = false;
                    }
                }
            }
        }

        public class BA_EmpresaDataTable : TablaDiccionario
        {
            /// <summary>
            /// The order of these columns is the order of the generated SELECT and INSERT column
            /// lists.
            /// </summary>
            public BA_EmpresaDataTable() : base("BA_Empresa", "id", ("nombre", typeof(string)), ("conectar", typeof(bool)),
                ("integrada", typeof(bool)), ("nombreBD", typeof(string)), ("idServer", typeof(int)), ("server", typeof(string)),
                ("usuario", typeof(string)), ("password", typeof(string)))
            {
            }
        }

        public class BA_UsuarioDataTable : TablaDiccionario
        {
            public BA_UsuarioDataTable() : base("BA_Usuario", "Id", ("Usuario", typeof(string)), ("Clave", typeof(string)),
                ("Nombre", typeof(string)), ("Habilitado", typeof(bool)), ("Administrador", typeof(bool)))
            {
            }
        }
    }
}

namespace ProxyControl.Diccionario_000110_026DataSetTableAdapters
{
    /// <summary>
    /// Adaptador de una tabla del DataSet: Fill la lee y Update guarda sus filas nuevas,
    /// modificadas y borradas por la clave.
    /// </summary>
    public abstract class TablaAdapter : Component
    {
        private readonly string tabla;
        private SqlConnection connection;
        public bool ClearBeforeFill { get; set; } = true;

        protected TablaAdapter(string tabla)
        {
            this.tabla = tabla;
        }

        /// <summary>
        /// The connection is created on the first get and then shared by every adapter this object
        /// builds; setting it replaces that one.
        /// </summary>
        public SqlConnection Connection
        {
            get
            {
                if (connection == null)
                    connection = new SqlConnection(new ProxyControlClient().GetCSDicc());
                return connection;
            }
            set { connection = value; }
        }

        private SqlDataAdapter Adapter(DataTable dt)
        {
            // Takes only the first primary key column, matching the single-column key that
            // TablaDiccionario sets.
            string clave = dt.PrimaryKey[0].ColumnName;
            var columnas = dt.Columns.Cast<DataColumn>().Where(c => c.ColumnName != clave).Select(c => c.ColumnName).ToList();
            string lista = string.Join(", ", columnas.Select(c => "[" + c + "]"));
            SqlDataAdapter adp = new SqlDataAdapter("SELECT [" + clave + "], " + lista + " FROM [dbo].[" + tabla + "]", Connection);
            adp.InsertCommand = new SqlCommand("INSERT INTO [dbo].[" + tabla + "] (" + lista + ") VALUES (" + string.Join(", ", columnas.Select(c => "@" + c)) +
                "); SELECT [" + clave + "], " + lista + " FROM [dbo].[" + tabla + "] WHERE [" + clave + "] = SCOPE_IDENTITY()", Connection);
            adp.UpdateCommand = new SqlCommand("UPDATE [dbo].[" + tabla + "] SET " + string.Join(", ", columnas.Select(c => "[" + c + "] = @" + c)) +
                " WHERE [" + clave + "] = @Original_" + clave, Connection);
            adp.DeleteCommand = new SqlCommand("DELETE FROM [dbo].[" + tabla + "] WHERE [" + clave + "] = @Original_" + clave, Connection);
            foreach (string c in columnas)
            {
                adp.InsertCommand.Parameters.Add(new SqlParameter("@" + c, null) { SourceColumn = c });
                adp.UpdateCommand.Parameters.Add(new SqlParameter("@" + c, null) { SourceColumn = c });
            }
            // The key parameters read the row's Original version, so the WHERE clause targets the
            // stored row even if the key was changed in memory.
            adp.UpdateCommand.Parameters.Add(new SqlParameter("@Original_" + clave, null) { SourceColumn = clave, SourceVersion = DataRowVersion.Original });
            adp.DeleteCommand.Parameters.Add(new SqlParameter("@Original_" + clave, null) { SourceColumn = clave, SourceVersion = DataRowVersion.Original });
            // FirstReturnedRecord copies the row selected after the insert back into the DataRow,
            // replacing its negative temporary id with the one the database assigned.
            adp.InsertCommand.UpdatedRowSource = UpdateRowSource.FirstReturnedRecord;
            return adp;
        }

        protected int Fill(DataTable dt)
        {
            // With ClearBeforeFill true, the default, existing rows are dropped first; otherwise
            // Fill merges incoming rows into those already present by primary key.
            if (ClearBeforeFill)
                dt.Clear();
            return Adapter(dt).Fill(dt);
        }

        protected int Update(DataTable dt)
        {
            return Adapter(dt).Update(dt);
        }
    }

    /// <summary>
    /// The typed overloads only narrow the argument type, and Update saves just this adapter's
    /// table of the given DataSet.
    /// </summary>
    public class BA_EmpresaTableAdapter : TablaAdapter
    {
        public BA_EmpresaTableAdapter() : base("BA_Empresa") { }
        public int Fill(Diccionario_000110_026DataSet.BA_EmpresaDataTable dataTable) => base.Fill(dataTable);
        public int Update(Diccionario_000110_026DataSet dataSet) => base.Update(dataSet.BA_Empresa);
    }

    public class BA_UsuarioTableAdapter : TablaAdapter
    {
        public BA_UsuarioTableAdapter() : base("BA_Usuario") { }
        public int Fill(Diccionario_000110_026DataSet.BA_UsuarioDataTable dataTable) => base.Fill(dataTable);
        public int Update(Diccionario_000110_026DataSet dataSet) => base.Update(dataSet.BA_Usuario);
    }
}
