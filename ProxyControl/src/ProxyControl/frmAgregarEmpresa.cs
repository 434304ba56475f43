/*
 * Dialog that collects a company name, an environment and SQL Server login details, checks that
 * those details can open a connection, and then records the company as a row in BA_Empresa.
 * Clicking Aceptar first checks the environment and the name. It then calls TestConeccion with the
 * typed server, database, user and password. Only if that succeeds does it open a second
 * connection from the string ProxyControlClient.GetCSDicc returns and run the insert. The form
 * closes itself after a successful insert, and any failure shows a message and leaves it open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Data.SqlClient;
namespace ProxyControl
{
    public class frmAgregarEmpresa : XtraForm
    {
        private ProxyControlClient proxyCC;
        private TangoIniData iniData;
        private TextEdit txtEmpresa;
        private LabelControl lblEmpresa;
        private LabelControl lblBD;
        private TextEdit txtDB;
        private LabelControl lblServidor;
        private TextEdit txtServidor;
        private LabelControl lblContrasenia;
        private TextEdit txtContrasenia;
        private LabelControl lblUsuario;
        private TextEdit txtUsuario;
        private SimpleButton btnCancelar;
        private SimpleButton btnAceptar;
        private SeparatorControl separatorControl1;
        private LabelControl lblEntorno;
        private ComboBoxEdit cmbEntorno;
        private IContainer components = null;
        public frmAgregarEmpresa()
        {
            this.InitializeComponent();
        }
        private void btnAceptar_Click(object sender, System.EventArgs e)
        {
            // SelectedIndex is -1 while nothing is picked, and a real index is needed below to
            // derive idServer.
            if (cmbEntorno.SelectedIndex < 0) {
                MessageBox.Show("Seleccione un Entorno");
                return;
            }
            // Only an exactly empty name is rejected, so a name made of spaces passes.
            if (txtEmpresa.Text == ""){
                MessageBox.Show("Ingrese el nombre de la empresa");
                return;
            }

            proxyCC = new ProxyControlClient();
            iniData = proxyCC.GetIniData();

            // The insert runs only after the typed credentials open a connection; otherwise a
            // generic message is shown and nothing is written.
            if (this.TestConeccion())
            {
                try
                {
                    // The row is written through the connection string GetCSDicc returns, while
                    // the typed server, database and user become column values.
                    SqlConnection conn = new SqlConnection(proxyCC.GetCSDicc());
                    SqlConnectionStringBuilder connStrBuilder = new SqlConnectionStringBuilder();

                    connStrBuilder.InitialCatalog = txtDB.Text;
                    connStrBuilder.DataSource = txtServidor.Text;
                    connStrBuilder.IntegratedSecurity = false;
                    connStrBuilder.UserID = txtUsuario.Text;
                    connStrBuilder.Password = txtContrasenia.Text;

                    conn.Open();

                    SqlCommand sc = new SqlCommand();
                    sc.Connection = conn;

                    // conectar and integrada are written as literal 0, and every typed value goes
                    // in through a parameter rather than into the SQL text.
                    var query = @"INSERT INTO [dbo].[BA_Empresa] 
                                    (
                                        nombre,
                                        conectar,
                                        integrada,
                                        nombreBD,
                                        idServer,
                                        server,
                                        usuario)
	                                VALUES   
                                        (
                                        @nombre,
                                        0,
                                        0,
                                        @nombreBD,
                                        @idServer, 
                                        @server,
                                        @usuario)
                                    ";
                    // The environment maps to idServer by counting down from 9999: SOFTLAND (index
                    // 0) gives 9999 and TEST (index 1) gives 9998, so reordering or inserting
                    // combo items changes the stored ids.
                    var nroEntorno = 9999 - cmbEntorno.SelectedIndex;
                    sc.CommandText = query;
                    sc.Parameters.AddWithValue("@nombre", txtEmpresa.Text);
                    sc.Parameters.AddWithValue("@nombreBD", txtDB.Text);
                    sc.Parameters.AddWithValue("@idServer", nroEntorno.ToString());
                    sc.Parameters.AddWithValue("@server", txtServidor.Text);
                    sc.Parameters.AddWithValue("@usuario", txtUsuario.Text);
                    sc.ExecuteNonQuery();
                    conn.Close();
                    // Closing happens only after ExecuteNonQuery returns, so a failed insert keeps
                    // the dialog open.
                    this.Close();
                }
                catch (Exception ex)
                {
                    // Failures from opening the connection or running the insert end here, with
                    // the exception text appended directly to the message.
                    MessageBox.Show("NO SE PUDO CONECTAR CON EL SERVIDOR"+ex.Message);
                }
                               
            }
            else
            {
                MessageBox.Show("NO SE PUDO CONECTAR CON EL SERVIDOR");
            }
            
        }
        /// <summary>
        /// Returns true when a SQL-authentication connection built from the form fields opens and a
        /// trivial query runs, and false on any exception.
        /// </summary>
        private bool TestConeccion()
        {
            try {
                SqlConnectionStringBuilder connStrBuilderTest = new SqlConnectionStringBuilder();
                connStrBuilderTest.InitialCatalog = txtDB.Text;
                connStrBuilderTest.DataSource = txtServidor.Text;
                connStrBuilderTest.IntegratedSecurity = false;
                connStrBuilderTest.UserID = txtUsuario.Text;
                connStrBuilderTest.Password = txtContrasenia.Text;
                SqlConnection connTest = new SqlConnection(connStrBuilderTest.ConnectionString);
                connTest.Open();
                SqlCommand scTest = new SqlCommand();
                scTest.Connection = connTest;
                // ExecuteNonQuery discards the selected value; the call only shows that the server
                // accepts a command on this login.
                scTest.CommandText = @"select SYSDATETIME()";
                scTest.ExecuteNonQuery();
                connTest.Close();
                return true;
            } catch (Exception ex) {
                return false;
            }

        }
        private void btnCancelar_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the text boxes start with sample values, and cmbEntorno lists SOFTLAND
        /// then TEST, an order btnAceptar_Click relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtEmpresa = new TextEdit();
            this.lblEmpresa = new LabelControl();
            this.lblBD = new LabelControl();
            this.txtDB = new TextEdit();
            this.lblServidor = new LabelControl();
            this.txtServidor = new TextEdit();
            this.lblContrasenia = new LabelControl();
            this.txtContrasenia = new TextEdit();
            this.lblUsuario = new LabelControl();
            this.txtUsuario = new TextEdit();
            this.btnCancelar = new SimpleButton();
            this.btnAceptar = new SimpleButton();
            this.separatorControl1 = new SeparatorControl();
            this.lblEntorno = new LabelControl();
            this.cmbEntorno = new ComboBoxEdit();
            ((ISupportInitialize)(this.txtEmpresa.Properties)).BeginInit();
            ((ISupportInitialize)(this.txtDB.Properties)).BeginInit();
            ((ISupportInitialize)(this.txtServidor.Properties)).BeginInit();
            ((ISupportInitialize)(this.txtContrasenia.Properties)).BeginInit();
            ((ISupportInitialize)(this.txtUsuario.Properties)).BeginInit();
            ((ISupportInitialize)(this.separatorControl1)).BeginInit();
            ((ISupportInitialize)(this.cmbEntorno.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtEmpresa
            // 
            this.txtEmpresa.EditValue = "Nueva";
            this.txtEmpresa.Location = new Point(90, 16);
            this.txtEmpresa.Name = "txtEmpresa";
            this.txtEmpresa.Size = new Size(226, 20);
            this.txtEmpresa.TabIndex = 0;
            // 
            // lblEmpresa
            // 
            this.lblEmpresa.Location = new Point(21, 19);
            this.lblEmpresa.Name = "lblEmpresa";
            this.lblEmpresa.Size = new Size(41, 13);
            this.lblEmpresa.TabIndex = 1;
            this.lblEmpresa.Text = "Empresa";
            // 
            // lblBD
            // 
            this.lblBD.Location = new Point(21, 69);
            this.lblBD.Name = "lblBD";
            this.lblBD.Size = new Size(17, 13);
            this.lblBD.TabIndex = 3;
            this.lblBD.Text = "BD:";
            // 
            // txtDB
            // 
            this.txtDB.EditValue = "empresa_ejemplo_v3";
            this.txtDB.Location = new Point(90, 66);
            this.txtDB.Name = "txtDB";
            this.txtDB.Size = new Size(226, 20);
            this.txtDB.TabIndex = 2;
            // 
            // lblServidor
            // 
            this.lblServidor.Location = new Point(21, 94);
            this.lblServidor.Name = "lblServidor";
            this.lblServidor.Size = new Size(44, 13);
            this.lblServidor.TabIndex = 5;
            this.lblServidor.Text = "Servidor:";
            // 
            // txtServidor
            // 
            this.txtServidor.EditValue = "PCDESARROLLO\\SQLEXPRESS";
            this.txtServidor.Location = new Point(90, 91);
            this.txtServidor.Name = "txtServidor";
            this.txtServidor.Size = new Size(226, 20);
            this.txtServidor.TabIndex = 4;
            // 
            // lblContrasenia
            // 
            this.lblContrasenia.Location = new Point(21, 144);
            this.lblContrasenia.Name = "lblContrasenia";
            this.lblContrasenia.Size = new Size(60, 13);
            this.lblContrasenia.TabIndex = 9;
            this.lblContrasenia.Text = "Contraseña:";
            // 
            // txtContrasenia
            // 
            this.txtContrasenia.EditValue = "PASSWORD_PLACEHOLDER";
            this.txtContrasenia.Location = new Point(90, 141);
            this.txtContrasenia.Name = "txtContrasenia";
            this.txtContrasenia.Size = new Size(226, 20);
            this.txtContrasenia.TabIndex = 8;
            // 
            // lblUsuario
            // 
            this.lblUsuario.Location = new Point(21, 119);
            this.lblUsuario.Name = "lblUsuario";
            this.lblUsuario.Size = new Size(40, 13);
            this.lblUsuario.TabIndex = 7;
            this.lblUsuario.Text = "Usuario:";
            // 
            // txtUsuario
            // 
            this.txtUsuario.EditValue = "usuario_ejemplo";
            this.txtUsuario.Location = new Point(90, 116);
            this.txtUsuario.Name = "txtUsuario";
            this.txtUsuario.Size = new Size(226, 20);
            this.txtUsuario.TabIndex = 6;
            // 
            // btnCancelar
            // 
            this.btnCancelar.Location = new Point(226, 210);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new Size(90, 23);
            this.btnCancelar.TabIndex = 12;
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.Click += new EventHandler(this.btnCancelar_Click);
            // 
            // btnAceptar
            // 
            this.btnAceptar.Location = new Point(130, 210);
            this.btnAceptar.Name = "btnAceptar";
            this.btnAceptar.Size = new Size(90, 23);
            this.btnAceptar.TabIndex = 11;
            this.btnAceptar.Text = "Aceptar";
            this.btnAceptar.Click += new EventHandler(this.btnAceptar_Click);
            // 
            // separatorControl1
            // 
            this.separatorControl1.Location = new Point(21, 181);
            this.separatorControl1.Name = "separatorControl1";
            this.separatorControl1.Size = new Size(295, 23);
            this.separatorControl1.TabIndex = 13;
            // 
            // lblEntorno
            // 
            this.lblEntorno.Location = new Point(20, 44);
            this.lblEntorno.Name = "lblEntorno";
            this.lblEntorno.Size = new Size(38, 13);
            this.lblEntorno.TabIndex = 14;
            this.lblEntorno.Text = "Entorno";
            // 
            // cmbEntorno
            // 
            this.cmbEntorno.Location = new Point(90, 41);
            this.cmbEntorno.Name = "cmbEntorno";
            this.cmbEntorno.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.cmbEntorno.Properties.Items.AddRange(new object[] {
                "SOFTLAND",
                "TEST"});
            this.cmbEntorno.Size = new Size(226, 20);
            this.cmbEntorno.TabIndex = 15;
            // 
            // frmAgregarEmpresa
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(334, 245);
            this.Controls.Add(this.cmbEntorno);
            this.Controls.Add(this.lblEntorno);
            this.Controls.Add(this.separatorControl1);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.btnAceptar);
            this.Controls.Add(this.lblContrasenia);
            this.Controls.Add(this.txtContrasenia);
            this.Controls.Add(this.lblUsuario);
            this.Controls.Add(this.txtUsuario);
            this.Controls.Add(this.lblServidor);
            this.Controls.Add(this.txtServidor);
            this.Controls.Add(this.lblBD);
            this.Controls.Add(this.txtDB);
            this.Controls.Add(this.lblEmpresa);
            this.Controls.Add(this.txtEmpresa);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmAgregarEmpresa";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Agregar Empresa";
            ((ISupportInitialize)(this.txtEmpresa.Properties)).EndInit();
            ((ISupportInitialize)(this.txtDB.Properties)).EndInit();
            ((ISupportInitialize)(this.txtServidor.Properties)).EndInit();
            ((ISupportInitialize)(this.txtContrasenia.Properties)).EndInit();
            ((ISupportInitialize)(this.txtUsuario.Properties)).EndInit();
            ((ISupportInitialize)(this.separatorControl1)).EndInit();
            ((ISupportInitialize)(this.cmbEntorno.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
