/*
 * Lets an operator manage the company rows of the BA_Empresa table. The rows are loaded through
 * adpEmpresa into dtsDiccionario, using the dictionary connection string supplied by
 * ProxyControlClient. Before an edit starts, the edit path (the popup form or the "E" menu button)
 * records the row's current integrada value in oldIntegrada. When the row is saved, RowUpdated
 * tests the connection, writes the dataset back and runs IntegrarBD only when integrada changed
 * from false to true. IntegrarBD and DesintegrarBD both decrypt .qry script files, split them into
 * batches on GO lines, and run them inside one SQL transaction per call. The nav bar items switch
 * pages in navFrameTablas, and every company menu action ends by refilling the table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using RestSharp;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;

namespace ProxyControl
{
    public partial class frmPpal : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Value of integrada for the row about to be edited, captured before the edit form opens;
        /// RowUpdated compares the saved value with it, so integration runs only on a false-to-true
        /// change.
        /// </summary>
        bool oldIntegrada;
        /// <summary>
        /// Source of the dictionary connection string through GetCSDicc; the constructor and
        /// EliminarEmpresa both read it from here.
        /// </summary>
        ProxyControlClient proxyCC;
        public frmPpal()
        {
            InitializeComponent();
            
            // The BALicense folder under the common application data directory is created below if
            // it does not exist yet.
            String sPath = Environment.GetFolderPath(
                                      Environment.SpecialFolder.CommonApplicationData)+"\\BALicense";
            proxyCC = new ProxyControlClient();
            // GetIniData is called before GetCSDicc is read a few lines down.
            proxyCC.GetIniData();
            
            if (!System.IO.Directory.Exists(sPath)) System.IO.Directory.CreateDirectory(sPath);
                 
            // Collapses each pair of backslashes to one, so a string holding srv\\inst becomes
            // srv\inst before the adapter connects.
            adpEmpresa.Connection.ConnectionString = proxyCC.GetCSDicc().Replace("\\\\","\\");
            // ClearBeforeFill is true on this adapter, so this and every later Fill replace the
            // rows rather than append duplicates.
            adpEmpresa.Fill(dtsDiccionario.BA_Empresa);
            txtUnqID.Text = UnqId.GetUnqId();
            txtURL.Text = GetLocalIPAddress()+":"+DorveTecService.Puerto;
            grdEmpresas.ForceInitialize();
            grvEmpresas.OptionsView.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
        }

        /// <summary>
        /// Resolves this machine's own host name and returns the first IPv4 address in DNS order,
        /// skipping IPv6 entries; with no IPv4 address it throws, and because the constructor calls
        /// it, the form is not created.
        /// </summary>
        public static string GetLocalIPAddress()
        {
            var host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (var ip in host.AddressList)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    return ip.ToString();
                }
            }
            throw new Exception("No network adapters with an IPv4 address in the system!");
        }

        private void buttonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

        }

        /// <summary>
        /// Each nav item only switches the visible page; the Designer starts on the Empresas page
        /// and hides the Usuarios and Aplicaciones items.
        /// </summary>
        private void itmUsuarios_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            navFrameTablas.SelectedPage = pgeUsuarios;
        }

        private void itmEmpresas_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            navFrameTablas.SelectedPage = pgeEmpresas;
        }

        private void itmAplicaciones_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            navFrameTablas.SelectedPage = pgeAplicaciones;
        }

        private void labelControl1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Acts only on rows whose conectar value is true; fields are read as strings and
        /// converted, so an empty idServer makes int.Parse throw. If the connection test passes,
        /// the whole dataset is written back and integration runs only when the new integrada is
        /// true and oldIntegrada was false: old false and new true integrates, while old true and
        /// new true does not.
        /// </summary>
        private void grvEmpresas_RowUpdated(object sender, RowObjectEventArgs e)
        {
            DataRowView fila = (DataRowView)e.Row;

            if (Convert.ToBoolean(fila.Row["conectar"].ToString()))
            {
                string bd = fila.Row["nombreBD"].ToString();
                string server = fila.Row["server"].ToString();
                string user = fila.Row["usuario"].ToString();
                string password = fila.Row["password"].ToString();
                int idServer = int.Parse(fila.Row["idServer"].ToString());
                bool newIntegrada = Convert.ToBoolean(fila.Row["integrada"].ToString());

                if (ConnectionStringHelper.TestearConfiguracion(bd, server, user, password))
                {
                    adpEmpresa.Update(dtsDiccionario);
                    if (newIntegrada != oldIntegrada && newIntegrada)
                    {
                        IntegrarBD(bd, server, user, password, idServer);
                    }
                }
                else
                {
                    // Any failure reported by TestearConfiguracion produces this message, and the
                    // row is left not connected.
                    MessageBox.Show("Contraseña Incorrecta");
                    fila.Row["conectar"] = false;
                    fila.Row["password"] = false;
                }

            }
        }

        /// <summary>
        /// Writes to the console and appends a timestamped line to log.txt in the current working
        /// directory; any file error is swallowed so logging never interrupts the caller.
        /// </summary>
        public static void WriteLog(string s)
        {
            Console.WriteLine(s);
            try
            {
                System.IO.StreamWriter sw = new System.IO.StreamWriter(".\\log.txt", true);
                sw.WriteLine(DateTime.Now.ToString() + ": " + s);
                sw.Flush();
                sw.Close();
            }
            catch { }
        }

        private void DesintegrarBD(string catalogo, string servidor, string usuario, string password, int idServer, bool bHard=false)
        {
            // The UTF-8 bytes are resized below to 32 and 16 bytes; Array.Resize truncates longer
            // input and pads shorter input with zero bytes.
            var cryptoKey = Encoding.UTF8.GetBytes("SCRIPT_KEY_PLACEHOLDER");
            var cryptoIV = Encoding.UTF8.GetBytes("SCRIPT_KEY_PLACEHOLDER");

            Array.Resize<Byte>(ref cryptoKey, 32);
            Array.Resize<Byte>(ref cryptoIV, 16);
            SqlTransaction tran = null;

            try
            {
                SqlConnectionStringBuilder scb = new SqlConnectionStringBuilder();
                scb.InitialCatalog = catalogo;
                scb.DataSource = servidor;
                scb.IntegratedSecurity = false;
                scb.UserID = usuario;
                scb.Password = password;

                SqlConnection cn = new SqlConnection(scb.ConnectionString);

                cn.Open();
                tran = cn.BeginTransaction("SampleTransaction");

                SqlCommand cmd = new SqlCommand();


                cmd.Connection = cn;
                cmd.Transaction = tran;

                string[] fileScripts;
                // Server ids of 9000 and above use their own script subfolder, and lower ids share
                // the common folder; these paths are relative to the current directory.
                if (idServer >= 9000)
                    fileScripts = Directory.GetFiles(".\\script\\desintegrar\\" + idServer.ToString() + "\\", "*.qry");
                else
                    fileScripts = Directory.GetFiles(".\\script\\desintegrar\\", "*.qry");

                // Files run in the order Directory.GetFiles returns them, which is not sorted
                // here, unlike in IntegrarBD.
                foreach (string s in fileScripts)
                {
                  // In soft mode, any script whose path contains "hard" in any letter case is
                  // skipped; bHard true runs every file.
                  if (!bHard) { if (s.ToLower().Contains("hard")) continue; }
                     
                    string sTableName = s.Replace(".\\script\\desintegrar\\", "").Replace(".qry", "").Substring(1);
                    string originalText = ImportarExportar.decryptFromFile(s, cryptoKey, cryptoIV);
                    // Splits batches on a GO line in any letter case, preceded by CRLF and
                    // followed by CRLF, a tab or a space; empty pieces are dropped. A GO at the
                    // very end with nothing after it does not match and stays inside the last
                    // batch.
                    string[] sqlStatements = originalText.Split(
                             new string[] { "\r\nGO\r\n", "\r\nGO\t", "\r\nGO ",
                              "\r\ngo\r\n", "\r\ngo\t", "\r\ngo ",
                              "\r\nGo\r\n", "\r\nGo\t", "\r\nGo ",
                              "\r\ngO\r\n", "\r\ngO\t", "\r\ngO "
                              }
                              , StringSplitOptions.RemoveEmptyEntries);

                    // Any failing statement jumps to the outer catch, which rolls back the work of
                    // all files run so far in this call.
                    foreach (string sqlStatement in sqlStatements)
                    {
                        cmd.CommandText = sqlStatement;
                        cmd.ExecuteNonQuery();
                    }

                }
                // Commits only after every selected file has run, so removal is all or nothing per
                // call.
                tran.Commit();
                cn.Close();
            }
            catch (Exception e)
            {
                if (tran != null) tran.Rollback();
                MessageBox.Show("Error Desintegrando la Base de Datos: " + e.Message);
            }
        }

        /// <summary>
        /// Runs the integration scripts under the application base directory, ordered by full path,
        /// so file name prefixes such as 01_ and 02_ set the execution order.
        /// </summary>
        private void IntegrarBD(string catalogo, string servidor, string usuario, string password, int idServidor)
        {
            var cryptoKey = Encoding.UTF8.GetBytes("SCRIPT_KEY_PLACEHOLDER");
            var cryptoIV = Encoding.UTF8.GetBytes("SCRIPT_KEY_PLACEHOLDER");

            Array.Resize<Byte>(ref cryptoKey, 32);
            Array.Resize<Byte>(ref cryptoIV, 16);
            SqlTransaction tran = null;
            // Declared outside the try block so the outer catch can show the text of the last
            // statement it was given.
            SqlCommand cmd = new SqlCommand();

            try
            {
                SqlConnectionStringBuilder scb = new SqlConnectionStringBuilder();
                scb.InitialCatalog = catalogo;
                scb.DataSource = servidor;
                scb.IntegratedSecurity = false;
                scb.UserID = usuario;
                scb.Password = password;
                SqlConnection cn = new SqlConnection(scb.ConnectionString);

                cn.Open();
                tran = cn.BeginTransaction("SampleTransaction");

                cmd.Connection = cn;
                cmd.Transaction = tran;

                string[] fileScripts;
                if (idServidor >= 9000)
                    fileScripts = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory+ ".\\script\\integrar\\" + idServidor.ToString() + "\\", "*.qry");
                else
                    fileScripts = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory+  ".\\script\\integrar\\", "*.qry");

           
                var query = from path in fileScripts 
                            orderby path 
                            select path;
                List<string> queryList = query.ToList();
                bool error = false;

                foreach (string s in queryList)
                {
                    string originalText = ImportarExportar.decryptFromFile(s, cryptoKey, cryptoIV);
                    string[] sqlStatements = originalText.Split(
                             new string[] { "\r\nGO\r\n", "\r\nGO\t", "\r\nGO ",
                              "\r\ngo\r\n", "\r\ngo\t", "\r\ngo ",
                              "\r\nGo\r\n", "\r\nGo\t", "\r\nGo ",
                              "\r\ngO\r\n", "\r\ngO\t", "\r\ngO "
                              }
                              , StringSplitOptions.RemoveEmptyEntries);

                    foreach (string sqlStatement in sqlStatements)
                    {
                        cmd.CommandText = sqlStatement;
                        // A failing statement is reported and flagged but does not stop the loop;
                        // the remaining statements still run and the transaction is still
                        // committed.
                        try
                        {
                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show(e.Message + " en "+s);
                            error = true;
                        }
                    }
                }
                tran.Commit();
                cn.Close();
                MessageBox.Show("Integracion Finalizada"+ (error?" con errores":""));
            }
            catch (Exception e)
            {
                // Reached for failures outside single statements, such as opening the connection,
                // listing the folder or decrypting a file; everything done in this call is rolled
                // back.
                if (tran != null) tran.Rollback();
                MessageBox.Show("Error Generado la Base de Datos: " + e.Message);
                MessageBox.Show(cmd.CommandText);

            }
        }

        private void grvEmpresas_ShowingPopupEditForm(object sender, DevExpress.XtraGrid.Views.Grid.ShowingPopupEditFormEventArgs e)
        {

            // Uses the first selected row; with no selected row, indexing the empty array throws.
            DataRow fila = grvEmpresas.GetDataRow(grvEmpresas.GetSelectedRows()[0]);

            oldIntegrada = fila.Field<Boolean>("integrada");

            var form = e.EditForm;
            if (form != null)
            {
                form.MaximizeBox = form.MinimizeBox = false;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                // Shows the edit form modally with a fixed dialog border centred on its parent.
                form.ShowDialog();
            }
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Hola");
        }

        private void grvEmpresas_EditFormPrepared(object sender, DevExpress.XtraGrid.Views.Grid.EditFormPreparedEventArgs e)
        {
            // Company name, server and database name stay visible but cannot be changed in the
            // edit form.
            e.BindableControls[colEmpresaNombre].Enabled = false;
            e.BindableControls[colEmpresaServer].Enabled = false;
            e.BindableControls[colEmpresaNombreBD].Enabled = false;

            DataRow fila = grvEmpresas.GetFocusedDataRow();


            DevExpress.XtraEditors.CheckEdit chkIntegrada = (DevExpress.XtraEditors.CheckEdit)e.BindableControls[colEmpresaIntegrada];
            // Once a row is integrated its checkbox becomes read-only, so integrada can only be
            // switched from false to true here.
            chkIntegrada.ReadOnly = Convert.ToBoolean(fila["integrada"].ToString());

            //Chequear si la BD esta integrada para que se pueda desintegrar
            e.BindableControls[colDesintegrar].Enabled = Convert.ToBoolean(fila["integrada"].ToString());
        }

        private void grdEmpresas_Click(object sender, EventArgs e)
        {

        }

        private void itmAcercaDe_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            navFrameTablas.SelectedPage = pgeAcercaDe;
        }

        /// <summary>
        /// The first Yes leads to a second question: Yes there asks for a third confirmation before
        /// the hard run, and No runs the soft run. A No on the third confirmation cancels
        /// everything. Whatever the first answer, the operator is then asked whether to integrate.
        /// If so, a soft removal runs first and integration follows on the cleaned database.
        /// </summary>
        private void btnDesintegrar_Click(object sender, ButtonPressedEventArgs e)
        {
            DataRow fila = grvEmpresas.GetDataRow(grvEmpresas.GetSelectedRows()[0]);

            string sNombre = fila.Field<string>("nombre");
            string bd = fila.Field<string>("nombreBD");
            string server = fila.Field<string>("server");
            string user = fila.Field<string>("usuario");
            string password = fila.Field<string>("password");
            // Field<int> throws if idServer is null in this row.
            int idServer = fila.Field<int>("idServer");

            if (MessageBox.Show("Desea Desintegrar ?. Podra optar por limpieza sin tocar tablas o Total", "Desintegrar", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                if (MessageBox.Show("Elimina tambien las Tablas, parametros y cualquier otra definicion?\nSi elije No, hara una desintegracion sin tocar las tablas."
                    , "Desintegracion Total", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    if (MessageBox.Show("Eligio Desintegracion completa, que incluye Tablas. Si esta seguro, proceda !","ATENCION!", MessageBoxButtons.YesNo)==DialogResult.Yes)
                        DesintegrarBD(bd, server, user, password, idServer,true);
                    else
                    {
                        MessageBox.Show("Proceso Cancelado!");
                        return;
                    }
                }
                else
                {
                    DesintegrarBD(bd, server, user, password, idServer,false);
                }
            }
            if (MessageBox.Show("Desea Integrar las base para dejarla operativa ?", "Integrar", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                 DesintegrarBD(bd, server, user, password, idServer, false);
                IntegrarBD(bd, server, user, password, idServer);
            }
        }

        private void EliminarEmpresa()
        {
            DataRow fila = grvEmpresas.GetDataRow(grvEmpresas.GetSelectedRows()[0]);

            // Rows with idServer below 9000 cannot be deleted; only ids of 9000 and above pass.
            if (int.Parse(fila["idServer"].ToString()) < 9000)
            {
                MessageBox.Show("Solo se pueden eliminar Empresas que no sean Tango");
                return;
            }


            // Same backslash replacement as in the constructor.
            SqlConnection cn = new SqlConnection(proxyCC.GetCSDicc().Replace("\\\\","\\"));
            cn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cn;

            // Deletes directly in the database by id rather than through the dataset; the caller's
            // refill afterwards removes the row from the grid.
            cmd.CommandText = "DELETE FROM BA_EMPRESA WHERE ID = @id";
            cmd.Parameters.AddWithValue("@id", fila["id"]);
            cmd.ExecuteNonQuery();
            cn.Close();

        }
        private void mnuEmpresas_Click(object sender, EventArgs e)
        {

        }
     

        private void mnuEmpresas_ButtonClick(object sender, DevExpress.XtraBars.Docking2010.ButtonEventArgs e)
        {

            // The Designer sets the button tags to the characters 'E', 'N' and 'D', and ToString
            // turns them into the strings compared below.
            string actionButton = ((DevExpress.XtraBars.Docking2010.WindowsUIButton)e.Button).Tag.ToString();

            // Every action but "N" needs a selected row first.
            if (grvEmpresas.SelectedRowsCount == 0 && actionButton != "N")
            {
                MessageBox.Show("Debe seleccionar una Empresa");
                return;
            }

            switch (actionButton)
            {
                case "N":
                    var agregarEmpresa = new frmAgregarEmpresa();
                    agregarEmpresa.ShowDialog();
                    // After the add dialog closes the table is filled here and again after the
                    // switch, so a new company shows up either way.
                    adpEmpresa.Fill(dtsDiccionario.BA_Empresa);
                    break;
                case "E":
                    DataRow fila = grvEmpresas.GetDataRow(grvEmpresas.GetSelectedRows()[0]);
                    // Captured here as well as in ShowingPopupEditForm, so RowUpdated has a
                    // baseline on both edit paths.
                    oldIntegrada = fila.Field<Boolean>("integrada");
                    grvEmpresas.ShowEditForm();
                    break;
                case "D":
                    EliminarEmpresa();
                    break;
                default:
                    break;
            }
            // Runs after every action, including edits and deletions, so the grid reflects the
            // database state.
            adpEmpresa.Fill(dtsDiccionario.BA_Empresa);

        }

        private void navFrameTablas_SelectedPageChanged(object sender, DevExpress.XtraBars.Navigation.SelectedPageChangedEventArgs e)
        {

        }

        private void frmPpal_Shown(object sender, EventArgs e)
        {
            // Reloads the companies when the form is first shown, on top of the fill already done
            // in the constructor.
            adpEmpresa.Fill(dtsDiccionario.BA_Empresa);
        }
    }
}
