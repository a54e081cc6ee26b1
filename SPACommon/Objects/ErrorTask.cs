namespace SPACommon.Objects
{
    /// <summary>
    /// A task a provider reports an error on
    /// </summary>
    public class ErrorTask
    {
    }
}
