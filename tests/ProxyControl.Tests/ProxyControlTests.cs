/*
 * Drives the tray form frmMain and the companies administrator frmPpal through one session, each
 * test a step that starts from the state the earlier ones left. Every action goes through Ui.Run,
 * which runs it on the UI thread, records each MessageBox text in Ui.Mensajes and hands any other
 * modal form to the callback passed as its second argument. The forms live in the static fields
 * principal and ppal, so the steps depend on the name order PorNombre imposes, which two-digit
 * numbers keep right. Private fields and handlers are reached by reflection through Ui.Campo and
 * Ui.Metodo.
 */
extern alias eltarix;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using ProxyControl;
using Xunit;

/// <summary>
/// ProxyControl used as a person uses it, one session from the first start to Salir: each test is
/// one job of the tray application and the companies administrator.
/// </summary>
[TestCaseOrderer("PorNombre", "ProxyControl.Tests")]
public class ProxyControlTests
{
    /// <summary>
    /// The dictionary password the session logs in with; Paso01 saves it and Paso02 ends by
    /// restoring it.
    /// </summary>
    const string Clave = "Axoft.2024";
    /// <summary>
    /// Paso01 and Paso13 delete files from this folder before creating frmMain, so that it starts
    /// at the password prompt.
    /// </summary>
    static readonly string carpeta = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BALicense");
    /// <summary>
    /// Created in Paso01, shared by the later steps, and disposed by Paso12.
    /// </summary>
    static frmMain principal;
    /// <summary>
    /// Opened in Paso05 and closed in Paso09; the grid helpers below read it.
    /// </summary>
    static frmPpal ppal;

    /// <summary>
    /// The field is read by name and PerformClick is called dynamically, so the same helper serves
    /// Button fields and ToolStripMenuItem fields.
    /// </summary>
    static void Click(object form, string control) => Ui.Campo<dynamic>(form, control).PerformClick();

    // The InputBox: user and password boxes, then OK (or Cancel when password is null).
    static Action<Form> Responder(string usuario, string password) => f =>
    {
        // The first two TextBoxes in Controls order are taken as user and password, so the
        // InputBox must keep that order.
        TextBox[] cajas = f.Controls.OfType<TextBox>().ToArray();
        cajas[0].Text = usuario;
        // The user box is filled even when cancelling; Paso02 and Paso13 cancel this way.
        if (password == null) { ((Button)f.CancelButton).PerformClick(); return; }
        cajas[1].Text = password;
        ((Button)f.AcceptButton).PerformClick();
    };

    /// <summary>
    /// Returns null while nothing answers or the request fails with a WebException; Paso01 polls on
    /// that and Paso12 checks it.
    /// </summary>
    static string ProxyPing(string hostPuerto)
    {
        try { return new WebClient().UploadString("http://" + hostPuerto + "/proxy/getping", ""); }
        catch (WebException) { return null; }
    }

    /// <summary>
    /// grdEmpresas is a container, and the grid is its first DataGridView child. If the name is not
    /// found, indexing [0] throws.
    /// </summary>
    static DataGridView Grilla => ppal.Controls.Find("grdEmpresas", true)[0].Controls.OfType<DataGridView>().First();
    /// <summary>
    /// Looks up rows in the administrator's private dataset. More than one row can share a nombreBD
    /// once Paso05 has added a company.
    /// </summary>
    static DataRow[] Empresas(string nombreBD) => Ui.Campo<Diccionario_000110_026DataSet>(ppal, "dtsDiccionario").BA_Empresa.Select("nombreBD = '" + nombreBD + "'");

    static void Seleccionar(string nombreBD)
    {
        // Takes the first row bound to that database name. CurrentCell must be a visible cell,
        // otherwise DataGridView throws.
        DataGridViewRow fila = Grilla.Rows.Cast<DataGridViewRow>().First(r => ((DataRowView)r.DataBoundItem).Row["nombreBD"].ToString() == nombreBD);
        Grilla.CurrentCell = fila.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
        fila.Selected = true;
    }

    static void Panel(string boton)
    {
        // The button is matched by its caption among the mnuEmpresas buttons.
        ppal.Controls.Find("mnuEmpresas", true)[0].Controls.OfType<Button>().First(b => b.Text == boton).PerformClick();
    }

    // The grid's edit form: sets Conectada / Integrada / Password, then Update.
    static Action<Form> Editar(bool conectada, bool integrada, string password) => f =>
    {
        Control Editor(string rotulo)
        {
            // Each editor must come directly after its label in the form's Controls collection,
            // because the next control in that collection is returned.
            Control label = f.Controls.Cast<Control>().First(c => c is Label && c.Text == rotulo);
            return f.Controls[f.Controls.IndexOf(label) + 1];
        }
        ((dynamic)Editor("Conectada:")).Checked = conectada;
        ((dynamic)Editor("Integrada:")).Checked = integrada;
        Editor("Password:").Text = password;
        f.Controls.OfType<Button>().First(b => b.Text == "Update").PerformClick();
    };

