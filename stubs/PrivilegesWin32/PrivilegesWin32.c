/*
 * Stands in for the native licence library PrivilegesWin32.dll that PrivilegesWrapper
 * (PrivilegesWrapper, LicenseManager) and the other PrivilegesWin32.dll imports in the program call.
 * No licence can be activated here: the licence is never activated, no feature or plug-in
 * operation is allowed or shown, the genuine check fails, and the debug and activation calls
 * change nothing. Only the user's "deactivated" choice is kept, as the real library keeps it.
 *
 * Build: gcc -shared -fPIC -o <dir of MultiOne.exe>/libPrivilegesWin32.so stubs/PrivilegesWin32/PrivilegesWin32.c
 * Mono looks up [DllImport("PrivilegesWin32.dll")] as libPrivilegesWin32.so beside the assembly.
 */
#include <stdbool.h>
#include <stdlib.h>

/* The managed LicenseGenuineResult and ProxyResult numbers these answers stand for. */
#define GENUINE_CHECK_FAILED 0 /* LicenseGenuineResult.Failed */
#define PROXY_UPDATE_FAILED 1  /* anything but ProxyResult.Success (0) */

typedef void (*PrivilegesChangedCallback)(int result);

/* Header of a block of details: a count and that many name/details string pairs. */
typedef struct { char *Name; char *Details; } DetailEntry;
typedef struct { int NumberOfDetails; DetailEntry *Details; } DisplayableDetails;

static int deactivated_by_user;

void CreateCliLicense(const char *guid) { }
void CreateWorkflowLicense(void) { }
void CreateEngineeringLicense(const char *guid) { }
void CreateDevelopmentLicense(const char *guid) { }
void DisposeLicense(void) { }

/* The debug grants grant nothing here. */
void DebugAddOperationOnFeatureWin32(int operation, int feature) { }
void DebugAddOperationOnPluginWin32(int operation, int plugin) { }
void DebugActivateWin32(void) { }

/* The privileges never change, so the callback is never called. */
void HookToPrivilegesChangedEventWin32(PrivilegesChangedCallback func) { }
void UnHookToPrivilegesChangedEventWin32(PrivilegesChangedCallback func) { }

bool GetIsActivatedWin32(void) { return false; }
bool GetIsDeactivatedByUserWin32(void) { return deactivated_by_user != 0; }
void SetIsDeactivatedByUserWin32(int value) { deactivated_by_user = value; }

void SetDisplayableLicenseDetailsFeaturesToSkipWin32(const int *features, int count) { }
void SetDisplayableLicenseDetailsPluginsToSkipWin32(const int *plugins, int count) { }
void ForceUpdateWin32(void) { }
int DeActivateWin32(void) { return 0; }
int UpdateProxySettings32(const char *address) { return PROXY_UPDATE_FAILED; }
int GetIsLicenseGenuineWin32(int forceCheck) { return GENUINE_CHECK_FAILED; }

bool OperationAllowedOnFeatureWin32(int feature, int operation) { return false; }
bool OperationAllowedOnPluginWin32(int plugin, int operation) { return false; }
bool ShowAllowedOnFeatureWin32(int feature) { return false; }
bool ShowAllowedOnPluginWin32(int plugin) { return false; }

/* No profile is visible. */
int *GetProfileVisibilityWin32(int *arrayLength) { *arrayLength = 0; return NULL; }

/* Without a licence there are no details to show: an empty block. */
static DisplayableDetails *NoDetails(void) { return calloc(1, sizeof(DisplayableDetails)); }
DisplayableDetails *GetDisplayablePrivilegesWin32(void) { return NoDetails(); }
DisplayableDetails *GetDisplayablePluginPrivilegesWin32(void) { return NoDetails(); }
DisplayableDetails *GetDisplayableLicenseDetailsWin32(void) { return NoDetails(); }

/* Without a licence there is no backdoor code or order number: empty strings. */
char *GetDisplayableBackdoorCodeWin32(void) { return calloc(1, 1); }
char *GetDisplayablePluginBackdoorCodeWin32(void) { return calloc(1, 1); }
char *GetOrderNumberWin32(void) { return calloc(1, 1); }

void FreeDisplayableDetailsWin32(DisplayableDetails *details)
{
	if (details == NULL)
		return;
	for (int i = 0; i < details->NumberOfDetails; i++) {
		free(details->Details[i].Name);
		free(details->Details[i].Details);
	}
	free(details->Details);
	free(details);
}

void FreeDisplayableBackdoorCodeWin32(char *backdoorCode) { free(backdoorCode); }
void FreeOrderNumberWin32(char *orderNumber) { free(orderNumber); }
void FreeCharPointerWin32(char *pointer) { free(pointer); }
void FreeIntArrayPointerWin32(int *pointer) { free(pointer); }
