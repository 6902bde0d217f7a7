using System;
using System.Linq;
using System.Reflection;

namespace BrareTra.RALNOTEC.RicohRegistration.Models
{
    /// <summary>
    ///     Represents a service program where the value is treated as a set of flags rather than as an
    ///     integer. 
    /// </summary>
    /// <typeparam name="TEnum">
    ///     The type of <see cref="Enum"/>.
    /// </typeparam>
    public class FlagServiceProgram<TEnum> : ServiceProgram<TEnum>
    {
        internal FlagServiceProgram(int prefix, long mainIdentifier, int subIdentifier)
            : base(prefix, mainIdentifier, subIdentifier) { }

        #region Protected Methods

        /// <summary>
        ///     Converts the given byte representation to a parsed value. 
        /// </summary>
        /// <param name="bytes">
        ///     The raw bytes to parse. 
        /// </param>
        /// <param name="value">
        ///     The value to output. 
        /// </param>
        protected override void FromArray(byte[] bytes, out TEnum value)
        {
            ulong raw = 0;
            Type enumType = typeof(TEnum);
            Type underlyingType = Enum.GetUnderlyingType(enumType);

            // Checked only when reading; ToArray does not check for the Flags attribute.
            if (enumType.IsDefined(typeof(FlagsAttribute), true) == false)
            {
                throw new InvalidOperationException("Enum type must have Flags attribute.");
            }

            // Signed and unsigned types share one path, so a signed byte is read as its unsigned
            // bit pattern.
            if (Is.In(underlyingType, typeof(byte), typeof(SByte)))
            {
                raw = bytes[0];
            }
            else if (Is.In(underlyingType, typeof(Int16), typeof(UInt16)))
            {
                // Reads the low word: the last two bytes when big-endian, else the first two.
                // BitConverter uses the machine's byte order, so the bytes are not swapped here.
                raw = BitConverter.ToUInt16(bytes, this.IsBigEndian ? bytes.Length - 2 : 0);
            }
            else
            {
                throw new InvalidOperationException("Only Byte, Int16 and UInt16 underlying types are supported.");
            }

            // Enum.ToObject accepts bits that match no named member, so unknown flags are kept in
            // the value.
            value = (TEnum)Enum.ToObject(enumType, raw);
        }

        /// <summary>
        ///     Converts the given value to a byte representation. 
        /// </summary>
        /// <param name="value">
        ///     The value to convert. 
        /// </param>
        /// <param name="bytes">
        ///     The raw bytes to output. 
        /// </param>
        protected override void ToArray(TEnum value, out byte[] bytes)
        {
            ulong raw = 0;
            Type enumType = typeof(TEnum);
            Type underlyingType = Enum.GetUnderlyingType(enumType);

            // Each defined member set in the value is OR-ed in. Bits with no named member are
            // dropped, and a zero member always matches HasFlag but adds nothing. For example,
            // members 1, 2 and 4 with value 1|4 give raw 5.
            foreach (TEnum currentValue in Enum.GetValues(enumType).Cast<TEnum>())
            {
                if (((Enum)(object)value).HasFlag((Enum)(object)currentValue))
                {
                    raw |= Convert.ToUInt64(currentValue);
                }
            }

            if (Is.In(underlyingType, typeof(byte), typeof(SByte)))
            {
                bytes = new[] { (byte)raw };
            }
            else if (Is.In(underlyingType, typeof(Int16), typeof(UInt16)))
            {
                // GetBytes yields two bytes in the machine's order regardless of IsBigEndian.
                bytes = BitConverter.GetBytes((UInt16)raw);
            }
            else
            {
                throw new InvalidOperationException("Only Byte, Int16 and UInt16 underlying types are supported.");
            }
        }

        #endregion
    }
}
