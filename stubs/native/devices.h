/*
 * The device list that the setupapi.dll and cfgmgr32.dll stand-ins share, standing in for the
 * devices present on a Windows machine. It is the text file named by the environment variable
 * GALVEVEX_DEVICES, one device a line, separated by spaces:
 *     class-GUID device-instance-id problem-code
 * A device's DevInst is its line number. With no variable set, the machine has no devices.
 */
#include <stdio.h>
#include <stdlib.h>

struct device {
    char class_guid[64];
    char instance_id[256];
    unsigned problem;
    unsigned devinst;
};

/* Opens the list; sets *failed where a file is named but cannot be read. */
static FILE *open_devices(int *failed)
{
    const char *path = getenv("GALVEVEX_DEVICES");
    FILE *f = path ? fopen(path, "r") : NULL;
    *failed = path && !f;
    return f;
}

/* Reads the next device, counting lines in d->devinst (start it at 0); 0 at the end. */
static int next_device(FILE *f, struct device *d)
{
    char line[512];
    while (f && fgets(line, sizeof line, f)) {
        d->devinst++;
        if (sscanf(line, "%63s %255s %u", d->class_guid, d->instance_id, &d->problem) == 3) {
            return 1;
        }
    }
    return 0;
}
