/*
 * Validation happens once, in the constructor, through
 * LimitedScheduleTaskTimingConstraintModel.Model.Validate. The resulting Code is kept and supplies
 * both Value and Description, and no setter can replace it.
 */
using System;
using SAO = sal.code;

namespace sal
{
    public class LimitedScheduleTaskTimingConstraintTypeCode
    {
        private SAO.Code _Code;

        public LimitedScheduleTaskTimingConstraintTypeCode(string aValue)
        {
            _Code = SAO.LimitedScheduleTaskTimingConstraintModel.Model.Validate(aValue);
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
