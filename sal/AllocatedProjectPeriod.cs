/*
 * Wraps a single Description reference behind a read/write property; it stays null until a caller
 * assigns one.
 */
namespace sal
{
    public class AllocatedProjectPeriod
    {
        private Description _Description;

        public Description Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
    }
}
