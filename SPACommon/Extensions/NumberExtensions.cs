namespace SPACommon.Extensions
{
    /// <summary>
    /// Extensions on numbers used in scoring and progress
    /// </summary>
    public static class NumberExtensions
    {
        /// <summary>
        /// The fraction value / total, as a decimal (1 is the whole).
        /// </summary>
        public static decimal Percent(this int value, int total)
        {
            // The cast makes the division decimal, so 1.Percent(4) is 0.25, not 0. A total of zero
            // throws DivideByZeroException.
            return (decimal)value / total;
        }

        /// <summary>
        /// False for NaN and infinities, such as a score divided by zero.
        /// </summary>
        public static bool IsANumber(this float value)
        {
            return !float.IsNaN(value) && !float.IsInfinity(value);
        }
    }
}
