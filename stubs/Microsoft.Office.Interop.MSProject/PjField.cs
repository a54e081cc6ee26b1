// Stand-in for Microsoft Project's PjField constants (see Application.cs): the stand-in's constants are the values
// Application.FieldNameToFieldConstant gives.
namespace Microsoft.Office.Interop.MSProject
{
    /// <summary>
    /// A field constant
    /// </summary>
    public enum PjField
    {
    }
}
