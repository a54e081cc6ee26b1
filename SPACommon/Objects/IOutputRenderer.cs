namespace SPACommon.Objects
{
    /// <summary>
    /// A renderer of output, as named by OutputRequestDelegate
    /// </summary>
    public interface IOutputRenderer
    {
    }
}
