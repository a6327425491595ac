/*
 * Six plain double fields: Allan deviation, variance and tau, each with a Log twin.
 */
namespace ALRALIA
{
    public struct StructAllan
    {
        public double AllanDev;
        public double AllanVar;
        public double AllanTau;
        public double AllanDevLog;
        public double AllanVarLog;
        public double AllanTauLog;
    }
}