    [Fact]
    public void Paso01_FirstStartAsksThePassword_RefusesAWrongOne_SavesTheRightOne()
    {
        // File.Delete does nothing if a file is missing, though the folder itself must exist.
        File.Delete(Path.Combine(carpeta, "pdicc.dat"));
        File.Delete(Path.Combine(carpeta, "puser.dat"));
        // The first attempt uses an empty password. It must report the connection failure and
        // leave the stored password empty.
        Ui.Run(() => { principal = new frmMain(); principal.Show(); }, Responder("axoft", ""));
        Assert.Equal(new[] { "No se ha podido conectar con el servidor, verifique los datos ingresados" }, Ui.Mensajes);
        Assert.Equal("", new ProxyControlClient().GetIniData().Password);

        // The prompt is raised again by invoking the Shown handler by reflection on the same form,
        // rather than by creating a new one.
        Ui.Run(() => Ui.Metodo(principal, "frmMain_Shown", principal, EventArgs.Empty), Responder("axoft", Clave));
        Assert.Empty(Ui.Mensajes);
        Assert.Equal(Clave, new ProxyControlClient().GetIniData().Password);
        Assert.Contains("Initial Catalog=DICCIONARIO", new ProxyControlClient().GetCSDicc());
        Assert.False(Ui.Campo<Control>(principal, "prgCargando").Visible);
        string proxy = "127.0.0.1:" + eltarix::DorveTecService.Puerto;
        // Polls up to 50 times at 100 ms, about 5 s, for the proxy to start answering on the port
        // that DorveTecService.Puerto exposes.
        for (int i = 0; i < 50 && ProxyPing(proxy) == null; i++)
            System.Threading.Thread.Sleep(100);
        Assert.Contains("\"code\":\"200\"", ProxyPing(proxy));
    }

    [Fact]
    public void Paso02_EstablecerContrasenia_StoresOnOk_KeepsOnCancel()
    {
        // Cancel must leave the saved password unchanged; OK on the next call replaces it.
        Ui.Run(() => Click(principal, "btnSetPasswordDiccionario"), Responder("axoft", null));
        Assert.Equal(Clave, new ProxyControlClient().GetIniData().Password);
        Ui.Run(() => Click(principal, "btnSetPasswordDiccionario"), Responder("axoft", "Otra@2025"));
        Assert.Equal("Otra@2025", new ProxyControlClient().GetIniData().Password);
        // Restores Clave so that the later steps connect with it.
        Ui.Run(() => Click(principal, "btnSetPasswordDiccionario"), Responder("axoft", Clave));
        Assert.Equal(Clave, new ProxyControlClient().GetIniData().Password);
    }

    [Fact]
    public void Paso03_ActualizarEmpresas_CopiesTheEnabledMssqlCompaniesOnce()
    {
        Ui.Run(() => Click(principal, "btnActualizarEmpresas"));
        Assert.Equal(new[] { "Se sincronizaron 3 bases" }, Ui.Mensajes);
        // A second sync, from the tray menu item, finds nothing left, which shows the first sync
        // copied all three.
        Ui.Run(() => Click(principal, "itmActEmpresas"));
        Assert.Equal(new[] { "No encontramos bases para sincronizar" }, Ui.Mensajes);
    }

    [Fact]
    public void Paso04_Administrador_OpensTheCompaniesGrid()
    {
        // Starts at -1 so the assert fails if the callback never ran.
        int filas = -1;
        Ui.Run(() => Click(principal, "btnAdmin"), f =>
        {
            // btnAdmin opens the administrator modally, so it reaches this callback. The form is
            // closed here so that Run can return.
            filas = Ui.Campo<Diccionario_000110_026DataSet>(f, "dtsDiccionario").BA_Empresa.Rows.Count;
            f.Close();
        });
        Assert.Equal(3, filas);
    }

