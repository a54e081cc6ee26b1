/*
 * Accepts only SUN through SAT as registered in WorkdayCodeModel. Any other string, including a
 * lowercase form, makes the constructor throw; Value and Description come from the matched Code.
 */
using System;
using SAO = sal.code;

namespace sal
{
    public class WorkDayCode
    {
        private SAO.Code _Code;

        public WorkDayCode(string aValue)
        {
            _Code = SAO.WorkdayCodeModel.Model.Validate(aValue);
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
