/*
 * Stand-in for the cradle device and its driver library CradleAPI32.dll, for running the
 * library off the device. It is not the driver: the cradle's contents come from a device file
 * of key=value lines, the path in CRADLE_DEVICE, else cradle.txt in the current directory.
 * Cradle_Open reads it; from then on the values are held in memory and the file is never written.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define SUCCESS              0x00000000u
#define ERROR_BADSTRUCTINFO  0xA000000Du
#define ERROR_BUFFERTOOSMALL 0xA000000Fu
#define ERROR_INVALIDHANDLE  0xA0000011u
#define ERROR_NOTSUPPORTED   0xA0000014u
#define ERROR_NOTCONNECTED   0xA0000020u

/* The layouts mirror the structs of CAPIAccess.cs. */
typedef struct { uint32_t dwAllocated, dwUsed; } StructInfo;
typedef struct
{
    StructInfo structInfo;
    uint16_t szSerialNumber[16];
    uint16_t szPartNumber[20];
    uint32_t dwDate, dwMonth, dwYear;
    uint32_t dwHardwareID;
} CradleDeviceInfo;
typedef struct { StructInfo structInfo; uint32_t dwRowID, dwColumnID, dwWallID; } CradleMatrixConfig;
typedef struct { StructInfo structInfo; uint32_t dwOnDuration, dwOffDuration; } CradleUnlockLEDInfo;
typedef struct { StructInfo structInfo; uint32_t dwCAPIVersion, dwDriverVersion, dwFirmwareVersion; } CradleVersionInfo;

/* The keys of the device file, in the order of the fields that they fill. */
enum { SERIAL, PART, DAY, MONTH, YEAR, HARDWARE, CAPI, DRIVER, FIRMWARE, ROW, COLUMN, WALL, FASTCHARGE, KEYS };
static const char *keys[KEYS] = { "serial", "part", "day", "month", "year", "hardware", "capi", "driver",
                                  "firmware", "row", "column", "wall", "fastcharge" };
static int present[KEYS];
static uint32_t values[KEYS];
static char texts[KEYS][64];
static intptr_t handle, lastHandle;

/* Checks the handle and that the caller's struct is whole. */
static uint32_t check(intptr_t hCradle, const StructInfo *structInfo, uint32_t size)
{
    if (hCradle == 0 || hCradle != handle)
        return ERROR_INVALIDHANDLE;
    return structInfo != NULL && structInfo->dwAllocated < size ? ERROR_BUFFERTOOSMALL : SUCCESS;
}

/* Copies the numbers of count keys from first on into fields, up to the first key missing;
 * returns the bytes filled. */
static uint32_t fillNumbers(uint32_t *fields, int first, int count)
{
    int i;
    for (i = 0; i < count && present[first + i]; i++)
        fields[i] = values[first + i];
    return i * sizeof(uint32_t);
}

/* Copies a key's text into a UTF-16 field of size units, one unit a byte, ending in a null. */
static void fillText(uint16_t *field, int size, int key)
{
    int i;
    for (i = 0; i < size - 1 && texts[key][i] != '\0'; i++)
        field[i] = (unsigned char)texts[key][i];
    field[i] = 0;
}

uint32_t Cradle_Open(intptr_t *lphCradleInstance)
{
    const char *path = getenv("CRADLE_DEVICE");
    FILE *file = fopen(path != NULL ? path : "cradle.txt", "r");
    char line[256];
    if (file == NULL)
        return ERROR_NOTCONNECTED;
    memset(present, 0, sizeof(present));
    while (fgets(line, sizeof(line), file) != NULL)
    {
        char *value = strchr(line, '=');
        if (value == NULL)
            continue;
        *value++ = '\0';
        value[strcspn(value, "\r\n")] = '\0';
        for (int key = 0; key < KEYS; key++)
        {
            if (strcmp(line, keys[key]) == 0)
            {
                present[key] = 1;
                values[key] = (uint32_t)strtoul(value, NULL, 0);
                snprintf(texts[key], sizeof(texts[key]), "%s", value);
            }
        }
    }
    fclose(file);
    handle = *lphCradleInstance = ++lastHandle;
    return SUCCESS;
}

uint32_t Cradle_Close(intptr_t hCradle)
{
    uint32_t result = check(hCradle, NULL, 0);
    if (result == SUCCESS)
        handle = 0;
    return result;
}

