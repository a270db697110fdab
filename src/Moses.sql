-- Moses database, version 1.06. The build makes Moses.db from it: sqlite3 Moses.db < Moses.sql
CREATE TABLE T_Item (
 ID INTEGER PRIMARY KEY AUTOINCREMENT, ItemErrCodeSaved INTEGER DEFAULT 0,
 ItemName VARCHAR DEFAULT '', ItemType INTEGER DEFAULT 0, ItemDesc VARCHAR DEFAULT '', ItemEmail VARCHAR DEFAULT '',
 ItemHost VARCHAR DEFAULT '', ItemInterval INTEGER DEFAULT 0, ItemLastCheck VARCHAR DEFAULT '', ItemMore VARCHAR DEFAULT '',
 ItemTimeUnit INTEGER DEFAULT 1, ItemActive INTEGER DEFAULT 1,
 LogErr INTEGER DEFAULT 0, LogSuc INTEGER DEFAULT 0, LogUseOwn INTEGER DEFAULT 0, AlertLogTxt VARCHAR DEFAULT '',
 AlertMail INTEGER DEFAULT 0, AlertFile INTEGER DEFAULT 0, AlertWeb INTEGER DEFAULT 0, AlertTrigger INTEGER DEFAULT 0,
 EmailSubject VARCHAR DEFAULT '', EmailBody VARCHAR DEFAULT '',
 ItemURL VARCHAR DEFAULT '', ItemURLOpenInBrowser INTEGER DEFAULT 0, ItemFileURL VARCHAR DEFAULT '',
 ItemPingActive INTEGER DEFAULT 0, PingSend INTEGER DEFAULT 3, PingTime INTEGER DEFAULT 0, PingRespond INTEGER DEFAULT 3,
 ServiceCheckActive INTEGER DEFAULT 0, ServicesSelected VARCHAR DEFAULT '',
 ServiceUser VARCHAR DEFAULT '', ServicePWD VARCHAR DEFAULT '', ServiceDomain VARCHAR DEFAULT '',
 SchedulerActive INTEGER DEFAULT 0, SchedulerSettings VARCHAR DEFAULT '',
 TxtCheckActive INTEGER DEFAULT 0, TxtFileSearch VARCHAR DEFAULT '', TxtTextSearch VARCHAR DEFAULT '',
 FTPActive INTEGER DEFAULT 0, FTPServer VARCHAR DEFAULT '', FTPPort INTEGER DEFAULT 0, FTPUser VARCHAR DEFAULT '',
 FTPPassword VARCHAR DEFAULT '', FTPSearchStr VARCHAR DEFAULT '', FTPPassiveMode INTEGER DEFAULT 1,
 ItemSQLActive INTEGER DEFAULT 0, ItemDataBase INTEGER DEFAULT 0, ItemSQLPort INTEGER DEFAULT 1521, ItemSQLiteFile VARCHAR DEFAULT '',
 ItemSQLQuery VARCHAR DEFAULT '', ItemSQLUser VARCHAR DEFAULT '', ItemSQLPwd VARCHAR DEFAULT '',
 ItemSQLDBName VARCHAR DEFAULT '', ItemSQLServerName VARCHAR DEFAULT '',
 SearchFileActive INTEGER DEFAULT 0, SearchFileDir VARCHAR DEFAULT '', SearchFileString VARCHAR DEFAULT '',
 SearchFileSizeKB VARCHAR DEFAULT '', SearchFileAttribute INTEGER DEFAULT 0,
 SpaceCheckActive INTEGER DEFAULT 0, SpaceCheckShowStat INTEGER DEFAULT 1, SpaceCheckDrive INTEGER DEFAULT 3,
 SpaceCheckUnit INTEGER DEFAULT 0, SpaceCheckURL VARCHAR DEFAULT '', SpaceCheckUser VARCHAR DEFAULT '',
 SpaceCheckPWD VARCHAR DEFAULT '', SpaceCheckLowerLimit INTEGER DEFAULT 0,
 ProcessCheckActive INTEGER DEFAULT 0, ProcessSelected VARCHAR DEFAULT '',
 ProcessUser VARCHAR DEFAULT '', ProcessPWD VARCHAR DEFAULT '', ProcessDomain VARCHAR DEFAULT '',
 EventCheckActive INTEGER DEFAULT 0, EventCheckApplication INTEGER DEFAULT 0, EventCheckSystem INTEGER DEFAULT 1,
 EventCheckError INTEGER DEFAULT 1, EventCheckWarning INTEGER DEFAULT 0, EventCheckInformation INTEGER DEFAULT 0,
 EventCheckAge INTEGER DEFAULT 0, EventSearchText VARCHAR DEFAULT '',
 EventUser VARCHAR DEFAULT '', EventPWD VARCHAR DEFAULT '', EventDomain VARCHAR DEFAULT '',
 ItemMultiSQLActive INTEGER DEFAULT 0,
 ItemMultiDataBase1 INTEGER DEFAULT 0, ItemMultiSQLPort1 INTEGER DEFAULT 1521, ItemMultiSQLiteFile1 VARCHAR DEFAULT '',
 ItemMultiSQLQuery1 VARCHAR DEFAULT '', ItemMultiSQLUser1 VARCHAR DEFAULT '', ItemMultiSQLPwd1 VARCHAR DEFAULT '',
 ItemMultiSQLDBName1 VARCHAR DEFAULT '', ItemMultiSQLServerName1 VARCHAR DEFAULT '',
 ItemMultiDataBase2 INTEGER DEFAULT 0, ItemMultiSQLPort2 INTEGER DEFAULT 1521, ItemMultiSQLiteFile2 VARCHAR DEFAULT '',
 ItemMultiSQLQuery2 VARCHAR DEFAULT '', ItemMultiSQLUser2 VARCHAR DEFAULT '', ItemMultiSQLPwd2 VARCHAR DEFAULT '',
 ItemMultiSQLDBName2 VARCHAR DEFAULT '', ItemMultiSQLServerName2 VARCHAR DEFAULT '',
 VMWareActive INTEGER DEFAULT 0, VMWareUser VARCHAR DEFAULT '', VMWarePWD VARCHAR DEFAULT '',
 VMWareLowerLimit INTEGER DEFAULT 0, VMWareLimitUnit INTEGER DEFAULT 0, VMWareSelectedDS VARCHAR DEFAULT '',
 WebActive INTEGER DEFAULT 0, WebURL VARCHAR DEFAULT '', WebSearchTxt VARCHAR DEFAULT ''
);

