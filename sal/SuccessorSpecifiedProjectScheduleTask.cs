/*
 * Refers to a successor task through an ID rather than the task object.
 */
namespace sal {
    public class SuccessorSpecifiedProjectScheduleTask {
        private ID _ID;

        public ID ID {
            get { return _ID; }
            set { _ID = value; }
        }
    }
}
