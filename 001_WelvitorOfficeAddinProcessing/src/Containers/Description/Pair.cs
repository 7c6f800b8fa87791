/*
 * A named value used to build XML attributes. The name is fixed at construction and returned by
 * ToString, while Value stays settable.
 */
namespace Welvitor.OfficeAddin.Processing.Containers.Description
{
    public class Pair
    {
        private readonly string _name;

        public Pair(string name)
        {
            _name = name;
        }
        public Pair(string name, object value)
        {
            _name = name;
            Value = value;
        }

        private Pair(Pair pair)
        {
            _name = pair._name;
            Value = pair.Value;
        }
        public object Value { get; set; }

        public override string ToString()
        {
            return _name;
        }

        /// <summary>
        /// Only the Value reference is copied, so a mutable Value object is shared by the original
        /// and the clone.
        /// </summary>
        public Pair Clone()
        {
            return new Pair(this);
        }
    }
}
