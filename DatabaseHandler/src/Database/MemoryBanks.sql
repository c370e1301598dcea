-- Turned into Database/MemoryBanks.db on first start (MemoryBanksDatabaseHandler).
-- Where each named parameter sits in a memory bank, for each layout version of that bank:
-- the bank id and the (major, minor) version the device reports pick the layout, and
-- BYTE_OFFSET/BYTES_TO_READ say what to read. A layout is supported when it has any row.
CREATE TABLE MEMORY_BANK_PARAMETERS (
    MEMORY_BANK_ID INT NOT NULL,
    MAJOR_VERSION INT NOT NULL,
    MINOR_VERSION INT NOT NULL,
    PARAMETER_NAME TEXT NOT NULL,
    BYTE_OFFSET INT NOT NULL,
    BYTES_TO_READ INT NOT NULL,
    PRIMARY KEY (MEMORY_BANK_ID, MAJOR_VERSION, MINOR_VERSION, PARAMETER_NAME)
);

-- NFC controls product identification bank 0x6437 (25655), layout 1.56 (0x01/0x38): the one the
-- NFC comm layer falls back to for versions it does not find here.
INSERT INTO MEMORY_BANK_PARAMETERS VALUES
    (25655, 1, 56, 'DEVICE_TYPE', 0, 1),
    (25655, 1, 56, 'VERSION_SUPPORTED', 1, 1),
    (25655, 1, 56, 'FIRST_VERSION', 2, 1),
    (25655, 1, 56, 'SECOND_VERSION', 3, 1),
    (25655, 1, 56, 'FIRMWARE_VERSION', 2, 2),
    (25655, 1, 56, 'UID_TYPE', 4, 1),
    (25655, 1, 56, 'UID', 5, 8),
    (25655, 1, 56, 'TWELVE_NUMBERED_CODE', 13, 6),
    (25655, 1, 56, 'NAME', 19, 20);

-- DALI controls product identification sub-bank 0x6432 (25650), layout 1.69 (block 1, group 69):
-- after the 4-byte bank header.
INSERT INTO MEMORY_BANK_PARAMETERS VALUES
    (25650, 1, 69, 'TWELVE_NUMBERED_CODE', 4, 6),
    (25650, 1, 69, 'FIRMWARE_REVISION', 10, 2),
    (25650, 1, 69, 'FIRMWARE_RELEASE_LEVEL', 12, 1);
