/*
 * Validates through ScheduleTaskCodeModel.Model rather than a model named after this class, and
 * exposes the returned Code's Value and Description read-only.
 */
using System;
using SAO = sal.code;

namespace sal
{
    public class ProjectScheduleTaskTypeCode
    {
        private SAO.Code _Code;

        public ProjectScheduleTaskTypeCode(string aValue)
        {
            _Code = SAO.ScheduleTaskCodeModel.Model.Validate(aValue);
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
