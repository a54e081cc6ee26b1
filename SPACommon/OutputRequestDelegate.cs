using SPACommon.Objects;

namespace SPACommon
{
    /// <summary>
    /// Format for the Output Request delegate
    /// </summary>
    public delegate void OutputRequestDelegate(IOutputRenderer renderer, RendererEventArgs e);
}