uint32_t Cradle_Unlock(intptr_t hCradle, uint32_t dwTimeout, const CradleUnlockLEDInfo *lpLEDInfo)
{
    uint32_t result = check(hCradle, NULL, 0);
    if (result != SUCCESS)
        return result;
    if (lpLEDInfo != NULL && lpLEDInfo->structInfo.dwUsed < sizeof(*lpLEDInfo))
        return ERROR_BADSTRUCTINFO;
    if (lpLEDInfo != NULL)
        fprintf(stderr, "cradle: unlocked for %u ms, LED on %u ms, off %u ms\n", dwTimeout,
                lpLEDInfo->dwOnDuration, lpLEDInfo->dwOffDuration);
    else
        fprintf(stderr, "cradle: unlocked for %u ms\n", dwTimeout);
    return SUCCESS;
}

uint32_t Cradle_GetVersion(intptr_t hCradle, CradleVersionInfo *lpVersionInfo)
{
    uint32_t result = check(hCradle, &lpVersionInfo->structInfo, sizeof(*lpVersionInfo));
    if (result == SUCCESS)
        lpVersionInfo->structInfo.dwUsed = sizeof(StructInfo) + fillNumbers(&lpVersionInfo->dwCAPIVersion, CAPI, 3);
    return result;
}

uint32_t Cradle_GetCradleInfo(intptr_t hCradle, CradleDeviceInfo *lpDeviceInfo)
{
    uint32_t result = check(hCradle, &lpDeviceInfo->structInfo, sizeof(*lpDeviceInfo));
    uint32_t used = sizeof(StructInfo);
    if (result != SUCCESS)
        return result;
    if (present[SERIAL])
    {
        fillText(lpDeviceInfo->szSerialNumber, 16, SERIAL);
        used += sizeof(lpDeviceInfo->szSerialNumber);
        if (present[PART])
        {
            fillText(lpDeviceInfo->szPartNumber, 20, PART);
            used += sizeof(lpDeviceInfo->szPartNumber);
            if (fillNumbers(&lpDeviceInfo->dwDate, DAY, 3) == 3 * sizeof(uint32_t))
                used += 3 * sizeof(uint32_t) + fillNumbers(&lpDeviceInfo->dwHardwareID, HARDWARE, 1);
        }
    }
    lpDeviceInfo->structInfo.dwUsed = used;
    return SUCCESS;
}

uint32_t Cradle_GetCradleConfig(intptr_t hCradle, CradleMatrixConfig *lpConfig)
{
    uint32_t result = check(hCradle, &lpConfig->structInfo, sizeof(*lpConfig));
    if (result == SUCCESS)
        lpConfig->structInfo.dwUsed = sizeof(StructInfo) + fillNumbers(&lpConfig->dwRowID, ROW, 3);
    return result;
}

uint32_t Cradle_SetCradleConfig(intptr_t hCradle, CradleMatrixConfig *lpConfig)
{
    uint32_t result = check(hCradle, &lpConfig->structInfo, sizeof(*lpConfig));
    if (result != SUCCESS)
        return result;
    if (lpConfig->structInfo.dwUsed < sizeof(*lpConfig))
        return ERROR_BADSTRUCTINFO;
    values[ROW] = lpConfig->dwRowID;
    values[COLUMN] = lpConfig->dwColumnID;
    values[WALL] = lpConfig->dwWallID;
    present[ROW] = present[COLUMN] = present[WALL] = 1;
    return SUCCESS;
}

uint32_t Cradle_GetFastChargeState(intptr_t hCradle, int32_t *pbFastChargeState)
{
    uint32_t result = check(hCradle, NULL, 0);
    if (result != SUCCESS)
        return result;
    if (!present[FASTCHARGE])
        return ERROR_NOTSUPPORTED;
    *pbFastChargeState = values[FASTCHARGE] != 0;
    return SUCCESS;
}

uint32_t Cradle_SetFastChargeState(intptr_t hCradle, int32_t bFastChargeState)
{
    uint32_t result = check(hCradle, NULL, 0);
    if (result != SUCCESS)
        return result;
    if (!present[FASTCHARGE])
        return ERROR_NOTSUPPORTED;
    values[FASTCHARGE] = bFastChargeState != 0;
    return SUCCESS;
}
