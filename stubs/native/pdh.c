/*
 * Stand-in for Windows pdh.dll (Performance Data Helper), with the entry points that PdhQuery and
 * PdhCounter import. It reads this machine's real figures from /proc:
 *   \Processor(_Total)\% Processor Time  busy share of all CPUs between the last two collections
 *                                         (/proc/stat), so like any rate counter it has no valid
 *                                         value until the second collection;
 *   \Memory()\Available Bytes            MemAvailable of /proc/meminfo, valid after one collection.
 * Other objects and counters answer the PDH status codes; it reads no log files as data sources.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

#define PDH_CSTATUS_VALID_DATA 0x00000000u
#define PDH_CSTATUS_NO_INSTANCE 0x800007D1u
#define PDH_NO_DATA 0x800007D5u
#define PDH_CSTATUS_NO_OBJECT 0xC0000BB8u
#define PDH_CSTATUS_NO_COUNTER 0xC0000BB9u
#define PDH_CSTATUS_INVALID_DATA 0xC0000BBAu
#define PDH_INVALID_HANDLE 0xC0000BBCu
#define PDH_INVALID_ARGUMENT 0xC0000BBDu
#define PDH_CSTATUS_BAD_COUNTERNAME 0xC0000BC0u
#define PDH_INVALID_DATA 0xC0000BC6u
#define PDH_LOG_FILE_OPEN_ERROR 0xC0000BCAu
#define PDH_FILE_NOT_FOUND 0xC0000BD1u

#define PDH_FMT_LONG 0x00000100u
#define PDH_FMT_DOUBLE 0x00000200u
#define PDH_FMT_LARGE 0x00000400u

#define PERF_100NSEC_TIMER_INV 0x21450500u
#define PERF_COUNTER_LARGE_RAWCOUNT 0x00010500u

typedef struct {
    uint32_t CStatus;
    union {
        int32_t longValue;
        double doubleValue;
        int64_t largeValue;
    };
} PDH_FMT_COUNTERVALUE;

enum kind { PROCESSOR_TIME, AVAILABLE_BYTES };

static const struct {
    const char *object, *instance, *counter;
    enum kind kind;
    uint32_t type;
} known[] = {
    { "Processor", "_Total", "% Processor Time", PROCESSOR_TIME, PERF_100NSEC_TIMER_INV },
    { "Memory", "", "Available Bytes", AVAILABLE_BYTES, PERF_COUNTER_LARGE_RAWCOUNT },
};

struct query;

struct counter {
    struct query *query; /* NULL once the query is closed */
    struct counter *next;
    int known;
    int samples;
    uint64_t busy[2], total[2]; /* previous and latest CPU ticks */
    double latest;
};

struct query {
    struct counter *counters;
};

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* Copies a UTF-16 string as ASCII, which is all that English counter paths hold. */
static void narrow(const uint16_t *wide, char *out, size_t size)
{
    size_t i = 0;
    for (; wide[i] && i + 1 < size; i++) {
        out[i] = wide[i] < 0x80 ? (char)wide[i] : '?';
    }
    out[i] = '\0';
}

/* CPU ticks from the first line of /proc/stat: busy is all but idle and iowait. */
static int read_cpu(uint64_t *busy, uint64_t *total)
{
    unsigned long long v[8] = { 0 };
    FILE *f = fopen("/proc/stat", "r");
    if (!f) {
        return 0;
    }
    int n = fscanf(f, "cpu %llu %llu %llu %llu %llu %llu %llu %llu", &v[0], &v[1], &v[2], &v[3], &v[4], &v[5], &v[6], &v[7]);
    fclose(f);
    if (n < 4) {
        return 0;
    }
    *total = 0;
    for (int i = 0; i < 8; i++) {
        *total += v[i];
    }
    *busy = *total - v[3] - v[4];
    return 1;
}

static int read_available_bytes(double *bytes)
{
    char line[256];
    unsigned long long kb;
    int found = 0;
    FILE *f = fopen("/proc/meminfo", "r");
    if (!f) {
        return 0;
    }
    while (!found && fgets(line, sizeof line, f)) {
        found = sscanf(line, "MemAvailable: %llu kB", &kb) == 1;
    }
    fclose(f);
    *bytes = found ? (double)kb * 1024.0 : 0;
    return found;
}

int PdhOpenQuery(const uint16_t *dataSource, intptr_t userData, struct query **query)
{
    (void)userData;
    *query = NULL;
    if (dataSource) {
        char path[4096];
        narrow(dataSource, path, sizeof path);
        return (int)(access(path, R_OK) == 0 ? PDH_LOG_FILE_OPEN_ERROR : PDH_FILE_NOT_FOUND);
    }
    *query = calloc(1, sizeof **query);
    return 0;
}

