/*
 * Four plain value types hold public doubles only, with no constructors, methods or checks. A
 * default instance therefore has every field at zero.
 */
namespace JALROBEX
{
    public struct StructFreqRel
    {
        public double FreqRelDa;
        public double FreqRelA;
    }

    public struct StructNoise
    {
        public double noiseDaSoloDB;
        public double noisePer1HzDB;
    }

    public struct StructPicchi
    {
        public double Freq;
        public double AmpLin;
        public double AmpDB;
        public double NoiseLocaleDB;
    }

    public struct StructSinadSnN
    {
        public double sinadDB;
        public double sSuNoiseEDistInDB;
        public double NoiseEDistInDB;
    }
}
