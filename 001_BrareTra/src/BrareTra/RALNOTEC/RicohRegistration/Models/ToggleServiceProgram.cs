/*
 * Turns a service program's on/off value into one byte and back for ServiceProgram<bool>. Reading
 * looks only at the first byte, and any nonzero byte counts as on. Writing always gives a one-byte
 * array. DefaultState is only stored here and never used in either conversion.
 */
using BrareTra.RALNOTEC.RicohRegistration.Enums;

namespace BrareTra.RALNOTEC.RicohRegistration.Models
{
    /// <summary>
    /// A service program that is on or off: one byte, 1 for on, 0 for off.
    /// </summary>
    public class ToggleServiceProgram : ServiceProgram<bool>
    {
        internal ToggleServiceProgram(int prefix, long mainIdentifier, int subIdentifier, ServiceProgramDefaultState defaultState = ServiceProgramDefaultState.Off)
            : base(prefix, mainIdentifier, subIdentifier)
        {
            DefaultState = defaultState;
        }

        public ServiceProgramDefaultState DefaultState { get; }

        protected override void FromArray(byte[] bytes, out bool value)
        {
            // An empty array throws IndexOutOfRangeException here, and a byte such as 2 reads as
            // on.
            value = bytes[0] != 0;
        }

        protected override void ToArray(bool value, out byte[] bytes)
        {
            bytes = new[] { value ? (byte)1 : (byte)0 };
        }
    }
}
