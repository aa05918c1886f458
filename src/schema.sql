-- The vault database (SQLite, reached through ODBC data source PreferredPOS), standing in for the
-- Access file passwords.mdb. Integer columns default to 0 so rows inserted without them read back.
CREATE TABLE PVSettings (
    Registration TEXT,
    BackupDir TEXT,
    LastBackupDate INTEGER DEFAULT 0,
    LastBackupTime INTEGER DEFAULT 0,
    BackupInterval INTEGER DEFAULT 0,
    VersionID INTEGER DEFAULT 0,
    IdleTimeout INTEGER DEFAULT 0,
    DisplayTipOfTheDay INTEGER DEFAULT 0
);
CREATE TABLE PVUsers (
    UserID INTEGER PRIMARY KEY AUTOINCREMENT,
    FirstName TEXT,
    LastName TEXT,
    UserName TEXT,
    UserPWD TEXT,
    ReminderQuestion TEXT,
    ReminderAnswer TEXT,
    Deleted INTEGER DEFAULT 0,
    IsAdmin INTEGER DEFAULT 0
);
CREATE TABLE PVPasswords (
    PasswordID INTEGER PRIMARY KEY AUTOINCREMENT,
    UserID INTEGER DEFAULT 0,
    Description TEXT,
    UserName TEXT,
    UserPWD TEXT,
    AccountNumber TEXT,
    GroupID INTEGER DEFAULT 0,
    PasswordExpires INTEGER DEFAULT 0
);
CREATE TABLE PVURLS (
    PasswordID INTEGER DEFAULT 0,
    URL TEXT
);
CREATE TABLE PVNotes (
    PasswordID INTEGER DEFAULT 0,
    Notes TEXT
);
CREATE TABLE PVGroups (
    GroupID INTEGER PRIMARY KEY AUTOINCREMENT,
    GroupName TEXT
);
CREATE TABLE UserGroupIDs (
    UserID INTEGER DEFAULT 0,
    GroupID INTEGER DEFAULT 0
);
CREATE TABLE TipOfTheDay (
    TipOfTheDayID INTEGER PRIMARY KEY AUTOINCREMENT,
    TipMessage TEXT,
    DateLastDisplayed INTEGER DEFAULT 0,
    DoNotDisplay INTEGER DEFAULT 0
);
