namespace ALRALIA
{
    partial class GT_STAT
    {
        // https://it.wikipedia.org/wiki/Variance_dell%27Allan
        // https://it.wikipedia.org/wiki/Sigma_Allan
    }
}
