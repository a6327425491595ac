/*
 * Small window that shows the decoded Morse symbols in a large text box and closes on Esc.
 */
using System.Windows.Forms;

namespace Morse_NS_Segni
{
    public partial class FrmSegni : Form
    {
        public FrmSegni()
        {
            InitializeComponent();
        }

        // **************************************
        public void MostraSegni(string inp_TestoSegni)
        {
            txtSegni.Text = inp_TestoSegni;
            this.Focus();
        }

        // *********************
        private void FrmSegni_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPreview lets the form see the key even while the text box has focus.
            if (e.KeyChar == (char)27)
            {
                Close();
            }
        }
    }
}
