using System;

namespace BrareTra.RALNOTEC.RicohRegistration.Models
{
    /// <summary>
    /// A service program that holds a 16-bit number (a timer's seconds, say), in the byte order the
    /// device reports.
    /// </summary>
    public class ShortServiceProgram : ServiceProgram<short>
    {
        internal ShortServiceProgram(int prefix, long mainIdentifier, int subIdentifier, short defaultValue)
            : base(prefix, mainIdentifier, subIdentifier)
        {
            DefaultValue = defaultValue;
        }

        public short DefaultValue { get; }

        protected override void FromArray(byte[] bytes, out short value)
        {
            var ordered = new[] { bytes[0], bytes[1] };
            if (IsBigEndian == BitConverter.IsLittleEndian)
                Array.Reverse(ordered);
            value = BitConverter.ToInt16(ordered, 0);
        }

        protected override void ToArray(short value, out byte[] bytes)
        {
            bytes = BitConverter.GetBytes(value);
            if (IsBigEndian == BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
        }
    }
}
