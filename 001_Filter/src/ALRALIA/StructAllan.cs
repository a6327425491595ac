/*
 * Six public double fields for Allan deviation, variance and tau, each also paired with a Log
 * field.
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
