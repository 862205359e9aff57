-- The employee schema, for both CCGDB.FDB (Firebird) and CCGDB.mdb (SQLite, for the OleDb stand-in).
CREATE TABLE employeeinfo (
    EId INTEGER NOT NULL PRIMARY KEY,
    EName VARCHAR(50),
    ETelephone VARCHAR(50),
    EMobile VARCHAR(50),
    EAddress VARCHAR(50),
    EWork VARCHAR(50),
    ECompany VARCHAR(50),
    EAge INTEGER,
    ESchool VARCHAR(50),
    EBirthday DATE,
    EFavourate VARCHAR(50),
    IsMVP SMALLINT,
    ELevel INTEGER,
    Enable_Flag SMALLINT
);
CREATE VIEW employeeinfo_1 AS SELECT * FROM employeeinfo;
