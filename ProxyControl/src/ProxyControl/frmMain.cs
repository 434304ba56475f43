/*
 * Keeps the app in the system tray, starts a DorveTecService in the constructor, and on first show
 * gets the dictionary credentials from ProxyControlClient, prompting when the stored password is
 * empty. It tests the connection, saves the settings through SetIniData and runs the encrypted
 * init scripts. Closing the window only hides it to the tray unless one of the exit handlers has
 * set salir first. A timer asks the local proxy to refresh licenses, first after 3 minutes and
 * then every 15 minutes. Buttons copy enabled companies into BA_Empresa and replace the stored
 * dictionary credentials.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using EltaRix;

namespace ProxyControl
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Reads and writes the ini settings and supplies the dictionary connection string used by
        /// InitDB and actualizarEmpresas.
        /// </summary>
        ProxyControlClient proxyCC;
        /// <summary>
        /// Cached settings; each save replaces it with the object SetIniData returns.
        /// </summary>
        TangoIniData iniData ;
        /// <summary>
        /// Checked by frmMain_FormClosing: while false, closing hides the form instead of closing
        /// it; only the exit paths set it true.
        /// </summary>
        private bool salir = false;
        /// <summary>
        /// Created and started in the constructor; the two exit handlers call StopServer and
        /// Dispose on it.
        /// </summary>
        private DorveTecService myServ;
        public frmMain()
        {


            ProxyLog.Log("Iniciando ProxyLog");
            InitializeComponent();

            ProxyLog.Log("ProxyClient ProxyLog");

            proxyCC = new ProxyControlClient();
            ProxyLog.Log("GetIniData");
            iniData = proxyCC.GetIniData();

            myServ = new DorveTecService();

            string[] sargs = new string[] { };
            // Runs the service with an empty argument array before the form is ever shown.
            myServ.Process(sargs);
        }


        private void frmMain_Load(object sender, EventArgs e)
        {
            timUpdLicencias.Enabled = true;
            // The timer is already enabled, so the first tick comes after 180000 ms;
            // timUpdLicencias_Tick then switches to 900000 ms.
            timUpdLicencias.Interval = 180000; // 3 minutos
        }
        /// <summary>
        /// Reads each *.qry file in .\script\init\, decrypts it with keyb and ivb, splits it into
        /// batches and runs each batch on one open dictionary connection. The first exception stops
        /// the remaining batches and files and is shown in a message box.
        /// </summary>
        private void InitDB()
        {
            byte[] keyb = System.Text.Encoding.UTF8.GetBytes("<SCRIPT_KEY>");
            byte[] ivb = System.Text.Encoding.UTF8.GetBytes("<SCRIPT_KEY>");
            // Resize truncates the bytes, or pads them with zeros, to exactly 32 for the key and
            // 16 for the IV.
            Array.Resize(ref keyb, 32);
            Array.Resize(ref ivb, 16);

            var appData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\BALicense";

            // VerificarPassDicc returns OK, so as shown this never returns early.
            if (VerificarPassDicc(appData) == DialogResult.Cancel) return;

            Directory.CreateDirectory(appData);
            try
            {
                SqlConnection cn = new SqlConnection(proxyCC.GetCSDicc());
                cn.Open();
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                // Files run in whatever order GetFiles returns them.
                var files = Directory.GetFiles(@".\script\init\", "*.qry");
                foreach (var file in files)
                {
                    // Lets the window repaint and the progress panel animate between files.
                    Application.DoEvents();
                    var version = file.Replace(@".\script\init\", string.Empty).Replace(".qry", string.Empty).Substring(1);
                    var data = ImportarExportar.decryptFromFile(file, keyb, ivb);
                    // GO is a batch separator for client tools, not T-SQL, so ExecuteNonQuery
                    // can't run it; the text is split on "\r\nGO\r\n". For example "A\r\nGO\r\nB"
                    // gives "A" and "B", and RemoveEmptyEntries drops empty pieces.
                    var sqlSentences = data.Split(new string[] { "\r\nGO\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var sql in sqlSentences)
                    {
                        cmd.CommandText = sql;
                        cmd.ExecuteNonQuery();
                    }
                }
                cn.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show("Error Generando la Base de Datos: " + e.Message);
            }
        }

        /// <summary>
        /// Returns OK whatever the argument, so InitDB always proceeds.
        /// </summary>
        private DialogResult VerificarPassDicc(string appData)
        {
            return DialogResult.OK;
        }



        private void frmMain_Resize(object sender, EventArgs e)
        {
            // Minimizing hides the window entirely, so it can be brought back only through the
            // tray icon, which is shown again.
            if (FormWindowState.Minimized == this.WindowState)
            {
                ntyTry.Visible = true;
                this.Hide();
            }
            else if (this.WindowState == FormWindowState.Normal && this.Visible)
            {
                ntyTry.Visible = false;

            }
        }

        /// <summary>
        /// Cancelling the close keeps the form alive behind the tray icon; only after salir is set
        /// does the close go through.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.salir == false)//si salir es falso cancelo el evento y quito  
            {
                e.Cancel = true;
                ntyTry.Visible = true;
                this.Hide();
            }
            else //si salir es true cierro el formulario  
            {
                e.Cancel = false;
            }


        }

        private void itmVer_Click(object sender, EventArgs e)
        {
            this.Show();
        }

        private void itmSalir_Click(object sender, EventArgs e)
        {
            // salir must be set before Close, otherwise FormClosing cancels the close and just
            // hides the form.
            this.salir = true;
            this.Close();
            this.myServ.StopServer();
            this.myServ.Dispose();
            Application.Exit();
        }

        private void ntyTry_DoubleClick(object sender, EventArgs e)
        {
            this.Show();
        }

        private void btnActualizarLicencia_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Pide al proxy que vuelva a traer las licencias (/proxy/update); con mostrarNotificacion
        /// muestra su respuesta en el globo del icono de la bandeja.
        /// </summary>
        private void ActualizarLicencias(bool mostrarNotificacion)
        {
            string mensaje;
            ToolTipIcon icono = ToolTipIcon.Info;
            try
            {
                // Talks to the proxy on the loopback address, on the port held in
                // DorveTecService.Puerto.
                RestClient client = new RestClient("http://127.0.0.1:" + DorveTecService.Puerto);
                RestRequest request = new RestRequest("/proxy/update", Method.POST);
                // The same id value goes both in the x-id header and in the JSON body.
                request.AddHeader("x-id", UnqId.GetUnqId());
                request.AddJsonBody(new { unqId = UnqId.GetUnqId() });
                IRestResponse response = client.Execute(request);
                // A non-200 status is thrown so that it lands in the catch below and is reported
                // with the Error icon.
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                    throw new Exception("El proxy no responde: " + response.StatusCode + " " + response.ErrorMessage);
                ProxyResponse pr = JsonConvert.DeserializeObject<ProxyResponse>(response.Content);
                // A null data field also throws here and is caught, so the message becomes the
                // exception text.
                mensaje = pr.data.ToString();
            }
            catch (Exception ex)
            {
                mensaje = ex.Message;
                icono = ToolTipIcon.Error;
            }
            // The timer passes false, so scheduled refreshes never show a balloon, including when
            // they fail.
            if (mostrarNotificacion)
            {
                ntyTry.BalloonTipTitle = "Actualizar Licencias";
                ntyTry.BalloonTipText = mensaje;
                ntyTry.BalloonTipIcon = icono;
                ntyTry.ShowBalloonTip(5000);
            }
        }

        private void btnCerrar_Click(object sender, EventArgs e)
        {
            // Same exit sequence as itmSalir_Click.
            this.salir = true;
            this.Close();
            this.myServ.StopServer();
            this.myServ.Dispose();
            Application.Exit();
        }

        private void btnAdmin_Click(object sender, EventArgs e)
        {
            try
            {
                // actualizarEmpresas catches its own errors, so frmPpal opens even when the sync
                // fails.
                this.actualizarEmpresas();

                frmPpal frmPpal = new frmPpal();
                frmPpal.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Builds a modal dialog with two text boxes, the second masked with '*'. The ref values
        /// seed the boxes and are overwritten with the boxes' text whether the user presses OK or
        /// Cancel.
        /// </summary>
        public static DialogResult InputBox(string title, string promptText, ref string value1, ref string value2)
        {
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            TextBox textBox2 = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = promptText;
            textBox.Text = value1;
            textBox2.Text = value2;

            textBox2.PasswordChar = '*';
            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancelar";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            label.SetBounds(9, 20, 372, 13);
            textBox.SetBounds(12, 36, 372, 20);
            textBox2.SetBounds(12, 66, 372, 20);
            buttonOk.SetBounds(228, 92, 75, 23);
            buttonCancel.SetBounds(309, 92, 75, 23);

            label.AutoSize = true;
            textBox.Anchor = textBox.Anchor | AnchorStyles.Right;
            textBox2.Anchor = textBox.Anchor | AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            form.ClientSize = new Size(396, 157);
            form.Controls.AddRange(new Control[] { label, textBox, textBox2, buttonOk, buttonCancel });
            // Width is the larger of 300 and label.Right + 10; for example a label ending at 381
            // gives 391.
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            DialogResult dialogResult = form.ShowDialog();
            value1 = textBox.Text;
            value2 = textBox2.Text;
            form.Dispose();
            return dialogResult;
        }

      

        private void frmMain_Shown(object sender, EventArgs e)
        {
            // Moving the panel to the corner covers the form while loading; it is hidden only at
            // the end of the successful path.
            prgCargando.Top = 0;
            prgCargando.Left = 0;

            string clPass = "";

            iniData = proxyCC.GetIniData();


            DialogResult boton = DialogResult.None;
            string sUser = iniData.UserName;

            // The prompt appears only when the stored password is empty; otherwise boton stays
            // None and the Cancel check below does nothing.
            if (iniData.Password == "")
            {
                boton = InputBox("Clave del Diccionario", "Por favor ingrese la constraseña para el usuario: ", ref sUser, ref clPass);
                iniData.Password = clPass;
                iniData.UserName = sUser;
            }

            if (boton == DialogResult.Cancel)
            {
                // salir is set so that Close is not turned into a hide by FormClosing.
                this.salir = true;
                this.Close();
                return;
            }

            SqlConnectionStringBuilder conn = new SqlConnectionStringBuilder();


            iniData.UserName = sUser;
            // SqlConnectionStringBuilder setters reject null values, so a missing ini field lands
            // in this catch.
            try
            {
                conn.InitialCatalog = iniData.DataBaseName;
                conn.Password = iniData.Password;
                conn.DataSource = iniData.ServerName;
                conn.UserID = iniData.UserName;
            }
            catch (Exception)
            {
                MessageBox.Show("No se pudo recuperar la información desde el Servidor Tango. Esta aplicación no puede continuar.");
                Application.Exit();
                return;
            }

            // On failure the method returns with the progress panel still visible and the entered
            // credentials not saved.
            if (!ConnectionStringHelper.TestearConfiguracion(conn.ConnectionString))
            {
                MessageBox.Show("No se ha podido conectar con el servidor, verifique los datos ingresados");
                return;
            }

           



            // Credentials are saved only after the connection test passes, and the returned object
            // replaces the cached one.
            this.iniData = proxyCC.SetIniData(iniData);
            Application.DoEvents();
            // InitDB gets its connection from proxyCC.GetCSDicc() and runs after SetIniData has
            // stored the tested credentials.
            InitDB();
            prgCargando.Visible = false;
        }

        private void btnActualizarEmpresas_Click(object sender, EventArgs e)
        {
            // actualizarEmpresas also returns 0 after showing its own error, so a failure is
            // followed by the "no bases" message.
            int c = this.actualizarEmpresas();
            if (c > 0)
                MessageBox.Show("Se sincronizaron " + c.ToString() + " bases");
            else
                MessageBox.Show("No encontramos bases para sincronizar");
        }

        /// <summary>
        /// Inserts into BA_Empresa each enabled MSSQL company from empresa whose Server row has
        /// DBMS = 'S', with conectar and integrada set to 0. Databases whose NombreBD already
        /// exists in BA_Empresa are skipped, so a second run inserts nothing. Returns the
        /// affected-row count, or 0 after showing the message of any exception.
        /// </summary>
        private int actualizarEmpresas()
        {


            try
            {
                string sql = @"INSERT INTO [dbo].[BA_Empresa] (nombre,conectar,integrada,nombreBD,idServer,server,usuario)
	                        select  e.NombreEmpresa,0,0,e.NombreBD,e.IDServer, s.NombreServer, e.UsuarioBD
	                        from empresa e
	                        inner join Server s ON e.IDServer = s.IDServer
	                        where Habilita = 'S' AND e.TipoBD = 'MSSQL' AND s.DBMS = 'S' AND NombreBD NOT IN (select nombreBD FROM ba_empresa)";

                var appData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\BALicense";

               if (!Directory.Exists(appData))
                    Directory.CreateDirectory(appData);

                SqlConnection cn = new SqlConnection(proxyCC.GetCSDicc());
                cn.Open();
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandText = sql;
                int retorno = cmd.ExecuteNonQuery();
                cn.Close();

                return retorno;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }


        }

        private void btnSetPasswordDiccionario_Click(object sender, EventArgs e)
        {
            var appData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\BALicense";

            if (!Directory.Exists(appData))
                Directory.CreateDirectory(appData);

            string pass = "";
            string user = "user";
            // Starts with user "user" and an empty password. Unlike frmMain_Shown, the values are
            // saved on OK without a connection test.
            if (InputBox("Contraseña del Diccionario", "Ingrese la contraseña del diccionario de Tango", ref user, ref pass) == DialogResult.OK)
            {
                this.iniData.Password = pass;
                this.iniData.UserName = user;
                this.iniData = proxyCC.SetIniData(this.iniData);
            }
        }

        private void btnRegistro_Click(object sender, EventArgs e)
        {
        }

        private void btnInfo_Click(object sender, EventArgs e)
        {
        }

        private void itmActLicencias_Click(object sender, EventArgs e)
        {
            ActualizarLicencias(true);

        }

        private void timUpdLicencias_Tick(object sender, EventArgs e)
        {

            // True only on the first tick (interval 180000); the timer is restarted with 900000
            // ms, so later ticks come every 15 minutes.
            if (this.timUpdLicencias.Interval != 900000)
            {
                this.timUpdLicencias.Enabled = false;
                this.timUpdLicencias.Interval = 900000;
                this.timUpdLicencias.Enabled = true;
            }
            ActualizarLicencias(false);
        }

        private void btnLiberarPuestos_Click(object sender, EventArgs e)
        {
        }

        private void btnMatarPuestos_Click(object sender, EventArgs e)
        {
        }

        private void btnVersion_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Version de ProxyControl 3.4");
        }
    }
}
