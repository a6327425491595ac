/*
 * Builds colour tables for charts. Each gradient builder lists matching start and end colours as
 * packed ints. COLORI_Rendi_Tabella_Colori_Sfumati splits the requested length into near-equal
 * segments and fills each one by per-channel linear interpolation.
 * COLORI_Trasforma_Tab_Da_RGB_A_Color then turns the ints into opaque Color values. The Zebra
 * builder skips interpolation and repeats a fixed 16-entry list. W01_Rendi_Componente_Da_Colore
 * pulls channel bytes out with modulo arithmetic, and no state is kept between calls.
 */
using System;
using System.Drawing;

namespace GT_NS_Colori
{
    public class GT_Colori
    {
        /// <summary>
        /// Each constant is both a channel selector for W01_Rendi_Componente_Da_Colore and a plain
        /// colour value in the Zebra table; DAMMI_BLU (255) is also the alpha passed to
        /// Color.FromArgb.
        /// </summary>
        private const int DAMMI_RED = 0xFF0000;
        private const int DAMMI_GREEN = 0xFF00;
        private const int DAMMI_BLU = 0xFF;

        /// <summary>
        /// The segments are chained, as in every gradient builder here: each end colour is the next
        /// start colour, so the ramp has no jumps and the last segment runs to 0xFFFFFF.
        /// </summary>
        public Color[] COLORI_Rendi_Tab_Colori_Carta_Geografica(int inp_num_elem_tab_out)
        {
            Color[] out_tab_color;
            int[] w_tab_col_rgb;
            int[] Inp_Col_Da = { 0x600000, 0x808000, 0xA000, 0xA0A0 };
            int[] Inp_Col_A = { 0x808000, 0xA000, 0xA0A0, 0xFFFFFF };
            w_tab_col_rgb = COLORI_Rendi_Tabella_Colori_Sfumati(Inp_Col_Da, Inp_Col_A, inp_num_elem_tab_out);
            COLORI_Trasforma_Tab_Da_RGB_A_Color(w_tab_col_rgb, out out_tab_color);
            return out_tab_color;
        }

        public Color[] COLORI_Rendi_Tab_Colori_Ferro_Caldo(int inp_num_elem_tab_out)
        {
            Color[] out_tab_color;
            int[] w_tab_col_rgb;
            int[] Inp_Col_Da = { 0x60, 0xD0D0 };
            int[] Inp_Col_A = { 0xD0D0, 0xFFFFFF };
            w_tab_col_rgb = COLORI_Rendi_Tabella_Colori_Sfumati(Inp_Col_Da, Inp_Col_A, inp_num_elem_tab_out);
            COLORI_Trasforma_Tab_Da_RGB_A_Color(w_tab_col_rgb, out out_tab_color);
            return out_tab_color;
        }

        public Color[] COLORI_Rendi_Tab_Colori_Mari_E_Monti(int inp_num_elem_tab_out)
        {
            Color[] out_tab_color;
            int[] w_tab_col_rgb;
            int[] Inp_Col_Da = { 0x600000, 0x8080, 0x80A0A0 };
            int[] Inp_Col_A = { 0x8080, 0x80A0A0, 0xFFFFFF };
            w_tab_col_rgb = COLORI_Rendi_Tabella_Colori_Sfumati(Inp_Col_Da, Inp_Col_A, inp_num_elem_tab_out);
            COLORI_Trasforma_Tab_Da_RGB_A_Color(w_tab_col_rgb, out out_tab_color);
            return out_tab_color;
        }

        public Color[] COLORI_Rendi_Tab_Colori_Polo_Nord(int inp_num_elem_tab_out)
        {
            Color[] out_tab_color;
            int[] w_tab_col_rgb;
            int[] Inp_Col_Da = { 0x400000, 0xDDDD00 };
            int[] Inp_Col_A = { 0xDDDD00, 0xFFFFFF };
            w_tab_col_rgb = COLORI_Rendi_Tabella_Colori_Sfumati(Inp_Col_Da, Inp_Col_A, inp_num_elem_tab_out);
            COLORI_Trasforma_Tab_Da_RGB_A_Color(w_tab_col_rgb, out out_tab_color);
            return out_tab_color;
        }

