# Tag memory of the NFC stand-in reader (stubs/NfcNativeApi): 4 bytes a block, block 0 first.
# Sector 0 (blocks 0-31): the tag UID in bytes 0-6.
04 A1 B2 C3
D4 E5 F6 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
# Sector 1 (blocks 32-63): a version 4 header (NfcCommunication's MemoryBankReaderBase): byte 0 checksum,
# 1 header version (4), 2 tag type, 3 number of banks (3), 4-7 the driver's dirty bytes, 8 ODM id,
# 9 spare; from byte 10 one 6-byte entry a bank: id (high byte), properties (bit 0: has a dirty
# bit), address (high, low), last address, version. The checksum makes bytes 1-3, 8-9 and the
# entries sum to 0 with it. Bytes 124-127 (block 63) are the MultiOne dirty bytes, all set (clean).
# Entries: bank 0x3600 at 0x100, bank 0x2000 at 0x110, bank 0x2100 at 0x120, each 16 bytes.
1C 04 00 03
00 00 00 00
00 00 36 01
01 00 0F 01
20 01 01 10
0F 01 21 01
01 20 0F 01
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
00 00 00 00
FF FF FF FF
# Bank 0x3600 (block 64): bytes 0-3 bank header (last address, checksum, lock byte, version),
# then the MAC address in bytes 4-11.
0F 00 55 01
00 17 88 01
02 03 04 05
00 00 00 00
# Bank 0x2000 (block 68)
0F 00 55 01
10 20 30 40
50 60 70 80
90 A0 B0 C0
# Bank 0x2100 (block 72)
0F 00 55 01
01 02 03 04
05 06 07 08
09 0A 0B 0C
