using System;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Nothing here enforces Minimum &lt;= Maximum; keep them ordered when setting values in the
    /// Inspector.
    /// </summary>
    [Serializable]
    public struct RangeOfIntegers
    {
        /// <summary>
        /// Minimum
        /// </summary>
        public int Minimum;

        /// <summary>
        /// Maximum
        /// </summary>
        public int Maximum;
    }
}