        public Color[] COLORI_Rendi_Tab_Colori_Zebra(int inp_num_elem_tab_out)
        {
            Color[] out_tab_color;
            // At least 16 entries are always built, so a request for fewer still returns 16
            // colours; larger requests get exactly the requested length.
            int[] w_tab_col_rgb = new int[16];
            if (inp_num_elem_tab_out > 16)
            {
                w_tab_col_rgb = new int[inp_num_elem_tab_out];
            }
            w_tab_col_rgb[0] = 4194304;
            w_tab_col_rgb[1] = 8388608;
            w_tab_col_rgb[2] = 12582912;
            w_tab_col_rgb[3] = DAMMI_RED;
            w_tab_col_rgb[4] = 8421376;
            w_tab_col_rgb[5] = 12632064;
            w_tab_col_rgb[6] = 16776960;
            w_tab_col_rgb[7] = 32768;
            w_tab_col_rgb[8] = 49152;
            w_tab_col_rgb[9] = DAMMI_GREEN;
            w_tab_col_rgb[10] = 49344;
            w_tab_col_rgb[11] = 65535;
            w_tab_col_rgb[12] = 12632256;
            w_tab_col_rgb[13] = 16777215;
            w_tab_col_rgb[14] = 204;
            w_tab_col_rgb[15] = DAMMI_BLU;
            // Entries past 15 copy the entry 13 places back, cycling through indices 3 to 15:
            // index 16 copies 3, and index 29 copies 16 and so again 3.
            for (int i = 16; i <= w_tab_col_rgb.Length - 1; i++)
            {
                w_tab_col_rgb[i] = w_tab_col_rgb[i - 16 + 3];
            }
            COLORI_Trasforma_Tab_Da_RGB_A_Color(w_tab_col_rgb, out out_tab_color);
            return out_tab_color;
        }

        /// <summary>
        /// inp_tab_col_da needs at least as many entries as inp_tab_col_a. With two or more pairs
        /// the length must be positive, because the first segment still writes index 0 even when
        /// the table is empty.
        /// </summary>
        public int[] COLORI_Rendi_Tabella_Colori_Sfumati(int[] inp_tab_col_da, int[] inp_tab_col_a, int inp_num_elem_tab_out)
        {
            int[] out_tab_color = new int[inp_num_elem_tab_out];
            int max_ind;
            int passo;
            int indice;
            int t_ind_da;
            int t_ind_a;
            // Example: 100 entries and 4 pairs give passo 25, so the segments cover 0–25, 25–50,
            // 50–75 and 75–99.
            max_ind = inp_tab_col_a.GetUpperBound(0) + 1;
            // This is integer division. With fewer entries than pairs passo is 0, so every segment
            // but the last writes only index 0, and the table ends up as the last pair's ramp
            // alone.
            passo = inp_num_elem_tab_out / max_ind;
            t_ind_da = 0;
            for (indice = 0; indice <= inp_tab_col_a.GetUpperBound(0); indice++)
            {
                if (indice < inp_tab_col_a.GetUpperBound(0))
                {
                    t_ind_a = t_ind_da + passo;
                }
                else
                {
                    // The last segment always ends at the final index and absorbs the division
                    // remainder, so every entry is filled.
                    t_ind_a = inp_num_elem_tab_out - 1;
                }
                D_Prepara_Sfumandoli_Parte_Dei_Colori(t_ind_da, t_ind_a, inp_tab_col_da[indice], inp_tab_col_a[indice], ref out_tab_color);
                // Consecutive segments share their boundary index, and the later segment
                // overwrites it with its own start colour.
                t_ind_da = t_ind_a;
            }
            return out_tab_color;
        }

