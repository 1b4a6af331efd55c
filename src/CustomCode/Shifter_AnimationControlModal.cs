using UnityEngine;

namespace CustomCode
{
    /// <summary>
    /// Not interchangeable with the same-named delegates in AnalytiAll or FenriVo despite the
    /// matching signature.
    /// </summary>
    public delegate void EmptyEventHandler();
}