    [Fact]
    public void Paso05_Nueva_ChecksEnvironmentNameAndLogin_ThenInsertsTheCompany()
    {
        // Counts the hand-overs. Each refused Aceptar shows a message and leaves the dialog open,
        // so the callback runs once per attempt: nothing chosen, then an empty name, then a bad
        // password, then the right one.
        int paso = 0;
        // No row needs to be selected to add one.
        Ui.Run(() => { ppal = new frmPpal(); ppal.Show(); Grilla.CurrentCell = null; Grilla.ClearSelection(); Panel("Nueva"); }, f =>
        {
            dynamic entorno = Ui.Campo<dynamic>(f, "cmbEntorno");
            switch (paso++)
            {
                case 0: break;
                case 1: entorno.SelectedIndex = 1; Ui.Campo<Control>(f, "txtEmpresa").Text = ""; break;
                case 2:
                    Ui.Campo<Control>(f, "txtEmpresa").Text = "Empresa Nueva";
                    // The server is given in host,port form.
                    Ui.Campo<Control>(f, "txtServidor").Text = "127.0.0.1,14330";
                    Ui.Campo<Control>(f, "txtUsuario").Text = "usuario_ejemplo";
                    Ui.Campo<Control>(f, "txtContrasenia").Text = "mala";
                    break;
                default: Ui.Campo<Control>(f, "txtContrasenia").Text = "Clave.Ejemplo1"; break;
            }
            Click(f, "btnAceptar");
        });
        Assert.Equal(new[] { "Seleccione un Entorno", "Ingrese el nombre de la empresa", "NO SE PUDO CONECTAR CON EL SERVIDOR" }, Ui.Mensajes);
        // The new row shares nombreBD with the synced company, so it is told apart by nombre.
        DataRow nueva = Empresas("empresa_ejemplo_v3").Single(r => (string)r["nombre"] == "Empresa Nueva");
        Assert.Equal(9998, nueva["idServer"]);
    }

    [Fact]
    public void Paso06_Editar_SavesOnlyAWorkingLogin_AndIntegratesANewlyIntegratedCompany()
    {
        // Picks the synced row for empresa_ejemplo_v3 and tells it from the Paso05 row by idServer
        // below 9000.
        DataRow Tango() => Empresas("empresa_ejemplo_v3").Single(r => (int)r["idServer"] < 9000);
        // With the wrong password, a message must appear and the company must stay unconnected.
        Ui.Run(() => { Seleccionar("empresa_ejemplo_v3"); Panel("Editar"); }, Editar(true, true, "mala"));
        Assert.Equal(new[] { "Contraseña Incorrecta" }, Ui.Mensajes);
        Assert.False((bool)Tango()["conectar"]);

        // With the working password, integration runs, and both conectar and integrada must become
        // true.
        Ui.Run(() => { Seleccionar("empresa_ejemplo_v3"); Panel("Editar"); }, Editar(true, true, "Clave.Ejemplo1"));
        Assert.Equal(new[] { "Integracion Finalizada" }, Ui.Mensajes);
        Assert.True((bool)Tango()["conectar"]);
        Assert.True((bool)Tango()["integrada"]);
    }

    [Fact]
    public void Paso07_Eliminar_OnlyCompaniesThatAreNotTango()
    {
        // Clearing the current cell makes Eliminar ask for a selection.
        Ui.Run(() => { Grilla.CurrentCell = null; Grilla.ClearSelection(); Panel("Eliminar"); });
        Assert.Equal(new[] { "Debe seleccionar una Empresa" }, Ui.Mensajes);
        // A synced company is refused, and its row remains.
        Ui.Run(() => { Seleccionar("distribuidora_sur"); Panel("Eliminar"); });
        Assert.Equal(new[] { "Solo se pueden eliminar Empresas que no sean Tango" }, Ui.Mensajes);
        Assert.Single(Empresas("distribuidora_sur"));
        Ui.Run(() =>
        {
            // Empresa Nueva is found by nombre, because its nombreBD is shared. Deleting it must
            // show no message and leave one row.
            DataGridViewRow fila = Grilla.Rows.Cast<DataGridViewRow>().First(r => ((DataRowView)r.DataBoundItem).Row["nombre"].ToString() == "Empresa Nueva");
            Grilla.CurrentCell = fila.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            Panel("Eliminar");
        });
        Assert.Empty(Ui.Mensajes);
        Assert.Single(Empresas("empresa_ejemplo_v3"));
    }

    [Fact]
    public void Paso08_IntegrarButton_AsksThenRunsTheScripts()
    {
        // Botones answers the MessageBoxes in order: Yes to undo the integration, No to dropping
        // tables, and Yes to integrate. The closing notice falls back to OK.
        Ui.Botones.Enqueue(DialogResult.Yes);
        Ui.Botones.Enqueue(DialogResult.No);
        Ui.Botones.Enqueue(DialogResult.Yes);
        Ui.Run(() =>
        {
            Seleccionar("empresa_ejemplo_v3");
            int columna = Grilla.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == "Integrar").Index;
            // CellContentClick has no public trigger, so the protected OnCellContentClick is
            // invoked for the Integrar column of the current row.
            typeof(DataGridView).GetMethod("OnCellContentClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(Grilla, new object[] { new DataGridViewCellEventArgs(columna, Grilla.CurrentRow.Index) });
        });
        Assert.Equal(4, Ui.Mensajes.Count);
        Assert.StartsWith("Desea Desintegrar ?", Ui.Mensajes[0]);
        Assert.StartsWith("Elimina tambien las Tablas", Ui.Mensajes[1]);
        Assert.Equal("Desea Integrar las base para dejarla operativa ?", Ui.Mensajes[2]);
        Assert.Equal("Integracion Finalizada", Ui.Mensajes[3]);
    }

