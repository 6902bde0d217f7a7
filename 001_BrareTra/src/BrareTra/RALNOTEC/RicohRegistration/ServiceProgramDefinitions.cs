/*
 * Holds shared, read-only service program definitions as static fields, each created once when the
 * class is first used and referenced by callers instead of being built anew. Each definition pairs
 * three numeric identifiers with a value kind: a FlagServiceProgram typed by an enum, a
 * ToggleServiceProgram with an optional ServiceProgramDefaultState, or a ShortServiceProgram. The
 * class is abstract and has only static members, so it cannot be instantiated directly and acts
 * purely as a container.
 */
#region

using BrareTra.RALNOTEC.RicohRegistration.Enums;
using BrareTra.RALNOTEC.RicohRegistration.Models;

#endregion

namespace BrareTra.RALNOTEC.RicohRegistration {
    /// <summary>
    ///     Acts as the library for all ServiceProgramDefinition types.
    /// </summary>
    /// <remarks>
    ///     There are 4 types of service programs.
    ///     - Flag                  - Boolean value set in a 64-bit long.
    ///     - Time-based            - Number of seconds.
    ///     - Time-Zone             - Amount of minutes from UTC (e.g. +7200 is +2 from UTC);
    ///     - GMT Time Zone         - Amount of minutes from GMT with Hex Values (i.e. "D4" for (GMT-11:00);
    /// </remarks>
    public abstract class ServiceProgramDefinitions {
        #region Miscellaneous Service Programs

        /// <summary>
        /// The five external charge unit management entries share the identifiers 0x01 and 0x03 and
        /// differ only in the sub identifier, 3 through 7. Copy and printer use their own flag
        /// enums, while document server, fax and scanner are toggles.
        /// </summary>
        public static readonly FlagServiceProgram<ExternalChargeUnitManagementCopyValues> ExternalChargeUnitManagementCopy
            = new FlagServiceProgram<ExternalChargeUnitManagementCopyValues>(0x01, 0x03, 3);

        public static readonly FlagServiceProgram
            <ExternalChargeUnitManagementPrintValues> ExternalChargeUnitManagementPrinter
            = new FlagServiceProgram<ExternalChargeUnitManagementPrintValues>(0x01, 0x03, 4);

        /// <summary>
        /// This passes ServiceProgramDefaultState.On explicitly. UserAdministratorAuthentication
        /// below omits the argument, so it takes whatever default the ToggleServiceProgram
        /// constructor declares.
        /// </summary>
        public static readonly ToggleServiceProgram ExternalChargeUnitManagementDocumentServer
            = new ToggleServiceProgram(0x01, 0x03, 5, ServiceProgramDefaultState.On);

        public static readonly ToggleServiceProgram ExternalChargeUnitManagementFax
            = new ToggleServiceProgram(0x01, 0x03, 6, ServiceProgramDefaultState.On);

        public static readonly ToggleServiceProgram ExternalChargeUnitManagementScanner
            = new ToggleServiceProgram(0x01, 0x03, 7, ServiceProgramDefaultState.On);

        /// <summary>
        ///     Service Program 5-3-014
        /// </summary>
        public static readonly FlagServiceProgram<DefaultDocumentAclType> AccessControlDefaultDocumentAcl
            = new FlagServiceProgram<DefaultDocumentAclType>(0x01, 0x01, 2);

        /// <summary>
        ///     Service Program 5-3-018
        /// </summary>
        public static readonly FlagServiceProgram<SdkCertificationDeviceType> AccessControlSdkCertificationDevice
            = new FlagServiceProgram<SdkCertificationDeviceType>(0x01, 0x03, 12);

        /// <summary>
        ///     Service Program 5-4-023
        /// </summary>
        public static readonly FlagServiceProgram<DefaultOptionalCounterType> DefaultOptionalCounterType
            = new FlagServiceProgram<DefaultOptionalCounterType>(0x01, 0x04, 17);

