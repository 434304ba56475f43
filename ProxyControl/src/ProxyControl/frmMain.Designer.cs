namespace ProxyControl
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                ntyTry.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.ntyTry = new System.Windows.Forms.NotifyIcon(this.components);
            this.mnuContextual = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.itmVer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.itmSalir = new System.Windows.Forms.ToolStripMenuItem();
            this.itmActLicencias = new System.Windows.Forms.ToolStripMenuItem();
            this.itmActEmpresas = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCerrar = new DevExpress.XtraEditors.SimpleButton();
            this.btnActualizarLicencia = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdmin = new DevExpress.XtraEditors.SimpleButton();
            this.prgCargando = new DevExpress.XtraWaitForm.ProgressPanel();
            this.btnActualizarEmpresas = new DevExpress.XtraEditors.SimpleButton();
            this.btnSetPasswordDiccionario = new DevExpress.XtraEditors.SimpleButton();
            this.btnRegistro = new DevExpress.XtraEditors.SimpleButton();
            this.btnInfo = new DevExpress.XtraEditors.SimpleButton();
            this.timUpdLicencias = new System.Windows.Forms.Timer(this.components);
            this.btnLiberarPuestos = new DevExpress.XtraEditors.SimpleButton();
            this.btnMatarPuestos = new DevExpress.XtraEditors.SimpleButton();
            this.btnVersion = new DevExpress.XtraEditors.SimpleButton();
            this.mnuContextual.SuspendLayout();
            this.SuspendLayout();
            // 
            // ntyTry
            // 
            this.ntyTry.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.ntyTry.BalloonTipText = "Atención";
            this.ntyTry.BalloonTipTitle = "Titulo";
            this.ntyTry.ContextMenuStrip = this.mnuContextual;
            this.ntyTry.Icon = ((System.Drawing.Icon)(resources.GetObject("ntyTry.Icon")));
            this.ntyTry.Text = "TExt";
            this.ntyTry.Visible = true;
            this.ntyTry.DoubleClick += new System.EventHandler(this.ntyTry_DoubleClick);
            // 
            // mnuContextual
            // 
            this.mnuContextual.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.itmVer,
            this.toolStripMenuItem2,
            this.itmSalir,
            this.itmActLicencias,
            this.itmActEmpresas});
            this.mnuContextual.Name = "mnuContextual";
            this.mnuContextual.Size = new System.Drawing.Size(180, 104);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(176, 6);
            // 
            // itmVer
            // 
            this.itmVer.Name = "itmVer";
            this.itmVer.Size = new System.Drawing.Size(179, 22);
            this.itmVer.Text = "Ver";
            this.itmVer.Click += new System.EventHandler(this.itmVer_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(176, 6);
            // 
            // itmSalir
            // 
            this.itmSalir.Name = "itmSalir";
            this.itmSalir.Size = new System.Drawing.Size(179, 22);
            this.itmSalir.Text = "Salir";
            this.itmSalir.Click += new System.EventHandler(this.itmSalir_Click);
            // 
            // itmActLicencias
            // 
            this.itmActLicencias.Name = "itmActLicencias";
            this.itmActLicencias.Size = new System.Drawing.Size(179, 22);
            this.itmActLicencias.Text = "Actualizar Licencias";
            this.itmActLicencias.Click += new System.EventHandler(this.itmActLicencias_Click);
            // 
            // itmActEmpresas
            // 
            this.itmActEmpresas.Name = "itmActEmpresas";
            this.itmActEmpresas.Size = new System.Drawing.Size(179, 22);
            this.itmActEmpresas.Text = "Actualizar Empresas";
            this.itmActEmpresas.Click += new System.EventHandler(this.btnActualizarEmpresas_Click);
            // 
            // btnCerrar
            // 
            this.btnCerrar.Location = new System.Drawing.Point(21, 171);
            this.btnCerrar.Name = "btnCerrar";
            this.btnCerrar.Size = new System.Drawing.Size(279, 23);
            this.btnCerrar.TabIndex = 4;
            this.btnCerrar.Text = "Salir";
            this.btnCerrar.Click += new System.EventHandler(this.btnCerrar_Click);
            // 
            // btnActualizarLicencia
            // 
            this.btnActualizarLicencia.Location = new System.Drawing.Point(168, 13);
            this.btnActualizarLicencia.Name = "btnActualizarLicencia";
            this.btnActualizarLicencia.Size = new System.Drawing.Size(130, 23);
            this.btnActualizarLicencia.TabIndex = 5;
            this.btnActualizarLicencia.Text = "Actualizar Licencias";
            this.btnActualizarLicencia.Visible = false;
            this.btnActualizarLicencia.Click += new System.EventHandler(this.btnActualizarLicencia_Click);
            // 
            // btnAdmin
            // 
            this.btnAdmin.Location = new System.Drawing.Point(21, 12);
            this.btnAdmin.Name = "btnAdmin";
            this.btnAdmin.Size = new System.Drawing.Size(130, 23);
            this.btnAdmin.TabIndex = 6;
            this.btnAdmin.Text = "Administrador";
            this.btnAdmin.Click += new System.EventHandler(this.btnAdmin_Click);
            // 
            // prgCargando
            // 
            this.prgCargando.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.prgCargando.Appearance.Options.UseBackColor = true;
            this.prgCargando.BarAnimationElementThickness = 2;
            this.prgCargando.Caption = "Iniciando...";
            this.prgCargando.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.prgCargando.Description = "Aguarde Mientras se carga su configuraci{on";
            this.prgCargando.Location = new System.Drawing.Point(21, 146);
            this.prgCargando.Name = "prgCargando";
            this.prgCargando.Size = new System.Drawing.Size(331, 234);
            this.prgCargando.TabIndex = 7;
            // 
            // btnActualizarEmpresas
            // 
            this.btnActualizarEmpresas.Location = new System.Drawing.Point(21, 42);
            this.btnActualizarEmpresas.Name = "btnActualizarEmpresas";
            this.btnActualizarEmpresas.Size = new System.Drawing.Size(130, 23);
            this.btnActualizarEmpresas.TabIndex = 8;
            this.btnActualizarEmpresas.Text = "Actualizar Empresas";
            this.btnActualizarEmpresas.Click += new System.EventHandler(this.btnActualizarEmpresas_Click);
            // 
            // btnSetPasswordDiccionario
            // 
            this.btnSetPasswordDiccionario.Location = new System.Drawing.Point(21, 71);
            this.btnSetPasswordDiccionario.Name = "btnSetPasswordDiccionario";
            this.btnSetPasswordDiccionario.Size = new System.Drawing.Size(130, 23);
            this.btnSetPasswordDiccionario.TabIndex = 9;
            this.btnSetPasswordDiccionario.Text = "Establecer Contraseña";
            this.btnSetPasswordDiccionario.Click += new System.EventHandler(this.btnSetPasswordDiccionario_Click);
            // 
            // btnRegistro
            // 
            this.btnRegistro.Location = new System.Drawing.Point(168, 42);
            this.btnRegistro.Name = "btnRegistro";
            this.btnRegistro.Size = new System.Drawing.Size(130, 23);
            this.btnRegistro.TabIndex = 10;
            this.btnRegistro.Text = "Registro";
            this.btnRegistro.Visible = false;
            this.btnRegistro.Click += new System.EventHandler(this.btnRegistro_Click);
            // 
            // btnInfo
            // 
            this.btnInfo.Location = new System.Drawing.Point(168, 71);
            this.btnInfo.Name = "btnInfo";
            this.btnInfo.Size = new System.Drawing.Size(130, 23);
            this.btnInfo.TabIndex = 11;
            this.btnInfo.Text = "Ver Licencias";
            this.btnInfo.Visible = false;
            this.btnInfo.Click += new System.EventHandler(this.btnInfo_Click);
            // 
            // timUpdLicencias
            // 
            this.timUpdLicencias.Interval = 1000;
            this.timUpdLicencias.Tick += new System.EventHandler(this.timUpdLicencias_Tick);
            // 
            // btnLiberarPuestos
            // 
            this.btnLiberarPuestos.Location = new System.Drawing.Point(168, 100);
            this.btnLiberarPuestos.Name = "btnLiberarPuestos";
            this.btnLiberarPuestos.Size = new System.Drawing.Size(130, 23);
            this.btnLiberarPuestos.TabIndex = 12;
            this.btnLiberarPuestos.Text = "Liberar Puestos";
            this.btnLiberarPuestos.Visible = false;
            this.btnLiberarPuestos.Click += new System.EventHandler(this.btnLiberarPuestos_Click);
            // 
            // btnMatarPuestos
            // 
            this.btnMatarPuestos.Location = new System.Drawing.Point(168, 129);
            this.btnMatarPuestos.Name = "btnMatarPuestos";
            this.btnMatarPuestos.Size = new System.Drawing.Size(130, 23);
            this.btnMatarPuestos.TabIndex = 13;
            this.btnMatarPuestos.Text = "Matar Puestos";
            this.btnMatarPuestos.Visible = false;
            this.btnMatarPuestos.Click += new System.EventHandler(this.btnMatarPuestos_Click);
            // 
            // btnVersion
            // 
            this.btnVersion.Location = new System.Drawing.Point(21, 100);
            this.btnVersion.Name = "btnVersion";
            this.btnVersion.Size = new System.Drawing.Size(130, 23);
            this.btnVersion.TabIndex = 14;
            this.btnVersion.Text = "Version";
            this.btnVersion.Click += new System.EventHandler(this.btnVersion_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(173, 131);
            this.Controls.Add(this.btnVersion);
            this.Controls.Add(this.prgCargando);
            this.Controls.Add(this.btnMatarPuestos);
            this.Controls.Add(this.btnLiberarPuestos);
            this.Controls.Add(this.btnInfo);
            this.Controls.Add(this.btnRegistro);
            this.Controls.Add(this.btnSetPasswordDiccionario);
            this.Controls.Add(this.btnActualizarEmpresas);
            this.Controls.Add(this.btnAdmin);
            this.Controls.Add(this.btnActualizarLicencia);
            this.Controls.Add(this.btnCerrar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.ImeMode = System.Windows.Forms.ImeMode.Alpha;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Proxy-Control";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            this.mnuContextual.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.NotifyIcon ntyTry;
        private System.Windows.Forms.ContextMenuStrip mnuContextual;
        private DevExpress.XtraEditors.SimpleButton btnCerrar;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem itmVer;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem itmSalir;
        private DevExpress.XtraEditors.SimpleButton btnActualizarLicencia;
        private DevExpress.XtraEditors.SimpleButton btnAdmin;
        private DevExpress.XtraWaitForm.ProgressPanel prgCargando;
        private DevExpress.XtraEditors.SimpleButton btnActualizarEmpresas;
        private DevExpress.XtraEditors.SimpleButton btnSetPasswordDiccionario;
        private DevExpress.XtraEditors.SimpleButton btnRegistro;
        private DevExpress.XtraEditors.SimpleButton btnInfo;
        private System.Windows.Forms.ToolStripMenuItem itmActLicencias;
        private System.Windows.Forms.ToolStripMenuItem itmActEmpresas;
        private System.Windows.Forms.Timer timUpdLicencias;
        private DevExpress.XtraEditors.SimpleButton btnLiberarPuestos;
        private DevExpress.XtraEditors.SimpleButton btnMatarPuestos;
        private DevExpress.XtraEditors.SimpleButton btnVersion;
    }
}
