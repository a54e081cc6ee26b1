using System;

namespace SPACommon.Objects
{
    /// <summary>
    /// Arguments of an output request, as named by OutputRequestDelegate
    /// </summary>
    public class RendererEventArgs : EventArgs
    {
    }
}
