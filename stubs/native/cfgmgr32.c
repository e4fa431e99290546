/*
 * Stand-in for Windows cfgmgr32.dll, with the entry point that DeviceDriverErrorCheck imports:
 * the status and problem code of a device of the list in devices.h, found by its DevInst.
 */
#include <stdint.h>
#include "devices.h"

#define CR_SUCCESS 0x00
#define CR_NO_SUCH_DEVINST 0x0D

#define DN_DRIVER_LOADED 0x00000002u
#define DN_STARTED 0x00000008u
#define DN_HAS_PROBLEM 0x00000400u

int CM_Get_DevNode_Status(uint32_t *status, uint32_t *problemNumber, uint32_t devInst, uint32_t flags)
{
    int failed;
    struct device d = { .devinst = 0 };
    FILE *f = open_devices(&failed);
    int found = 0;
    (void)flags;
    while (!found && next_device(f, &d)) {
        found = d.devinst == devInst;
    }
    if (f) {
        fclose(f);
    }
    if (!found) {
        return CR_NO_SUCH_DEVINST;
    }
    *problemNumber = d.problem;
    *status = d.problem ? DN_HAS_PROBLEM : DN_DRIVER_LOADED | DN_STARTED;
    return CR_SUCCESS;
}
