/* Stand-in for the kernel32 calls of NSharedMemory (SharedMemory/Win32Native.cs): named file
   mappings and views on POSIX shared memory, named events on process-shared mutexes and condition
   variables, the Interlocked functions, GetSystemInfo, VirtualQuery, GetFileSize and CloseHandle.
   Like a Windows kernel object, a named object lives while some process holds a handle to it:
   every handle holds a shared flock on it, and an object that nobody holds (its last holder
   closed it or died) is stale: Create starts it anew and Open reports it as not found. */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_ALREADY_EXISTS 183
#define WAIT_OBJECT_0 0
#define WAIT_TIMEOUT 0x102
#define WAIT_FAILED 0xFFFFFFFFu
#define SLICE_MS 250

enum { MAPPING = 1, EVENT = 2 };
/* A handle starts with a zero word: GlobalEvent also hands it to a SafeWaitHandle, and Mono, when
   that is released, takes a handle whose first word is 0 for an unused one of its own and leaves it. */
typedef struct { int zero, kind, fd; void *mem; char path[256]; } handle_t;
typedef struct { pthread_mutex_t m; pthread_cond_t c; int manual, signaled; } event_t;
typedef struct view { struct view *next; char *addr; size_t len; } view_t;
typedef struct { void *BaseAddress, *AllocationBase; uint32_t AllocationProtect; size_t RegionSize; uint32_t State, Protect, Type; } MEMORY_BASIC_INFORMATION;
typedef struct { uint32_t reserved; int32_t dwPageSize; void *lpMinimumApplicationAddress, *lpMaximumApplicationAddress; uintptr_t dwActiveProcessorMask; uint32_t dwNumberOfProcessors, dwProcessorType, dwAllocationGranularity; uint16_t wProcessorLevel, wProcessorRevision; } SYSTEM_INFO;

static view_t *views;
static pthread_mutex_t views_lock = PTHREAD_MUTEX_INITIALIZER;

/* "/nsm.<kind>.<name>", '/' becoming '_'; a name too long for a shm name is hashed. */
static void shm_path(char *path, int kind, const char *name)
{
    const char *prefix = kind == MAPPING ? "/nsm.map." : "/nsm.ev.";
    if (strlen(name) < 200) {
        snprintf(path, 256, "%s%s", prefix, name);
        for (char *p = path + 1; *p; p++) if (*p == '/') *p = '_';
    } else {
        uint64_t h = 14695981039346656037ull;
        for (const char *p = name; *p; p++) h = (h ^ (unsigned char)*p) * 1099511628211ull;
        snprintf(path, 256, "%s%016llx", prefix, (unsigned long long)h);
    }
}

/* A fresh event starts reset or set, auto- or manual-reset; its mutex survives a holder's death. */
static void init_event(event_t *e, int manualReset, int initialState)
{
    pthread_mutexattr_t ma;
    pthread_condattr_t ca;
    pthread_mutexattr_init(&ma);
    pthread_mutexattr_setpshared(&ma, PTHREAD_PROCESS_SHARED);
    pthread_mutexattr_setrobust(&ma, PTHREAD_MUTEX_ROBUST);
    pthread_mutex_init(&e->m, &ma);
    pthread_condattr_init(&ca);
    pthread_condattr_setpshared(&ca, PTHREAD_PROCESS_SHARED);
    pthread_condattr_setclock(&ca, CLOCK_MONOTONIC);
    pthread_cond_init(&e->c, &ca);
    e->manual = manualReset;
    e->signaled = initialState;
}

/* Opens (create: or creates) the named object. Creating, opening and closing take the guard lock,
   so the stale test and the set-up of a fresh object cannot race another process. */
