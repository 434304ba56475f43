namespace ProxyControl
{
    partial class frmPpal
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions1 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPpal));
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions2 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions3 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions4 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions windowsUIButtonImageOptions5 = new DevExpress.XtraBars.Docking2010.WindowsUIButtonImageOptions();
            this.lytMain = new DevExpress.XtraLayout.LayoutControl();
            this.navFrameTablas = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.pgeUsuarios = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.lytControlUsuarios = new DevExpress.XtraLayout.LayoutControl();
            this.lblUsuarios = new DevExpress.XtraEditors.LabelControl();
            this.grdUsuarios = new DevExpress.XtraGrid.GridControl();
            this.diccionario_000110_026DataSet1 = new ProxyControl.Diccionario_000110_026DataSet();
            this.grvUsuarios = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colUsuario = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClave = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNombre = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colHabilitado = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAdministrador = new DevExpress.XtraGrid.Columns.GridColumn();
            this.mnuUsuarios = new DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel();
            this.lytControlGrupoUsuarios = new DevExpress.XtraLayout.LayoutControlGroup();
            this.itmLayoutUsuarioMenu = new DevExpress.XtraLayout.LayoutControlItem();
            this.itmLayoutUsuarioGrid = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.pgeEmpresas = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.lytControlEmpresas = new DevExpress.XtraLayout.LayoutControl();
            this.lblEmpresas = new DevExpress.XtraEditors.LabelControl();
            this.grdEmpresas = new DevExpress.XtraGrid.GridControl();
            this.dtsDiccionario = new ProxyControl.Diccionario_000110_026DataSet();
            this.grvEmpresas = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colEmpresaNombre = new DevExpress.XtraGrid.Columns.GridColumn();
            this.txtEmpresa = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colEmpresaNombreBD = new DevExpress.XtraGrid.Columns.GridColumn();
            this.txtBD = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colEmpresaConectar = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chkConectada = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colEmpresaIntegrada = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chkIntegrada = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colEmpresaServer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.txtServidor = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colEmpresaUsuario = new DevExpress.XtraGrid.Columns.GridColumn();
            this.txtUsuario = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colEmpresaPassword = new DevExpress.XtraGrid.Columns.GridColumn();
            this.txtPassword = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colDesintegrar = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnDesintegrar = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.mnuEmpresas = new DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel();
            this.lytControlGroupEmpresas = new DevExpress.XtraLayout.LayoutControlGroup();
            this.itmLayoutEmpresaMenu = new DevExpress.XtraLayout.LayoutControlItem();
            this.itmLayoutEmpresaGrid = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.pgeAplicaciones = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.lytControlAplicaciones = new DevExpress.XtraLayout.LayoutControl();
            this.lblAplicaciones = new DevExpress.XtraEditors.LabelControl();
            this.grdAplicaciones = new DevExpress.XtraGrid.GridControl();
            this.grvAplicaciones = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.mnuAplicaciones = new DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel();
            this.lytControlGroupAplicaciones = new DevExpress.XtraLayout.LayoutControlGroup();
            this.itmLayoutAplicacionMenu = new DevExpress.XtraLayout.LayoutControlItem();
            this.itmLayoutAplicacionGrid = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.pgeAcercaDe = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.lytAcercaDe = new DevExpress.XtraLayout.LayoutControl();
            this.lblAcercaDe = new DevExpress.XtraEditors.LabelControl();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.txtUnqID = new DevExpress.XtraEditors.TextEdit();
            this.txtURL = new DevExpress.XtraEditors.TextEdit();
            this.lytControlGrupoAcercaDe = new DevExpress.XtraLayout.LayoutControlGroup();
            this.itmLayoutAcercaDeTitulo = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.navMenu = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
            this.itmUsuarios = new DevExpress.XtraNavBar.NavBarItem();
            this.itmEmpresas = new DevExpress.XtraNavBar.NavBarItem();
            this.itmAplicaciones = new DevExpress.XtraNavBar.NavBarItem();
            this.itmAcercaDe = new DevExpress.XtraNavBar.NavBarItem();
            this.lytControlMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.itmLayoutControlMenu = new DevExpress.XtraLayout.LayoutControlItem();
            this.itmLayoutControlPages = new DevExpress.XtraLayout.LayoutControlItem();
            this.adpEmpresa = new ProxyControl.Diccionario_000110_026DataSetTableAdapters.BA_EmpresaTableAdapter();
            this.bA_UsuarioTableAdapter1 = new ProxyControl.Diccionario_000110_026DataSetTableAdapters.BA_UsuarioTableAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.lytMain)).BeginInit();
            this.lytMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navFrameTablas)).BeginInit();
            this.navFrameTablas.SuspendLayout();
            this.pgeUsuarios.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lytControlUsuarios)).BeginInit();
            this.lytControlUsuarios.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdUsuarios)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.diccionario_000110_026DataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvUsuarios)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lytControlGrupoUsuarios)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itmLayoutUsuarioMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itmLayoutUsuarioGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            this.pgeEmpresas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lytControlEmpresas)).BeginInit();
            this.lytControlEmpresas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdEmpresas)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtsDiccionario)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvEmpresas)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmpresa)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkConectada)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrada)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServidor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUsuario)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDesintegrar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lytControlGroupEmpresas)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itmLayoutEmpresaMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itmLayoutEmpresaGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.pgeAplicaciones.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lytControlAplicaciones)).BeginInit();
            this.lytControlAplicaciones.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdAplicaciones)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvAplicaciones)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lytControlGroupAplicaciones)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itmLayoutAplicacionMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itmLayoutAplicacionGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.pgeAcercaDe.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lytAcercaDe)).BeginInit();
            this.lytAcercaDe.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUnqID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtURL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lytControlGrupoAcercaDe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itmLayoutAcercaDeTitulo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lytControlMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itmLayoutControlMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itmLayoutControlPages)).BeginInit();
            this.SuspendLayout();
            // 
            // lytMain
            // 
            this.lytMain.Controls.Add(this.navFrameTablas);
            this.lytMain.Controls.Add(this.navMenu);
            this.lytMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lytMain.Location = new System.Drawing.Point(0, 0);
            this.lytMain.Name = "lytMain";
            this.lytMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(638, 179, 250, 350);
            this.lytMain.OptionsView.UseDefaultDragAndDropRendering = false;
            this.lytMain.Root = this.lytControlMain;
            this.lytMain.Size = new System.Drawing.Size(819, 488);
            this.lytMain.TabIndex = 0;
            this.lytMain.Text = "layoutControl1";
            // 
            // navFrameTablas
            // 
            this.navFrameTablas.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.navFrameTablas.Appearance.BorderColor = System.Drawing.Color.Maroon;
            this.navFrameTablas.Appearance.Options.UseBackColor = true;
            this.navFrameTablas.Appearance.Options.UseBorderColor = true;
            this.navFrameTablas.Controls.Add(this.pgeUsuarios);
            this.navFrameTablas.Controls.Add(this.pgeEmpresas);
            this.navFrameTablas.Controls.Add(this.pgeAplicaciones);
            this.navFrameTablas.Controls.Add(this.pgeAcercaDe);
            this.navFrameTablas.Location = new System.Drawing.Point(216, 12);
            this.navFrameTablas.Name = "navFrameTablas";
            this.navFrameTablas.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.pgeUsuarios,
            this.pgeEmpresas,
            this.pgeAplicaciones,
            this.pgeAcercaDe});
            this.navFrameTablas.SelectedPage = this.pgeEmpresas;
            this.navFrameTablas.Size = new System.Drawing.Size(591, 464);
            this.navFrameTablas.TabIndex = 5;
            this.navFrameTablas.Text = "navigationFrame1";
            this.navFrameTablas.TransitionAnimationProperties.FrameInterval = 100;
            this.navFrameTablas.SelectedPageChanged += new DevExpress.XtraBars.Navigation.SelectedPageChangedEventHandler(this.navFrameTablas_SelectedPageChanged);
            // 
            // pgeUsuarios
            // 
            this.pgeUsuarios.Caption = "pgeUsuarios";
            this.pgeUsuarios.Controls.Add(this.lytControlUsuarios);
            this.pgeUsuarios.Name = "pgeUsuarios";
            this.pgeUsuarios.Size = new System.Drawing.Size(591, 464);
            // 
            // lytControlUsuarios
            // 
            this.lytControlUsuarios.Controls.Add(this.lblUsuarios);
            this.lytControlUsuarios.Controls.Add(this.grdUsuarios);
            this.lytControlUsuarios.Controls.Add(this.mnuUsuarios);
            this.lytControlUsuarios.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lytControlUsuarios.Location = new System.Drawing.Point(0, 0);
            this.lytControlUsuarios.Name = "lytControlUsuarios";
            this.lytControlUsuarios.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(426, 155, 650, 400);
            this.lytControlUsuarios.OptionsView.UseDefaultDragAndDropRendering = false;
            this.lytControlUsuarios.Root = this.lytControlGrupoUsuarios;
            this.lytControlUsuarios.Size = new System.Drawing.Size(591, 464);
            this.lytControlUsuarios.TabIndex = 0;
            this.lytControlUsuarios.Text = "layoutControl1";
            // 
            // lblUsuarios
            // 
            this.lblUsuarios.Appearance.Font = new System.Drawing.Font("Arial Rounded MT Bold", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUsuarios.Appearance.Options.UseFont = true;
            this.lblUsuarios.LineLocation = DevExpress.XtraEditors.LineLocation.Right;
            this.lblUsuarios.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Vertical;
            this.lblUsuarios.Location = new System.Drawing.Point(255, 12);
            this.lblUsuarios.Name = "lblUsuarios";
            this.lblUsuarios.Size = new System.Drawing.Size(80, 22);
            this.lblUsuarios.StyleController = this.lytControlUsuarios;
            this.lblUsuarios.TabIndex = 8;
            this.lblUsuarios.Text = "Usuarios";
            // 
            // grdUsuarios
            // 
            this.grdUsuarios.DataMember = "BA_Usuario";
            this.grdUsuarios.DataSource = this.diccionario_000110_026DataSet1;
            this.grdUsuarios.Location = new System.Drawing.Point(12, 97);
            this.grdUsuarios.MainView = this.grvUsuarios;
            this.grdUsuarios.Name = "grdUsuarios";
            this.grdUsuarios.Size = new System.Drawing.Size(567, 355);
            this.grdUsuarios.TabIndex = 7;
            this.grdUsuarios.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvUsuarios});
            // 
            // diccionario_000110_026DataSet1
            // 
            this.diccionario_000110_026DataSet1.DataSetName = "Diccionario_000110_026DataSet";
            this.diccionario_000110_026DataSet1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // grvUsuarios
            // 
            this.grvUsuarios.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colUsuario,
            this.colClave,
            this.colNombre,
            this.colHabilitado,
            this.colAdministrador});
            this.grvUsuarios.GridControl = this.grdUsuarios;
            this.grvUsuarios.Name = "grvUsuarios";
            // 
            // colUsuario
            // 
            this.colUsuario.FieldName = "Usuario";
            this.colUsuario.Name = "colUsuario";
            this.colUsuario.Visible = true;
            this.colUsuario.VisibleIndex = 0;
            // 
            // colClave
            // 
            this.colClave.FieldName = "Clave";
            this.colClave.Name = "colClave";
            this.colClave.Visible = true;
            this.colClave.VisibleIndex = 1;
            // 
            // colNombre
            // 
            this.colNombre.FieldName = "Nombre";
            this.colNombre.Name = "colNombre";
            this.colNombre.Visible = true;
            this.colNombre.VisibleIndex = 2;
            // 
            // colHabilitado
            // 
            this.colHabilitado.FieldName = "Habilitado";
            this.colHabilitado.Name = "colHabilitado";
            this.colHabilitado.Visible = true;
            this.colHabilitado.VisibleIndex = 3;
            // 
            // colAdministrador
            // 
            this.colAdministrador.FieldName = "Administrador";
            this.colAdministrador.Name = "colAdministrador";
            this.colAdministrador.Visible = true;
            this.colAdministrador.VisibleIndex = 4;
            // 
            // mnuUsuarios
            // 
            this.mnuUsuarios.Buttons.AddRange(new DevExpress.XtraEditors.ButtonPanel.IBaseButton[] {
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Nuevo", true, windowsUIButtonImageOptions1, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, null, true, false, true, null, -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton(),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton()});
            this.mnuUsuarios.ContentAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.mnuUsuarios.Location = new System.Drawing.Point(12, 38);
            this.mnuUsuarios.Name = "mnuUsuarios";
            this.mnuUsuarios.Size = new System.Drawing.Size(567, 55);
            this.mnuUsuarios.TabIndex = 6;
            this.mnuUsuarios.Text = "windowsUIButtonPanel1";
            // 
            // lytControlGrupoUsuarios
            // 
            this.lytControlGrupoUsuarios.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lytControlGrupoUsuarios.GroupBordersVisible = false;
            this.lytControlGrupoUsuarios.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.itmLayoutUsuarioMenu,
            this.itmLayoutUsuarioGrid,
            this.layoutControlItem3});
            this.lytControlGrupoUsuarios.Name = "Root";
            this.lytControlGrupoUsuarios.Size = new System.Drawing.Size(591, 464);
            this.lytControlGrupoUsuarios.TextVisible = false;
            // 
            // itmLayoutUsuarioMenu
            // 
            this.itmLayoutUsuarioMenu.Control = this.mnuUsuarios;
            this.itmLayoutUsuarioMenu.Location = new System.Drawing.Point(0, 26);
            this.itmLayoutUsuarioMenu.Name = "itmLayoutUsuarioMenu";
            this.itmLayoutUsuarioMenu.Size = new System.Drawing.Size(571, 59);
            this.itmLayoutUsuarioMenu.TextSize = new System.Drawing.Size(0, 0);
            this.itmLayoutUsuarioMenu.TextVisible = false;
            // 
            // itmLayoutUsuarioGrid
            // 
            this.itmLayoutUsuarioGrid.Control = this.grdUsuarios;
            this.itmLayoutUsuarioGrid.Location = new System.Drawing.Point(0, 85);
            this.itmLayoutUsuarioGrid.Name = "itmLayoutUsuarioGrid";
            this.itmLayoutUsuarioGrid.Size = new System.Drawing.Size(571, 359);
            this.itmLayoutUsuarioGrid.TextSize = new System.Drawing.Size(0, 0);
            this.itmLayoutUsuarioGrid.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.lblUsuarios;
            this.layoutControlItem3.ControlAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(571, 26);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // pgeEmpresas
            // 
            this.pgeEmpresas.Caption = "pgeEmpresas";
            this.pgeEmpresas.Controls.Add(this.lytControlEmpresas);
            this.pgeEmpresas.Name = "pgeEmpresas";
            this.pgeEmpresas.Size = new System.Drawing.Size(591, 464);
            // 
            // lytControlEmpresas
            // 
            this.lytControlEmpresas.Appearance.Control.BorderColor = System.Drawing.Color.Black;
            this.lytControlEmpresas.Appearance.Control.Options.UseBorderColor = true;
            this.lytControlEmpresas.Controls.Add(this.lblEmpresas);
            this.lytControlEmpresas.Controls.Add(this.grdEmpresas);
            this.lytControlEmpresas.Controls.Add(this.mnuEmpresas);
            this.lytControlEmpresas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lytControlEmpresas.Location = new System.Drawing.Point(0, 0);
            this.lytControlEmpresas.Name = "lytControlEmpresas";
            this.lytControlEmpresas.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1129, 228, 650, 400);
            this.lytControlEmpresas.OptionsView.UseDefaultDragAndDropRendering = false;
            this.lytControlEmpresas.Root = this.lytControlGroupEmpresas;
            this.lytControlEmpresas.Size = new System.Drawing.Size(591, 464);
            this.lytControlEmpresas.TabIndex = 5;
            this.lytControlEmpresas.Text = "layoutControl2";
            // 
            // lblEmpresas
            // 
            this.lblEmpresas.Appearance.Font = new System.Drawing.Font("Arial Rounded MT Bold", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmpresas.Appearance.Options.UseFont = true;
            this.lblEmpresas.LineLocation = DevExpress.XtraEditors.LineLocation.Right;
            this.lblEmpresas.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Vertical;
            this.lblEmpresas.Location = new System.Drawing.Point(249, 12);
            this.lblEmpresas.Name = "lblEmpresas";
            this.lblEmpresas.Size = new System.Drawing.Size(92, 22);
            this.lblEmpresas.StyleController = this.lytControlEmpresas;
            this.lblEmpresas.TabIndex = 7;
            this.lblEmpresas.Text = "Empresas";
            // 
            // grdEmpresas
            // 
            this.grdEmpresas.DataMember = "BA_Empresa";
            this.grdEmpresas.DataSource = this.dtsDiccionario;
            this.grdEmpresas.Location = new System.Drawing.Point(12, 82);
            this.grdEmpresas.MainView = this.grvEmpresas;
            this.grdEmpresas.Name = "grdEmpresas";
            this.grdEmpresas.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.txtPassword,
            this.txtEmpresa,
            this.txtBD,
            this.chkIntegrada,
            this.chkConectada,
            this.txtUsuario,
            this.txtServidor,
            this.btnDesintegrar});
            this.grdEmpresas.Size = new System.Drawing.Size(567, 370);
            this.grdEmpresas.TabIndex = 6;
            this.grdEmpresas.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvEmpresas});
            this.grdEmpresas.Click += new System.EventHandler(this.grdEmpresas_Click);
            // 
            // dtsDiccionario
            // 
            this.dtsDiccionario.DataSetName = "dtsDiccionario";
            this.dtsDiccionario.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // grvEmpresas
            // 
            this.grvEmpresas.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEmpresaNombre,
            this.colEmpresaNombreBD,
            this.colEmpresaConectar,
            this.colEmpresaIntegrada,
            this.colEmpresaServer,
            this.colEmpresaUsuario,
            this.colEmpresaPassword,
            this.colDesintegrar});
            this.grvEmpresas.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
            this.grvEmpresas.GridControl = this.grdEmpresas;
            this.grvEmpresas.Name = "grvEmpresas";
            this.grvEmpresas.OptionsBehavior.EditingMode = DevExpress.XtraGrid.Views.Grid.GridEditingMode.EditForm;
            this.grvEmpresas.OptionsEditForm.ActionOnModifiedRowChange = DevExpress.XtraGrid.Views.Grid.EditFormModifiedAction.Confirm;
            this.grvEmpresas.OptionsEditForm.PopupEditFormWidth = 300;
            this.grvEmpresas.OptionsEditForm.ShowOnDoubleClick = DevExpress.Utils.DefaultBoolean.True;
            this.grvEmpresas.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.grvEmpresas.OptionsView.ShowGroupPanel = false;
            this.grvEmpresas.OptionsView.ShowIndicator = false;
            this.grvEmpresas.EditFormPrepared += new DevExpress.XtraGrid.Views.Grid.EditFormPreparedEventHandler(this.grvEmpresas_EditFormPrepared);
            this.grvEmpresas.ShowingPopupEditForm += new DevExpress.XtraGrid.Views.Grid.ShowingPopupEditFormEventHandler(this.grvEmpresas_ShowingPopupEditForm);
            this.grvEmpresas.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.grvEmpresas_RowUpdated);
            // 
            // colEmpresaNombre
            // 
            this.colEmpresaNombre.Caption = "Empresa";
            this.colEmpresaNombre.ColumnEdit = this.txtEmpresa;
            this.colEmpresaNombre.FieldName = "nombre";
            this.colEmpresaNombre.Name = "colEmpresaNombre";
            this.colEmpresaNombre.OptionsColumn.AllowEdit = false;
            this.colEmpresaNombre.OptionsColumn.AllowFocus = false;
            this.colEmpresaNombre.OptionsEditForm.ColumnSpan = 3;
            this.colEmpresaNombre.OptionsEditForm.UseEditorColRowSpan = false;
            this.colEmpresaNombre.Visible = true;
            this.colEmpresaNombre.VisibleIndex = 0;
            this.colEmpresaNombre.Width = 77;
            // 
            // txtEmpresa
            // 
            this.txtEmpresa.AllowFocused = false;
            this.txtEmpresa.AppearanceReadOnly.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.txtEmpresa.AppearanceReadOnly.Options.UseBackColor = true;
            this.txtEmpresa.AutoHeight = false;
            this.txtEmpresa.Name = "txtEmpresa";
            this.txtEmpresa.ReadOnly = true;
            // 
            // colEmpresaNombreBD
            // 
            this.colEmpresaNombreBD.Caption = "BD";
            this.colEmpresaNombreBD.ColumnEdit = this.txtBD;
            this.colEmpresaNombreBD.FieldName = "nombreBD";
            this.colEmpresaNombreBD.Name = "colEmpresaNombreBD";
            this.colEmpresaNombreBD.OptionsEditForm.ColumnSpan = 3;
            this.colEmpresaNombreBD.OptionsEditForm.UseEditorColRowSpan = false;
            this.colEmpresaNombreBD.Visible = true;
            this.colEmpresaNombreBD.VisibleIndex = 3;
            this.colEmpresaNombreBD.Width = 96;
            // 
            // txtBD
            // 
            this.txtBD.AutoHeight = false;
            this.txtBD.Name = "txtBD";
            this.txtBD.ReadOnly = true;
            // 
            // colEmpresaConectar
            // 
            this.colEmpresaConectar.Caption = "Conectada";
            this.colEmpresaConectar.ColumnEdit = this.chkConectada;
            this.colEmpresaConectar.FieldName = "conectar";
            this.colEmpresaConectar.Name = "colEmpresaConectar";
            this.colEmpresaConectar.OptionsEditForm.ColumnSpan = 2;
            this.colEmpresaConectar.OptionsEditForm.RowSpan = 2;
            this.colEmpresaConectar.Visible = true;
            this.colEmpresaConectar.VisibleIndex = 1;
            this.colEmpresaConectar.Width = 50;
            // 
            // chkConectada
            // 
            this.chkConectada.AutoHeight = false;
            this.chkConectada.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style16;
            this.chkConectada.ImageOptions.ImageChecked = ((System.Drawing.Image)(resources.GetObject("chkConectada.ImageOptions.ImageChecked")));
            this.chkConectada.ImageOptions.ImageUnchecked = ((System.Drawing.Image)(resources.GetObject("chkConectada.ImageOptions.ImageUnchecked")));
            this.chkConectada.Name = "chkConectada";
            // 
            // colEmpresaIntegrada
            // 
            this.colEmpresaIntegrada.Caption = "Integrada";
            this.colEmpresaIntegrada.ColumnEdit = this.chkIntegrada;
            this.colEmpresaIntegrada.FieldName = "integrada";
            this.colEmpresaIntegrada.Name = "colEmpresaIntegrada";
            this.colEmpresaIntegrada.Visible = true;
            this.colEmpresaIntegrada.VisibleIndex = 2;
            this.colEmpresaIntegrada.Width = 52;
            // 
            // chkIntegrada
            // 
            this.chkIntegrada.AutoHeight = false;
            this.chkIntegrada.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style16;
            this.chkIntegrada.ImageOptions.ImageChecked = ((System.Drawing.Image)(resources.GetObject("chkIntegrada.ImageOptions.ImageChecked")));
            this.chkIntegrada.ImageOptions.ImageGrayed = ((System.Drawing.Image)(resources.GetObject("chkIntegrada.ImageOptions.ImageGrayed")));
            this.chkIntegrada.ImageOptions.ImageUnchecked = ((System.Drawing.Image)(resources.GetObject("chkIntegrada.ImageOptions.ImageUnchecked")));
            this.chkIntegrada.Name = "chkIntegrada";
            this.chkIntegrada.ValueGrayed = true;
            // 
            // colEmpresaServer
            // 
            this.colEmpresaServer.Caption = "Servidor";
            this.colEmpresaServer.ColumnEdit = this.txtServidor;
            this.colEmpresaServer.FieldName = "server";
            this.colEmpresaServer.Name = "colEmpresaServer";
            this.colEmpresaServer.OptionsEditForm.ColumnSpan = 3;
            this.colEmpresaServer.OptionsEditForm.UseEditorColRowSpan = false;
            this.colEmpresaServer.Visible = true;
            this.colEmpresaServer.VisibleIndex = 4;
            this.colEmpresaServer.Width = 96;
            // 
            // txtServidor
            // 
            this.txtServidor.AutoHeight = false;
            this.txtServidor.Name = "txtServidor";
            // 
            // colEmpresaUsuario
            // 
            this.colEmpresaUsuario.Caption = "Usuario";
            this.colEmpresaUsuario.ColumnEdit = this.txtUsuario;
            this.colEmpresaUsuario.FieldName = "usuario";
            this.colEmpresaUsuario.Name = "colEmpresaUsuario";
            this.colEmpresaUsuario.OptionsEditForm.ColumnSpan = 3;
            this.colEmpresaUsuario.OptionsEditForm.UseEditorColRowSpan = false;
            this.colEmpresaUsuario.Visible = true;
            this.colEmpresaUsuario.VisibleIndex = 5;
            this.colEmpresaUsuario.Width = 118;
            // 
            // txtUsuario
            // 
            this.txtUsuario.AutoHeight = false;
            this.txtUsuario.Name = "txtUsuario";
            // 
            // colEmpresaPassword
            // 
            this.colEmpresaPassword.Caption = "Clave";
            this.colEmpresaPassword.ColumnEdit = this.txtPassword;
            this.colEmpresaPassword.FieldName = "password";
            this.colEmpresaPassword.Name = "colEmpresaPassword";
            this.colEmpresaPassword.OptionsEditForm.Caption = "Password:";
            this.colEmpresaPassword.OptionsEditForm.ColumnSpan = 3;
            this.colEmpresaPassword.OptionsEditForm.UseEditorColRowSpan = false;
            this.colEmpresaPassword.Visible = true;
            this.colEmpresaPassword.VisibleIndex = 6;
            // 
            // txtPassword
            // 
            this.txtPassword.AutoHeight = false;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            // 
            // colDesintegrar
            // 
            this.colDesintegrar.Caption = "Integrar";
            this.colDesintegrar.ColumnEdit = this.btnDesintegrar;
            this.colDesintegrar.FieldName = "colDesintegrar";
            this.colDesintegrar.Name = "colDesintegrar";
            this.colDesintegrar.OptionsEditForm.CaptionLocation = DevExpress.XtraGrid.EditForm.EditFormColumnCaptionLocation.Bottom;
            this.colDesintegrar.OptionsEditForm.ColumnSpan = 2;
            this.colDesintegrar.OptionsEditForm.RowSpan = 2;
            this.colDesintegrar.OptionsEditForm.UseEditorColRowSpan = false;
            this.colDesintegrar.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.colDesintegrar.Visible = true;
            this.colDesintegrar.VisibleIndex = 7;
            // 
            // btnDesintegrar
            // 
            this.btnDesintegrar.AutoHeight = false;
            this.btnDesintegrar.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Integrar", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "Desintegra base", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.btnDesintegrar.Name = "btnDesintegrar";
            this.btnDesintegrar.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.btnDesintegrar.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnDesintegrar_Click);
            // 
            // mnuEmpresas
            // 
            this.mnuEmpresas.AllowGlyphSkinning = false;
            this.mnuEmpresas.AppearanceButton.Normal.ForeColor = System.Drawing.Color.White;
            this.mnuEmpresas.AppearanceButton.Normal.Options.UseForeColor = true;
            windowsUIButtonImageOptions2.Image = ((System.Drawing.Image)(resources.GetObject("windowsUIButtonImageOptions2.Image")));
            windowsUIButtonImageOptions3.Image = ((System.Drawing.Image)(resources.GetObject("windowsUIButtonImageOptions3.Image")));
            windowsUIButtonImageOptions4.Image = ((System.Drawing.Image)(resources.GetObject("windowsUIButtonImageOptions4.Image")));
            this.mnuEmpresas.Buttons.AddRange(new DevExpress.XtraEditors.ButtonPanel.IBaseButton[] {
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Editar", false, windowsUIButtonImageOptions2, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, null, true, false, true, 'E', -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Nueva", false, windowsUIButtonImageOptions3, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, null, true, false, true, 'N', -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Eliminar", false, windowsUIButtonImageOptions4, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, null, true, false, true, 'D', -1, false)});
            this.mnuEmpresas.ContentAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.mnuEmpresas.Location = new System.Drawing.Point(12, 38);
            this.mnuEmpresas.Name = "mnuEmpresas";
            this.mnuEmpresas.Size = new System.Drawing.Size(567, 40);
            this.mnuEmpresas.TabIndex = 5;
            this.mnuEmpresas.Text = "windowsUIButtonPanel1";
            this.mnuEmpresas.ButtonClick += new DevExpress.XtraBars.Docking2010.ButtonEventHandler(this.mnuEmpresas_ButtonClick);
            this.mnuEmpresas.Click += new System.EventHandler(this.mnuEmpresas_Click);
            // 
            // lytControlGroupEmpresas
            // 
            this.lytControlGroupEmpresas.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lytControlGroupEmpresas.GroupBordersVisible = false;
            this.lytControlGroupEmpresas.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.itmLayoutEmpresaMenu,
            this.itmLayoutEmpresaGrid,
            this.layoutControlItem1});
            this.lytControlGroupEmpresas.Name = "Root";
            this.lytControlGroupEmpresas.Size = new System.Drawing.Size(591, 464);
            this.lytControlGroupEmpresas.TextVisible = false;
            // 
            // itmLayoutEmpresaMenu
            // 
            this.itmLayoutEmpresaMenu.Control = this.mnuEmpresas;
            this.itmLayoutEmpresaMenu.Location = new System.Drawing.Point(0, 26);
            this.itmLayoutEmpresaMenu.Name = "itmLayoutEmpresaMenu";
            this.itmLayoutEmpresaMenu.Size = new System.Drawing.Size(571, 44);
            this.itmLayoutEmpresaMenu.TextSize = new System.Drawing.Size(0, 0);
            this.itmLayoutEmpresaMenu.TextVisible = false;
            // 
            // itmLayoutEmpresaGrid
            // 
            this.itmLayoutEmpresaGrid.Control = this.grdEmpresas;
            this.itmLayoutEmpresaGrid.Location = new System.Drawing.Point(0, 70);
            this.itmLayoutEmpresaGrid.Name = "itmLayoutEmpresaGrid";
            this.itmLayoutEmpresaGrid.Size = new System.Drawing.Size(571, 374);
            this.itmLayoutEmpresaGrid.TextSize = new System.Drawing.Size(0, 0);
            this.itmLayoutEmpresaGrid.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.lblEmpresas;
            this.layoutControlItem1.ControlAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(571, 26);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // pgeAplicaciones
            // 
            this.pgeAplicaciones.Caption = "pgeAplicaciones";
            this.pgeAplicaciones.Controls.Add(this.lytControlAplicaciones);
            this.pgeAplicaciones.Name = "pgeAplicaciones";
            this.pgeAplicaciones.Size = new System.Drawing.Size(591, 464);
            // 
            // lytControlAplicaciones
            // 
            this.lytControlAplicaciones.Controls.Add(this.lblAplicaciones);
            this.lytControlAplicaciones.Controls.Add(this.grdAplicaciones);
            this.lytControlAplicaciones.Controls.Add(this.mnuAplicaciones);
            this.lytControlAplicaciones.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lytControlAplicaciones.Location = new System.Drawing.Point(0, 0);
            this.lytControlAplicaciones.Name = "lytControlAplicaciones";
            this.lytControlAplicaciones.OptionsView.UseDefaultDragAndDropRendering = false;
            this.lytControlAplicaciones.Root = this.lytControlGroupAplicaciones;
            this.lytControlAplicaciones.Size = new System.Drawing.Size(591, 464);
            this.lytControlAplicaciones.TabIndex = 0;
            this.lytControlAplicaciones.Text = "layoutControl1";
            // 
            // lblAplicaciones
            // 
            this.lblAplicaciones.Appearance.Font = new System.Drawing.Font("Arial Rounded MT Bold", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAplicaciones.Appearance.Options.UseFont = true;
            this.lblAplicaciones.LineLocation = DevExpress.XtraEditors.LineLocation.Right;
            this.lblAplicaciones.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Vertical;
            this.lblAplicaciones.Location = new System.Drawing.Point(237, 12);
            this.lblAplicaciones.Name = "lblAplicaciones";
            this.lblAplicaciones.Size = new System.Drawing.Size(117, 22);
            this.lblAplicaciones.StyleController = this.lytControlAplicaciones;
            this.lblAplicaciones.TabIndex = 7;
            this.lblAplicaciones.Text = "Aplicaciones";
            this.lblAplicaciones.Click += new System.EventHandler(this.labelControl1_Click);
            // 
            // grdAplicaciones
            // 
            this.grdAplicaciones.Location = new System.Drawing.Point(12, 97);
            this.grdAplicaciones.MainView = this.grvAplicaciones;
            this.grdAplicaciones.Name = "grdAplicaciones";
            this.grdAplicaciones.Size = new System.Drawing.Size(567, 355);
            this.grdAplicaciones.TabIndex = 8;
            this.grdAplicaciones.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvAplicaciones});
            // 
            // grvAplicaciones
            // 
            this.grvAplicaciones.GridControl = this.grdAplicaciones;
            this.grvAplicaciones.Name = "grvAplicaciones";
            // 
            // mnuAplicaciones
            // 
            this.mnuAplicaciones.Buttons.AddRange(new DevExpress.XtraEditors.ButtonPanel.IBaseButton[] {
            new DevExpress.XtraBars.Docking2010.WindowsUIButton("Nuevo", true, windowsUIButtonImageOptions5, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, null, true, false, true, null, -1, false),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton(),
            new DevExpress.XtraBars.Docking2010.WindowsUIButton()});
            this.mnuAplicaciones.ContentAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.mnuAplicaciones.Location = new System.Drawing.Point(12, 38);
            this.mnuAplicaciones.Name = "mnuAplicaciones";
            this.mnuAplicaciones.Size = new System.Drawing.Size(567, 55);
            this.mnuAplicaciones.TabIndex = 7;
            this.mnuAplicaciones.Text = "windowsUIButtonPanel1";
            // 
            // lytControlGroupAplicaciones
            // 
            this.lytControlGroupAplicaciones.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lytControlGroupAplicaciones.GroupBordersVisible = false;
            this.lytControlGroupAplicaciones.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.itmLayoutAplicacionMenu,
            this.itmLayoutAplicacionGrid,
            this.layoutControlItem2});
            this.lytControlGroupAplicaciones.Name = "Root";
            this.lytControlGroupAplicaciones.Size = new System.Drawing.Size(591, 464);
            this.lytControlGroupAplicaciones.TextVisible = false;
            // 
            // itmLayoutAplicacionMenu
            // 
            this.itmLayoutAplicacionMenu.Control = this.mnuAplicaciones;
            this.itmLayoutAplicacionMenu.Location = new System.Drawing.Point(0, 26);
            this.itmLayoutAplicacionMenu.Name = "itmLayoutAplicacionMenu";
            this.itmLayoutAplicacionMenu.Size = new System.Drawing.Size(571, 59);
            this.itmLayoutAplicacionMenu.TextSize = new System.Drawing.Size(0, 0);
            this.itmLayoutAplicacionMenu.TextVisible = false;
            // 
            // itmLayoutAplicacionGrid
            // 
            this.itmLayoutAplicacionGrid.Control = this.grdAplicaciones;
            this.itmLayoutAplicacionGrid.Location = new System.Drawing.Point(0, 85);
            this.itmLayoutAplicacionGrid.Name = "itmLayoutAplicacionGrid";
            this.itmLayoutAplicacionGrid.Size = new System.Drawing.Size(571, 359);
            this.itmLayoutAplicacionGrid.TextSize = new System.Drawing.Size(0, 0);
            this.itmLayoutAplicacionGrid.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.lblAplicaciones;
            this.layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.layoutControlItem2.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(571, 26);
            this.layoutControlItem2.Text = "layoutControlItem1";
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // pgeAcercaDe
            // 
            this.pgeAcercaDe.Caption = "pgeAcercaDe";
            this.pgeAcercaDe.Controls.Add(this.lytAcercaDe);
            this.pgeAcercaDe.Name = "pgeAcercaDe";
            this.pgeAcercaDe.Size = new System.Drawing.Size(591, 464);
            // 
            // lytAcercaDe
            // 
            this.lytAcercaDe.Controls.Add(this.lblAcercaDe);
            this.lytAcercaDe.Controls.Add(this.memoEdit1);
            this.lytAcercaDe.Controls.Add(this.txtUnqID);
            this.lytAcercaDe.Controls.Add(this.txtURL);
            this.lytAcercaDe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lytAcercaDe.Location = new System.Drawing.Point(0, 0);
            this.lytAcercaDe.Name = "lytAcercaDe";
            this.lytAcercaDe.OptionsView.UseDefaultDragAndDropRendering = false;
            this.lytAcercaDe.Root = this.lytControlGrupoAcercaDe;
            this.lytAcercaDe.Size = new System.Drawing.Size(591, 464);
            this.lytAcercaDe.TabIndex = 1;
            this.lytAcercaDe.Text = "layoutControl1";
            // 
            // lblAcercaDe
            // 
            this.lblAcercaDe.Appearance.Font = new System.Drawing.Font("Arial Rounded MT Bold", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAcercaDe.Appearance.Options.UseFont = true;
            this.lblAcercaDe.LineLocation = DevExpress.XtraEditors.LineLocation.Right;
            this.lblAcercaDe.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Vertical;
            this.lblAcercaDe.Location = new System.Drawing.Point(237, 12);
            this.lblAcercaDe.Name = "lblAcercaDe";
            this.lblAcercaDe.Size = new System.Drawing.Size(117, 22);
            this.lblAcercaDe.StyleController = this.lytAcercaDe;
            this.lblAcercaDe.TabIndex = 7;
            this.lblAcercaDe.Text = "Aplicaciones";
            // 
            // memoEdit1
            // 
            this.memoEdit1.EditValue = "Acerca de...";
            this.memoEdit1.Location = new System.Drawing.Point(12, 38);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Properties.ReadOnly = true;
            this.memoEdit1.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.memoEdit1.Size = new System.Drawing.Size(567, 205);
            this.memoEdit1.StyleController = this.lytAcercaDe;
            this.memoEdit1.TabIndex = 8;
            // 
            // txtUnqID
            // 
            this.txtUnqID.Location = new System.Drawing.Point(45, 247);
            this.txtUnqID.Name = "txtUnqID";
            this.txtUnqID.Properties.ReadOnly = true;
            this.txtUnqID.Size = new System.Drawing.Size(534, 20);
            this.txtUnqID.StyleController = this.lytAcercaDe;
            this.txtUnqID.TabIndex = 9;
            // 
            // txtURL
            // 
            this.txtURL.Location = new System.Drawing.Point(45, 271);
            this.txtURL.Name = "txtURL";
            this.txtURL.Properties.ReadOnly = true;
            this.txtURL.Size = new System.Drawing.Size(534, 20);
            this.txtURL.StyleController = this.lytAcercaDe;
            this.txtURL.TabIndex = 10;
            // 
            // lytControlGrupoAcercaDe
            // 
            this.lytControlGrupoAcercaDe.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lytControlGrupoAcercaDe.GroupBordersVisible = false;
            this.lytControlGrupoAcercaDe.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.itmLayoutAcercaDeTitulo,
            this.layoutControlItem4,
            this.emptySpaceItem1,
            this.layoutControlItem5,
            this.layoutControlItem6});
            this.lytControlGrupoAcercaDe.Name = "lytControlGrupoAcercaDe";
            this.lytControlGrupoAcercaDe.Size = new System.Drawing.Size(591, 464);
            this.lytControlGrupoAcercaDe.TextVisible = false;
            // 
            // itmLayoutAcercaDeTitulo
            // 
            this.itmLayoutAcercaDeTitulo.Control = this.lblAcercaDe;
            this.itmLayoutAcercaDeTitulo.ControlAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.itmLayoutAcercaDeTitulo.CustomizationFormText = "layoutControlItem1";
            this.itmLayoutAcercaDeTitulo.Location = new System.Drawing.Point(0, 0);
            this.itmLayoutAcercaDeTitulo.Name = "itmLayoutAcercaDeTitulo";
            this.itmLayoutAcercaDeTitulo.Size = new System.Drawing.Size(571, 26);
            this.itmLayoutAcercaDeTitulo.Text = "layoutControlItem1";
            this.itmLayoutAcercaDeTitulo.TextSize = new System.Drawing.Size(0, 0);
            this.itmLayoutAcercaDeTitulo.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.memoEdit1;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(571, 209);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 283);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(571, 161);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.txtUnqID;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 235);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(571, 24);
            this.layoutControlItem5.Text = "UnqID";
            this.layoutControlItem5.TextSize = new System.Drawing.Size(30, 13);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.txtURL;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 259);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(571, 24);
            this.layoutControlItem6.Text = "Proxy";
            this.layoutControlItem6.TextSize = new System.Drawing.Size(30, 13);
            // 
            // navMenu
            // 
            this.navMenu.ActiveGroup = this.navBarGroup1;
            this.navMenu.AllowHorizontalResizing = DevExpress.Utils.DefaultBoolean.False;
            this.navMenu.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.navMenu.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroup1});
            this.navMenu.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.itmUsuarios,
            this.itmEmpresas,
            this.itmAplicaciones,
            this.itmAcercaDe});
            this.navMenu.Location = new System.Drawing.Point(12, 12);
            this.navMenu.MaximumSize = new System.Drawing.Size(200, 0);
            this.navMenu.MinimumSize = new System.Drawing.Size(200, 0);
            this.navMenu.Name = "navMenu";
            this.navMenu.OptionsNavPane.CollapsedWidth = 5;
            this.navMenu.OptionsNavPane.ExpandedWidth = 200;
            this.navMenu.PaintStyleKind = DevExpress.XtraNavBar.NavBarViewKind.NavigationPane;
            this.navMenu.Size = new System.Drawing.Size(200, 464);
            this.navMenu.TabIndex = 4;
            this.navMenu.Text = "navBarControl1";
            // 
            // navBarGroup1
            // 
            this.navBarGroup1.Appearance.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.navBarGroup1.Appearance.Options.UseFont = true;
            this.navBarGroup1.Caption = "Tablas";
            this.navBarGroup1.Expanded = true;
            this.navBarGroup1.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.navBarGroup1.ImageOptions.SmallImage = ((System.Drawing.Image)(resources.GetObject("navBarGroup1.ImageOptions.SmallImage")));
            this.navBarGroup1.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.itmUsuarios),
            new DevExpress.XtraNavBar.NavBarItemLink(this.itmEmpresas),
            new DevExpress.XtraNavBar.NavBarItemLink(this.itmAplicaciones),
            new DevExpress.XtraNavBar.NavBarItemLink(this.itmAcercaDe)});
            this.navBarGroup1.Name = "navBarGroup1";
            // 
            // itmUsuarios
            // 
            this.itmUsuarios.Appearance.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.itmUsuarios.Appearance.Options.UseFont = true;
            this.itmUsuarios.AppearanceHotTracked.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.itmUsuarios.AppearanceHotTracked.Options.UseFont = true;
            this.itmUsuarios.AppearancePressed.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.itmUsuarios.AppearancePressed.Options.UseFont = true;
            this.itmUsuarios.Caption = "Usuarios";
            this.itmUsuarios.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("itmUsuarios.ImageOptions.LargeImage")));
            this.itmUsuarios.Name = "itmUsuarios";
            this.itmUsuarios.Visible = false;
            this.itmUsuarios.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.itmUsuarios_LinkClicked);
            // 
            // itmEmpresas
            // 
            this.itmEmpresas.Appearance.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.itmEmpresas.Appearance.Options.UseFont = true;
            this.itmEmpresas.AppearanceHotTracked.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.itmEmpresas.AppearanceHotTracked.Options.UseFont = true;
            this.itmEmpresas.AppearancePressed.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.itmEmpresas.AppearancePressed.Options.UseFont = true;
            this.itmEmpresas.Caption = "Empresas";
            this.itmEmpresas.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("itmEmpresas.ImageOptions.LargeImage")));
            this.itmEmpresas.Name = "itmEmpresas";
            this.itmEmpresas.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.itmEmpresas_LinkClicked);
            // 
            // itmAplicaciones
            // 
            this.itmAplicaciones.Appearance.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.itmAplicaciones.Appearance.Options.UseFont = true;
            this.itmAplicaciones.AppearanceHotTracked.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.itmAplicaciones.AppearanceHotTracked.Options.UseFont = true;
            this.itmAplicaciones.AppearancePressed.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.itmAplicaciones.AppearancePressed.Options.UseFont = true;
            this.itmAplicaciones.Caption = "Aplicaciones";
            this.itmAplicaciones.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("itmAplicaciones.ImageOptions.LargeImage")));
            this.itmAplicaciones.Name = "itmAplicaciones";
            this.itmAplicaciones.Visible = false;
            this.itmAplicaciones.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.itmAplicaciones_LinkClicked);
            // 
            // itmAcercaDe
            // 
            this.itmAcercaDe.Appearance.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.itmAcercaDe.Appearance.Options.UseFont = true;
            this.itmAcercaDe.AppearanceHotTracked.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.itmAcercaDe.AppearanceHotTracked.Options.UseFont = true;
            this.itmAcercaDe.AppearancePressed.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.itmAcercaDe.AppearancePressed.Options.UseFont = true;
            this.itmAcercaDe.Caption = "Acerca De";
            this.itmAcercaDe.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("itmAcercaDe.ImageOptions.LargeImage")));
            this.itmAcercaDe.Name = "itmAcercaDe";
            this.itmAcercaDe.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.itmAcercaDe_LinkClicked);
            // 
            // lytControlMain
            // 
            this.lytControlMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lytControlMain.GroupBordersVisible = false;
            this.lytControlMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.itmLayoutControlMenu,
            this.itmLayoutControlPages});
            this.lytControlMain.Name = "lytControlMain";
            this.lytControlMain.Size = new System.Drawing.Size(819, 488);
            this.lytControlMain.TextVisible = false;
            // 
            // itmLayoutControlMenu
            // 
            this.itmLayoutControlMenu.Control = this.navMenu;
            this.itmLayoutControlMenu.Location = new System.Drawing.Point(0, 0);
            this.itmLayoutControlMenu.Name = "itmLayoutControlMenu";
            this.itmLayoutControlMenu.Size = new System.Drawing.Size(204, 468);
            this.itmLayoutControlMenu.TextSize = new System.Drawing.Size(0, 0);
            this.itmLayoutControlMenu.TextVisible = false;
            // 
            // itmLayoutControlPages
            // 
            this.itmLayoutControlPages.Control = this.navFrameTablas;
            this.itmLayoutControlPages.Location = new System.Drawing.Point(204, 0);
            this.itmLayoutControlPages.Name = "itmLayoutControlPages";
            this.itmLayoutControlPages.Size = new System.Drawing.Size(595, 468);
            this.itmLayoutControlPages.TextSize = new System.Drawing.Size(0, 0);
            this.itmLayoutControlPages.TextVisible = false;
            // 
            // adpEmpresa
            // 
            this.adpEmpresa.ClearBeforeFill = true;
            // 
            // bA_UsuarioTableAdapter1
            // 
            this.bA_UsuarioTableAdapter1.ClearBeforeFill = true;
            // 
            // frmPpal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(819, 488);
            this.Controls.Add(this.lytMain);
            this.Name = "frmPpal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Administrador";
            this.Shown += new System.EventHandler(this.frmPpal_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.lytMain)).EndInit();
            this.lytMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navFrameTablas)).EndInit();
            this.navFrameTablas.ResumeLayout(false);
            this.pgeUsuarios.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lytControlUsuarios)).EndInit();
            this.lytControlUsuarios.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdUsuarios)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.diccionario_000110_026DataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvUsuarios)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lytControlGrupoUsuarios)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itmLayoutUsuarioMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itmLayoutUsuarioGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.pgeEmpresas.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lytControlEmpresas)).EndInit();
            this.lytControlEmpresas.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdEmpresas)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtsDiccionario)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvEmpresas)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmpresa)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkConectada)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrada)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServidor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUsuario)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDesintegrar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lytControlGroupEmpresas)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itmLayoutEmpresaMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itmLayoutEmpresaGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.pgeAplicaciones.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lytControlAplicaciones)).EndInit();
            this.lytControlAplicaciones.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdAplicaciones)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvAplicaciones)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lytControlGroupAplicaciones)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itmLayoutAplicacionMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itmLayoutAplicacionGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.pgeAcercaDe.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lytAcercaDe)).EndInit();
            this.lytAcercaDe.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUnqID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtURL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lytControlGrupoAcercaDe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itmLayoutAcercaDeTitulo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lytControlMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itmLayoutControlMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itmLayoutControlPages)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lytMain;
        private DevExpress.XtraLayout.LayoutControlGroup lytControlMain;
        private DevExpress.XtraNavBar.NavBarControl navMenu;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup1;
        private DevExpress.XtraLayout.LayoutControlItem itmLayoutControlMenu;
        private DevExpress.XtraBars.Navigation.NavigationFrame navFrameTablas;
        private DevExpress.XtraBars.Navigation.NavigationPage pgeUsuarios;
        private DevExpress.XtraBars.Navigation.NavigationPage pgeEmpresas;
        private DevExpress.XtraNavBar.NavBarItem itmUsuarios;
        private DevExpress.XtraNavBar.NavBarItem itmEmpresas;
        private DevExpress.XtraNavBar.NavBarItem itmAplicaciones;
        private DevExpress.XtraLayout.LayoutControlItem itmLayoutControlPages;
        private DevExpress.XtraLayout.LayoutControl lytControlEmpresas;
        private DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel mnuEmpresas;
        private DevExpress.XtraLayout.LayoutControlGroup lytControlGroupEmpresas;
        private DevExpress.XtraLayout.LayoutControlItem itmLayoutEmpresaMenu;
        private DevExpress.XtraBars.Navigation.NavigationPage pgeAplicaciones;
        private DevExpress.XtraGrid.GridControl grdEmpresas;
        private DevExpress.XtraGrid.Views.Grid.GridView grvEmpresas;
        private DevExpress.XtraLayout.LayoutControlItem itmLayoutEmpresaGrid;
        private DevExpress.XtraLayout.LayoutControl lytControlUsuarios;
        private DevExpress.XtraGrid.GridControl grdUsuarios;
        private DevExpress.XtraGrid.Views.Grid.GridView grvUsuarios;
        private DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel mnuUsuarios;
        private DevExpress.XtraLayout.LayoutControlGroup lytControlGrupoUsuarios;
        private DevExpress.XtraLayout.LayoutControlItem itmLayoutUsuarioMenu;
        private DevExpress.XtraLayout.LayoutControlItem itmLayoutUsuarioGrid;
        private DevExpress.XtraLayout.LayoutControl lytControlAplicaciones;
        private DevExpress.XtraGrid.GridControl grdAplicaciones;
        private DevExpress.XtraGrid.Views.Grid.GridView grvAplicaciones;
        private DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel mnuAplicaciones;
        private DevExpress.XtraLayout.LayoutControlGroup lytControlGroupAplicaciones;
        private DevExpress.XtraLayout.LayoutControlItem itmLayoutAplicacionMenu;
        private DevExpress.XtraLayout.LayoutControlItem itmLayoutAplicacionGrid;
        private Diccionario_000110_026DataSet dtsDiccionario;
        private DevExpress.XtraGrid.Columns.GridColumn colEmpresaNombre;
        private DevExpress.XtraGrid.Columns.GridColumn colEmpresaConectar;
        private DevExpress.XtraGrid.Columns.GridColumn colEmpresaIntegrada;
        private DevExpress.XtraGrid.Columns.GridColumn colEmpresaNombreBD;
        private DevExpress.XtraGrid.Columns.GridColumn colEmpresaServer;
        private DevExpress.XtraGrid.Columns.GridColumn colEmpresaUsuario;
        private ProxyControl.Diccionario_000110_026DataSetTableAdapters.BA_EmpresaTableAdapter adpEmpresa;
        private DevExpress.XtraEditors.LabelControl lblEmpresas;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.LabelControl lblAplicaciones;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.LabelControl lblUsuarios;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraGrid.Columns.GridColumn colEmpresaPassword;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit txtPassword;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit txtEmpresa;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit txtBD;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkConectada;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkIntegrada;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit txtServidor;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit txtUsuario;
        private DevExpress.XtraBars.Navigation.NavigationPage pgeAcercaDe;
        private DevExpress.XtraLayout.LayoutControl lytAcercaDe;
        private DevExpress.XtraEditors.LabelControl lblAcercaDe;
        private DevExpress.XtraLayout.LayoutControlGroup lytControlGrupoAcercaDe;
        private DevExpress.XtraLayout.LayoutControlItem itmLayoutAcercaDeTitulo;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraNavBar.NavBarItem itmAcercaDe;
        private DevExpress.XtraEditors.TextEdit txtUnqID;
        private DevExpress.XtraEditors.TextEdit txtURL;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnDesintegrar;
        private DevExpress.XtraGrid.Columns.GridColumn colDesintegrar;
        private Diccionario_000110_026DataSet diccionario_000110_026DataSet1;
        private DevExpress.XtraGrid.Columns.GridColumn colUsuario;
        private DevExpress.XtraGrid.Columns.GridColumn colClave;
        private DevExpress.XtraGrid.Columns.GridColumn colNombre;
        private DevExpress.XtraGrid.Columns.GridColumn colHabilitado;
        private DevExpress.XtraGrid.Columns.GridColumn colAdministrador;
        private ProxyControl.Diccionario_000110_026DataSetTableAdapters.BA_UsuarioTableAdapter bA_UsuarioTableAdapter1;
    }
}
