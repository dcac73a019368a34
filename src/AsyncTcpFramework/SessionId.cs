/*
 * Wraps an integer session number as a value-like key. Equality, hash code and text all come from
 * that integer alone, so two instances with the same number match as keys in hash-based
 * collections.
 */
namespace AsyncTcpFramework
{
    public class SessionId
    {
        private int _id;
        public SessionId(int id)
        {
            _id = id;
        }

        public int ID
        {
            get
            {
                return _id;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj != null)
            {
                SessionId id = (SessionId)obj;
                return this._id == id._id;
            }
            else if (this == null)
                return true;
            else return false;
        }

        public override int GetHashCode()
        {
            return this._id;
        }

        public override string ToString()
        {
            return this._id.ToString();
        }

    }
}