        public void COLORI_Trasforma_Tab_Da_RGB_A_Color(int[] inp_tab_col_rgb, out Color[] out_tab_color)
        {
            int t_rosso;
            int t_verde;
            int t_blu;
            out_tab_color = new Color[inp_tab_col_rgb.Length];
            for (int indice = 0; indice <= inp_tab_col_rgb.GetUpperBound(0); indice++)
            {
                t_rosso = W01_Rendi_Componente_Da_Colore(DAMMI_RED, inp_tab_col_rgb[indice]);
                t_verde = W01_Rendi_Componente_Da_Colore(DAMMI_GREEN, inp_tab_col_rgb[indice]);
                t_blu = W01_Rendi_Componente_Da_Colore(DAMMI_BLU, inp_tab_col_rgb[indice]);
                // FromArgb takes alpha, red, green, blue, so each packed int's low byte becomes
                // red and its high byte blue. The ints are therefore read as 0xBBGGRR, and
                // 0x600000 comes out dark blue.
                out_tab_color[indice] = Color.FromArgb(DAMMI_BLU, (byte)t_blu, (byte)t_verde, (byte)t_rosso);
            }
        }

        //========================================
        private void D_Prepara_Sfumandoli_Parte_Dei_Colori(int inp_ind_da, int inp_ind_a, int inp_col_da, int inp_col_a, ref int[] out_col)
        {
            int wBLUda;
            int wBLUa;
            int wBLU;
            int wGREENda;
            int wGREENa;
            int wGREEN;
            int wREDda;
            int wREDa;
            int wRED;
            int colore;
            wBLUda = W01_Rendi_Componente_Da_Colore(DAMMI_BLU, inp_col_da);
            wBLUa = W01_Rendi_Componente_Da_Colore(DAMMI_BLU, inp_col_a);
            wGREENda = W01_Rendi_Componente_Da_Colore(DAMMI_GREEN, inp_col_da);
            wGREENa = W01_Rendi_Componente_Da_Colore(DAMMI_GREEN, inp_col_a);
            wREDda = W01_Rendi_Componente_Da_Colore(DAMMI_RED, inp_col_da);
            wREDa = W01_Rendi_Componente_Da_Colore(DAMMI_RED, inp_col_a);
            // Example: a high byte going from 0x60 to 0x80 over indices 0 to 25 gives, at index
            // 13, 96 + (32·13)/25 = 96 + 16 = 112, since integer division truncates toward zero.
            for (int indice = inp_ind_da; indice <= inp_ind_a; indice++)
            {
                // Linear interpolation per channel; if start and end index coincide the entry
                // takes the start colour.
                wRED = wREDda + ((wREDa - wREDda) * Math.Abs(indice - inp_ind_da)) / Math.Max(1, Math.Abs(inp_ind_a - inp_ind_da));
                wGREEN = wGREENda + ((wGREENa - wGREENda) * Math.Abs(indice - inp_ind_da)) / Math.Max(1, Math.Abs(inp_ind_a - inp_ind_da));
                wBLU = wBLUda + ((wBLUa - wBLUda) * Math.Abs(indice - inp_ind_da)) / Math.Max(1, Math.Abs(inp_ind_a - inp_ind_da));

                // Repacks the channels in the layout W01_Rendi_Componente_Da_Colore reads, with
                // the channel called red in the high byte.
                colore = 65536 * wRED + 256 * wGREEN + wBLU;

                out_col[indice] = colore;
            }
        }

        //==============================================
        private int W01_Rendi_Componente_Da_Colore(int inp_rgb_voluto, int inp_col)
        {
            int W_M;
            int W_R;
            int W_B;
            // Bytes are peeled off from the low end: for 0x80A0A0, W_M is 0xA0, W_R is 0xA000 and
            // W_B is 0x800000, and the switch scales each one down. Bits above 24 are dropped, and
            // a negative input gives negative components because C# % keeps the dividend's sign.
            W_M = inp_col % 0x100;

            W_R = (inp_col - W_M) % 0x10000;
            W_B = (inp_col - W_R - W_M) % 0x1000000;
            switch (inp_rgb_voluto)
            {
                case DAMMI_BLU:
                    return W_M;

                case DAMMI_GREEN:
                    return W_R / 0x100;

                case DAMMI_RED:
                    return W_B / 0x10000;

                // A selector other than the three DAMMI constants yields 0.
                default:
                    return 0;
            }
        }
    }
}
