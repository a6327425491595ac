/*
 * Groups six doubles: Allan deviation, variance and tau, each paired with a Log field.
 */
namespace ALRALIA
{
    // Strutture usate per calcolo statistiche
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
