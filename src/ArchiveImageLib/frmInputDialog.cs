/*
 * A small modal dialog that asks for one value (CZipFile asks the password of an encrypted ZIP
 * with it): the prompt, a text box that holds the value, OK and Cancel.
 */
using System.Windows.Forms;

namespace ArchiveImageLib
{
    public partial class frmInputDialog : Form
    {
        public frmInputDialog()
        {
            InitializeComponent();
        }

        //******************************************************
        /// <summary>
        /// Affiche la boîte de saisie ; sur OK, pValue_ES reçoit le texte saisi
        /// </summary>
        //******************************************************
        public static DialogResult ShowInputDialog(string pTitle_E, string pPrompt_E, ref string pValue_ES)
        {
            using (frmInputDialog dlg = new frmInputDialog())
            {
                dlg.Text = pTitle_E;
                dlg.lblPrompt.Text = pPrompt_E;
                dlg.txtValue.Text = pValue_ES;
                DialogResult result = dlg.ShowDialog();
                if (result == DialogResult.OK)
                    pValue_ES = dlg.txtValue.Text;
                return result;
            }
        }
    }
}
