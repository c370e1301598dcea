/*
 * Stands in for the native NFC reader library NfcNativeApi.dll that the P/Invoke layer of
 * NfcCommunication (NfcCommunication.NfcInterop.NfcNativeApi) calls. One reader is
 * connected (name "LCN9610", unique id "NFCSTUB0001") and one tag lies on its antenna.
 *
 * The tag memory comes from NfcNativeApi.tag beside this library (or from the file that the
 * environment variable NFC_TAG_FILE names): hex bytes, 4 to a block from block 0 on, blanks
 * ignored, '#' starting a comment. It is read on first use; writes change it in memory for the
 * run only and are not saved. The tag UID is the first 7 bytes of the memory. Blocks past
 * sector 1 (64 and up) answer only after EnableExtendedMemoryAccess; ResetReader ends that.
 * No tag is on the antenna while NFC_NO_TAG is set to a non-empty value (looked up on every
 * call) or when the tag file cannot be read.
 *
 * Each function answers what the adapter member named in its comment asks of it. Results are
 * NfcResult numbers: 0 Ok, 1 CommunicationError (no tag), 3 SecurityError (block past sector 1
 * without extended access), 4 DataError (no such block, or not 8 hex digits), 10 NoReaderFound.
 *
 * Build: gcc -shared -fPIC -o <dir of NfcCommunication.dll>/libNfcNativeApi.so stubs/NfcNativeApi/NfcNativeApi.c
 *        and copy stubs/NfcNativeApi/NfcNativeApi.tag beside it.
 * Mono looks up [DllImport("NfcNativeApi.dll")] as libNfcNativeApi.so beside the assembly.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

enum { OK = 0, COMMUNICATION_ERROR = 1, SECURITY_ERROR = 3, DATA_ERROR = 4, NO_READER_FOUND = 10 };

#define READER_NAME "LCN9610"
#define READER_UNIQUE_ID "NFCSTUB0001"
#define READER_VERSION "1.0"
#define READER_HARDWARE_VERSION 1
#define BYTES_PER_BLOCK 4
#define SECTOR_1_END_BLOCK 64
#define UID_LENGTH 7
#define MAX_MEMORY 4096

static unsigned char memory[MAX_MEMORY];
static int memory_blocks = -1; /* -1: not read yet */
static int selected, extended, odm_id, last_result; /* odm_id: kept as the reader keeps it */

static void load_memory(void)
{
	char path[4096];
	const char *file = getenv("NFC_TAG_FILE");
	Dl_info info;
	FILE *f;
	int c, high = -1, length = 0;

	memory_blocks = 0;
	if (file == NULL || *file == '\0') {
		if (!dladdr((void *)load_memory, &info) || info.dli_fname == NULL)
			return;
		snprintf(path, sizeof path, "%s", info.dli_fname);
		char *slash = strrchr(path, '/');
		size_t directory_length = slash ? (size_t)(slash + 1 - path) : 0;
		snprintf(path + directory_length, sizeof path - directory_length, "NfcNativeApi.tag");
		file = path;
	}
	if ((f = fopen(file, "r")) == NULL)
		return;
	while ((c = fgetc(f)) != EOF && length < MAX_MEMORY) {
		if (c == '#') {
			while ((c = fgetc(f)) != EOF && c != '\n')
				;
		} else if (isxdigit(c)) {
			int digit = isdigit(c) ? c - '0' : toupper(c) - 'A' + 10;
			if (high < 0) {
				high = digit;
			} else {
				memory[length++] = (unsigned char)(high << 4 | digit);
				high = -1;
			}
		}
	}
	fclose(f);
	memory_blocks = length / BYTES_PER_BLOCK;
}

static int tag_present(void)
{
	const char *no_tag = getenv("NFC_NO_TAG");
	if (memory_blocks < 0)
		load_memory();
	return memory_blocks > 0 && (no_tag == NULL || *no_tag == '\0');
}

static int answer(int result) { return last_result = result; }

/* The tag block may be read or written: the tag is there and the block is in reach. */
static int check_block(int block)
{
	if (!selected)
		return NO_READER_FOUND;
	if (!tag_present())
		return COMMUNICATION_ERROR;
	if (block < 0 || block >= memory_blocks)
		return DATA_ERROR;
	if (block >= SECTOR_1_END_BLOCK && !extended)
		return SECURITY_ERROR;
	return OK;
}

