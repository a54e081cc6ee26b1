/*
 * Names when a value accrues; Unknown is member zero and so the default value.
 */
namespace SAL
{
    public enum AccrueAt
    {
        Unknown,
        Start,
        Prorated,
        End
    }
}
