/*
 * Value types a field definition can declare.
 */
namespace FieldCommon
{
    public enum FieldMapType
    {
        StringField,
        DoubleField,
        IntegerField,
        DateTimeField,
        BoolField
        
    }
}