CREATE TABLE T_General (Name VARCHAR, Interval INTEGER, TimeUnit INTEGER, BackupPath VARCHAR, Licensed INTEGER,
 ActiveOnlyFilter INTEGER, FilterPattern VARCHAR, DoDBUpdate INTEGER, VersionNbr VARCHAR);
INSERT INTO T_General VALUES ('Moses', 5, 1, '', 0, 0, '', 0, '1.06');

CREATE TABLE T_SMTP (SMTPServer VARCHAR, SFrom VARCHAR, STo VARCHAR, Subject VARCHAR, Message VARCHAR,
 Port INTEGER, SUser VARCHAR, Password VARCHAR, SDomain VARCHAR);
INSERT INTO T_SMTP VALUES ('localhost', 'moses@localhost', 'admin@localhost', 'Moses: $Name', '$Desc', 25, '', '', '');

CREATE TABLE T_Network (User VARCHAR, Password VARCHAR);
CREATE TABLE T_Log (DateTime VARCHAR, Name VARCHAR, Host VARCHAR, Desc VARCHAR);
CREATE TABLE T_LogStorage (DateTime VARCHAR, Name VARCHAR, Host VARCHAR, SpaceTotalAvailable INTEGER, SpaceFreeAvailable INTEGER);
CREATE TABLE T_FrmPosition (FrmName VARCHAR, PositionX INTEGER, PositionY INTEGER, Width INTEGER, Height INTEGER);

CREATE TABLE T_ErrCode (ErrCode INTEGER, ErrText VARCHAR, Description VARCHAR);
INSERT INTO T_ErrCode (ErrCode,ErrText,Description) VALUES
 (2,'Ping exception raised','Ping check'), (3,'Unknown host','Ping check'), (4,'Ping average response time too high','Ping check'),
 (5,'Too little ping responses','Ping check'), (6,'No ping response','Ping check'), (40,'Ping successful','Ping check'),
 (7,'MSSQL connection failed','SQL check'), (8,'SQL result set not empty','SQL check'), (9,'SQL result set empty','SQL check'),
 (10,'Oracle connection failed','SQL check'), (80,'MySQL connection failed','SQL check'),
 (11,'Text in file found','Text check'), (12,'Text in file NOT found','Text check'),
 (13,'File does not exist','Text check'), (14,'File is in use and cannot be read','Text check'),
 (15,'Service NOT running','Service check'), (19,'Service running','Service check'),
 (16,'FTP connection not successful','FTP check'), (17,'FTP search string found','FTP check'), (18,'FTP search string NOT found','FTP check'),
 (30,'Files found','File search'), (31,'File NOT found','File search'), (32,'Exception during file search','File search'),
 (50,'Exception during space check','Space check'), (51,'Free space above/equal lower limit','Space check'),
 (52,'Free space BELOW lower limit','Space check'), (53,'Drive not found','Space check'),
 (60,'Process running','Process check'), (61,'Process NOT running','Process check'),
 (70,'Event found','Event check'), (71,'Event NOT found','Event check'), (72,'Exception during event check','Event check'),
 (100,'VMWare disk space >= lower limit','VMWare check'), (101,'VMWare disk space < lower limit','VMWare check'),
 (110,'Web check successful','Web check'), (111,'Web check NOT successful','Web check'), (112,'Web check error/exception occured','Web check');
