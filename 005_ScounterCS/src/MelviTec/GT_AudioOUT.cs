/*
 * Wraps a WinMM WaveOut to play 16-bit little-endian samples. OpenWinMmOut must be called first:
 * it creates the device by number, retrying with -1 if the number is out of range, traces its
 * capabilities and opens it with the given format. PlayData, PlayDataShort, Pause and Resume all
 * use the MOD_WOut field that this sets, and would throw NullReferenceException before it.
 * PlayData truncates doubles to int and PlayDataShort takes Int16 values; both pack each sample
 * into two bytes, low byte first. PlayData_TEST packs and then unpacks without playing, to check
 * the conversion.
 */
using System;
using WinMM;


namespace MelviTec
{
    public class GT_AudioOUT
    {

        // LIB    GT_AudioOUT
        // V2.0

        private WinMM.WaveOut MOD_WOut;
        private int MOD_NumDevice = -999999;



        public GT_AudioOUT()
        {
        }

        /// <summary>
        /// Does nothing before OpenWinMmOut has created the device.
        /// </summary>
        public void CloseWinMmOut()
        {
            if ((MOD_WOut != null))
                MOD_WOut.Stop(); // .Close()  interrompe l'invio audio
        }

        public void OpenWinMmOut(int inp_NumDevice, int inp_SRPerWindows, WinMM.WaveFormat inp_wFormat)
        {

            // The ref argument lets the helper assign the new device straight into MOD_WOut, which
            // every later playback call uses.
            W02_PreparaAudioOutConWinMm(inp_NumDevice, inp_SRPerWindows, inp_wFormat, ref MOD_WOut);

        }

        public void Pause()
        {

            MOD_WOut.Pause();

        }


        /// <summary>
        /// Runs the same packing as PlayData and unpacks the bytes again without writing to the
        /// device, so the result shows what the conversion keeps, e.g. 3.7 comes back as 3.
        /// </summary>
        public double[] PlayData_TEST(double[] inp_Buffer)
        {

            byte[] wTabByte;
            double[] wTabDouble;

            wTabByte = W05_RendiTabByte(inp_Buffer);

            wTabDouble = W90_RendiTabDoubleDaByte16Bit(wTabByte);
            return wTabDouble;

        }




        public void PlayData(double[] inp_Buffer)
        {

            byte[] wTabByte;

            wTabByte = W05_RendiTabByte(inp_Buffer);
            // Each sample becomes two bytes, so the buffer written is twice the sample count.
            MOD_WOut.Write(wTabByte);

        }

        public void PlayDataShort(Int16[] inp_Buffer)
        {

            byte[] wTabByte;

            wTabByte = W06_RendiTabByteDaShort(inp_Buffer);
            MOD_WOut.Write(wTabByte);

        }

        public void Resume()
        {

            MOD_WOut.Resume();

        }

        private void W02_PreparaAudioOutConWinMm(int inp_NumDevice, int inp_SRPerWindows, WinMM.WaveFormat inp_wFormat,
                                                                                         ref WinMM.WaveOut io_WinMmOut)
        {

            try
            {
                io_WinMmOut = new WinMM.WaveOut(inp_NumDevice);

            }
            catch (ArgumentOutOfRangeException)
            {
                // Only an out-of-range device number is retried, and only once; any other
                // exception from the constructor, or one from the retry, propagates to the caller.
                io_WinMmOut = new WinMM.WaveOut(-1);

            }

            // controlla que sea la scheda desiderata
            System.Diagnostics.Trace.WriteLine("- Device ID:    " + io_WinMmOut.Capabilities.DeviceId.ToString());
            System.Diagnostics.Trace.WriteLine("- Manufacturer: " + io_WinMmOut.Capabilities.Manufacturer.ToString() + "  -  Name: " + io_WinMmOut.Capabilities.Name.ToString());
            // Capabilities are traced before Open, so the chosen device is logged even if Open
            // then fails with this format.
            io_WinMmOut.Open(inp_wFormat);
            // inp_wFormat deve esssere WaveFormat di winmm


        }

