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

-- The luminaire types last downloaded from each cloud (DatabaseEnvironment name); each download
-- replaces that cloud's rows.
CREATE TABLE LUMINAIRE_TYPES (
    DATABASE_ENVIRONMENT TEXT NOT NULL,
    NAME TEXT NOT NULL,
    VERSION TEXT NOT NULL
);
