/*
 * Relies on ProjectScheduleTaskRelationshipCodeModel.Model.Validate, called once in the
 * constructor, to produce the Code whose Value and Description this class exposes read-only.
 */
using System;
using SAO = sal.code;

namespace sal
{
    public class ProjectScheduleTaskRelationshipTypeCode
    {
        private SAO.Code _Code;

        public ProjectScheduleTaskRelationshipTypeCode(string aValue)
        {
            _Code = SAO.ProjectScheduleTaskRelationshipCodeModel.Model.Validate(aValue);
        }

        public String Value
        {
            get { return _Code.Value; }
        }

        public String Description
        {
            get { return _Code.Description; }
        }
    }
}
