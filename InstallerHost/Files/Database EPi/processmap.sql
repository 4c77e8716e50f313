-- Sample installation script for the EPiServer database.
CREATE TABLE tblProcessMapSample (Id int NOT NULL PRIMARY KEY)
GO
