/*
 * Names timing-constraint kinds; Unknown is member zero and so the enum's default value.
 */
namespace SAL
{
    public enum ConstraintType
    {
        Unknown,
        ALAP,
        ASAP,
        FNET,
        FNLT,
        MFO,
        MSO,
        SNET,
        SNLT
    }
}