int PdhCloseQuery(struct query *query)
{
    if (!query) {
        return (int)PDH_INVALID_HANDLE;
    }
    pthread_mutex_lock(&lock);
    for (struct counter *c = query->counters; c; c = c->next) {
        c->query = NULL;
    }
    pthread_mutex_unlock(&lock);
    free(query);
    return 0;
}

/* Takes a path of the form \Object(Instance)\Counter. */
int PdhAddEnglishCounter(struct query *query, const uint16_t *fullCounterPath, intptr_t userData, struct counter **counter)
{
    char path[1024], object[256], instance[256], name[256];
    (void)userData;
    *counter = NULL;
    if (!query || !fullCounterPath) {
        return (int)(query ? PDH_INVALID_ARGUMENT : PDH_INVALID_HANDLE);
    }
    narrow(fullCounterPath, path, sizeof path);
    instance[0] = '\0';
    if (sscanf(path, "\\%255[^(\\](%255[^)])\\%255[^\n]", object, instance, name) != 3
        && sscanf(path, "\\%255[^(\\]()\\%255[^\n]", object, name) != 2) {
        return (int)PDH_CSTATUS_BAD_COUNTERNAME;
    }

    uint32_t status = PDH_CSTATUS_NO_OBJECT;
    int match = -1;
    for (size_t i = 0; i < sizeof known / sizeof known[0] && match < 0; i++) {
        if (strcasecmp(object, known[i].object) != 0) {
            continue;
        }
        if (strcasecmp(name, known[i].counter) != 0) {
            status = PDH_CSTATUS_NO_COUNTER;
        } else if (strcasecmp(instance, known[i].instance) != 0) {
            status = PDH_CSTATUS_NO_INSTANCE;
        } else {
            match = (int)i;
        }
    }
    if (match < 0) {
        return (int)status;
    }

    struct counter *c = calloc(1, sizeof *c);
    c->known = match;
    pthread_mutex_lock(&lock);
    c->query = query;
    c->next = query->counters;
    query->counters = c;
    pthread_mutex_unlock(&lock);
    *counter = c;
    return 0;
}

int PdhRemoveCounter(struct counter *counter)
{
    if (!counter) {
        return (int)PDH_INVALID_HANDLE;
    }
    pthread_mutex_lock(&lock);
    if (counter->query) {
        struct counter **link = &counter->query->counters;
        while (*link != counter) {
            link = &(*link)->next;
        }
        *link = counter->next;
    }
    pthread_mutex_unlock(&lock);
    free(counter);
    return 0;
}

int PdhCollectQueryData(struct query *query)
{
    if (!query) {
        return (int)PDH_INVALID_HANDLE;
    }
    pthread_mutex_lock(&lock);
    uint32_t rc = query->counters ? 0 : PDH_NO_DATA;
    for (struct counter *c = query->counters; c && rc == 0; c = c->next) {
        int ok;
        if (known[c->known].kind == PROCESSOR_TIME) {
            c->busy[0] = c->busy[1];
            c->total[0] = c->total[1];
            ok = read_cpu(&c->busy[1], &c->total[1]);
        } else {
            ok = read_available_bytes(&c->latest);
        }
        if (ok) {
            c->samples++;
        } else {
            rc = PDH_NO_DATA;
        }
    }
    pthread_mutex_unlock(&lock);
    return (int)rc;
}

int PdhGetFormattedCounterValue(struct counter *counter, uint32_t format, uint32_t *type, PDH_FMT_COUNTERVALUE *value)
{
    if (!counter) {
        return (int)PDH_INVALID_HANDLE;
    }
    if (!value || !(format & (PDH_FMT_LONG | PDH_FMT_DOUBLE | PDH_FMT_LARGE))) {
        return (int)PDH_INVALID_ARGUMENT;
    }
    if (type) {
        *type = known[counter->known].type;
    }
    memset(value, 0, sizeof *value);

    double figure = counter->latest;
    int valid = counter->samples > 0;
    if (known[counter->known].kind == PROCESSOR_TIME) {
        uint64_t elapsed = counter->total[1] - counter->total[0];
        valid = counter->samples > 1 && elapsed > 0;
        figure = valid ? 100.0 * (double)(counter->busy[1] - counter->busy[0]) / (double)elapsed : 0;
    }
    if (!valid) {
        value->CStatus = PDH_CSTATUS_INVALID_DATA;
        return (int)PDH_INVALID_DATA;
    }

    value->CStatus = PDH_CSTATUS_VALID_DATA;
    if (format & PDH_FMT_LONG) {
        /* A LONG holds 32 bits: larger figures are clamped to its range. */
        value->longValue = figure > INT32_MAX ? INT32_MAX : (int32_t)figure;
    } else if (format & PDH_FMT_LARGE) {
        value->largeValue = (int64_t)figure;
    } else {
        value->doubleValue = figure;
    }
    return 0;
}
