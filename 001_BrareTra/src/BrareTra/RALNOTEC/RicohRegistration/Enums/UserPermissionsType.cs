/*
 * Permission bits in a short; the All members combine the bits of their groups.
 */
using System;

namespace BrareTra.RALNOTEC.RicohRegistration.Enums
{
    [Flags]
    public enum UserPermissionsType : short
    {

        None = 0,

        PrinterBW = 0x0020,
        PrinterColor = 0x0040,
        PrinterAll = PrinterBW | PrinterColor,

        CopierBW = 0x0001,
        CopierSingleColor = 0x0002,
        CopierTwoColor = 0x0004,
        CopierAutoColor = 0x0010,
        /// <summary>
        /// 0x18 holds CopierAutoColor's bit 0x10, so HasFlag(CopierAutoColor) is true for
        /// CopierFullColor; CopierAll is 0x1F.
        /// </summary>
        CopierFullColor = 0x0018,
        CopierAll = 0x001F,

        DocumentServer = 0x0080,

        Fax = 0x0100,

        Scanner = 0x0200,

        Browser = 0x2000
    }
}
