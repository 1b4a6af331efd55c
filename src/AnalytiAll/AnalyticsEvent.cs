namespace AnalytiAll
{
    /// <summary>
    /// A distinct type from the same-named delegates in CustomCode and FenriVo; they don't convert
    /// implicitly.
    /// </summary>
    public delegate void EmptyEventHandler();
}