static handle_t *get(int kind, const char *name, int create, size_t size, int manualReset, int initialState)
{
    if (!name) { errno = ERROR_INVALID_PARAMETER; return NULL; }
    handle_t *h = calloc(1, sizeof *h);
    h->kind = kind;
    shm_path(h->path, kind, name);
    int guard = shm_open("/nsm.guard", O_CREAT | O_RDWR, 0600), fresh = 0;
    flock(guard, LOCK_EX);
    h->fd = shm_open(h->path, O_RDWR | (create ? O_CREAT : 0), 0600);
    if (h->fd >= 0 && (fresh = flock(h->fd, LOCK_EX | LOCK_NB) == 0)) {
        if (!create || ftruncate(h->fd, 0) || ftruncate(h->fd, size)) {
            shm_unlink(h->path);
            close(h->fd);
            h->fd = -1;
        }
    }
    if (h->fd >= 0 && kind == EVENT) {
        h->mem = mmap(NULL, sizeof(event_t), PROT_READ | PROT_WRITE, MAP_SHARED, h->fd, 0);
        if (h->mem == MAP_FAILED) { close(h->fd); h->fd = -1; }
        else if (fresh) init_event(h->mem, manualReset, initialState);
    }
    if (h->fd >= 0) flock(h->fd, LOCK_SH);
    close(guard);
    if (h->fd < 0) { free(h); errno = ERROR_FILE_NOT_FOUND; return NULL; }
    errno = fresh ? 0 : ERROR_ALREADY_EXISTS;
    return h;
}

void *CreateFileMapping(void *file, void *security, int protect, int sizeHigh, int sizeLow, const char *name)
{
    return get(MAPPING, name, 1, (size_t)(((uint64_t)(uint32_t)sizeHigh << 32) | (uint32_t)sizeLow), 0, 0);
}

void *OpenFileMapping(int access, int inherit, const char *name) { return get(MAPPING, name, 0, 0, 0, 0); }

void *MapViewOfFile(handle_t *h, int access, int offsetHigh, int offsetLow, int bytes)
{
    struct stat st;
    off_t off = (off_t)(((uint64_t)(uint32_t)offsetHigh << 32) | (uint32_t)offsetLow);
    if (!h || h->kind != MAPPING || fstat(h->fd, &st)) { errno = ERROR_INVALID_HANDLE; return NULL; }
    size_t len = bytes ? (size_t)bytes : (size_t)(st.st_size - off);
    void *addr = mmap(NULL, len, PROT_READ | PROT_WRITE, MAP_SHARED, h->fd, off);
    if (addr == MAP_FAILED) { errno = ERROR_INVALID_PARAMETER; return NULL; }
    view_t *v = malloc(sizeof *v);
    v->addr = addr;
    v->len = len;
    pthread_mutex_lock(&views_lock);
    v->next = views;
    views = v;
    pthread_mutex_unlock(&views_lock);
    return addr;
}

int UnmapViewOfFile(void *addr)
{
    pthread_mutex_lock(&views_lock);
    view_t **p = &views, *v;
    while ((v = *p) && v->addr != addr) p = &v->next;
    if (v) *p = v->next;
    pthread_mutex_unlock(&views_lock);
    if (!v) { errno = ERROR_INVALID_PARAMETER; return 0; }
    munmap(v->addr, v->len);
    free(v);
    return 1;
}

/* Knows the views this library mapped: the region runs from the page of addr to the view's end. */
size_t VirtualQuery(void *addr, MEMORY_BASIC_INFORMATION *info, size_t size)
{
    size_t page = (size_t)sysconf(_SC_PAGESIZE);
    pthread_mutex_lock(&views_lock);
    view_t *v = views;
    while (v && ((char *)addr < v->addr || (char *)addr >= v->addr + v->len)) v = v->next;
    if (v) {
        char *base = (char *)((uintptr_t)addr & ~(uintptr_t)(page - 1));
        memset(info, 0, sizeof *info);
        info->BaseAddress = base;
        info->AllocationBase = v->addr;
        info->AllocationProtect = info->Protect = 0x04; /* PAGE_READWRITE */
        info->RegionSize = (v->len + page - 1) / page * page - (size_t)(base - v->addr);
        info->State = 0x1000;   /* MEM_COMMIT */
        info->Type = 0x40000;   /* MEM_MAPPED */
    }
    pthread_mutex_unlock(&views_lock);
    if (!v) { errno = ERROR_INVALID_PARAMETER; return 0; }
    return sizeof *info;
}

uint32_t GetFileSize(handle_t *h, int32_t *sizeHigh)
{
    struct stat st;
    if (!h || h->kind != MAPPING || fstat(h->fd, &st)) { errno = ERROR_INVALID_HANDLE; return 0xFFFFFFFFu; }
    if (sizeHigh) *sizeHigh = (int32_t)((uint64_t)st.st_size >> 32);
    return (uint32_t)st.st_size;
}

