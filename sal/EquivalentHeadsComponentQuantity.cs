/*
 * Wraps an int set once in the constructor; zero and negative counts are stored without complaint.
 */
namespace sal
{
    public class EquivalentHeadsComponentQuantity
    {
        private int _Value;

        public EquivalentHeadsComponentQuantity(int aValue)
        {
            _Value = aValue;
        }

        public int Value
        {
            get { return _Value; }
        }
    }
}
