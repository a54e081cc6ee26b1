/*
 * Contract for a provider that describes itself, lists its available fields and returns a field's
 * value from a task object.
 */
using System;
using System.Collections.Generic;

namespace FieldCommon
{
    public interface IFieldProvider
    {

        string Name();

        string Description();

        string Id();

        string Company();

        Object RetrieveField(FieldDefinition fieldDefinition, Object taskObject);

        List<FieldDefinition> GetAvailableFields();

    }
}
