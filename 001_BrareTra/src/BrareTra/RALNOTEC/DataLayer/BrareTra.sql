-- Schema of the BrareTra database: the tables of the sets BrareTraEntities declares, named after
-- the entity classes (DataLayer/Entities), with their columns.
-- Create the database file once before a program starts, e.g.
--   sqlite3 /var/lib/braretra/BrareTra.db < BrareTra.sql
-- and point the "BrareTraEntities" connection string of the program's config at it.

-- Users, with their licence, web preferences and security profile; a group membership names a
-- user or printer (Type 0: user) by ObjectId. Two security profiles to start with: the
-- administrators' (every policy) and the users' (log in to the site).
CREATE TABLE SecurityProfile (
    SecurityProfileId   INTEGER PRIMARY KEY AUTOINCREMENT,
    Name                NVARCHAR(100) NOT NULL,
    Description         NVARCHAR(255),
    Policies            INTEGER NOT NULL DEFAULT 0,
    DateModified        DATETIME NOT NULL,
    UserModified        NVARCHAR(128)
);
INSERT INTO SecurityProfile (SecurityProfileId, Name, Policies, DateModified, UserModified) VALUES
    (1, 'Administrators', 2147483647, CURRENT_TIMESTAMP, 'SYSTEM'), (2, 'Users', 1, CURRENT_TIMESTAMP, 'SYSTEM');