void GetSystemInfo(SYSTEM_INFO *info)
{
    long n = sysconf(_SC_NPROCESSORS_ONLN);
    memset(info, 0, sizeof *info);
    info->dwPageSize = (int32_t)sysconf(_SC_PAGESIZE);
    info->dwAllocationGranularity = (uint32_t)info->dwPageSize;
    info->dwNumberOfProcessors = (uint32_t)n;
    info->dwActiveProcessorMask = n >= (long)(8 * sizeof(uintptr_t)) ? ~(uintptr_t)0 : ((uintptr_t)1 << n) - 1;
}

/* The last holder removes the name. An event block stays mapped: another thread of this process may
   still be waiting on it through this handle (SingleApp.Stop aborts its listener without joining). */
int CloseHandle(handle_t *h)
{
    if (!h || h->fd < 0) { errno = ERROR_INVALID_HANDLE; return 0; }
    int guard = shm_open("/nsm.guard", O_CREAT | O_RDWR, 0600);
    flock(guard, LOCK_EX);
    if (flock(h->fd, LOCK_EX | LOCK_NB) == 0) shm_unlink(h->path);
    close(h->fd);
    h->fd = -1;
    close(guard);
    if (h->kind == MAPPING) free(h);
    return 1;
}

static void lock(event_t *e)
{
    if (pthread_mutex_lock(&e->m) == EOWNERDEAD) pthread_mutex_consistent(&e->m);
}

void *CreateEvent(void *security, int manualReset, int initialState, const char *name)
{
    return get(EVENT, name, 1, sizeof(event_t), manualReset, initialState);
}

void *OpenEvent(int access, int inherit, const char *name) { return get(EVENT, name, 0, 0, 0, 0); }

static int set(handle_t *h, int signaled)
{
    if (!h || h->kind != EVENT || h->fd < 0) { errno = ERROR_INVALID_HANDLE; return 0; }
    event_t *e = h->mem;
    lock(e);
    e->signaled = signaled;
    if (signaled && e->manual) pthread_cond_broadcast(&e->c);
    else if (signaled) pthread_cond_signal(&e->c);
    pthread_mutex_unlock(&e->m);
    return 1;
}

int SetEvent(handle_t *h) { return set(h, 1); }

int ResetEvent(handle_t *h) { return set(h, 0); }

/* An INFINITE wait returns WAIT_TIMEOUT every SLICE_MS: a thread parked in native code keeps Mono
   from exiting and from aborting it. Its callers wait in a loop. */
uint32_t WaitForSingleObject(handle_t *h, int ms)
{
    if (!h || h->kind != EVENT) { errno = ERROR_INVALID_HANDLE; return WAIT_FAILED; }
    event_t *e = h->mem;
    struct timespec until;
    clock_gettime(CLOCK_MONOTONIC, &until);
    long long ns = until.tv_nsec + (long long)(ms < 0 ? SLICE_MS : ms) * 1000000;
    until.tv_sec += ns / 1000000000;
    until.tv_nsec = ns % 1000000000;
    lock(e);
    int r = 0;
    while (!e->signaled && r != ETIMEDOUT)
        if ((r = pthread_cond_timedwait(&e->c, &e->m, &until)) == EOWNERDEAD) pthread_mutex_consistent(&e->m);
    int signaled = e->signaled;
    if (signaled && !e->manual) e->signaled = 0;
    pthread_mutex_unlock(&e->m);
    return signaled ? WAIT_OBJECT_0 : WAIT_TIMEOUT;
}

int32_t InterlockedCompareExchange(int32_t *target, int32_t value, int32_t comparand)
{
    __atomic_compare_exchange_n(target, &comparand, value, 0, __ATOMIC_SEQ_CST, __ATOMIC_SEQ_CST);
    return comparand;
}

int32_t InterlockedExchange(int32_t *target, int32_t value) { return __atomic_exchange_n(target, value, __ATOMIC_SEQ_CST); }

int32_t InterlockedIncrement(int32_t *target) { return __atomic_add_fetch(target, 1, __ATOMIC_SEQ_CST); }

int32_t InterlockedDecrement(int32_t *target) { return __atomic_sub_fetch(target, 1, __ATOMIC_SEQ_CST); }

int32_t InterlockedExchangeAdd(int32_t *target, int32_t value) { return __atomic_fetch_add(target, value, __ATOMIC_SEQ_CST); }
