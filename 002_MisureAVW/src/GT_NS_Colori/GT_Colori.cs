/*
 * Builds palettes of System.Drawing.Color for plots, working on colours packed as integers with
 * one byte per channel (value = 65536*high + 256*middle + low). Each gradient palette lists its
 * segments as start and end packed colours. COLORI_Rendi_Tabella_Colori_Sfumati splits the
 * requested length among the segments and has D_Prepara_Sfumandoli_Parte_Dei_Colori fill each one.
 * COLORI_Trasforma_Tab_Da_RGB_A_Color then turns the packed table into Color values.
 * W01_Rendi_Componente_Da_Colore extracts single bytes for both steps, while the zebra palette
 * skips blending and repeats a fixed list of sixteen packed colours.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace GT_NS_Colori {
  public class GT_Colori {
     
    /// <summary>
    /// The three constants are compared by equality as channel selectors in
    /// W01_Rendi_Componente_Da_Colore, not applied as bit masks; DAMMI_BLU (255) also supplies the
    /// alpha in COLORI_Trasforma_Tab_Da_RGB_A_Color.
    /// </summary>
    private const int DAMMI_BLU   = 255; //'FF ovvero 0000000000011111111
    private const int DAMMI_GREEN = 65280; //'FF00= 1111111100000000
    private const int DAMMI_RED   = 16711680; //'FF0000 0=11111111000000000000000
                                              //'max verde=  Hex 00FF00

    public System.Drawing.Color[] COLORI_Rendi_Tab_Colori_Carta_Geografica(int inp_num_elem_tab_out) {
      System.Drawing.Color[] out_Tab_Color = new System.Drawing.Color[1];
      int[] wTab_Out_RGB = new int[1];
      // inp_num_elem_tab_out è il numero di elementi voluto

      // carta geografica
      int[] wTab_Col_RGB_Da = new int[4];
      int[] wTab_Col_RGB_A = new int[4];

      // Segment k blends from wTab_Col_RGB_A[k] to wTab_Col_RGB_Da[k]; each A after the first
      // copies the previous Da, so adjacent segments meet on the same colour and the ramp has no
      // jumps.
      wTab_Col_RGB_A[0] = 6291456;  // H600000
      wTab_Col_RGB_Da[0] = 8421376; // H808000
      wTab_Col_RGB_A[1] = wTab_Col_RGB_Da[0];
      wTab_Col_RGB_Da[1] = 40960;   // H00A000
      wTab_Col_RGB_A[2] = wTab_Col_RGB_Da[1];
      wTab_Col_RGB_Da[2] = 41120;   // H00A0A0
      wTab_Col_RGB_A[3] = wTab_Col_RGB_Da[2];
      wTab_Col_RGB_Da[3] = 16777215; // HFFFFFF

      // The A table goes in as the start colours and Da as the end colours; four segments over 10
      // entries cover indices 0-2, 2-4, 4-6 and 6-9.
      wTab_Out_RGB = COLORI_Rendi_Tabella_Colori_Sfumati(wTab_Col_RGB_A, wTab_Col_RGB_Da, inp_num_elem_tab_out);
      
      COLORI_Trasforma_Tab_Da_RGB_A_Color(wTab_Out_RGB, out out_Tab_Color);

      return out_Tab_Color;
    }
    public System.Drawing.Color[] COLORI_Rendi_Tab_Colori_Ferro_Caldo(int inp_num_elem_tab_out) {
      System.Drawing.Color[] out_Tab_Color = new System.Drawing.Color[1];
      int[] wTab_Out_RGB = new int[1];
      // inp_num_elem_tab_out è il numero di elementi voluto

      int[] wTab_Col_RGB_Da = new int[2];
      int[] wTab_Col_RGB_A = new int[2];

      // Two chained segments: with 10 entries, indices 0-5 ramp to 0x00D0D0 and 5-9 go on from
      // there to 0xFFFFFF.
      wTab_Col_RGB_A[0] = 96;        // H000060
      wTab_Col_RGB_Da[0] = 53456;    // H00D0D0
      wTab_Col_RGB_A[1] = wTab_Col_RGB_Da[0];
      wTab_Col_RGB_Da[1] = 16777215; // HFFFFFF
      
      wTab_Out_RGB = COLORI_Rendi_Tabella_Colori_Sfumati(wTab_Col_RGB_A, wTab_Col_RGB_Da, inp_num_elem_tab_out);

      COLORI_Trasforma_Tab_Da_RGB_A_Color(wTab_Out_RGB, out out_Tab_Color);

      return out_Tab_Color;
    }
    public System.Drawing.Color[] COLORI_Rendi_Tab_Colori_Mari_E_Monti(int inp_num_elem_tab_out) { 
      // inp -> inp_num_elem_tab_out è il numero di elementi voluto
      System.Drawing.Color[] out_Tab_Color = new System.Drawing.Color[1];
      int[] wTab_Out_RGB = new int[1];

      int[] wTab_Col_RGB_Da = new int[3];
      int[] wTab_Col_RGB_A = new int[3];

      wTab_Col_RGB_A[0] = 6291456; // coordinate RGB desiderate per inizio sfumatura
      wTab_Col_RGB_Da[0] = 32896; 
      wTab_Col_RGB_A[1] = wTab_Col_RGB_Da[0];
      wTab_Col_RGB_Da[1] = 8429728; 
      wTab_Col_RGB_A[2] = wTab_Col_RGB_Da[1]; 
      wTab_Col_RGB_Da[2] = 16777215;

      wTab_Out_RGB = COLORI_Rendi_Tabella_Colori_Sfumati(wTab_Col_RGB_A, wTab_Col_RGB_Da, inp_num_elem_tab_out);

      COLORI_Trasforma_Tab_Da_RGB_A_Color(wTab_Out_RGB, out out_Tab_Color);

      return out_Tab_Color;
    
    }
    public System.Drawing.Color[] COLORI_Rendi_Tab_Colori_Polo_Nord(int inp_num_elem_tab_out) {
     // inp -> inp_num_elem_tab_out è il numero di elementi voluto
      System.Drawing.Color[] out_Tab_Color = new System.Drawing.Color[1];
      int[] wTab_Out_RGB = new int[1];
      int[] wTab_Col_RGB_Da = new int[2];
      int[] wTab_Col_RGB_A = new int[2];

      // Same two-segment chaining as the Ferro_Caldo palette, with its own start and middle
      // colours.
      wTab_Col_RGB_A[0] = 4194304;
      wTab_Col_RGB_Da[0] = 14540032;
      wTab_Col_RGB_A[1] = wTab_Col_RGB_Da[0];
      wTab_Col_RGB_Da[1] = 16777215;

      wTab_Out_RGB = COLORI_Rendi_Tabella_Colori_Sfumati(wTab_Col_RGB_A, wTab_Col_RGB_Da, inp_num_elem_tab_out);
      COLORI_Trasforma_Tab_Da_RGB_A_Color(wTab_Out_RGB, out out_Tab_Color);

      return out_Tab_Color;
    
    } 

    public System.Drawing.Color[] COLORI_Rendi_Tab_Colori_Zebra(int inp_num_elem_tab_out) {
      System.Drawing.Color[] out_Tab_Color = new System.Drawing.Color[1];
      int[] wTab_Out_RGB = new int[16];

      // Requests of 16 or fewer still return 16 entries; only a larger request grows the array.
      if (inp_num_elem_tab_out>16) {
        wTab_Out_RGB = new int[inp_num_elem_tab_out];
      }

      wTab_Out_RGB[0] = 4194304; // 0 H400000 = 0100 0000 0000 0000 0000 0000
      wTab_Out_RGB[1] = 8388608; // 1 H800000 = 1000 0000 0000 0000 0000 0000
      wTab_Out_RGB[2] = 12582912; // 2 Hc00000 = 1100 0000 0000 0000 0000 0000
      wTab_Out_RGB[3] = DAMMI_RED; // 3 Hff0000 = 1111 1111 0000 0000 0000 0000
      wTab_Out_RGB[4] = 8421376; // 4 H808000 = 1000 0000 1000 0000 0000 0000
      wTab_Out_RGB[5] = 12632064; // 5 Hc0c000 = 1100 0000 1100 0000 0000 0000
      wTab_Out_RGB[6] = 16776960; // 6 Hffff00 = 1111 1111 1111 1111 0000 0000
      wTab_Out_RGB[7] = 32768;   // 7 H008000 = 0000 0000 1000 0000 0000 0000
      wTab_Out_RGB[8] = 49152;   // 8 H00c000 = 0000 0000 1100 0000 0000 0000
      wTab_Out_RGB[9] = DAMMI_GREEN;   // 9 H00ff00 = 0000 0000 1111 1111 0000 0000
      wTab_Out_RGB[10] = 49344;   // 10 H00c0c0 = 0000 0000 1100 0000 1100 0000
      wTab_Out_RGB[11] = 65535;   // 11 H00ffff = 0000 0000 1111 1111 1111 1111
      wTab_Out_RGB[12] = 12632256;  // 12 Hc0c0c0 = 1100 0000 1100 0000 1100 0000
      wTab_Out_RGB[13] = 16777215;  // 13 Hffffff = 1111 1111 1111 1111 1111 1111
      wTab_Out_RGB[14] = 204;     // 14 H0000cc = 0000 0000 0000 0000 1100 1100
      wTab_Out_RGB[15] = DAMMI_BLU;   // 15 H0000ff = 0000 0000 0000 0000 1111 1111


      // Entries past 15 cycle through indices 3 to 15 and skip 0-2: i=16 copies 3, i=28 copies 15
      // and i=29 copies 16, which already equals 3.
      for (int i = 16; i < wTab_Out_RGB.Length; i++) {
        wTab_Out_RGB[i] = wTab_Out_RGB[i - 16 + 3];
      }

      COLORI_Trasforma_Tab_Da_RGB_A_Color(wTab_Out_RGB, out out_Tab_Color);

      return out_Tab_Color;
    } 
    
    public int[] COLORI_Rendi_Tabella_Colori_Sfumati(int[] inp_tab_col_da, int[] inp_tab_col_a, int inp_num_elem_tab_out) {
	    //'PROCEDURA CHE RENDE LA TABELLA CON LE SFUMATURE AUTOMATICHE TRA COLORI RGB
	    // INPUT
          // inp_tab_col_da      : Tabella con valori colori di partenza Rgb
          // inp_tab_col_a       : Tabella con valori colori di arrivo Rgb
          // inp_num_elem_tab_out: Numero di elementi in uscita
	    // OUTPUT
          // Restituisce la tabella dei colori Rgb sfumati
      int[] wTab_Colori_Sfumati = new int[inp_num_elem_tab_out];
	    // su numero elementi di output li divido per il numero di sfumature r di passaggio
      int wIndice_a;
      int wPassoRiempimento;
      // The segment count comes from the end table; the start table must hold at least as many
      // entries, and an empty end table makes the next division by zero.
      int wNum_Sfumature_RGB_Da_A = inp_tab_col_a.GetUpperBound(0) + 1;
			// Integer step, so any remainder goes to the final segment, which always runs to the
			// last index; with fewer entries than segments the step is 0 and only the final
			// segment has width.
			wPassoRiempimento = inp_num_elem_tab_out / wNum_Sfumature_RGB_Da_A;
			int wIndice_da;
			wIndice_da = 0;
			for (int k = 0; k <= inp_tab_col_a.GetUpperBound(0); k++) {
        // Non-final segments span step+1 indices and share their last index with the next segment,
        // whose start colour overwrites it.
        if (k < inp_tab_col_a.GetUpperBound(0)) {
          wIndice_a = wIndice_da + wPassoRiempimento;
        } else {
          // With zero requested entries this is -1, the fill loop never runs and an empty table is
          // returned.
          wIndice_a = inp_num_elem_tab_out - 1;
        }
        D_Prepara_Sfumandoli_Parte_Dei_Colori(wIndice_da, wIndice_a, inp_tab_col_da[k], inp_tab_col_a[k], ref wTab_Colori_Sfumati);
        wIndice_da = wIndice_a;
      }
      return wTab_Colori_Sfumati;
    }
    public void COLORI_Trasforma_Tab_Da_RGB_A_Color(int[] inp_tab_col_rgb, out System.Drawing.Color[] out_tab_color) {
      // One Color per packed entry, same order.
      out_tab_color = new System.Drawing.Color[inp_tab_col_rgb.Length];

      int wB = 0;
      int wR = 0;
      int wV = 0;

      for (int k1 = 0; k1 <= inp_tab_col_rgb.GetUpperBound(0); k1++) {
        wR = W01_Rendi_Componente_Da_Colore(GT_Colori.DAMMI_RED, inp_tab_col_rgb[k1]);
        wV = W01_Rendi_Componente_Da_Colore(GT_Colori.DAMMI_GREEN, inp_tab_col_rgb[k1]);
        wB = W01_Rendi_Componente_Da_Colore(GT_Colori.DAMMI_BLU, inp_tab_col_rgb[k1]);
        // Color.FromArgb takes alpha, red, green, blue: alpha is 255 from DAMMI_BLU, the packed
        // low byte becomes red and the high byte blue, so 0x0000FF gives opaque pure red.
        out_tab_color[k1] = System.Drawing.Color.FromArgb(GT_Colori.DAMMI_BLU, (byte)wB, (byte)wV, (byte)wR);
      }    
    }
    /// <summary>
    /// This fills out_col from inp_ind_da to inp_ind_a inclusive, interpolating each byte linearly.
    /// A range of zero width takes the start colour. Both indices must lie inside out_col.
    /// </summary>
    private void D_Prepara_Sfumandoli_Parte_Dei_Colori(int inp_ind_da, int inp_ind_a, int inp_col_da, int inp_col_a, ref int[] out_col) {
      int wCol;
      int wColB1, wColB0;
      int wColB;
      int wColG1, wColG0;
      int wColG;
      int wColR1, wColR0;
      int wColR;

      // Both end colours are split into bytes once, before the loop.
      wColB1 = W01_Rendi_Componente_Da_Colore(GT_Colori.DAMMI_BLU, inp_col_a);
      wColB0 = W01_Rendi_Componente_Da_Colore(GT_Colori.DAMMI_BLU, inp_col_da);
      wColG1 = W01_Rendi_Componente_Da_Colore(GT_Colori.DAMMI_GREEN, inp_col_a);
      wColG0 = W01_Rendi_Componente_Da_Colore(GT_Colori.DAMMI_GREEN, inp_col_da);
      wColR1 = W01_Rendi_Componente_Da_Colore(GT_Colori.DAMMI_RED, inp_col_a);
      wColR0 = W01_Rendi_Componente_Da_Colore(GT_Colori.DAMMI_RED, inp_col_da);

      for (int k1 = inp_ind_da; k1 <= inp_ind_a; k1++) {
        // Each channel moves by (k1 - start)/(width) with integer division truncating toward zero,
        // e.g. 0 to 255 over indices 0-2 gives 0, 127, 255; Math.Max(1, ...) keeps a zero-width
        // range from dividing by zero.
        wColR = wColR0 + (wColR1 - wColR0) * Math.Abs(k1 - inp_ind_da) / Math.Max(1, Math.Abs(inp_ind_a - inp_ind_da));
        wColG = wColG0 + (wColG1 - wColG0) * Math.Abs(k1 - inp_ind_da) / Math.Max(1, Math.Abs(inp_ind_a - inp_ind_da));
        wColB = wColB0 + (wColB1 - wColB0) * Math.Abs(k1 - inp_ind_da) / Math.Max(1, Math.Abs(inp_ind_a - inp_ind_da));
        // Repacks with the same byte layout W01_Rendi_Componente_Da_Colore reads, so stored
        // entries can be split again later.
        wCol = 65536 * wColR + 256 * wColG + wColB;
        out_col[k1] = wCol;
      }
    }
    private int W01_Rendi_Componente_Da_Colore(int inp_rgb_voluto, int inp_col) {
      // Peels bytes by remainders: for 8421376 (0x808000) wCol01 is 0, wCol23 is 32768 (128*256)
      // and wCol45 is 8388608 (128*65536). Bits above the third byte are dropped, and a negative
      // input gives negative parts because C# % keeps the dividend's sign.
      int wCol01 = inp_col % 256;
      int wCol23 = (inp_col - wCol01) % 65536;
      int wCol45 = (inp_col - wCol23 - wCol01) % (65536 * 256);
  
      if (inp_rgb_voluto == GT_Colori.DAMMI_BLU) {
        return wCol01;
      } else if (inp_rgb_voluto == GT_Colori.DAMMI_GREEN) {
        return wCol23 / 256;
      } else if (inp_rgb_voluto == GT_Colori.DAMMI_RED) {
        return wCol45 / 65536;
      } else {
        // Any selector other than the three constants yields 0.
        return 0;
      }
    }
  }
}