/* NfcReaderDetection.GetConnectedReaders: the reader at index, if there is one. */
int GetReaderInfo(int index, char *readerName, char *uniqueId)
{
	if (index != 0)
		return answer(NO_READER_FOUND);
	strcpy(readerName, READER_NAME);
	strcpy(uniqueId, READER_UNIQUE_ID);
	return answer(OK);
}

/* Connect: the reader with this unique id; an empty id (automatic choice) takes the first. */
int SelectReaderFromList(const char *uniqueId, const char *readerName)
{
	if (uniqueId != NULL && *uniqueId != '\0' && strcmp(uniqueId, READER_UNIQUE_ID) != 0)
		return answer(NO_READER_FOUND);
	selected = 1;
	return answer(OK);
}

/* ConfigureReaderMode */
int StartReaderSelectionDialog(void) { return answer(selected ? OK : NO_READER_FOUND); }

/* GetLastResult */
int GetReaderStatus(void) { return last_result; }

/* ResetReader (PrepareMemoryRead, Disconnect): the tag session starts anew, within sector 1. */
int ResetReader(void)
{
	extended = 0;
	return answer(OK);
}

/* SetOdmId */
int SetCompanyOdm(int odmId)
{
	odm_id = odmId;
	return answer(OK);
}

/* WriteRfSwitchOn */
int SwitchRfOn(void) { return answer(selected ? OK : NO_READER_FOUND); }

/* EnableExtendedMemoryAccess (Initialize) */
int EnableExtendedMemoryAccess(void)
{
	if (!selected)
		return answer(NO_READER_FOUND);
	if (!tag_present())
		return answer(COMMUNICATION_ERROR);
	extended = 1;
	return answer(OK);
}

/* IsTagPresent */
int IsSampleOnReaderAntenna(void) { return selected && tag_present(); }

/* IsReaderReady */
int IsSampleOnReaderAntennaMifareClassicOriginal(void) { return selected; }

/* IsConnected */
int IsSampleOnReaderAntennaNTag(void) { return selected; }

/* InventoryIso144443A: the UID of the tag on the antenna, in hex; empty and 0 without a tag. */
unsigned char ReadDeviceUid(char *uid)
{
	*uid = '\0';
	if (!selected || !tag_present() || memory_blocks * BYTES_PER_BLOCK < UID_LENGTH)
		return 0;
	for (int i = 0; i < UID_LENGTH; i++)
		sprintf(uid + 2 * i, "%02X", memory[i]);
	return 1;
}

/* GetReaderSerial */
int GetFirmwareVersionInfoNTag(char *serial)
{
	strcpy(serial, READER_UNIQUE_ID);
	return answer(OK);
}

/* GetApplication */
int GetTagInitialUid(char *readerName)
{
	strcpy(readerName, READER_NAME);
	return answer(OK);
}

/* GetHardwareVersion */
int GetSampleInformationNDEFType(unsigned char *hardwareVersion)
{
	*hardwareVersion = READER_HARDWARE_VERSION;
	return answer(OK);
}

/* GetVersion */
int GetSampleInformationTraceData(char *version)
{
	strcpy(version, READER_VERSION);
	return answer(OK);
}

/* ReadBlock: the 4 bytes of the block as 8 hex digits. */
int ReadTagMemoryAt(int block, char *hexData)
{
	int result = check_block(block);
	*hexData = '\0';
	if (result == OK)
		for (int i = 0; i < BYTES_PER_BLOCK; i++)
			sprintf(hexData + 2 * i, "%02X", memory[block * BYTES_PER_BLOCK + i]);
	return answer(result);
}

/* WriteBlock: 8 hex digits, the 4 bytes of the block. */
int WriteTagMemoryAt(int block, const char *hexData)
{
	unsigned char bytes[BYTES_PER_BLOCK];
	int result = check_block(block);
	if (result != OK)
		return answer(result);
	if (strlen(hexData) != 2 * BYTES_PER_BLOCK)
		return answer(DATA_ERROR);
	for (int i = 0; i < BYTES_PER_BLOCK; i++) {
		unsigned int value;
		if (!isxdigit(hexData[2 * i]) || !isxdigit(hexData[2 * i + 1]) || sscanf(hexData + 2 * i, "%2x", &value) != 1)
			return answer(DATA_ERROR);
		bytes[i] = (unsigned char)value;
	}
	memcpy(memory + block * BYTES_PER_BLOCK, bytes, BYTES_PER_BLOCK);
	return answer(OK);
}
