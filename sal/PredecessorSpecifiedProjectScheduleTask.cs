/*
 * Refers to a predecessor task through an ID rather than the task object.
 */
namespace sal {
    public class PredecessorSpecifiedProjectScheduleTask {
        private ID _ID;

        public ID ID {
            get { return _ID; }
            set { _ID = value; }
        }
    }
}