        /// <summary>
        ///     Service Program 5-4-074
        /// </summary>
        public static readonly FlagServiceProgram<ExternalOptionalCounterType> ExternalOptionalCounterType
            = new FlagServiceProgram<ExternalOptionalCounterType>(0x01, 0x08, 7);

        /// <summary>
        ///     Service Program 5-3-012
        /// </summary>
        public static readonly ToggleServiceProgram UserAdministratorAuthentication
            = new ToggleServiceProgram(0x01, 0x01, 0);

        /// <summary>
        ///     Service Program 5-3-015
        /// </summary>
        public static readonly FlagServiceProgram<UserAuthenticationManagementType> UserAuthenticationManagement
            = new FlagServiceProgram<UserAuthenticationManagementType>(0x01, 0x04, 61);


        /// <summary>
        /// From here on the definitions carry no dashed service program label. The labels above do
        /// not map directly onto the constructor numbers: 5-3-014 uses 0x01, 0x01, 2, while 5-3-018
        /// uses 0x01, 0x03, 12.
        /// </summary>
        public static readonly FlagServiceProgram<LimitReachedActionType> LimitReachedAction
            = new FlagServiceProgram<LimitReachedActionType>(0x01, 0x08, 5);

        /// <summary>
        /// The pair 0x01, 0x08 is shared by ExternalOptionalCounterType (7), LimitReachedAction
        /// (5), this entry (25), PowerStrSetting (46) and DefaultUserPermissions (57). The sub
        /// identifier alone tells them apart, and every triple in this class is distinct.
        /// </summary>
        public static readonly ToggleServiceProgram TrackPermission
            = new ToggleServiceProgram(0x01, 0x08, 25, ServiceProgramDefaultState.Off);

        /// <summary>
        /// Sub identifier 64 under 0x01, 0x01 sits alongside UserAdministratorAuthentication (0)
        /// and AccessControlDefaultDocumentAcl (2). This leaves the same pair holding three
        /// different kinds of definition.
        /// </summary>
        public static readonly ToggleServiceProgram StopPrintSetting
            = new ToggleServiceProgram(0x01, 0x01, 64, ServiceProgramDefaultState.On);

        public static readonly ToggleServiceProgram PowerStrSetting
            = new ToggleServiceProgram(0x01, 0x08, 46, ServiceProgramDefaultState.Off);

        /// <summary>
        /// This is the only definition whose first identifier is 0x02 rather than 0x01, and the
        /// only ShortServiceProgram. It is also the only one that takes a fourth numeric argument.
        /// </summary>
        public static readonly ShortServiceProgram AutoLogoutTimer
            = new ShortServiceProgram(0x02, 0x00, 1, 60);

        /// <summary>
        /// This flag is typed by UserPermissionsType and is the last of the 0x01, 0x08 group. Keep
        /// any new sub identifier in this group distinct from 5, 7, 25, 46 and 57.
        /// </summary>
        public static readonly FlagServiceProgram<UserPermissionsType> DefaultUserPermissions
            = new FlagServiceProgram<UserPermissionsType>(0x01, 0x08, 57);

        #endregion

        #region SOP Function Service Program Sets

        /// <summary>
        ///     SOP values defined by Ricoh's Color Access Control Software.
        /// </summary>
        public static readonly ServiceProgramWriteCollection SOPValues;

        /// <summary>
        ///     Default SOP values defined by Ricoh CAC... as the defaults are not always applied.
        /// </summary>
        public static readonly ServiceProgramWriteCollection SOPDefaultValues;

        /// <summary>
        ///     Service Program writes which apply settings based on testing results.
        /// </summary>
        public static readonly ServiceProgramWriteCollection JavaValues;

        /// <summary>
        ///     Service Program writes which return the same settings as the SOP defaults.
        /// </summary>
        public static readonly ServiceProgramWriteCollection JavaDefaultValues;

        #endregion
    }
}
