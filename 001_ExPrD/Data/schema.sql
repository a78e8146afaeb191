-- The program's database (see DBConnection). A missing database file is created from this schema.
-- Dates are text in the form yyyy-MM-dd HH:mm:ss.fff.
CREATE TABLE UserSettings (
    key TEXT NOT NULL,
    strval TEXT,
    intval INTEGER,
    boolval INTEGER,
    dateval TEXT,
    decval NUMERIC,
    modifiedUser TEXT,
    modifiedDate TEXT,
    systemKey INTEGER
);
CREATE TABLE Licenses (
    rid INTEGER PRIMARY KEY AUTOINCREMENT,
    licDate TEXT,
    company TEXT,
    serial TEXT,
    license TEXT,
    licType TEXT,
    licMode TEXT,
    users INTEGER,
    modifiedUser TEXT,
    modifiedDate TEXT
);
CREATE TABLE HeartBeats (
    hbDate TEXT,
    requestMsg TEXT,
    code TEXT,
    message TEXT,
    details TEXT,
    modifiedUser TEXT,
    modifiedDate TEXT
);
CREATE TABLE UserLogs (
    UserId INTEGER PRIMARY KEY,
    Username TEXT,
    Hostname TEXT,
    LoginFirst TEXT,
    LoginLast TEXT,
    RunsCount INTEGER
);
CREATE VIEW viewUsersCount AS SELECT COUNT(*) AS UsersCount FROM UserLogs;
CREATE VIEW viewRunsCountTotal AS SELECT IFNULL(SUM(RunsCount), 0) AS RunsCountTotal FROM UserLogs;
