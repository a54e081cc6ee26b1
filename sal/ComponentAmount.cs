/*
 * Wraps an int fixed at construction; any value, including zero or negative, is accepted.
 */
namespace sal
{
    public class ComponentAmount
    {
        private int _Value;

        public ComponentAmount(int aValue)
        {
            _Value = aValue;
        }

        public int Value
        {
            get { return _Value; }
        }
    }
}
