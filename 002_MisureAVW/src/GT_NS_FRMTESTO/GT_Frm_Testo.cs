/*
 * Shows a block of text in a dark, monospaced text box with a menu for saving, searching and help.
 * Callers set the properties (text, title, read-only, word wrap, font sizes, save file name)
 * before the form is shown. The Load handler copies them onto the controls. Search is
 * case-insensitive: Ctrl+F asks for a term, lowercases it and searches, and F3 repeats the search
 * from just past the current selection. The font size changes between a normal and a large value
 * whenever the window is maximized or restored. Esc closes the form through the form-level key
 * handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace GT_NS_FRMTESTO
{
    public partial class GT_Frm_Testo : Form
    {
        #region MOD - COSTANTI  __________________________________________
        const string CRLF = "\r\n";
        #endregion 

        #region MOD - CAMPI E PROPRIETA  __________________________________________
        /// <summary>
        /// Same colour as the text box background set in InitializeComponent, so the getter matches
        /// the control until the setter is used.
        /// </summary>
        private Color MOD_ColoreSfondo = Color.FromArgb(0xFF, 0x00, 0x20, 0x00);
        private FontStyle MOD_StileFont;
        private float MOD_FontSizeLarge = 12;
        private float MOD_FontSizeNorm = 12;

        private string MOD_NomeFileSalva;
        /// <summary>
        /// Defaults to read-only, which disables the Save menu at Load unless a caller sets it to
        /// false first.
        /// </summary>
        private bool MOD_ReadOnly = true;
        /// <summary>
        /// Copied to the text box only by W12_MostraTesto (at Load or through Modifica_Testo).
        /// Edits made in the box are not written back here.
        /// </summary>
        private string MOD_Testo;
        private string MOD_Titolo = "Frm_Testo";
        private bool MOD_TBoxWordWrap = true;
        #endregion

        #region MOD - TIPI PUBBLICI (INTERFACCIA)  ==============================================================
        public Color ColoreSfondo
        {
            set
            {
                // A fully transparent colour is ignored. The box is refreshed only when its colour
                // actually changes.
                if (value.A == 0)
                    return;
                MOD_ColoreSfondo = value;
                if (tBoxTesto.BackColor != ColoreSfondo)
                {
                    tBoxTesto.BackColor = ColoreSfondo;
                    tBoxTesto.Refresh();
                }
            }

            get => MOD_ColoreSfondo;
        }

        public float FontSizeLarge
        {
            get => MOD_FontSizeLarge;
            set => MOD_FontSizeLarge = value;
        }

        public float FontSizeNorm
        {
            get => MOD_FontSizeNorm;
            set => MOD_FontSizeNorm = value;
        }

        public FontStyle StileFont
        {
            get => MOD_StileFont;
            set => MOD_StileFont = value;
        }

        public string NomeFileSalva
        {
            get => MOD_NomeFileSalva;
            set => MOD_NomeFileSalva = value;
        }

        public bool ReadOnly
        {
            get => MOD_ReadOnly;
            set => MOD_ReadOnly = value;
        }

        public string Testo
        {
            get => MOD_Testo;
            set => MOD_Testo = value;
        }

        public string Titolo
        {
            get => MOD_Titolo;
            set => MOD_Titolo = value;
        }

        public bool TBoxWordWrap
        {
            get => MOD_TBoxWordWrap;
            set => MOD_TBoxWordWrap = value;
        }

        #endregion
        #region MOD - DICHIARAZIONI (forse) _______________________________
        /// <summary>
        /// Holds the lowercased search term between searches, so F3 can repeat the last term.
        /// </summary>
        private string MOD_W14_TestoCercato = "";
        #endregion

        #region MOD - COSTRUTTORI  ===================================================
        public GT_Frm_Testo()
        {
            InitializeComponent();
        }
        #endregion

        #region MOD - METODI PUBBLICI  ====================================================================

        /// <summary>
        /// Call this after changing Testo on a form that is already loaded, because Load has
        /// already copied the old text.
        /// </summary>
        public void Modifica_Testo()
        {
            W12_MostraTesto();
        }

        #endregion
        #region MOD - METODI DI SERVIZIO  ===============================================================
        private void W11_ScriviTestoSuFile()
        {
            // Text longer than the box limit (10,000,000 characters in InitializeComponent) is not
            // saved at all.
            if(tBoxTesto.Text.Length > tBoxTesto.MaxLength)
                return;

            var nomeTemp = W11A_RendiNomeFileTxt();
            // A caller-supplied NomeFileSalva overrides the generated, timestamped name.
            if (!string.IsNullOrEmpty(MOD_NomeFileSalva)) nomeTemp = MOD_NomeFileSalva;
            // Append is false, so an existing file with that name is overwritten. The text is
            // encoded with the system default encoding through a 32 KB buffer.
            var sR = new StreamWriter(nomeTemp, false, Encoding.Default, 32768);
            sR.Write(tBoxTesto.Text);
            sR.Close();
            sR.Dispose();
        }

        private string W11A_RendiNomeFileTxt()
        {
            var NomeFileWRK = Application.ExecutablePath;          //  MisureIn4_Test.exe
            var str = "_" + Text + "_" +                      //  _Frm_Testo_
                DateTime.Now.ToString("yyyy-MM-dd-HHmmss-fff") +     //  2020-07-15-115036-068
                ".txt";                                             //  .txt
            NomeFileWRK = Path.ChangeExtension(NomeFileWRK, null) + str;
            return NomeFileWRK;
        }

        private void W12_MostraTesto()
        {
            tBoxTesto.Text = Testo;
            // A collapsed selection at 0 puts the caret at the top. It is also the state
            // W14_CercaTesto treats as "search from the very beginning".
            tBoxTesto.SelectionLength = 0;
            tBoxTesto.SelectionStart = 0;
            tBoxTesto.ScrollToCaret();
        }

        private void W13_Imposta_MOD_W14_TestoCercato()
        {
            var stringacercRaw = Interaction.InputBox(
                "Inserisci il testo da cercare (NO case sensitive)",
                "RICERCA TESTO");
            // InputBox returns "" when cancelled or left blank. In that case the previous term is
            // kept, and the search that follows uses it.
            if (stringacercRaw == "")
                return;
            MOD_W14_TestoCercato = stringacercRaw.ToLower();
        }

        private void W14_CercaTesto()
        {
            if (MOD_W14_TestoCercato == null || MOD_W14_TestoCercato == "")
                return;
            int idxDove;
            // With nothing selected at index 0, the search starts at 0 so a match at the very
            // start can be found. Otherwise it starts one past the selection start, which skips
            // the current match. For "abcabc" and "bc": the first search finds 1, the next starts
            // at 2 and finds 4, and the third starts at 5 and fails.
            if (tBoxTesto.SelectionStart == 0 && tBoxTesto.SelectionLength == 0)
            {
                idxDove = tBoxTesto.Text.ToLower().IndexOf(
                    value: MOD_W14_TestoCercato,
                    startIndex: tBoxTesto.SelectionStart);
            }
            else if (tBoxTesto.SelectionStart < tBoxTesto.TextLength)
            {
                // Both the text and the term are lowercased, which makes the comparison
                // case-insensitive.
                idxDove = tBoxTesto.Text.ToLower().IndexOf(
                    value: MOD_W14_TestoCercato,
                    startIndex: tBoxTesto.SelectionStart + 1);
            }
            else
                idxDove = -9999999;

            // Covers both IndexOf's -1 and the marker for a selection at the end of the text. The
            // selection goes back to 0/0 so the next search starts from the beginning, as the
            // message says.
            if (idxDove < 0)
            {
                tBoxTesto.SelectionLength = 0;
                tBoxTesto.SelectionStart = 0;
                MessageBox.Show(
                    "IL TESTO CERCATO " + CRLF +
                    MOD_W14_TestoCercato + CRLF +
                    "NON È STATO TROVATO." + CRLF +
                    "Una nuova ricerca ripartirà dall'inizio.",
                    "RICERCA TESTO",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk
                );
                return;
            }

            // The match is selected and scrolled into view. Its start becomes the base for the
            // next F3 search.
            tBoxTesto.SelectionLength = MOD_W14_TestoCercato.Length;
            tBoxTesto.SelectionStart = idxDove;
            tBoxTesto.ScrollToCaret();
        }

        private string W15_RendiTestoHelpSuHelp()
        {
            return "" +
                   "Uso di Frm_Testo, minilettore di file di testo:" + CRLF +
                   CRLF +
                   "PG UP e PG DOWN    si sposta indietro e avanti nel testo (una pagina)" + CRLF +
                   "CSR UP e CSR DOWN  si sposta indietro e avanti nel testo (una riga)" + CRLF +
                   "Ctrl + F3          cerca una stringa (da indicare)" + CRLF +
                   "F3                 continua a cercare la stessa stringa" + CRLF +
                   "Crtl + S           salva il testo, se modificabile" + CRLF +
                   "Crtl + Inizio      va all'inizio del testo" + CRLF +
                   "Crtl + Fine        va alla fine del testo" + CRLF +
                   "Ctrl + C           copia il testo selezionato" + CRLF +
                   "Ctrl + V           inserisce il testo da clipboard (solo se modificabile)" + CRLF + CRLF +
                   "Esc                chiude questa finestra" + CRLF + CRLF;
        }

        private void W16_RedimFontTesto()
        {
            // A maximized window uses FontSizeLarge and any other state uses FontSizeNorm. Both
            // keep the current family and apply StileFont. With both sizes at their default of 12,
            // nothing visibly changes.
            if (WindowState == FormWindowState.Maximized)
            {
                var ff_Mod = (Font) tBoxTesto.Font.Clone();
                var FontTemp = new Font(
                    familyName: ff_Mod.Name,
                    emSize: FontSizeLarge,
                    style: StileFont);
                tBoxTesto.Font = (Font) FontTemp.Clone();
                return;
            }

            var ff = new Font(
                ((Font) tBoxTesto.Font.Clone()).Name, 
                FontSizeNorm, 
                StileFont
            );
            tBoxTesto.Font = (Font) ff.Clone();
        }
        #endregion

        private void GT_Frm_Testo_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void GT_Frm_Testo_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is true in InitializeComponent, so Esc reaches the form even while the
            // text box has focus.
            if (e.KeyCode == Keys.Escape)
                menuFileEsci_Click(sender, e);
        }

        private void GT_Frm_Testo_Load(object sender, EventArgs e)
        {
            // Word wrap is changed only to turn it off, and then a horizontal scroll bar is added
            // as well.
            if (TBoxWordWrap == false)
            {
                tBoxTesto.WordWrap = TBoxWordWrap;
                tBoxTesto.ScrollBars = ScrollBars.Both;
            }

            // A read-only box has its Save menu disabled, so Ctrl+S does nothing either.
            tBoxTesto.ReadOnly = ReadOnly;
            if (tBoxTesto.ReadOnly)
                menuFileSalva.Enabled = false;

            W12_MostraTesto();
            Text = Titolo;
            W16_RedimFontTesto();
        }

        private void GT_Frm_Testo_Resize(object sender, EventArgs e)
        {
            W16_RedimFontTesto();
        }

        private void menuFileEsci_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void menuFileSalva_Click(object sender, EventArgs e)
        {
            W11_ScriviTestoSuFile();
        }

        private void menuHelpHelp_Click(object sender, EventArgs e)
        {
            var testoRaw = W15_RendiTestoHelpSuHelp();
            // The help opens as a separate, non-modal instance of this same form. The nested
            // initializer sets properties on the text box that the constructor has already
            // created. Its ReadOnly is overwritten at Load by the new form's ReadOnly property,
            // which defaults to true.
            var frmTmp = new GT_Frm_Testo()
            {
                StartPosition = FormStartPosition.CenterScreen,
                Testo = testoRaw,
                tBoxTesto =
                {
                    BackColor = Color.FromArgb(0x20, 0x18, 0x00),
                    ReadOnly = true
                }
            };
            frmTmp.Show();
        }

        private void menuStrumentiCerca_Click(object sender, EventArgs e)
        {
            // Prompting first and then searching means Ctrl+F always starts with a search, using
            // the new term or, on cancel, the previous one.
            W13_Imposta_MOD_W14_TestoCercato();
            W14_CercaTesto();
        }

        private void menuStrumentiContinuaRicerca_Click(object sender, EventArgs e)
        {
            W14_CercaTesto();
        }
    }
}
