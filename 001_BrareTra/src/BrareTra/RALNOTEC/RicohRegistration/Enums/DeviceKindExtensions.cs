using BrareTra.RALNOTEC.Embedded;
using System;

namespace BrareTra.RALNOTEC.RicohRegistration.Enums
{
    /// <summary>
    ///     Extensions for determining various attributes of a <see cref="DeviceKind"/>. 
    /// </summary>
    public static class DeviceKindExtensions
    {
        /// <summary>
        ///     Returns the equivalent <see cref="RicohEmbeddedProductType"/>. 
        /// </summary>
        /// <param name="deviceKind">
        ///     The <see cref="DeviceKind"/> to check.
        /// </param>
        /// <returns>
        ///     The requested <see cref="RicohEmbeddedProductType"/>.
        /// </returns>
        public static RicohEmbeddedProductType ToProductType(this DeviceKind deviceKind)
        {
            // Only the four kinds listed here have a product type; any other kind, including ones
            // that need SOP tools, throws, so callers must not pass a kind without a case below.
            switch (deviceKind)
            {
                case DeviceKind.RicohImagio300:
                    return RicohEmbeddedProductType.RicohImagio300;

                case DeviceKind.RicohImagio500:
                    return RicohEmbeddedProductType.RicohImagio500;

                case DeviceKind.RicohImagio700:
                    return RicohEmbeddedProductType.RicohImagio700;

                case DeviceKind.Op2Plus:
                    return RicohEmbeddedProductType.Op2Plus;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        ///     Returns a value indicating whether the given <see cref="DeviceKind"/> requires SOP 
        ///     tools. 
        /// </summary>
        /// <param name="deviceKind">
        ///     The <see cref="DeviceKind"/> to check.
        /// </param>
        /// <returns>
        ///     <c>true</c> if the given <see cref="DeviceKind"/> requires SOP tools. 
        /// </returns>
        public static bool RequiresSOPTools(this DeviceKind deviceKind)
        {
            // Only RicohAficioMPC3501 needs SOP tools; every other kind, including Unknown,
            // reports false and so counts as Java Embedded elsewhere.
            switch (deviceKind)
            {
                case DeviceKind.RicohAficioMPC3501:
                    return true;

                default:
                    return false;
            }
        }
    }
}
