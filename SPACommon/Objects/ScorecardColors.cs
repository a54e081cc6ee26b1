using System;

namespace SPACommon.Objects
{
    /// <summary>
    /// Defines the different color choices for a scorecard
    /// </summary>
    [Serializable()]
    public enum ScorecardColors
    {
        /// <summary>
        /// Green color representing good scores
        /// </summary>
        ScorecardGreen,
        /// <summary>
        /// Yellow color representing neutral scores
        /// </summary>
        ScorecardYellow,
        /// <summary>
        /// Red color representing bad scores
        /// </summary>
        ScorecardRed,
    }
}