    [Fact]
    public void Paso09_AcercaDe_ShowsThisMachinesIdAndWhereTheProxyListens()
    {
        // The About fields come from the same sources as the tray. txtURL must hold a host:port
        // that answers ProxyPing.
        Assert.Equal(UnqId.GetUnqId(), Ui.Campo<Control>(ppal, "txtUnqID").Text);
        Assert.Contains("\"code\":\"200\"", ProxyPing(Ui.Campo<Control>(ppal, "txtURL").Text));
        // Closes the administrator, which no later step uses.
        Ui.Run(() => ppal.Close());
    }

    [Fact]
    public void Paso10_Version()
    {
        Ui.Run(() => Click(principal, "btnVersion"));
        Assert.Equal(new[] { "Version de ProxyControl 3.4" }, Ui.Mensajes);
    }

    [Fact]
    public void Paso11_Tray_ShowsHidesAndReloadsLicences()
    {
        // The icon shown at start stays in the tray.
        Assert.True(Ui.Campo<NotifyIcon>(principal, "ntyTry").Visible);
        // Xvfb has no window manager to report the minimise, so the form's Resize handler is run by hand.
        Ui.Run(() => { principal.WindowState = FormWindowState.Minimized; Ui.Metodo(principal, "frmMain_Resize", principal, EventArgs.Empty); });
        // Minimising hides the form while the tray icon stays.
        Assert.False(principal.Visible);
        // Restoring the window hides the icon; closing or minimising it again shows the icon.
        Ui.Run(() => { principal.WindowState = FormWindowState.Normal; Click(principal, "itmVer"); Ui.Metodo(principal, "frmMain_Resize", principal, EventArgs.Empty); });
        Assert.True(principal.Visible);
        // Close only hides the form: it must not be disposed, and the icon must stay visible.
        Ui.Run(() => principal.Close());
        Assert.False(principal.Visible);
        Assert.False(principal.IsDisposed);
        Assert.True(Ui.Campo<NotifyIcon>(principal, "ntyTry").Visible);
        // Double-clicking the tray icon shows the form again.
        Ui.Run(() => Ui.Metodo(principal, "ntyTry_DoubleClick", principal, EventArgs.Empty));
        Assert.True(principal.Visible);
        Ui.Run(() => { Ui.Metodo(principal, "frmMain_Resize", principal, EventArgs.Empty); principal.WindowState = FormWindowState.Minimized; Ui.Metodo(principal, "frmMain_Resize", principal, EventArgs.Empty); });
        Assert.True(Ui.Campo<NotifyIcon>(principal, "ntyTry").Visible);
        // Leaves the window restored for the licence checks.
        Ui.Run(() => { principal.WindowState = FormWindowState.Normal; Click(principal, "itmVer"); });

        // With no licences to fetch, the result appears as the balloon text.
        Ui.Run(() => Click(principal, "itmActLicencias"));
        Assert.Equal("No se han recuperado licencias.", Ui.Campo<NotifyIcon>(principal, "ntyTry").BalloonTipText);
        Ui.Run(() => Ui.Metodo(principal, "timUpdLicencias_Tick", principal, EventArgs.Empty));
        // A tick sets the refresh interval to 900000 ms, which is 15 minutes.
        Assert.Equal(900000, Ui.Campo<Timer>(principal, "timUpdLicencias").Interval);
    }

    [Fact]
    public void Paso12_Salir_StopsTheProxyAndEndsTheProgram()
    {
        // The tray icon goes with the form, so no finalizer touches X11 at exit.
        bool iconoLiberado = false;
        // Subscribed before Salir, so that disposal during exit is observed.
        Ui.Campo<NotifyIcon>(principal, "ntyTry").Disposed += (s, e) => iconoLiberado = true;
        Ui.Run(() => Click(principal, "itmSalir"));
        Assert.True(principal.IsDisposed);
        Assert.True(iconoLiberado);
        // Null means the proxy no longer answers on its port.
        Assert.Null(ProxyPing("127.0.0.1:" + eltarix::DorveTecService.Puerto));
    }

    [Fact]
    public void Paso13_CancelAtTheFirstPasswordPromptClosesTheProgram()
    {
        // Only pdicc.dat is deleted, which is enough for the prompt to come back.
        File.Delete(Path.Combine(carpeta, "pdicc.dat"));
        frmMain otro = null;
        Ui.Run(() => { otro = new frmMain(); otro.Show(); }, Responder("axoft", null));
        // Cancelling at that first prompt must dispose the new form.
        Assert.True(otro.IsDisposed);
    }
}