CREATE TABLE User (
    UserId                  INTEGER PRIMARY KEY AUTOINCREMENT,
    CompanyId               INTEGER NOT NULL DEFAULT 1,
    UniqueKey               NVARCHAR(256),
    UserName                NVARCHAR(256),
    DisplayName             NVARCHAR(256),
    NetworkName             NVARCHAR(256),
    Domain                  NVARCHAR(256),
    SamCompatibleName       NVARCHAR(256),
    NetworkType             INTEGER NOT NULL DEFAULT 0,
    PrimaryEmailAddress     NVARCHAR(256),
    IsActive                BIT NOT NULL DEFAULT 0,
    PIN                     NVARCHAR(64),
    CardData                NVARCHAR(256),
    MustResetPINPassword    BIT NOT NULL DEFAULT 0,
    Password                NVARCHAR(256),
    BWAllowanceBalance      DECIMAL(18,4) NOT NULL DEFAULT 0,
    ColorAllowanceBalance   DECIMAL(18,4) NOT NULL DEFAULT 0,
    BWAdditionalBalance     DECIMAL(18,4) NOT NULL DEFAULT 0,
    ColorAdditionalBalance  DECIMAL(18,4) NOT NULL DEFAULT 0,
    AccountNo               NVARCHAR(64),
    GoogleEmailAddresses    NVARCHAR(1024),
    DateLastPrint           DATETIME,
    DateLastActivity        DATETIME,
    LastClientVersion       NVARCHAR(64),
    DateModified            DATETIME NOT NULL,
    UserModified            NVARCHAR(128),
    UserProfileId           INTEGER NOT NULL DEFAULT 0,
    SecurityProfileId       INTEGER NOT NULL DEFAULT 2
);
CREATE TABLE UserLicense (
    UserId          INTEGER PRIMARY KEY,
    License         BLOB,
    LicensedOn      DATETIME NOT NULL
);
-- User profiles (User.UserProfileId): tracking, allowances and their automatic reset
-- (AutoResetAllowance = PADateTimeRepeatType, 0: never; AutoResetAllowanceWhen: the next reset).
CREATE TABLE UserProfile (
    UserProfileId           INTEGER PRIMARY KEY AUTOINCREMENT,
    Name                    NVARCHAR(100) NOT NULL DEFAULT '',
    TrackOption             INTEGER NOT NULL DEFAULT 0,
    AllowanceType           INTEGER NOT NULL DEFAULT 0,
    BWAllowanceDefault      DECIMAL(18,4) NOT NULL DEFAULT 0,
    ColorAllowanceDefault   DECIMAL(18,4) NOT NULL DEFAULT 0,
    BWOverDraft             DECIMAL(18,4) NOT NULL DEFAULT 0,
    ColorOverDraft          DECIMAL(18,4) NOT NULL DEFAULT 0,
    AutoResetAllowance      INTEGER NOT NULL DEFAULT 0,
    AutoResetAllowanceDay   INTEGER NOT NULL DEFAULT 0,
    AutoResetAllowanceWhen  DATETIME,
    UseAdditionalBalances   BIT NOT NULL DEFAULT 0,
    SnoozeMode              BIT NOT NULL DEFAULT 0,
    MaxSnooze               INTEGER NOT NULL DEFAULT 0,
    AddValuesFromPopup      BIT NOT NULL DEFAULT 1,
    OverridePopupCosts      BIT NOT NULL DEFAULT 0,
    ShowPopupCosts          BIT NOT NULL DEFAULT 0,
    TrackJobUser            BIT NOT NULL DEFAULT 0,
    TrackJobDocument        BIT NOT NULL DEFAULT 0,
    SecureJobsExpireInDays  INTEGER,
    CanEditReleaseOptions   BIT NOT NULL DEFAULT 1,
    SessionLimit            INTEGER NOT NULL DEFAULT 0,
    RolloverUnused          BIT NOT NULL DEFAULT 0,
    RolloverPeriod          INTEGER NOT NULL DEFAULT 3,
    RolloverLimit           DECIMAL(18,4) NOT NULL DEFAULT 0,
    TrackAllowanceForXpressCopy BIT NOT NULL DEFAULT 0,
    TrackAllowanceForScanSend   BIT NOT NULL DEFAULT 0,
    AutoAllowance           BIT NOT NULL DEFAULT 0,
    AllowanceResetOption    INTEGER NOT NULL DEFAULT 0,
    DateModified            DATETIME NOT NULL,
    UserModified            NVARCHAR(128)
);
CREATE TABLE UserPreference (
    UserId                                  INTEGER PRIMARY KEY,
    Username                                NVARCHAR(256),
    SSOSignOnEnabled                        BIT NOT NULL DEFAULT 0,
    SSOUsername                             NVARCHAR(256),
    LDAPAuthenticated                       BIT NOT NULL DEFAULT 0,
    LocalizationCulture                     NVARCHAR(16),
    EnableEmailNotificationFailedPrint      BIT NOT NULL DEFAULT 0,
    EnableEmailNotificationNegativeBalance  BIT NOT NULL DEFAULT 0,
    EnableEmailNotificationProjectChanged   BIT NOT NULL DEFAULT 0,
    EnableEmailNotificationReachLimit       BIT NOT NULL DEFAULT 0,
    ViewArchives                            BIT NOT NULL DEFAULT 0,
    PageSize                                INTEGER NOT NULL DEFAULT 0,
    RecentPageNumber                        INTEGER NOT NULL DEFAULT 1,
    DateFormat                              NVARCHAR(64),
    TimeFormat                              NVARCHAR(64)
);
-- User and printer groups (Type = PAGroupMembershipType; ParentGroupId 0: a top-level group).
CREATE TABLE "Group" (
    GroupId         INTEGER PRIMARY KEY AUTOINCREMENT,
    ParentGroupId   INTEGER NOT NULL DEFAULT 0,
    OwnerId         INTEGER NOT NULL DEFAULT 0,
    Name            NVARCHAR(255) NOT NULL,
    Type            INTEGER NOT NULL DEFAULT 0,
    LeftExtent      INTEGER NOT NULL DEFAULT 0,
    RightExtent     INTEGER NOT NULL DEFAULT 0,
    IsDirectoryGroup BIT NOT NULL DEFAULT 0,
    CreatedAt       DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
-- Printers' print (cost) profiles (Printer.PrintProfileId). A new database starts with the built-in
-- profile 1, Default, which the printer screens don't offer.
CREATE TABLE PrintProfile (
    PrintProfileId   INTEGER PRIMARY KEY AUTOINCREMENT,
    Name             NVARCHAR(50) NOT NULL,
    TrackOption      INTEGER NOT NULL DEFAULT 0,
    TrackPrintToFile BIT NOT NULL DEFAULT 0,
    CountAsPhysical  BIT NOT NULL DEFAULT 0,
    DateModified     DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UserModified     NVARCHAR(128),
    BasicRuleId      INTEGER REFERENCES BasicRules (BasicRuleId)
);
INSERT INTO PrintProfile (PrintProfileId, Name) VALUES (1, 'Default');
CREATE TABLE GroupMember (
    GroupId         INTEGER NOT NULL,
    ObjectId        INTEGER NOT NULL,
    Type            INTEGER NOT NULL DEFAULT 0,
    PRIMARY KEY (GroupId, ObjectId, Type)
);

-- Job accounting codes: one row per job type (Type = PAJobType value).
CREATE TABLE TransactionCode (
    Type            INTEGER PRIMARY KEY,
    Description     NVARCHAR(50),
    AccountingCode  NVARCHAR(50)
);
INSERT INTO TransactionCode (Type, Description) VALUES (1, 'Print'), (2, 'Copy'), (3, 'Fax'), (4, 'Scan'), (5, 'Postal'), (6, 'Misc'), (7, 'Plot');

-- Custom fields and their values (ParentValueId 0: a first-level value); a value's cost modifier
-- is stored with it (Modifier_*).
CREATE TABLE CustomField (
    FieldId             INTEGER PRIMARY KEY AUTOINCREMENT,
    FieldType           INTEGER NOT NULL DEFAULT 0,
    Caption             NVARCHAR(50) NOT NULL,
    ListPosition        INTEGER NOT NULL DEFAULT 0,
    MergeCode           NVARCHAR(64),
    LinkParentId        INTEGER NOT NULL DEFAULT 0,
    LinkChildId         INTEGER NOT NULL DEFAULT 0,
    DateValuesUpdated   DATETIME,
    DateModified        DATETIME NOT NULL,
    UserModified        NVARCHAR(128)
);
-- Custom field ids start at 200: those below are the job merge's built-in fields (CommonCustomFieldID), which no merge code override may take.
INSERT INTO sqlite_sequence (name, seq) VALUES ('CustomField', 199);
CREATE TABLE CustomFieldValue (
    ValueId                         INTEGER PRIMARY KEY AUTOINCREMENT,
    FieldId                         INTEGER NOT NULL,
    ParentValueId                   INTEGER NOT NULL DEFAULT 0,
    Code                            NVARCHAR(128),
    Description                     NVARCHAR(255),
    UseBudget                       BIT NOT NULL DEFAULT 0,
    BudgetRemaining                 DECIMAL(18,4),
    Modifier_BWModifier             DECIMAL(18,4) NOT NULL DEFAULT 0,
    Modifier_ColorModifier          DECIMAL(18,4) NOT NULL DEFAULT 0,
    Modifier_ModifierType           INTEGER NOT NULL DEFAULT 0,
    Modifier_ModifierTypeSerialize  INTEGER NOT NULL DEFAULT 0,
    Modifier_Active                 BIT NOT NULL DEFAULT 0,
    Modifier_CostType               INTEGER NOT NULL DEFAULT 0,
    Modifier_CalculateBase          INTEGER NOT NULL DEFAULT 0,
    Modifier_ImpactCost             INTEGER NOT NULL DEFAULT 0,
    Modifier_PriceModifier          DECIMAL(18,4) NOT NULL DEFAULT 0,
    IsActive                        BIT NOT NULL DEFAULT 1,
    ImportPending                   BIT NOT NULL DEFAULT 0,
    DateModified                    DATETIME NOT NULL,
    UserModified                    NVARCHAR(128)
);
-- The custom field values each job carries.
CREATE TABLE JobCustomValue (
    JobId           INTEGER NOT NULL,
    FieldId         INTEGER NOT NULL,
    ValueId         INTEGER NOT NULL,
    Code            NVARCHAR(128),
    Description     NVARCHAR(255),
    PRIMARY KEY (JobId, FieldId)
);

-- GroupType: PAQueueGroupType (1 Compatibility, the groups the queue screens list).
CREATE TABLE QueueGroup (
    QueueGroupId    INTEGER PRIMARY KEY AUTOINCREMENT,
    Name            NVARCHAR(128),
    GroupType       INTEGER NOT NULL DEFAULT 1
);

-- The API servers (ApiServer model; queue servers have IsQueueServer): the host a release service
-- or client web API runs on, its identifier and the folder the jobs' data is kept in.
CREATE TABLE QueueServer (
    QueueServerId   INTEGER PRIMARY KEY AUTOINCREMENT,
    ApiServerType   INTEGER NOT NULL DEFAULT 0,
    QueueType       INTEGER NOT NULL DEFAULT 0,
    QueryTimeout    INTEGER NOT NULL DEFAULT 0,
    Host            NVARCHAR(256),
    ServicesUrl     NVARCHAR(512),
    PayloadPath     NVARCHAR(512),
    ServerIdentifier UNIQUEIDENTIFIER NOT NULL DEFAULT (randomblob(16)),
    Description     NVARCHAR(256),
    IsQueueServer   BIT NOT NULL DEFAULT 1,
    IsSpoolerMonitor BIT NOT NULL DEFAULT 0,
    IsRemotePrintMonitor BIT NOT NULL DEFAULT 0,
    iOSEnabled      BIT NOT NULL DEFAULT 0,
    iOSDomain       NVARCHAR(256),
    iOSUri          NVARCHAR(512),
    iOSWideDiscovery BIT NOT NULL DEFAULT 0,
    NetworkUserName NVARCHAR(256),
    NetworkPassword NVARCHAR(256),
    DateModified    DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UserModified    NVARCHAR(128)
);

CREATE TABLE Queue (
    QueueId         INTEGER PRIMARY KEY AUTOINCREMENT,
    QueueGroupId    INTEGER NOT NULL REFERENCES QueueGroup (QueueGroupId),
    QueueServerId   INTEGER NOT NULL REFERENCES QueueServer (QueueServerId),
    QueueType       INTEGER NOT NULL DEFAULT 0,
    OnAnonymousOption INTEGER NOT NULL DEFAULT 0,
    RequireCustomFieldEntry BIT NOT NULL DEFAULT 0,
    PrintSpoolName  NVARCHAR(260),
    PrinterId       INTEGER,
    LogicalQueueId  INTEGER,
    MatchOption     INTEGER NOT NULL DEFAULT 0,
    SendTo          INTEGER NOT NULL DEFAULT 0,
    PrintReleases   INTEGER NOT NULL DEFAULT 0,
    Offline         BIT NOT NULL DEFAULT 0,
    IsCommunityHub  BIT NOT NULL DEFAULT 0,
    CardReaderId    INTEGER,
    ReleaseCardReaderIPAddress NVARCHAR(256),
    ReleaseCardReaderIPPort INTEGER,
    PcLogin         NVARCHAR(128),
    PcPassword      NVARCHAR(128),
    DateModified    DATETIME,
    GoogleId        NVARCHAR(128),
    GoogleAdded     BIT NOT NULL DEFAULT 0,
    GoogleAuthToken NVARCHAR(1024),
    GoogleOwner     NVARCHAR(256),
    GoogleToken     NVARCHAR(1024),
    GoogleAutoCreated BIT NOT NULL DEFAULT 0,
    GoogleDeleteInProgress BIT NOT NULL DEFAULT 0,
    GoogleEula      NVARCHAR(1024),
    GoogleQueueName NVARCHAR(256)
);

CREATE TABLE QueueUser (
    QueueId         INTEGER NOT NULL REFERENCES Queue (QueueId),
    QmId            INTEGER NOT NULL,
    PRIMARY KEY (QueueId, QmId)
);

CREATE TABLE QueueReleaseDate (
    QueueReleaseDateId INTEGER PRIMARY KEY AUTOINCREMENT,
    QueueId         INTEGER NOT NULL REFERENCES Queue (QueueId),
    ReleaseDate     DATETIME NOT NULL
);

CREATE TABLE QueueAlias (
    PrinterId       INTEGER PRIMARY KEY,
    QueueId         INTEGER NOT NULL REFERENCES Queue (QueueId)
);

CREATE TABLE QueueRoute (
    QueueRouteId    INTEGER PRIMARY KEY AUTOINCREMENT,
    PhysicalQueueId INTEGER NOT NULL REFERENCES Queue (QueueId),
    TargetQueueId   INTEGER NOT NULL REFERENCES Queue (QueueId)
);

CREATE TABLE QueueAssignment (
    QueueAssignmentId INTEGER PRIMARY KEY AUTOINCREMENT,
    QueueId         INTEGER NOT NULL REFERENCES Queue (QueueId)
);

CREATE TABLE GooglePrintPdfSubmitter (
    GooglePrintPdfSubmitterId INTEGER PRIMARY KEY AUTOINCREMENT,
    QueueId         INTEGER NOT NULL REFERENCES Queue (QueueId)
);

CREATE TABLE VdRelease (QueueId INTEGER PRIMARY KEY REFERENCES Queue (QueueId));
CREATE TABLE QueueOwner (QueueId INTEGER PRIMARY KEY REFERENCES Queue (QueueId));
CREATE TABLE Logical2Physical (QueueId INTEGER PRIMARY KEY REFERENCES Queue (QueueId));
CREATE TABLE QueueSecurity (QueueId INTEGER PRIMARY KEY REFERENCES Queue (QueueId));

CREATE TABLE RemotePrintServiceType (
    RemotePrintServiceTypeId INTEGER PRIMARY KEY AUTOINCREMENT,
    Name            NVARCHAR(128)
);

CREATE TABLE RemotePrintServiceUser (
    RemotePrintServiceUserId INTEGER PRIMARY KEY AUTOINCREMENT,
    UserId          INTEGER NOT NULL,
    Name            NVARCHAR(256),
    RemotePrintServiceTypeId INTEGER NOT NULL REFERENCES RemotePrintServiceType (RemotePrintServiceTypeId)
);

CREATE TABLE QueueRemotePrintServiceUsers (
    QueueRemotePrintServiceUsersId INTEGER PRIMARY KEY AUTOINCREMENT,
    QueueId         INTEGER NOT NULL REFERENCES Queue (QueueId),
    RemotePrintServiceUserId INTEGER NOT NULL REFERENCES RemotePrintServiceUser (RemotePrintServiceUserId),
    Type            INTEGER NOT NULL DEFAULT 0,
    Date            DATETIME NOT NULL
);

-- Job rules (RuleRepository): a rule, its conditions and its actions; the parameter columns
-- hold what each condition or action type stores in them.
CREATE TABLE CustomRule (
    CustomRuleId    INTEGER PRIMARY KEY AUTOINCREMENT,
    Name            NVARCHAR(100),
    RuleType        INTEGER NOT NULL DEFAULT 0,
    RuleOrder       INTEGER NOT NULL DEFAULT 0,
    Enabled         BIT NOT NULL DEFAULT 1
);

CREATE TABLE CustomRuleCondition (
    CustomRuleConditionId INTEGER PRIMARY KEY AUTOINCREMENT,
    CustomRuleId    INTEGER NOT NULL REFERENCES CustomRule (CustomRuleId) ON DELETE CASCADE,
    ConditionType   INTEGER NOT NULL,
    Operator        INTEGER NOT NULL DEFAULT 0,
    ForeignId       INTEGER,
    Parameter1      NVARCHAR(500),
    Parameter2      NVARCHAR(500),
    Parameter3      DECIMAL(18, 4) NOT NULL DEFAULT 0,
    Parameter4      DECIMAL(18, 4) NOT NULL DEFAULT 0,
    Parameter5      NVARCHAR(500)
);

CREATE TABLE CustomRuleAction (
    CustomRuleActionId INTEGER PRIMARY KEY AUTOINCREMENT,
    CustomRuleId    INTEGER NOT NULL REFERENCES CustomRule (CustomRuleId) ON DELETE CASCADE,
    ActionType      INTEGER NOT NULL,
    Parameter1      NVARCHAR(500),
    Parameter2      NVARCHAR(500),
    Parameter3      DECIMAL(18, 4) NOT NULL DEFAULT 0,
    Parameter4      NVARCHAR(500),
    Parameter5      NVARCHAR(500),
    Parameter6      NVARCHAR(500),
    Parameter7      NVARCHAR(4000)
);

-- The computers print clients run on (ComputerRepository).
CREATE TABLE Computer (
    ComputerId          INTEGER PRIMARY KEY AUTOINCREMENT,
    Name                NVARCHAR(256) NOT NULL,
    ClientVersion       NVARCHAR(64),
    LastActivity        DATETIME NOT NULL,
    AuthOption          INTEGER NOT NULL DEFAULT 0,
    DisconnectedOption  INTEGER NOT NULL DEFAULT 0,
    DisableAutoUpdate   BIT NOT NULL DEFAULT 0,
    DateModified        DATETIME NOT NULL,
    UserModified        NVARCHAR(128)
);

CREATE TABLE License (
    LicenseId       INTEGER PRIMARY KEY AUTOINCREMENT,
    LicenseData     BLOB,
    LicenseFile     BLOB,
    LastNotified    DATETIME,
    DateCreated     DATETIME
);

-- Paper sizes (model PaperSize, PaperSizeService; the database migration wizard fills it from a PA6 database).
CREATE TABLE PaperSize (
    PaperSizeId     INTEGER PRIMARY KEY AUTOINCREMENT,
    ListPosition    INTEGER NOT NULL DEFAULT 0,
    Description     NVARCHAR(100),
    UnitType        INTEGER NOT NULL DEFAULT 0,
    FromWidth       INTEGER NOT NULL DEFAULT 0,
    FromHeight      INTEGER NOT NULL DEFAULT 0,
    ToWidth         INTEGER NOT NULL DEFAULT 0,
    ToHeight        INTEGER NOT NULL DEFAULT 0,
    Width           INTEGER NOT NULL DEFAULT 0,
    Height          INTEGER NOT NULL DEFAULT 0,
    BWPageCost      DECIMAL(18,4) NOT NULL DEFAULT 0,
    ColorPageCost   DECIMAL(18,4) NOT NULL DEFAULT 0,
    DateModified    DATETIME,
    UserModified    NVARCHAR(100)
);

-- A printer (print) profile's basic rules and its price profile: unit costs and the black-and-white
-- and colour page prices per paper size (PrintProfile.BasicRuleId -> BasicRules.PriceProfileId).
CREATE TABLE PriceProfile (
    PriceProfileId  INTEGER PRIMARY KEY AUTOINCREMENT,
    PriceOption     INTEGER NOT NULL DEFAULT 0,
    BWUnitCost      DECIMAL(18,4) NOT NULL DEFAULT 0,
    ColorUnitCost   DECIMAL(18,4) NOT NULL DEFAULT 0,
    JobType         INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE PriceProfileSizeOverride (
    PriceProfileId  INTEGER NOT NULL REFERENCES PriceProfile (PriceProfileId) ON DELETE CASCADE,
    PaperSizeId     INTEGER NOT NULL REFERENCES PaperSize (PaperSizeId),
    BWPageCost      DECIMAL(18,4) NOT NULL DEFAULT 0,
    ColorPageCost   DECIMAL(18,4) NOT NULL DEFAULT 0,
    PRIMARY KEY (PriceProfileId, PaperSizeId)
);
CREATE TABLE BasicRules (
    BasicRuleId            INTEGER PRIMARY KEY AUTOINCREMENT,
    ColorOptions           INTEGER NOT NULL DEFAULT 0,
    RequireDuplex          BIT NOT NULL DEFAULT 0,
    RequireNUp             BIT NOT NULL DEFAULT 0,
    IgnoreAllLimits        BIT NOT NULL DEFAULT 0,
    CustomFieldsOverridden BIT NOT NULL DEFAULT 0,
    PriceProfileId         INTEGER REFERENCES PriceProfile (PriceProfileId)
);

-- The task framework: task definitions, their schedules and run statuses (PATaskRunner,
-- PATaskService), and the report builds report tasks leave.
CREATE TABLE PATaskDefinition (
    TaskId          INTEGER PRIMARY KEY AUTOINCREMENT,
    AssociatedObjectId INTEGER,
    TaskClass       INTEGER NOT NULL DEFAULT 0,
    Name            NVARCHAR(256),
    IsSchedulable   BIT NOT NULL DEFAULT 0,
    SendEmailNotification BIT NOT NULL DEFAULT 0,
    TaskDefinitionBlob NTEXT,
    CreatorId       INTEGER,
    CreatorName     NVARCHAR(256),
    IsTemporary     BIT NOT NULL DEFAULT 0
);

CREATE TABLE PATaskSchedule (
    TaskScheduleId  INTEGER PRIMARY KEY AUTOINCREMENT,
    TaskId          INTEGER NOT NULL REFERENCES PATaskDefinition (TaskId) ON DELETE CASCADE,
    QuarterlyType   INTEGER NOT NULL DEFAULT 0,
    RepeatDayOfWeek INTEGER NOT NULL DEFAULT 0,
    RepeatType      INTEGER NOT NULL DEFAULT 0,
    RepeatMonth     INTEGER NOT NULL DEFAULT 0,
    RepeatDay       INTEGER NOT NULL DEFAULT 0,
    RepeatHour      INTEGER NOT NULL DEFAULT 0,
    RepeatMinute    INTEGER NOT NULL DEFAULT 0,
    RepeatSecond    INTEGER NOT NULL DEFAULT 0,
    Name            NVARCHAR(256),
    Enabled         BIT NOT NULL DEFAULT 1,
    NextRun         DATETIME,
    LastRun         DATETIME,
    CreatorId       INTEGER,
    CreatorName     NVARCHAR(256),
    OwnsTask        BIT NOT NULL DEFAULT 1
);

CREATE TABLE PATaskStatus (
    TaskStatusId    INTEGER PRIMARY KEY AUTOINCREMENT,
    TaskId          INTEGER,
    TaskClass       INTEGER NOT NULL DEFAULT 0,
    Name            NVARCHAR(256),
    AssociatedObjectId INTEGER,
    GeneratedObjectId INTEGER,
    InitiatorId     INTEGER,
    InitiatorName   NVARCHAR(256),
    InitiatorType   INTEGER NOT NULL DEFAULT 0,
    State           INTEGER NOT NULL DEFAULT 0,
    StartTimeStamp  DATETIME NOT NULL,
    UpdateTimeStamp DATETIME,
    EndTimeStamp    DATETIME,
    CurrentProgress INTEGER,
    MaxProgress     INTEGER,
    Message         NTEXT,
    DataDirectory   NVARCHAR(260),
    PayloadType     INTEGER NOT NULL DEFAULT 0,
    PayloadFileName NVARCHAR(260),
    ErrorLogFileName NVARCHAR(260),
    EventLogFileName NVARCHAR(260)
);

CREATE TABLE ReportBuild (
    ReportBuildId   INTEGER PRIMARY KEY AUTOINCREMENT,
    ReportId        INTEGER,
    ReportType      INTEGER NOT NULL DEFAULT 0,
    ReportName      NVARCHAR(256),
    HtmlPayloadPath NVARCHAR(260),
    PdfPayloadPath  NVARCHAR(260),
    CompletionTimeStamp DATETIME NOT NULL,
    MarkedForDelete BIT NOT NULL DEFAULT 0
);

-- The system's id, schema version and logos: one row (SystemConfigRepository).
CREATE TABLE SystemConfig (
    Id              INTEGER PRIMARY KEY AUTOINCREMENT,
    SchemaVersion   INTEGER NOT NULL DEFAULT 0,
    SystemId        UNIQUEIDENTIFIER NOT NULL,
    EmailLogo       BLOB,
    ReportLogo      BLOB,
    ClientLogo      BLOB,
    ClientLogoName  NVARCHAR(256),
    ClientLogoChanged DATETIME
);
INSERT INTO SystemConfig (SystemId) VALUES (randomblob(16));

-- The system settings: one row, each settings group as the XML of its object (SettingsRepository).
CREATE TABLE SystemSettings (
    SettingsId      INTEGER PRIMARY KEY AUTOINCREMENT,
    DefaultUserProfileId INTEGER NOT NULL DEFAULT 0,
    DefaultPrintProfileId INTEGER NOT NULL DEFAULT 0,
    DefaultUserSecurityProfileId INTEGER NOT NULL DEFAULT 0,
    GeneralSettingsBlob NTEXT,
    EmailServerSettingsBlob NTEXT,
    ClientSettingsBlob NTEXT,
    SecureSettingsBlob NTEXT,
    GoogleSettingsBlob NTEXT,
    RemotePrintServiceSettingsBlob NTEXT,
    TorvibexSettingsBlob NTEXT,
    NetworkSettingsBlob NTEXT,
    TaskSettingsBlob NTEXT,
    AutoUpdateSettingsBlob NTEXT
);
-- The settings record the program reads (SettingsRepository.Get<T> takes it as given), with the general
-- group's date format, time format and time zone, which it saves only together.
INSERT INTO SystemSettings (GeneralSettingsBlob) VALUES ('<GeneralSettings><DefaultDateFormat>M/d/yyyy</DefaultDateFormat><DefaultTimeFormat>hh:mm tt</DefaultTimeFormat><DefaultTimeZoneName>UTC</DefaultTimeZoneName></GeneralSettings>');

-- Jobs (job search, reports): one row per tracked job; the names are the Job model's and its
-- calculated values' (JobCalculations). DeviceId is the printer the job went to.
CREATE TABLE Job (
    JobId           INTEGER PRIMARY KEY AUTOINCREMENT,
    CompanyId       INTEGER NOT NULL DEFAULT 1,
    UserId          INTEGER,
    GroupId         INTEGER,
    DeviceId        INTEGER,
    TransactionFrom INTEGER NOT NULL DEFAULT 0,
    JobType         INTEGER NOT NULL DEFAULT 0,
    ComputerName    NVARCHAR(256),
    ProcessName     NVARCHAR(256),
    Comments        NVARCHAR(1024),
    DocumentName    NVARCHAR(1024),
    PaperSize       NVARCHAR(100),
    PageWidth       INTEGER NOT NULL DEFAULT 0,
    PageHeight      INTEGER NOT NULL DEFAULT 0,
    PageUnits       INTEGER NOT NULL DEFAULT 0,
    IsColor         BIT NOT NULL DEFAULT 0,
    Copies          INTEGER NOT NULL DEFAULT 1,
    LogicalPages    INTEGER NOT NULL DEFAULT 0,
    PhysicalPages   INTEGER NOT NULL DEFAULT 0,
    ColorPages      INTEGER NOT NULL DEFAULT 0,
    BWPages         INTEGER NOT NULL DEFAULT 0,
    TotalCost       DECIMAL(18,4) NOT NULL DEFAULT 0,
    -- the unit and added costs the job was priced at, and its price overrides (per page; none: NULL)
    BWUnitCost      DECIMAL(18,4) NOT NULL DEFAULT 0,
    ColorUnitCost   DECIMAL(18,4) NOT NULL DEFAULT 0,
    AddedCost       DECIMAL(18,4) NOT NULL DEFAULT 0,
    BwCostOverride    DECIMAL(18,4),
    ColorCostOverride DECIMAL(18,4),
    DatePrinted     DATETIME NOT NULL,
    DateModified    DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UserModified    NVARCHAR(128),
    Accounted       INTEGER NOT NULL DEFAULT 0,
    AccountedBy     INTEGER,
    OperatingSystem    NVARCHAR(64),
    PrintDriverName    NVARCHAR(256),
    PrintDriverVersion NVARCHAR(128),
    TrackOption     INTEGER NOT NULL DEFAULT 0,
    ModeFlags       INTEGER NOT NULL DEFAULT 0
);

-- Jobs a client saved for later (PendingJobsController, JobService); the names are PendingJob's.
CREATE TABLE PendingJob (
    PendingJobId       INTEGER PRIMARY KEY AUTOINCREMENT,
    UserId             INTEGER NOT NULL,
    DeviceDisplayName  NVARCHAR(256),
    TransactionFrom    INTEGER NOT NULL DEFAULT 0,
    JobType            INTEGER NOT NULL DEFAULT 0,
    ColorMode          BIT NOT NULL DEFAULT 1,
    ComputerName       NVARCHAR(256),
    ProcessName        NVARCHAR(256),
    DocumentName       NVARCHAR(1024),
    ToFile             BIT NOT NULL DEFAULT 0,
    PopEarly           BIT NOT NULL DEFAULT 0,
    DatePrinted        DATETIME NOT NULL,
    OperatingSystem    NVARCHAR(64),
    PrintDriverName    NVARCHAR(256),
    PrintDriverVersion NVARCHAR(128),
    CostDrivers        NTEXT,
    UserModifier       NTEXT,
    ProcessModifier    NTEXT
);

-- A job's steps (printed, cancelled by the rules, ...) as JobService records them; the names are JobEvent's.
CREATE TABLE JobEvent (
    JobEventId          INTEGER PRIMARY KEY AUTOINCREMENT,
    EventType           INTEGER NOT NULL,
    UserId              INTEGER NOT NULL DEFAULT 0,
    EventDate           DATETIME NOT NULL,
    UserName            NVARCHAR(128),
    DocumentName        NVARCHAR(1024),
    BWPages             INTEGER NOT NULL DEFAULT 0,
    ColorPages          INTEGER NOT NULL DEFAULT 0,
    EstCost             DECIMAL(18,4) NOT NULL DEFAULT 0,
    ReferenceId         INTEGER NOT NULL DEFAULT 0,
    CancelReason        INTEGER NOT NULL DEFAULT 0,
    CustomCancelMessage NVARCHAR(1024)
);

-- Release jobs: held (secure) jobs released to a queue, printed by the release service of the
-- queue's server; the names are the ReleaseJob model's.
CREATE TABLE ReleaseJob (
    ReleaseJobId    INTEGER PRIMARY KEY AUTOINCREMENT,
    SecureJobId     INTEGER NOT NULL,
    SubmittedToQueueId INTEGER NOT NULL,
    ReleasedToQueueId INTEGER NOT NULL,
    SpoolerJobId    INTEGER NOT NULL DEFAULT 0,
    DocumentName    NVARCHAR(1024),
    ReleaseStatus   INTEGER NOT NULL DEFAULT 0,
    ReleasedByUserId INTEGER NOT NULL DEFAULT 0,
    JobIdentifier   UNIQUEIDENTIFIER NOT NULL,
    DataType        INTEGER NOT NULL DEFAULT 0,
    PayloadOwner    NVARCHAR(256),
    ReleaseToPrinterId INTEGER NOT NULL DEFAULT 0,
    ReleaseToPrintSpoolName NVARCHAR(260),
    ReleaseDate     DATETIME NOT NULL,
    ReleaseDocName  NVARCHAR(1024),
    TotalPages      INTEGER NOT NULL DEFAULT 0
);

-- Printers the clients report (PrintersController, PrinterService); the names are Printer's (and its
-- base Device's). A job's DeviceId is a PrinterId here.
CREATE TABLE Printer (
    DeviceId              INTEGER PRIMARY KEY AUTOINCREMENT,
    CompanyId             INTEGER NOT NULL DEFAULT 1,
    Name                  NVARCHAR(256),
    Port                  NVARCHAR(256),
    Host                  NVARCHAR(256),
    DateLastJob           DATETIME,
    AssetNumber           NVARCHAR(100),
    AdvancedMatching      BIT NOT NULL DEFAULT 0,
    PrinterType           INTEGER NOT NULL DEFAULT 0,
    ConnectionType        INTEGER NOT NULL DEFAULT 0,
    ManuallyCreatedPrinter BIT NOT NULL DEFAULT 0,
    ColorDevice           BIT NOT NULL DEFAULT 0,
    DuplexDevice          BIT NOT NULL DEFAULT 0,
    ManufacturerModel     NVARCHAR(256),
    DeviceName            NVARCHAR(256),
    MACAddress            NVARCHAR(32),
    Location              NVARCHAR(256),
    AccountNo             NVARCHAR(100),
    BehaviorFlags         INTEGER NOT NULL DEFAULT 0,
    SheetCountBW          INTEGER NOT NULL DEFAULT 0,
    SheetCountColor       INTEGER NOT NULL DEFAULT 0,
    ImpressionCountBW     INTEGER NOT NULL DEFAULT 0,
    ImpressionCountColor  INTEGER NOT NULL DEFAULT 0,
    DateModified          DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UserModified          NVARCHAR(128),
    PrintProfileId        INTEGER NOT NULL DEFAULT 0,
    EnhancedColorMatchingQuality INTEGER NOT NULL DEFAULT 0,
    CreatedAt             DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    PrinterId             INTEGER GENERATED ALWAYS AS (DeviceId) VIRTUAL
);

-- Printer match rules (PrinterMatch model): the patterns (* any text) reported printers are
-- matched and merged on, one row per printer.
CREATE TABLE PrinterMatch (
    DeviceId        INTEGER PRIMARY KEY,
    DeviceMatch     NVARCHAR(256),
    HostMatch       NVARCHAR(256),
    PortMatch       NVARCHAR(256),
    ModelMatch      NVARCHAR(256),
    ConnectionTypes INTEGER NOT NULL DEFAULT 0
);

-- Job accounting runs (JobAccountingRun model): when a run accounted how many jobs, the task
-- status of the export that ran it.
CREATE TABLE JobAccountingRun (
    JobAccountingRunId INTEGER PRIMARY KEY AUTOINCREMENT,
    AccountedDate      DATETIME NOT NULL,
    AccountedJobCount  INTEGER NOT NULL DEFAULT 0,
    TaskStatusId       INTEGER,
    Success            BIT NOT NULL DEFAULT 0
);

-- Job activities (JobActivity model): a spool job a release service saw on a queue of a machine.
CREATE TABLE JobActivity (
    JobActivityId   INTEGER PRIMARY KEY AUTOINCREMENT,
    QueueId         INTEGER NOT NULL,
    MachineName     NVARCHAR(256),
    SpoolJobId      INTEGER NOT NULL,
    ActivityDate    DATETIME NOT NULL
);

-- The devices jobs are printed or copied on: the printers and the copiers (JobRepository counts
-- a device's jobs when it moves them to another device).
CREATE VIEW Device AS SELECT DeviceId FROM Printer UNION ALL SELECT DeviceId FROM Copier;

-- Held (secure) jobs waiting at a queue for their user to release them; the names are the
-- SecureJob model's. Their data is in the queue server's payload folder.
CREATE TABLE SecureJob (
    SecureJobId     INTEGER PRIMARY KEY AUTOINCREMENT,
    JobIdentifier   UNIQUEIDENTIFIER NOT NULL,
    SubmittedByUserId INTEGER NOT NULL DEFAULT 0,
    SubmittedToQueueId INTEGER NOT NULL,
    SubmittedFrom   NVARCHAR(256),
    SubmissionStatus INTEGER NOT NULL DEFAULT 0,
    DocumentName    NVARCHAR(1024),
    TotalPageCount  INTEGER NOT NULL DEFAULT 0,
    DataType        INTEGER NOT NULL DEFAULT 0,
    DateSubmitted   DATETIME NOT NULL,
    DateExpires     DATETIME NOT NULL,
    LastReleaseDate DATETIME,
    ReleaseCode     NVARCHAR(32),
    ReleaseCount    INTEGER NOT NULL DEFAULT 0,
    MaxReleaseCount INTEGER NOT NULL DEFAULT 1
);

-- Sync tasks of held jobs (CloudSyncTask model), walked by the release service's secure job
-- clean-up; StatusId is a TaskStatus.
CREATE TABLE CloudSyncTask (
    TaskId          UNIQUEIDENTIFIER PRIMARY KEY,
    QueueId         INTEGER NOT NULL,
    SecureId        INTEGER NOT NULL,
    DocumentName    NVARCHAR(1024),
    StatusId        INTEGER NOT NULL DEFAULT 0,
    RetryCount      INTEGER NOT NULL DEFAULT 0,
    IsSecureJobProcessed BIT NOT NULL DEFAULT 0,
    ExpiresAt       DATETIME,
    LastUpdateTime  DATETIME,
    LogMessage      NVARCHAR(1024)
);

-- Companies (Company model); users and jobs belong to one by CompanyId, 1 the default. A job
-- merge imports into the company with the merge code of the exporting server.
CREATE TABLE Company (
    CompanyId       INTEGER PRIMARY KEY AUTOINCREMENT,
    Name            NVARCHAR(256) NOT NULL,
    MergeCode       NVARCHAR(64),
    CostingType     INTEGER NOT NULL DEFAULT 0,
    BWCost          DECIMAL(18,4) NOT NULL DEFAULT 0,
    ColorCost       DECIMAL(18,4) NOT NULL DEFAULT 0,
    TonerCoverage   DECIMAL(18,4) NOT NULL DEFAULT 0,
    Passes          DECIMAL(18,4) NOT NULL DEFAULT 0,
    DefaultCMSPriceOverride INTEGER NOT NULL DEFAULT 0,
    Options_DefaultTonerCoverageModifierOption INTEGER NOT NULL DEFAULT 0,
    Options_DefaultPaginationModifierOption    INTEGER NOT NULL DEFAULT 0,
    Options_JobsPerPage                        INTEGER NOT NULL DEFAULT 25
);
INSERT INTO Company (CompanyId, Name) VALUES (1, 'Default');

-- Tracked applications (Application model): a process name with its track option and behaviour
-- flags (PAAppBehaviorFlags), the applications screen of the admin site.
CREATE TABLE Application (
    ApplicationId   INTEGER PRIMARY KEY AUTOINCREMENT,
    ProcessName     NVARCHAR(256) NOT NULL,
    Description     NVARCHAR(512),
    TrackOption     INTEGER NOT NULL DEFAULT 0,
    BehaviorFlags   INTEGER NOT NULL DEFAULT 0,
    DateModified    DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    UserModified    NVARCHAR(256)
);

-- Embedded profiles (CopierProfile model), the admin site's embedded profiles screen (EmbeddedService):
-- a profile's copier type, name and its configuration as the profile serializes it; a copier names
-- its profile in Copier.CopierProfileId.
CREATE TABLE CopierProfile (
    CopierProfileId   INTEGER PRIMARY KEY AUTOINCREMENT,
    CopierType        INTEGER NOT NULL,
    Name              NVARCHAR(256) NOT NULL,
    Config            BLOB,
    HostActivity      BOOLEAN NOT NULL DEFAULT 0,
    HostReplication   BOOLEAN NOT NULL DEFAULT 0,
    HostCodeProxyCounters BOOLEAN NOT NULL DEFAULT 0,
    HostKeystrokeProxyCounters BOOLEAN NOT NULL DEFAULT 0
);

-- Embedded copiers (Copier model, its Device columns), the admin site's embedded device screen
-- (EmbeddedService); a copier is known by its type (PACopierType) and copier key (serial number).
CREATE TABLE Copier (
    DeviceId          INTEGER PRIMARY KEY AUTOINCREMENT,
    CompanyId         INTEGER NOT NULL DEFAULT 1,
    Name              NVARCHAR(256),
    Port              NVARCHAR(256),
    Host              NVARCHAR(256),
    DateLastJob       DATETIME,
    ReportAsPrinterId INTEGER,
    ReportAsUserId    INTEGER,
    CopierProfileId   INTEGER,
    CopierKey         NVARCHAR(256),
    ParentKey         NVARCHAR(256),
    ReleaseToQueueId  INTEGER,
    Description       NVARCHAR(512),
    CopierType        INTEGER NOT NULL,
    ConfigFormatVersion INTEGER NOT NULL DEFAULT 0,
    Config            BLOB,
    Passes            DECIMAL(18,4) NOT NULL DEFAULT 0,
    TonerCoverage     DECIMAL(18,4) NOT NULL DEFAULT 0,
    DeviceCustomData  NVARCHAR(4000),
    EmbeddedSettings  NVARCHAR(4000)
);

-- Job data views (JobDataView model): a user's named column set for the job grid; its columns
-- (the JobColumn list: key, sort direction …) are kept in order in JobDataViewColumns as JSON.
CREATE TABLE JobDataView (
    JobDataViewId      INTEGER PRIMARY KEY AUTOINCREMENT,
    Name               NVARCHAR(256) NOT NULL,
    IsDefault          BIT NOT NULL DEFAULT 0,
    Description        NVARCHAR(512),
    UserId             INTEGER NOT NULL,
    UserModified       NVARCHAR(256),
    DateModified       DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    JobDataViewColumns TEXT,
    DateCreated        DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    ReportId           INTEGER,
    IsPublic           BIT NOT NULL DEFAULT 0
);

-- Custom job reports (JobCustomReport model): a user's named report of a job search; its criteria
-- (JobSearchCriteria) and its columns (the JobColumn lists) are kept as JSON in the *Blob columns.
CREATE TABLE JobCustomReport (
    JobCustomReportId   INTEGER PRIMARY KEY AUTOINCREMENT,
    CreatorId           INTEGER,
    CreatorName         NVARCHAR(256),
    IsPrivate           BIT NOT NULL DEFAULT 0,
    ReportName          NVARCHAR(256) NOT NULL,
    ReportDescription   NVARCHAR(512),
    ReportType          INTEGER NOT NULL DEFAULT 0,
    ShowJobCostTotals   BIT NOT NULL DEFAULT 0,
    ShowJobCountTotals  BIT NOT NULL DEFAULT 0,
    ShowGrandTotals     BIT NOT NULL DEFAULT 0,
    UnitTotal           INTEGER NOT NULL DEFAULT 0,
    SearchCriteriaBlob  TEXT,
    SelectedColumnsBlob TEXT,
    TotalOnColumnsBlob  TEXT,
    TotalOnColumnOne    BIT NOT NULL DEFAULT 0,
    TotalOnColumnTwo    BIT NOT NULL DEFAULT 0,
    UserModified        NVARCHAR(256),
    DateModified        DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    PaperType           INTEGER NOT NULL DEFAULT 0,
    PageBreakOnColumnOne BIT NOT NULL DEFAULT 0,
    PageBreakOnColumnTwo BIT NOT NULL DEFAULT 0
);

-- Saved job searches (JobSearchCriteria model): a user's named job search; its criteria (user,
-- printer, groups, date range …) are kept as JSON in JobSearchCriteriaBlob.
CREATE TABLE JobSearchCriteria (
    JobSearchCriteriaId   INTEGER PRIMARY KEY AUTOINCREMENT,
    CompanyId             INTEGER,
    Name                  NVARCHAR(256) NOT NULL,
    OwnerUserId           INTEGER NOT NULL,
    UserModified          NVARCHAR(256),
    DateModified          DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    JobSearchCriteriaBlob TEXT
);

-- Dashboard components (Reporting/DashboardService): a user's component of a dashboard template
-- (TemplateSchema), its title, settings (JSON) and place (Ordinal).
CREATE TABLE Dashboard (
    Id             INTEGER PRIMARY KEY AUTOINCREMENT,
    UserId         INTEGER NOT NULL,
    TemplateSchema NVARCHAR(256) NOT NULL,
    Title          NVARCHAR(128),
    Settings       TEXT,
    Ordinal        INTEGER NOT NULL DEFAULT 0,
    Created        DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    Updated        DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Canned reports (Reporting/CannedReportService, the canned report screen): a container (report
-- document) with its date range, page settings and flags, and its sub reports in order, each on a
-- report template with its parameters kept as XML in ParametersBlob.
CREATE TABLE CannedReportContainer (
    ContainerId                INTEGER PRIMARY KEY AUTOINCREMENT,
    Name                       NVARCHAR(256),
    RangeType                  INTEGER NOT NULL DEFAULT 0,
    CustomRangeStart           DATETIME,
    CustomRangeEnd             DATETIME,
    IsComposite                BIT NOT NULL DEFAULT 0,
    CompanyId                  INTEGER,
    MustReviewBeforeRun        BIT NOT NULL DEFAULT 0,
    PreparedBy                 NVARCHAR(256),
    PreparedFor                NVARCHAR(256),
    ReportTemplateResourceName NVARCHAR(256),
    ShowTableOfContents        BIT NOT NULL DEFAULT 0,
    ShowTitlePage              BIT NOT NULL DEFAULT 0,
    CreatorId                  INTEGER,
    CreatorName                NVARCHAR(256),
    IsPrivate                  BIT NOT NULL DEFAULT 0,
    PaperType                  INTEGER NOT NULL DEFAULT 0,
    IsActive                   BIT NOT NULL DEFAULT 0,
    ShowInDashboard            BIT NOT NULL DEFAULT 0,
    AddTotalRow                BIT NOT NULL DEFAULT 0,
    IsSchedulable              BIT NOT NULL DEFAULT 0,
    OperationMode              INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE CannedReport (
    ReportId                   INTEGER PRIMARY KEY AUTOINCREMENT,
    ContainerId                INTEGER NOT NULL REFERENCES CannedReportContainer (ContainerId) ON DELETE CASCADE,
    Name                       NVARCHAR(256),
    SortOrder                  INTEGER NOT NULL DEFAULT 0,
    ParametersBlob             TEXT,
    ReportTemplateResourceName NVARCHAR(256),
    ReportTemplateName         NVARCHAR(256),
    MustReviewBeforeRun        BIT NOT NULL DEFAULT 0
);
