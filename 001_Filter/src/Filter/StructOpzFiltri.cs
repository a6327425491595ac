/*
 * Holds the settings for each filter stage in one mutable value type. Each stage opens with a bool
 * switch and then lists its numeric parameters, all doubles. As a struct it is copied on
 * assignment and when passed by value, so edits to a copy never reach the caller's instance. A
 * default instance has every switch false and every number zero.
 */
namespace Filter
{
    public struct StructOpzFiltri
    {   // AGC
        public bool AgcAttivo;
        public double AgcAmplif;
        // VOLUME
        public bool VolumeAttivo;
        public double VolumeAmplif;
        // NOTCH MANUALE 1
        public bool NotchMan1Attivo;
        public double NotchMan1Freq;
        public double NotchMan1Atten;
        public double NotchMan1LarghBanda;
        // NOTCH MANUALE 2
        public bool NotchMan2Attivo;
        public double NotchMan2Freq;
        public double NotchMan2Atten;
        public double NotchMan2LarghBanda;
        // NOTCH AUTOMATICO
        public bool NotchAutoAttivo;
        public double NotchAutoAmpMinDaElim;
        public double NotchAutoAtten;
        public double NotchAutoLarghBanda;
        /// <summary>
        /// This one is also a double, like the other parameters, even though its name reads like a
        /// count.
        /// </summary>
        public double NotchAutoNumVolteConsec;
        // FILTRO PASSA-BASSO
        public bool PBassoAttivo;
        public double PBassoFreq;
        public double PBassoAtten;
        // FILTRO PASSA-ALTO
        public bool PAltoAttivo;
        public double PAltoFreq;
        public double PAltoAtten;
        // FILTRO PASSA-BANDA
        public bool PBandaAttivo;
        /// <summary>
        /// This band-pass group has a second bool beside its on/off switch, and it is read on its
        /// own.
        /// </summary>
        public bool PBandaSeguePicco;
        public double PBandaFreq;
        public double PBandaAtten;
        public double PBandaLarghBanda;
        // FILTRO ANTI-NOISE LOCALE (ANL)
        public bool AnlAttivo;
        public double AnlAtten;
        public double AnlSoglia;
        // CONTOUR E HIBOOST
        public bool ContourAttivo;
        /// <summary>
        /// This is the contour group's extra bool, separate from ContourAttivo.
        /// </summary>
        public bool ContourArmoniche;
        public double ContourAmplif;
        public double ContourFreq;
        public double ContourLarghBanda;
        // NOISE_REDUCT
        public bool NoiseRidAttivo;
        public double NoiseRidAtten;
        public double NoiseRidHzPresiLatiOK;
        public double NoiseRidDBOltreNoise;
    }
}
