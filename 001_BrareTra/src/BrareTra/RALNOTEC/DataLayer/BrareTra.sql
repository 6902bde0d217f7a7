-- Schema of the BrareTra database: the tables of the sets BrareTraEntities declares.
-- Create the database file once before a program starts, e.g.
--   sqlite3 /var/lib/braretra/BrareTra.db < BrareTra.sql
-- and point the "BrareTraEntities" connection string of the program's config at it.

CREATE TABLE Queue (
    QueueId         INTEGER PRIMARY KEY AUTOINCREMENT,
    QueueGroupId    INTEGER NOT NULL DEFAULT 0,
    QueueServerId   INTEGER NOT NULL DEFAULT 0,
    PrintSpoolName  NVARCHAR(260),
    PrinterId       INTEGER,
    LogicalQueueId  INTEGER,
    MatchOption     INTEGER NOT NULL DEFAULT 0,
    SendTo          INTEGER NOT NULL DEFAULT 0,
    PrintReleases   INTEGER NOT NULL DEFAULT 0,
    IsCommunityHub  BIT NOT NULL DEFAULT 0,
    CardReaderId    INTEGER,
    PcLogin         NVARCHAR(128),
    PcPassword      NVARCHAR(128),
    DateModified    DATETIME
);