        /// <summary>
        /// Lists the input (WaveIn) devices, one string per device in the form "NumDevice
        /// &lt;id&gt;   &lt;name&gt;", in the order the device collection copies them.
        /// </summary>
        private void W02B_PreparaTabDevAudio(out string[] io_TabDevAudio)
        {

            io_TabDevAudio = new string[WinMM.WaveIn.Devices.Count];
            WinMM.WaveInDeviceCaps[] wTabDevAudio = new WinMM.WaveInDeviceCaps[WinMM.WaveIn.Devices.Count];
            WinMM.WaveIn.Devices.CopyTo(wTabDevAudio, 0);

            for (int wIx = 0; wIx < wTabDevAudio.Length; wIx++)
            {

                WinMM.WaveInDeviceCaps wCap = wTabDevAudio[wIx];

                io_TabDevAudio[wIx] = "NumDevice " + wCap.DeviceId + "   " + wCap.Name;

            }
        }




        private byte[] W05_RendiTabByte(double[] inp_Buffer)
        {

            byte[] wTabByte = new byte[2 * inp_Buffer.Length];
            for (int wIx = 0; wIx < inp_Buffer.Length; wIx++)
            {
                // The int cast truncates toward zero, e.g. 3.9 gives 3 and -3.9 gives -3; values
                // are expected to fit in 16 bits.
                int wTemp = (int)inp_Buffer[wIx];
                if (wTemp < 0)
                {

                    // Negatives use the ones' complement of the magnitude minus one, which is
                    // two's complement: -1 gives FF FF.
                    wTemp = System.Math.Abs(wTemp) - 1;

                    byte wT255 = (byte)System.Math.Floor(wTemp / 256.0);
                    byte wT255Diff = (byte)(wTemp % 256);

                    wTabByte[2 * wIx + 1] = (byte)(255 - wT255);

                    wTabByte[2 * wIx] = (byte)(255 - wT255Diff);

                }

                else
                {

                    // Little-endian: for 1400, floor(1400/256)=5 goes to the odd (high) slot and
                    // 1400%256=120 to the even (low) slot, giving 78 05 in hex.
                    wTabByte[2 * wIx + 1] = (byte)System.Math.Floor(wTemp / 256.0);
                    wTabByte[2 * wIx] = (byte)(wTemp % 256);

                }

            }

            return wTabByte;

        }

        /// <summary>
        /// Same packing as W05_RendiTabByte, but from Int16 samples, so no truncation occurs. The
        /// same two's complement rule applies to negatives.
        /// </summary>
        private byte[] W06_RendiTabByteDaShort(Int16[] inp_Buffer)
        {

            byte[] wTabByte = new byte[2 * inp_Buffer.Length];
            for (int wIx = 0; wIx < inp_Buffer.Length; wIx++)
            {
                int wTemp = inp_Buffer[wIx];


                // ho già un numero = 1400 per esempio
                if (wTemp >= 0)
                {
                    wTabByte[2 * wIx + 1] = (byte)System.Math.Floor(wTemp / 256.0);
                    wTabByte[2 * wIx] = (byte)(wTemp % 256);
                }

                // se era negativo 

                if (inp_Buffer[wIx] < 0)
                {
                    // The two ifs are exclusive. For -32768, Abs works in int and gives 32768
                    // without overflow, minus 1 is 32767, so the bytes are 255-255=0 low and
                    // 255-127=128 high, i.e. 00 80.
                    wTemp = System.Math.Abs(wTemp) - 1;

                    byte wT255 = (byte)System.Math.Floor(wTemp / 256.0);
                    byte wT255Diff = (byte)(wTemp % 256);

                    wTabByte[2 * wIx + 1] = (byte)(255 - wT255);
                    wTabByte[2 * wIx] = (byte)(255 - wT255Diff);


                }

            }
            return wTabByte;

        }



        /// <summary>
        /// Reverses the packing in pairs: a high byte above 127 marks a negative. Subtracting 65536
        /// undoes the two's complement, so FF FF becomes -1 again.
        /// </summary>
        private double[] W90_RendiTabDoubleDaByte16Bit(byte[] inp_TabByte)
        {

            // Input from W05_RendiTabByte always has an even length, two bytes per sample.
            double[] wTabDbl = new double[inp_TabByte.Length / 2];
            for (int wIx = 0; wIx < inp_TabByte.Length; wIx += 2)
            {
                double wTemp;

                if (inp_TabByte[wIx + 1] > 127) //potrebbe essere negativo
                {
                    // Example: bytes FE FF give 254 + 256*255 - 65536 = -2.
                    wTemp = inp_TabByte[wIx] + 256 * inp_TabByte[wIx + 1] - 65536;
                }

                else
                    wTemp = inp_TabByte[wIx] + 256 * inp_TabByte[wIx + 1];

                wTabDbl[wIx / 2] = wTemp;

            }

            return wTabDbl;

        }




    }


}
