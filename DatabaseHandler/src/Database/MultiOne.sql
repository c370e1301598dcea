-- Turned into Database/MultiOne.db on first start (SqliteDatabaseHandler, CloudDatabaseHandler).

-- The type of each feature version (FEATURE_ID as Utility.FeatureSet names it): NORMAL, HIGH,
-- LOW, INTERVAL, SAVE, LOAD, UNIQUE or DEVELOPMENT. A feature version without a row is NORMAL.
CREATE TABLE FEATURES (
    FEATURE_ID TEXT NOT NULL,
    FEATURE_VERSION INT NOT NULL,
    FEATURE_TYPE TEXT NOT NULL,
    PRIMARY KEY (FEATURE_ID, FEATURE_VERSION)
);

INSERT INTO FEATURES VALUES
    ('DeviceInfo', 1, 'NORMAL'),
    ('Dali102', 1, 'NORMAL'),
    ('MinDimLevel', 1, 'NORMAL'),
    ('StartUpFadeTime', 1, 'NORMAL');

-- The devices the program knows (SqliteDatabaseHandler.GetDeviceName), by the 12NC their
-- identification gives (the code bytes as hex digits, in the order read) and their version.
CREATE TABLE DEVICES (
    TWELVE_NC TEXT NOT NULL,
    VERSION TEXT NOT NULL,
    NAME TEXT NOT NULL,
    PRIMARY KEY (TWELVE_NC, VERSION)
);

-- The features each known device has (FEATURE_ID as Utility.FeatureSet names it) and the id of
-- the script that handles the feature on it (GetDeviceFeatures).
CREATE TABLE DEVICE_FEATURES (
    TWELVE_NC TEXT NOT NULL,
    VERSION TEXT NOT NULL,
    FEATURE_ID TEXT NOT NULL,
    FEATURE_VERSION INT NOT NULL,
    FEATURE_ID_EXTENSION INT,
    SCRIPT_ID TEXT
);

-- The two addressed drivers of the DALI stand-in's bus (stubs/DaliBuster2/bus.json): the code
-- in bytes 3 to 8 of memory bank 0 and firmware version 1.2 (bytes 9 and 10).
INSERT INTO DEVICES VALUES
    ('07EDFAFF37A8', '1.2', 'LED driver A8'),
    ('07EDFAFF37B9', '1.2', 'LED driver B9');

INSERT INTO DEVICE_FEATURES VALUES
    ('07EDFAFF37A8', '1.2', 'Dali102', 1, NULL, 'Dali102'),
    ('07EDFAFF37A8', '1.2', 'MinDimLevel', 1, NULL, NULL),
    ('07EDFAFF37A8', '1.2', 'StartUpFadeTime', 1, NULL, NULL),
    ('07EDFAFF37B9', '1.2', 'Dali102', 1, NULL, 'Dali102'),
    ('07EDFAFF37B9', '1.2', 'DwellTime', 1, NULL, NULL);

-- The luminaire types last downloaded from each cloud (DatabaseEnvironment name); each download
-- replaces that cloud's rows.
CREATE TABLE LUMINAIRE_TYPES (
    DATABASE_ENVIRONMENT TEXT NOT NULL,
    NAME TEXT NOT NULL,
    VERSION TEXT NOT NULL
);
