/*
 * Windows Forms about box whose constructor only builds the designer-defined layout.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Utils.Behaviors;
namespace ProxyControl
{
    public partial class frmAcerca : DevExpress.XtraEditors.XtraForm
    {
        public frmAcerca()
        {
            InitializeComponent();
        }
    }
}
