/*
 * Describes a device setting by a prefix, a main identifier and a sub identifier, together with
 * the .NET type of its value, and converts that value to and from bytes. The public FromArray and
 * ToArray record the requested byte order in IsBigEndian and then call the abstract overloads.
 * ServiceProgram<T> maps the object-based overloads onto typed ones, boxing values on the way out
 * and casting them on the way in.
 */
#region

using System;

#endregion

namespace BrareTra.RALNOTEC.RicohRegistration {
    public abstract class ServiceProgram {
        private readonly Type _dataType;
        private readonly Int64 _mainIdentifier;
        private readonly Int32 _prefix;
        private readonly Int32 _subIdentifier;

        internal ServiceProgram(Int32 prefix, Int64 mainIdentifier, Int32 subIdentifier, Type dataType) {
            _prefix = prefix;
            _mainIdentifier = mainIdentifier;
            _subIdentifier = subIdentifier;
            _dataType = dataType;
        }

        public Type DataType {
            get { return _dataType; }
        }

        public Int64 MainIdentifier {
            get { return _mainIdentifier; }
        }

        public Int32 Prefix {
            get { return _prefix; }
        }

        public Int32 SubIdentifier {
            get { return _subIdentifier; }
        }

        /// <summary>
        /// The byte order the value was last read or written in (FromArray, ToArray).
        /// </summary>
        public Boolean IsBigEndian { get; private set; }

        /// <summary>
        /// Identity is the three identifiers only; DataType and IsBigEndian are ignored. Two
        /// definitions with the same triple but different value types therefore compare equal.
        /// </summary>
        public override Boolean Equals(Object obj) {
            var def = obj as ServiceProgram;

            return def != null &&
                   Prefix.Equals(def.Prefix) &&
                   MainIdentifier.Equals(def.MainIdentifier) &&
                   SubIdentifier.Equals(def.SubIdentifier);
        }

        public Object FromArray(Byte[] value, Boolean isBigEndian) {
            // The abstract overload takes no byte-order parameter, so this property must be set
            // before delegating. It is the only way the overload can learn the order.
            IsBigEndian = isBigEndian;
            Object data;
            FromArray(value, out data);
            return data;
        }

        public override Int32 GetHashCode() {
            Int32 hashPrefix = Prefix.GetHashCode();

            Int64 hashMainIdentifier = MainIdentifier.GetHashCode();

            Int32 hashSubIdentifier = SubIdentifier.GetHashCode();

            // XOR over the same three fields Equals uses keeps equal objects' hashes equal. The
            // Int64 variable holds a 32-bit hash, so the cast back loses nothing.
            return hashPrefix ^ (Int32) hashMainIdentifier ^ hashSubIdentifier;
        }

        protected abstract void FromArray(Byte[] bytes, out Object value);

        public Byte[] ToArray(Object value, Boolean isBigEndian) {
            IsBigEndian = isBigEndian;
            Byte[] bytes;
            ToArray(value, out bytes);
            return bytes;
        }

        public override String ToString() {
            return String.Format("Service Program: {0}, {1}, {2}", Prefix, MainIdentifier, SubIdentifier);
        }


        protected abstract void ToArray(Object value, out Byte[] bytes);
    }

    public abstract class ServiceProgram<T> : ServiceProgram {
        internal ServiceProgram(Int32 prefix, Int64 mainIdentifier, Int32 subIdentifier)
            : base(prefix, mainIdentifier, subIdentifier, typeof(T)) { }

        protected override void FromArray(Byte[] bytes, out Object value) {
            T val;
            FromArray(bytes, out val);
            value = val;
        }

        protected abstract void FromArray(Byte[] bytes, out T value);

        protected override void ToArray(Object value, out Byte[] bytes) {
            // The cast throws InvalidCastException when value is not a T. It also throws
            // NullReferenceException when value is null and T is a value type.
            ToArray((T) value, out bytes);
        }

        protected abstract void ToArray(T value, out Byte[] bytes);
    }
}
