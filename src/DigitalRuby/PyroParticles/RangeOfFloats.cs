using System;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Nothing here enforces Minimum &lt;= Maximum; keep them ordered when setting values in the
    /// Inspector.
    /// </summary>
    [Serializable]
    public struct RangeOfFloats
    {
        /// <summary>
        /// Minimum
        /// </summary>
        public float Minimum;

        /// <summary>
        /// Maximum
        /// </summary>
        public float Maximum;
    }
}
