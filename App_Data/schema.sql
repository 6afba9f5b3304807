CREATE TABLE Cars (ID INTEGER PRIMARY KEY AUTOINCREMENT, Model TEXT, LicensePlate TEXT);
INSERT INTO Cars (Model, LicensePlate) VALUES ('Ford Focus', 'AB 101'), ('Toyota Corolla', 'CD 202'), ('Volkswagen Golf', 'EF 303');
CREATE TABLE CarScheduling (ID INTEGER PRIMARY KEY AUTOINCREMENT, CarId INTEGER, Subject TEXT,
    StartTime DATETIME, EndTime DATETIME, RecurrenceInfo TEXT);
CREATE TABLE Users (Username TEXT, Password TEXT, EmailAddress TEXT, FirstName TEXT, LastName TEXT,
    Address1 TEXT, Address2 TEXT, City TEXT, StateProvince TEXT, Zipcode TEXT, Country TEXT, Telnumber TEXT,
    Gender TEXT, BirthDate TEXT, Optin1 BOOLEAN, Optin2 BOOLEAN, Optin3 BOOLEAN, DateCreated TEXT,
    LastAccessDate TEXT, AccessCount INTEGER, AccessRights TEXT);
