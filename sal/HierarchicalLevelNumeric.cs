/*
 * Holds an int fixed at construction; any value, including zero or negative, is kept.
 */
namespace sal
{
    public class HierarchicalLevelNumeric
    {
        private int _Value;

        public HierarchicalLevelNumeric(int aValue)
        {
            _Value = aValue;
        }

        public int Value
        {
            get { return _Value; }
        }
    }
}
