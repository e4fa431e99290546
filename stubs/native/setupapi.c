/*
 * Stand-in for Windows setupapi.dll, with the entry points that DeviceDriverErrorCheck imports:
 * the present devices of one class, from the list in devices.h, and their instance id property.
 */
#include <stdint.h>
#include <string.h>
#include <strings.h>
#include "devices.h"

typedef struct {
    uint32_t Data1;
    uint16_t Data2, Data3;
    uint8_t Data4[8];
} GUID;

typedef struct {
    uint32_t cbSize;
    GUID ClassGuid;
    uint32_t DevInst;
    uintptr_t Reserved;
} SP_DEVINFO_DATA;

typedef struct {
    GUID fmtid;
    uint32_t pid;
} DEVPROPKEY;

#define INVALID_HANDLE_VALUE ((intptr_t)-1)
#define DEVPROP_TYPE_STRING 0x00000012u

static const DEVPROPKEY DEVPKEY_Device_InstanceId = {
    { 0x78c34fc8, 0x104a, 0x4aca, { 0x9e, 0xa4, 0x52, 0x4d, 0x52, 0x99, 0x6e, 0x57 } }, 256
};

struct device_set {
    GUID class_guid;
    unsigned count;
    struct device devices[];
};

intptr_t SetupDiGetClassDevs(const GUID *classGuid, const uint16_t *enumerator, void *hwndParent, uint32_t flags)
{
    char wanted[64];
    int failed;
    struct device d = { .devinst = 0 };
    unsigned capacity = 8;
    struct device_set *set = calloc(1, sizeof *set + capacity * sizeof d);
    FILE *f = open_devices(&failed);
    (void)enumerator;
    (void)hwndParent;
    (void)flags;
    if (failed) {
        free(set);
        return INVALID_HANDLE_VALUE;
    }

    snprintf(wanted, sizeof wanted, "%08x-%04x-%04x-%02x%02x-%02x%02x%02x%02x%02x%02x", classGuid->Data1, classGuid->Data2,
        classGuid->Data3, classGuid->Data4[0], classGuid->Data4[1], classGuid->Data4[2], classGuid->Data4[3],
        classGuid->Data4[4], classGuid->Data4[5], classGuid->Data4[6], classGuid->Data4[7]);
    set->class_guid = *classGuid;
    while (next_device(f, &d)) {
        char *guid = d.class_guid + (d.class_guid[0] == '{');
        if (strncasecmp(guid, wanted, strlen(wanted)) != 0) {
            continue;
        }
        if (set->count == capacity) {
            capacity *= 2;
            set = realloc(set, sizeof *set + capacity * sizeof d);
        }
        set->devices[set->count++] = d;
    }
    if (f) {
        fclose(f);
    }
    return (intptr_t)set;
}

int SetupDiEnumDeviceInfo(struct device_set *set, uint32_t memberIndex, SP_DEVINFO_DATA *deviceInfoData)
{
    if (!set || (intptr_t)set == INVALID_HANDLE_VALUE || deviceInfoData->cbSize != sizeof *deviceInfoData
        || memberIndex >= set->count) {
        return 0;
    }
    deviceInfoData->ClassGuid = set->class_guid;
    deviceInfoData->DevInst = set->devices[memberIndex].devinst;
    return 1;
}

/* Answers the device instance id key only, as a UTF-16 string. */
int SetupDiGetDeviceProperty(struct device_set *set, const SP_DEVINFO_DATA *deviceInfoData, const DEVPROPKEY *propertyKey,
    uint32_t *propertyType, uint8_t *propertyBuffer, uint32_t propertyBufferSize, uint32_t *requiredSize, uint32_t flags)
{
    const struct device *d = NULL;
    if (!set || (intptr_t)set == INVALID_HANDLE_VALUE || flags != 0
        || memcmp(&propertyKey->fmtid, &DEVPKEY_Device_InstanceId.fmtid, sizeof(GUID)) != 0
        || propertyKey->pid != DEVPKEY_Device_InstanceId.pid) {
        return 0;
    }
    for (unsigned i = 0; i < set->count && !d; i++) {
        d = set->devices[i].devinst == deviceInfoData->DevInst ? &set->devices[i] : NULL;
    }
    if (!d) {
        return 0;
    }

    uint32_t length = (uint32_t)strlen(d->instance_id) + 1;
    if (requiredSize) {
        *requiredSize = length * 2;
    }
    if (propertyBufferSize < length * 2) {
        return 0;
    }
    for (uint32_t i = 0; i < length; i++) {
        propertyBuffer[2 * i] = (uint8_t)d->instance_id[i];
        propertyBuffer[2 * i + 1] = 0;
    }
    *propertyType = DEVPROP_TYPE_STRING;
    return 1;
}

int SetupDiDestroyDeviceInfoList(struct device_set *set)
{
    if (!set || (intptr_t)set == INVALID_HANDLE_VALUE) {
        return 0;
    }
    free(set);
    return 1;
}
