/*
 * winapi.c - the stand-in for the Windows API and for the device, used when OBTAFEN runs under
 * Mono on Linux. OBTAFEN.exe.config maps user32.dll, kernel32.dll, hid.dll and setupapi.dll to
 * this one library (libwinapi.so). It exports only the entry points the program calls
 * (src/HIDClass/FileIO.cs and src/CommonHook.cs), under the names Mono looks up: the undecorated
 * name, or the W name where the C# declaration passes UTF-16 strings with ExactSpelling.
 *
 * Nothing here touches the real desktop. Input calls (keybd_event, mouse_event),
 * SystemParametersInfo and window calls only write a log line and report success. Queries give
 * fixed answers: the cursor is at (100, 100), there is no window under it and no window of another
 * process, window styles and parents are 0.
 *
 * The log: every call is one line "name key=value ...", appended to the file named by WINAPI_LOG
 * (opened in append mode for each line, one write per line, under a mutex), or written to stderr
 * when WINAPI_LOG is unset. Calls that only poll and find nothing (WaitForSingleObject, CancelIo,
 * GetOverlappedResult, a ReadFile that stays pending) are not logged, so the log is not flooded;
 * a completed read is logged as "ReadFile" when its report is delivered.
 *
 * The device: while the file named by HID_DEVICE_FILE exists, one HID device with the vendor and
 * product ids below is present. The bytes in that file are its input reports, 8 bytes each
 * (byte 0 report id, byte 1 button bits). Every handle opened on the device reads the file from
 * its start with its own offset; append to the file to press and release buttons. Deleting the
 * file unplugs the device: its handles fail from then on. RegisterDeviceNotification starts a
 * watcher thread that polls the file every 100 ms and posts WM_DEVICECHANGE with
 * DBT_DEVICEARRIVAL or DBT_DEVICEREMOVECOMPLETE (logged as "DeviceChange") to the registered
 * windows; a file deleted and created again between two polls counts as a removal and an arrival.
 *
 * PostMessage to a window of this process, and the WM_DEVICECHANGE notifications of the watcher
 * thread, go through Mono's WinForms queue: the internal static
 * System.Windows.Forms.XplatUI.PostMessage is called with the Mono embedding API. Inside the mono
 * process the embedding functions are already loaded, so nothing is linked for them. Two Mono
 * quirks are handled here: Mono unloads this library at shutdown while the watcher still runs
 * (see pin_library), and its cross-thread message queue can reorder bursts of more than 10
 * messages (see enlarge_post_queue).
 */

#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#if defined(__has_include)
#if __has_include(<mono/jit/jit.h>)
#define HAVE_MONO_HEADERS 1
#endif
#endif

#ifdef HAVE_MONO_HEADERS
#include <mono/jit/jit.h>
#include <mono/metadata/appdomain.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/class.h>
#include <mono/metadata/image.h>
#include <mono/metadata/object.h>
#include <mono/metadata/threads.h>
#else
/* Built without `pkg-config --cflags mono-2`: the embedding functions used here, as mono-2
 * declares them. */
typedef struct _MonoDomain MonoDomain;
typedef struct _MonoAssembly MonoAssembly;
typedef struct _MonoImage MonoImage;
typedef struct _MonoClass MonoClass;
typedef struct _MonoMethod MonoMethod;
typedef struct _MonoObject MonoObject;
typedef struct _MonoThread MonoThread;
typedef int32_t mono_bool;
typedef void (*MonoFunc)(void *data, void *user_data);
MonoDomain *mono_get_root_domain(void);
MonoDomain *mono_domain_get(void);
mono_bool mono_runtime_is_shutting_down(void);
MonoThread *mono_thread_attach(MonoDomain *domain);
void mono_thread_detach(MonoThread *thread);
void mono_assembly_foreach(MonoFunc func, void *user_data);
MonoImage *mono_assembly_get_image(MonoAssembly *assembly);
const char *mono_image_get_name(MonoImage *image);
MonoClass *mono_class_from_name(MonoImage *image, const char *name_space, const char *name);
MonoMethod *mono_class_get_method_from_name(MonoClass *klass, const char *name, int param_count);
MonoObject *mono_runtime_invoke(MonoMethod *method, void *obj, void **params, MonoObject **exc);
typedef struct _MonoClassField MonoClassField;
typedef struct _MonoArray MonoArray;
MonoThread *mono_thread_current(void);
MonoClass *mono_object_get_class(MonoObject *obj);
MonoClassField *mono_class_get_field_from_name(MonoClass *klass, const char *name);
void mono_field_get_value(MonoObject *obj, MonoClassField *field, void *value);
void mono_field_set_value(MonoObject *obj, MonoClassField *field, void *value);
MonoArray *mono_array_new(MonoDomain *domain, MonoClass *eclass, uintptr_t n);
uintptr_t mono_array_length(MonoArray *array);
char *mono_array_addr_with_size(MonoArray *array, int size, uintptr_t idx);
int32_t mono_array_element_size(MonoClass *ac);
#endif

#define EXPORT __attribute__((visibility("default")))

/* ---- Windows types and values ---------------------------------------------------------- */

typedef int32_t BOOL;
typedef uint8_t BOOLEAN;
typedef uint8_t BYTE;
typedef uint16_t WORD;
typedef uint16_t WCHAR;
typedef uint32_t DWORD;
typedef uint32_t UINT;
typedef int32_t LONG;
typedef int32_t NTSTATUS;
typedef void *HANDLE;
typedef void *HWND;
typedef uintptr_t WPARAM;
typedef intptr_t LPARAM;
typedef intptr_t LRESULT;

#define TRUE 1
#define FALSE 0
#define INVALID_HANDLE_VALUE ((HANDLE)(intptr_t)-1)

typedef struct
{
    uint32_t Data1;
    uint16_t Data2;
    uint16_t Data3;
    uint8_t Data4[8];
} GUID;

typedef struct
{
    LONG x;
    LONG y;
} POINT;

typedef struct
{
    uintptr_t Internal;
    uintptr_t InternalHigh;
    union
    {
        struct
        {
            DWORD Offset;
            DWORD OffsetHigh;
        } s;
        void *Pointer;
    } u;
    HANDLE hEvent;
} OVERLAPPED;

typedef struct
{
    DWORD cbSize;
    GUID InterfaceClassGuid;
    DWORD Flags;
    uintptr_t Reserved;
} SP_DEVICE_INTERFACE_DATA;

typedef struct
{
    DWORD Size;
    WORD VendorID;
    WORD ProductID;
    WORD VersionNumber;
} HIDD_ATTRIBUTES;

typedef struct
{
    WORD Usage;
    WORD UsagePage;
    WORD InputReportByteLength;
    WORD OutputReportByteLength;
    WORD FeatureReportByteLength;
    WORD Reserved[17];
    WORD NumberLinkCollectionNodes;
    WORD NumberInputButtonCaps;
    WORD NumberInputValueCaps;
    WORD NumberInputDataIndices;
    WORD NumberOutputButtonCaps;
    WORD NumberOutputValueCaps;
    WORD NumberOutputDataIndices;
    WORD NumberFeatureButtonCaps;
    WORD NumberFeatureValueCaps;
    WORD NumberFeatureDataIndices;
} HIDP_CAPS;

/* KBDLLHOOKSTRUCT, as a low-level keyboard hook receives it in lParam. */
typedef struct
{
    DWORD vkCode;
    DWORD scanCode;
    DWORD flags;
    DWORD time;
    uintptr_t dwExtraInfo;
} KBDLLHOOKSTRUCT;

/* The hook procedure as the C# delegate Common.HookProc(int, int, IntPtr) declares it. */
typedef int (*HOOKPROC)(int nCode, int wParam, void *lParam);

/* Win32 error codes, handed to Marshal.GetLastWin32Error through errno. */
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NO_MORE_ITEMS 259
#define ERROR_OPERATION_ABORTED 995
#define ERROR_IO_INCOMPLETE 996
#define ERROR_IO_PENDING 997
#define ERROR_DEVICE_NOT_CONNECTED 1167
#define ERROR_INVALID_USER_BUFFER 1784

#define STATUS_PENDING 0x103
#define STATUS_DEVICE_NOT_CONNECTED 0xC000009Du
#define STATUS_CANCELLED 0xC0000120u
#define HIDP_STATUS_SUCCESS 0x00110000
#define HIDP_STATUS_INVALID_PREPARSED_DATA ((NTSTATUS)0xC0110001u)

#define WAIT_OBJECT_0 0u
#define WAIT_TIMEOUT 0x102u
#define WAIT_FAILED 0xFFFFFFFFu
#define INFINITE 0xFFFFFFFFu

#define WM_KEYDOWN 0x0100
#define WM_KEYUP 0x0101
#define WM_DEVICECHANGE 0x0219
#define DBT_DEVICEARRIVAL 0x8000
#define DBT_DEVICEREMOVECOMPLETE 0x8004
#define WH_KEYBOARD_LL 13
#define HC_ACTION 0
#define KEYEVENTF_EXTENDEDKEY 0x1
#define KEYEVENTF_KEYUP 0x2
#define LLKHF_EXTENDED 0x01
#define LLKHF_INJECTED 0x10
#define LLKHF_UP 0x80
#define DIGCF_PRESENT 0x02
#define DIGCF_DEVICEINTERFACE 0x10
#define SPINT_ACTIVE 0x1

/* ---- The device ----------------------------------------------------------------------- */

/* The same placeholder ids as MyHID.VendorId and MyHID.ProductId (src/HIDClass/MyHID.cs). */
#define DEVICE_VENDOR_ID 0x1234
#define DEVICE_PRODUCT_ID 0x5678
#define DEVICE_VERSION 0x0100
/* Input and output reports are 8 bytes, report id included, as HidP_GetCaps reports them. */
#define REPORT_LENGTH 8

/* GUID_DEVINTERFACE_HID, {4D1E55B2-F16F-11CF-88CB-001111000030}. */
static const GUID hid_guid = {0x4D1E55B2, 0xF16F, 0x11CF, {0x88, 0xCB, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30}};

/* The interface path SetupDiGetDeviceInterfaceDetailW gives and CreateFileW accepts. */
static char device_path[128];

/* Stands in for the preparsed data block HidD_GetPreparsedData hands out. */
static int preparsed_marker;

/* ---- Log ------------------------------------------------------------------------------ */

static pthread_mutex_t log_lock = PTHREAD_MUTEX_INITIALIZER;

/* Writes one line to WINAPI_LOG (append) or stderr. errno is left as it was. */
static void log_line(const char *fmt, ...)
{
    char line[1024];
    va_list ap;
    int saved = errno;
    va_start(ap, fmt);
    int n = vsnprintf(line, sizeof line - 1, fmt, ap);
    va_end(ap);
    if (n < 0)
    {
        errno = saved;
        return;
    }
    if (n > (int)sizeof line - 2)
    {
        n = (int)sizeof line - 2;
    }
    line[n++] = '\n';

    pthread_mutex_lock(&log_lock);
    const char *path = getenv("WINAPI_LOG");
    int fd = 2;
    if (path != NULL && *path != '\0')
    {
        fd = open(path, O_WRONLY | O_APPEND | O_CREAT | O_CLOEXEC, 0644);
    }
    if (fd >= 0)
    {
        const char *p = line;
        int left = n;
        while (left > 0)
        {
            ssize_t w = write(fd, p, (size_t)left);
            if (w < 0 && errno == EINTR)
            {
                continue;
            }
            if (w <= 0)
            {
                break;
            }
            p += w;
            left -= (int)w;
        }
        if (fd != 2)
        {
            close(fd);
        }
    }
    pthread_mutex_unlock(&log_lock);
    errno = saved;
}

/* A handle or window value as hex; INVALID_HANDLE_VALUE is shown as -1. */
static const char *hstr(const void *h, char *buf, size_t size)
{
    if (h == INVALID_HANDLE_VALUE)
    {
        snprintf(buf, size, "-1");
    }
    else
    {
        snprintf(buf, size, "0x%lx", (unsigned long)(uintptr_t)h);
    }
    return buf;
}

/* A signed value as hex, e.g. 0x1 or -0x780000. */
static const char *shex(intptr_t v, char *buf, size_t size)
{
    if (v < 0)
    {
        snprintf(buf, size, "-0x%lx", (unsigned long)(-(uintptr_t)v));
    }
    else
    {
        snprintf(buf, size, "0x%lx", (unsigned long)v);
    }
    return buf;
}

/* Bytes as "06 04 00 ...". */
static const char *bytes_str(const BYTE *data, DWORD count, char *buf, size_t size)
{
    size_t used = 0;
    buf[0] = '\0';
    for (DWORD i = 0; i < count && used + 4 < size; i++)
    {
        used += (size_t)snprintf(buf + used, size - used, i == 0 ? "%02x" : " %02x", data[i]);
    }
    return buf;
}

/* A UTF-16 string (as a W function gets it) in UTF-8, or "(null)". */
static const char *wstr(const WCHAR *s, char *buf, size_t size)
{
    size_t used = 0;
    if (s == NULL)
    {
        snprintf(buf, size, "(null)");
        return buf;
    }
    for (; *s != 0 && used + 5 < size; s++)
    {
        uint32_t c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
        {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[1] - 0xDC00);
            s++;
        }
        if (c < 0x80)
        {
            buf[used++] = (char)c;
        }
        else if (c < 0x800)
        {
            buf[used++] = (char)(0xC0 | (c >> 6));
            buf[used++] = (char)(0x80 | (c & 0x3F));
        }
        else if (c < 0x10000)
        {
            buf[used++] = (char)(0xE0 | (c >> 12));
            buf[used++] = (char)(0x80 | ((c >> 6) & 0x3F));
            buf[used++] = (char)(0x80 | (c & 0x3F));
        }
        else
        {
            buf[used++] = (char)(0xF0 | (c >> 18));
            buf[used++] = (char)(0x80 | ((c >> 12) & 0x3F));
            buf[used++] = (char)(0x80 | ((c >> 6) & 0x3F));
            buf[used++] = (char)(0x80 | (c & 0x3F));
        }
    }
    buf[used] = '\0';
    return buf;
}

/* ---- Time ----------------------------------------------------------------------------- */

static uint64_t now_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (uint64_t)ts.tv_sec * 1000u + (uint64_t)(ts.tv_nsec / 1000000);
}

static void sleep_ms(unsigned ms)
{
    struct timespec ts = {ms / 1000, (long)(ms % 1000) * 1000000L};
    while (nanosleep(&ts, &ts) != 0 && errno == EINTR)
    {
    }
}

/* ---- Posting into Mono's WinForms queue ----------------------------------------------- */

static pthread_mutex_t mono_lock = PTHREAD_MUTEX_INITIALIZER;
static MonoMethod *xplat_post_message;

static void find_winforms_image(void *data, void *user_data)
{
    MonoAssembly *assembly = (MonoAssembly *)data;
    MonoImage *image = mono_assembly_get_image(assembly);
    if (image != NULL && strcmp(mono_image_get_name(image), "System.Windows.Forms") == 0)
    {
        *(MonoImage **)user_data = image;
    }
}

/* Calls System.Windows.Forms.XplatUI.PostMessage(hwnd, msg, wParam, lParam). Returns 1 when queued. */
static int invoke_post_message(HWND hwnd, UINT msg, WPARAM wparam, LPARAM lparam)
{
    pthread_mutex_lock(&mono_lock);
    if (xplat_post_message == NULL)
    {
        MonoImage *image = NULL;
        mono_assembly_foreach(find_winforms_image, &image);
        if (image != NULL)
        {
            MonoClass *klass = mono_class_from_name(image, "System.Windows.Forms", "XplatUI");
            if (klass != NULL)
            {
                xplat_post_message = mono_class_get_method_from_name(klass, "PostMessage", 4);
            }
        }
    }
    MonoMethod *method = xplat_post_message;
    pthread_mutex_unlock(&mono_lock);
    if (method == NULL)
    {
        return 0;
    }

    intptr_t h = (intptr_t)hwnd;
    int32_t m = (int32_t)msg;
    intptr_t w = (intptr_t)wparam;
    intptr_t l = (intptr_t)lparam;
    void *args[4] = {&h, &m, &w, &l};
    MonoObject *exception = NULL;
    mono_runtime_invoke(method, NULL, args, &exception);
    return exception == NULL;
}

/*
 * Mono 6.8 keeps the messages posted to a window from other threads in a ring buffer that starts
 * with room for 10 and grows by copying the array as it lies (XEventQueue.XQueue.Grow), which
 * reorders the waiting messages when the ring has wrapped. Called on the window's own thread, this
 * copies the waiting messages in order into a buffer with room for POST_QUEUE_SIZE, so bursts of
 * button and device messages keep their order.
 */
#define POST_QUEUE_SIZE 4096

static MonoObject *get_object_field(MonoObject *obj, const char *name)
{
    MonoClassField *field = mono_class_get_field_from_name(mono_object_get_class(obj), name);
    MonoObject *value = NULL;
    if (field != NULL)
    {
        mono_field_get_value(obj, field, &value);
    }
    return value;
}

static void enlarge_post_queue(HWND hwnd)
{
    MonoImage *image = NULL;
    MonoObject *exception = NULL;
    mono_assembly_foreach(find_winforms_image, &image);
    if (image == NULL)
    {
        return;
    }
    MonoClass *hwnd_class = mono_class_from_name(image, "System.Windows.Forms", "Hwnd");
    MonoClass *event_class = mono_class_from_name(image, "System.Windows.Forms", "XEvent");
    if (hwnd_class == NULL || event_class == NULL)
    {
        return;
    }
    MonoMethod *from_handle = mono_class_get_method_from_name(hwnd_class, "ObjectFromHandle", 1);
    MonoMethod *get_queue = mono_class_get_method_from_name(hwnd_class, "get_Queue", 0);
    if (from_handle == NULL || get_queue == NULL)
    {
        return;
    }
    intptr_t h = (intptr_t)hwnd;
    void *args[1] = {&h};
    MonoObject *window = mono_runtime_invoke(from_handle, NULL, args, &exception);
    if (window == NULL || exception != NULL)
    {
        return;
    }
    MonoObject *queue = mono_runtime_invoke(get_queue, window, NULL, &exception);
    if (queue == NULL || exception != NULL || get_object_field(queue, "thread") != (MonoObject *)mono_thread_current())
    {
        return;
    }
    MonoObject *ring = get_object_field(queue, "lqueue");
    if (ring == NULL)
    {
        return;
    }
    MonoClass *ring_class = mono_object_get_class(ring);
    MonoClassField *events_field = mono_class_get_field_from_name(ring_class, "xevents");
    MonoClassField *head_field = mono_class_get_field_from_name(ring_class, "head");
    MonoClassField *tail_field = mono_class_get_field_from_name(ring_class, "tail");
    MonoClassField *size_field = mono_class_get_field_from_name(ring_class, "size");
    if (events_field == NULL || head_field == NULL || tail_field == NULL || size_field == NULL)
    {
        return;
    }
    MonoArray *events = NULL;
    int32_t head = 0;
    int32_t size = 0;
    mono_field_get_value(ring, events_field, &events);
    mono_field_get_value(ring, head_field, &head);
    mono_field_get_value(ring, size_field, &size);
    uintptr_t capacity = events != NULL ? mono_array_length(events) : 0;
    if (events == NULL || capacity >= POST_QUEUE_SIZE || size < 0 || (uintptr_t)size > capacity)
    {
        return;
    }
    MonoArray *larger = mono_array_new(mono_get_root_domain(), event_class, POST_QUEUE_SIZE);
    int element = mono_array_element_size(mono_object_get_class((MonoObject *)larger));
    for (int32_t i = 0; i < size; i++)
    {
        /* XEvent holds only numbers and pointers, no object references. */
        memcpy(mono_array_addr_with_size(larger, element, i),
               mono_array_addr_with_size(events, element, (uintptr_t)(head + i) % capacity), (size_t)element);
    }
    int32_t zero = 0;
    mono_field_set_value(ring, events_field, larger);
    mono_field_set_value(ring, head_field, &zero);
    mono_field_set_value(ring, tail_field, &size);
}

/*
 * Posts into Mono's WinForms queue of this process. A native thread (the watcher) is attached to
 * the root domain for the call and detached after it: a native thread left attached makes Mono
 * wait for it forever when the program ends.
 */
static int post_to_winforms(HWND hwnd, UINT msg, WPARAM wparam, LPARAM lparam)
{
    MonoDomain *root = mono_get_root_domain();
    if (root == NULL || mono_runtime_is_shutting_down())
    {
        return 0;
    }
    MonoThread *attached = NULL;
    if (mono_domain_get() == NULL)
    {
        attached = mono_thread_attach(root);
    }
    int queued = invoke_post_message(hwnd, msg, wparam, lparam);
    if (attached != NULL)
    {
        mono_thread_detach(attached);
    }
    return queued;
}

/* ---- Handle table --------------------------------------------------------------------- */

enum kind
{
    KIND_FREE,
    KIND_DEVICE,
    KIND_EVENT,
    KIND_DEVINFO,
    KIND_NOTIFY,
    KIND_HOOK
};

/* Handle values start at these bases, far above any real file descriptor. */
#define BASE_DEVICE 0x10000
#define BASE_EVENT 0x20000
#define BASE_DEVINFO 0x30000
#define BASE_NOTIFY 0x40000
#define BASE_HOOK 0x50000
#define MAX_HANDLES 256

struct handle
{
    enum kind kind;
    uintptr_t value;
    /* KIND_DEVICE */
    int fd;
    dev_t st_dev;
    ino_t st_ino;
    off_t offset;
    int dead;
    BYTE *pending_buffer;
    OVERLAPPED *pending;
    /* KIND_EVENT */
    int signaled;
    int manual_reset;
    /* KIND_DEVINFO */
    int present;
    /* KIND_NOTIFY */
    HWND hwnd;
    /* KIND_HOOK */
    HOOKPROC proc;
    uint64_t order;
};

static pthread_mutex_t table_lock = PTHREAD_MUTEX_INITIALIZER;
static struct handle table[MAX_HANDLES];
static uintptr_t next_serial = 1;
static uint64_t next_hook_order = 1;

/* Finds a live entry of the given kind. Call with table_lock held. */
static struct handle *find_handle(const void *value, enum kind kind)
{
    for (int i = 0; i < MAX_HANDLES; i++)
    {
        if (table[i].kind == kind && table[i].value == (uintptr_t)value)
        {
            return &table[i];
        }
    }
    return NULL;
}

/*
 * Takes a free entry. Device handles are never closed by Mono's SafeFileHandle (it closes through
 * Mono's own io layer), so when the table is full the entries of unplugged devices are reused.
 * Call with table_lock held.
 */
static struct handle *new_handle(enum kind kind, uintptr_t base)
{
    struct handle *h = NULL;
    for (int i = 0; i < MAX_HANDLES && h == NULL; i++)
    {
        if (table[i].kind == KIND_FREE)
        {
            h = &table[i];
        }
    }
    for (int i = 0; i < MAX_HANDLES && h == NULL; i++)
    {
        if (table[i].kind == KIND_DEVICE && table[i].dead && table[i].pending == NULL)
        {
            h = &table[i];
        }
    }
    if (h == NULL)
    {
        return NULL;
    }
    memset(h, 0, sizeof *h);
    h->kind = kind;
    h->value = base + next_serial++;
    h->fd = -1;
    return h;
}

/* ---- Device file ---------------------------------------------------------------------- */

static const char *device_file(void)
{
    const char *path = getenv("HID_DEVICE_FILE");
    return (path != NULL && *path != '\0') ? path : NULL;
}

/* 1 while HID_DEVICE_FILE exists; *st is filled then. */
static int device_file_stat(struct stat *st)
{
    const char *path = device_file();
    return path != NULL && stat(path, st) == 0;
}

static const char *get_device_path(void)
{
    if (device_path[0] == '\0')
    {
        snprintf(device_path, sizeof device_path,
                 "\\\\?\\hid#vid_%04x&pid_%04x#7&1f2e3d4c&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}",
                 DEVICE_VENDOR_ID, DEVICE_PRODUCT_ID);
    }
    return device_path;
}

/* Marks a device handle unplugged and closes its file. Call with table_lock held. */
static void mark_dead(struct handle *h)
{
    if (!h->dead)
    {
        h->dead = 1;
        if (h->fd >= 0)
        {
            close(h->fd);
            h->fd = -1;
        }
    }
}

/* 1 while the file this handle was opened on is still the device file. */
static int device_alive(struct handle *h)
{
    struct stat st;
    if (h->dead)
    {
        return 0;
    }
    if (!device_file_stat(&st) || st.st_ino != h->st_ino || st.st_dev != h->st_dev)
    {
        mark_dead(h);
        return 0;
    }
    return 1;
}

/* Reads the next full report into buffer when one is there. Call with table_lock held. */
static int take_report(struct handle *h, BYTE *buffer)
{
    struct stat st;
    if (fstat(h->fd, &st) == 0 && st.st_size < h->offset)
    {
        /* The file was cut short: read it again from its start. */
        h->offset = 0;
    }
    ssize_t n = pread(h->fd, buffer, REPORT_LENGTH, h->offset);
    if (n == REPORT_LENGTH)
    {
        h->offset += REPORT_LENGTH;
        return 1;
    }
    return 0;
}

static void set_event_value(HANDLE value, int signaled)
{
    struct handle *e = find_handle(value, KIND_EVENT);
    if (e != NULL)
    {
        e->signaled = signaled;
    }
}

/* Finishes the pending read of h with status and byte count. Call with table_lock held. */
static void complete_read(struct handle *h, uint32_t status, DWORD count)
{
    OVERLAPPED *ov = h->pending;
    h->pending = NULL;
    h->pending_buffer = NULL;
    ov->Internal = status;
    ov->InternalHigh = count;
    set_event_value(ov->hEvent, 1);
}

/* Completes pending reads that have a report or whose device is gone. Call with table_lock held. */
static void progress_reads(void)
{
    for (int i = 0; i < MAX_HANDLES; i++)
    {
        struct handle *h = &table[i];
        if (h->kind != KIND_DEVICE || h->pending == NULL)
        {
            continue;
        }
        if (!device_alive(h))
        {
            char hb[32];
            log_line("ReadFile handle=%s error=%d", hstr((void *)h->value, hb, sizeof hb),
                     ERROR_DEVICE_NOT_CONNECTED);
            complete_read(h, STATUS_DEVICE_NOT_CONNECTED, 0);
        }
        else if (take_report(h, h->pending_buffer))
        {
            char hb[32], bb[64];
            log_line("ReadFile handle=%s bytes=%s", hstr((void *)h->value, hb, sizeof hb),
                     bytes_str(h->pending_buffer, REPORT_LENGTH, bb, sizeof bb));
            complete_read(h, 0, REPORT_LENGTH);
        }
    }
}

static DWORD status_to_error(uintptr_t status)
{
    switch ((uint32_t)status)
    {
    case STATUS_CANCELLED:
        return ERROR_OPERATION_ABORTED;
    case STATUS_DEVICE_NOT_CONNECTED:
        return ERROR_DEVICE_NOT_CONNECTED;
    default:
        return ERROR_INVALID_PARAMETER;
    }
}

/* ---- Device watcher ------------------------------------------------------------------- */

static pthread_t watcher_thread;
static int watcher_started;
static int watcher_present;
static dev_t watcher_dev;
static ino_t watcher_ino;

/*
 * Mono unloads (dlclose) this library while it shuts down, and the watcher thread would then run
 * unmapped code. RTLD_NODELETE keeps the library loaded until the process ends.
 */
static void pin_library(void)
{
    Dl_info info;
    if (dladdr((void *)pin_library, &info) != 0 && info.dli_fname != NULL)
    {
        dlopen(info.dli_fname, RTLD_LAZY | RTLD_NOLOAD | RTLD_NODELETE);
    }
}

/* Posts WM_DEVICECHANGE with event to every registered window. */
static void notify_windows(WPARAM event)
{
    HWND windows[MAX_HANDLES];
    int count = 0;
    pthread_mutex_lock(&table_lock);
    for (int i = 0; i < MAX_HANDLES; i++)
    {
        if (table[i].kind == KIND_NOTIFY)
        {
            windows[count++] = table[i].hwnd;
        }
    }
    pthread_mutex_unlock(&table_lock);
    for (int i = 0; i < count; i++)
    {
        char hb[32];
        log_line("DeviceChange hwnd=%s wParam=0x%lx", hstr(windows[i], hb, sizeof hb), (unsigned long)event);
        post_to_winforms(windows[i], WM_DEVICECHANGE, event, 0);
    }
}

/*
 * Polls HID_DEVICE_FILE every 100 ms. When it disappears (or is replaced by another file), the
 * open device handles are marked unplugged and DBT_DEVICEREMOVECOMPLETE is posted; when it
 * appears, DBT_DEVICEARRIVAL is posted.
 */
static void *watcher_main(void *arg)
{
    (void)arg;
    while (!mono_runtime_is_shutting_down())
    {
        sleep_ms(100);
        struct stat st;
        int present = device_file_stat(&st);
        int replaced = present && watcher_present && (st.st_ino != watcher_ino || st.st_dev != watcher_dev);
        if (watcher_present && (!present || replaced))
        {
            pthread_mutex_lock(&table_lock);
            for (int i = 0; i < MAX_HANDLES; i++)
            {
                if (table[i].kind == KIND_DEVICE)
                {
                    device_alive(&table[i]);
                }
            }
            pthread_mutex_unlock(&table_lock);
            watcher_present = 0;
            notify_windows(DBT_DEVICEREMOVECOMPLETE);
        }
        if (present && !watcher_present)
        {
            watcher_present = 1;
            watcher_dev = st.st_dev;
            watcher_ino = st.st_ino;
            notify_windows(DBT_DEVICEARRIVAL);
        }
    }
    return NULL;
}

/* Frees a live entry of the given kind and logs the call as "name=handle"; fails when there is none. */
static BOOL free_handle(const void *value, enum kind kind, const char *name)
{
    char hb[32];
    pthread_mutex_lock(&table_lock);
    struct handle *h = find_handle(value, kind);
    if (h != NULL)
    {
        h->kind = KIND_FREE;
    }
    pthread_mutex_unlock(&table_lock);
    log_line("%s=%s", name, hstr(value, hb, sizeof hb));
    if (h == NULL)
    {
        errno = ERROR_INVALID_HANDLE;
    }
    return h != NULL;
}

/* ---- user32.dll: input and system settings -------------------------------------------- */

/*
 * MAPVK_VK_TO_VSC for a US keyboard: the set-1 scan code of the common keys (letters, digits,
 * function keys, navigation, numeric pad, modifiers, punctuation). Other keys and other map types
 * give 0.
 */
static UINT vk_to_scan(UINT vk)
{
    static const char letters[] = {0x1e, 0x30, 0x2e, 0x20, 0x12, 0x21, 0x22, 0x23, 0x17, 0x24, 0x25, 0x26, 0x32,
                                   0x31, 0x18, 0x19, 0x10, 0x13, 0x1f, 0x14, 0x16, 0x2f, 0x11, 0x2d, 0x15, 0x2c};
    static const char numpad[] = {0x52, 0x4f, 0x50, 0x51, 0x4b, 0x4c, 0x4d, 0x47, 0x48, 0x49};
    if (vk >= 'A' && vk <= 'Z')
    {
        return (UINT)letters[vk - 'A'];
    }
    if (vk >= '1' && vk <= '9')
    {
        return 0x02 + (vk - '1');
    }
    if (vk >= 0x60 && vk <= 0x69)
    {
        return (UINT)numpad[vk - 0x60];
    }
    if (vk >= 0x70 && vk <= 0x79)
    {
        return 0x3b + (vk - 0x70);
    }
    switch (vk)
    {
    case '0': return 0x0b;
    case 0x08: return 0x0e; /* Backspace */
    case 0x09: return 0x0f; /* Tab */
    case 0x0D: return 0x1c; /* Enter */
    case 0x10: return 0x2a; /* Shift */
    case 0x11: return 0x1d; /* Ctrl */
    case 0x12: return 0x38; /* Alt */
    case 0x14: return 0x3a; /* Caps Lock */
    case 0x1B: return 0x01; /* Esc */
    case 0x20: return 0x39; /* Space */
    case 0x21: return 0x49; /* Page Up */
    case 0x22: return 0x51; /* Page Down */
    case 0x23: return 0x4f; /* End */
    case 0x24: return 0x47; /* Home */
    case 0x25: return 0x4b; /* Left */
    case 0x26: return 0x48; /* Up */
    case 0x27: return 0x4d; /* Right */
    case 0x28: return 0x50; /* Down */
    case 0x2D: return 0x52; /* Insert */
    case 0x2E: return 0x53; /* Delete */
    case 0x5B: return 0x5b; /* Left Windows */
    case 0x5C: return 0x5c; /* Right Windows */
    case 0x5D: return 0x5d; /* Menu */
    case 0x6A: return 0x37; /* Numpad * */
    case 0x6B: return 0x4e; /* Numpad + */
    case 0x6D: return 0x4a; /* Numpad - */
    case 0x6E: return 0x53; /* Numpad . */
    case 0x6F: return 0x35; /* Numpad / */
    case 0x7A: return 0x57; /* F11 */
    case 0x7B: return 0x58; /* F12 */
    case 0x90: return 0x45; /* Num Lock */
    case 0x91: return 0x46; /* Scroll Lock */
    case 0xA0: return 0x2a; /* Left Shift */
    case 0xA1: return 0x36; /* Right Shift */
    case 0xA2: return 0x1d; /* Left Ctrl */
    case 0xA3: return 0x1d; /* Right Ctrl */
    case 0xA4: return 0x38; /* Left Alt */
    case 0xA5: return 0x38; /* Right Alt */
    case 0xBA: return 0x27; /* ; */
    case 0xBB: return 0x0d; /* = */
    case 0xBC: return 0x33; /* , */
    case 0xBD: return 0x0c; /* - */
    case 0xBE: return 0x34; /* . */
    case 0xBF: return 0x35; /* / */
    case 0xC0: return 0x29; /* ` */
    case 0xDB: return 0x1a; /* [ */
    case 0xDC: return 0x2b; /* \ */
    case 0xDD: return 0x1b; /* ] */
    case 0xDE: return 0x28; /* ' */
    default: return 0;
    }
}

EXPORT UINT MapVirtualKey(UINT code, UINT map_type)
{
    UINT result = map_type == 0 ? vk_to_scan(code) : 0;
    log_line("MapVirtualKey code=0x%x mapType=%u result=0x%x", code, map_type, result);
    return result;
}

/* Logs the key, then passes it through the newest low-level keyboard hook, as injected input. */
EXPORT void keybd_event(BYTE vk, BYTE scan, DWORD flags, uintptr_t extra)
{
    log_line("keybd_event vk=0x%x scan=0x%x flags=0x%x", vk, scan, flags);

    HOOKPROC proc = NULL;
    uint64_t newest = 0;
    pthread_mutex_lock(&table_lock);
    for (int i = 0; i < MAX_HANDLES; i++)
    {
        if (table[i].kind == KIND_HOOK && table[i].order > newest)
        {
            newest = table[i].order;
            proc = table[i].proc;
        }
    }
    pthread_mutex_unlock(&table_lock);
    if (proc != NULL)
    {
        KBDLLHOOKSTRUCT info;
        memset(&info, 0, sizeof info);
        info.vkCode = vk;
        info.scanCode = scan;
        info.flags = LLKHF_INJECTED;
        if (flags & KEYEVENTF_EXTENDEDKEY)
        {
            info.flags |= LLKHF_EXTENDED;
        }
        if (flags & KEYEVENTF_KEYUP)
        {
            info.flags |= LLKHF_UP;
        }
        info.time = (DWORD)now_ms();
        info.dwExtraInfo = extra;
        proc(HC_ACTION, (flags & KEYEVENTF_KEYUP) ? WM_KEYUP : WM_KEYDOWN, &info);
    }
}

EXPORT void mouse_event(DWORD flags, DWORD dx, DWORD dy, DWORD data, uintptr_t extra)
{
    (void)extra;
    log_line("mouse_event flags=0x%x dx=%d dy=%d data=%d", flags, (int32_t)dx, (int32_t)dy, (int32_t)data);
}

/*
 * SPI_SETMOUSESPEED (0x71) takes its value in pvParam, which is logged as a number. For the other
 * actions pvParam is a pointer or unused: it is logged as 0 when null and as "ptr" otherwise. The
 * GET actions for the mouse speed (0x70) and wheel lines (0x68) return the last value set.
 */
EXPORT BOOL SystemParametersInfo(UINT action, UINT ui_param, void *pv_param, UINT win_ini)
{
    char pv[32];
    if (action == 0x71)
    {
        snprintf(pv, sizeof pv, "%ld", (long)(intptr_t)pv_param);
    }
    else
    {
        snprintf(pv, sizeof pv, "%s", pv_param == NULL ? "0" : "ptr");
    }
    log_line("SystemParametersInfo action=0x%x uiParam=%d pvParam=%s winIni=0x%x", action, (int32_t)ui_param, pv,
             win_ini);
    return TRUE;
}

/* ---- user32.dll: windows --------------------------------------------------------------- */

/* No window of another process exists here. */
EXPORT HWND FindWindowW(const WCHAR *class_name, const WCHAR *window_name)
{
    char cb[256], tb[256];
    log_line("FindWindow class=%s title=%s", wstr(class_name, cb, sizeof cb), wstr(window_name, tb, sizeof tb));
    return NULL;
}

/* Logs, and queues the message in Mono's WinForms queue when hwnd is not 0. */
EXPORT BOOL PostMessage(HWND hwnd, UINT msg, WPARAM wparam, LPARAM lparam)
{
    char hb[32], wb[32], lb[32];
    log_line("PostMessage hwnd=%s msg=0x%x wParam=%s lParam=%s", hstr(hwnd, hb, sizeof hb), msg,
             shex((intptr_t)wparam, wb, sizeof wb), shex(lparam, lb, sizeof lb));
    if (hwnd != NULL)
    {
        post_to_winforms(hwnd, msg, wparam, lparam);
    }
    return TRUE;
}

EXPORT LRESULT SendMessage(HWND hwnd, UINT msg, WPARAM wparam, LPARAM lparam)
{
    char hb[32], wb[32], lb[32];
    log_line("SendMessage hwnd=%s msg=0x%x wParam=%s lParam=%s", hstr(hwnd, hb, sizeof hb), msg,
             shex((intptr_t)wparam, wb, sizeof wb), shex(lparam, lb, sizeof lb));
    return 0;
}

EXPORT BOOL ShowWindowAsync(HWND hwnd, int cmd_show)
{
    char hb[32];
    log_line("ShowWindowAsync hwnd=%s cmdShow=%d", hstr(hwnd, hb, sizeof hb), cmd_show);
    return TRUE;
}

EXPORT BOOL SetForegroundWindow(HWND hwnd)
{
    char hb[32];
    log_line("SetForegroundWindow hwnd=%s", hstr(hwnd, hb, sizeof hb));
    return TRUE;
}

EXPORT BOOL ReleaseCapture(void)
{
    log_line("ReleaseCapture");
    return TRUE;
}

EXPORT BOOL GetCursorPos(POINT *point)
{
    if (point != NULL)
    {
        point->x = 100;
        point->y = 100;
    }
    log_line("GetCursorPos x=100 y=100");
    return TRUE;
}

EXPORT HWND WindowFromPoint(POINT point)
{
    log_line("WindowFromPoint x=%d y=%d hwnd=0x0", point.x, point.y);
    return NULL;
}

EXPORT LONG GetWindowLong(HWND hwnd, int index)
{
    char hb[32];
    log_line("GetWindowLong hwnd=%s index=%d result=0x0", hstr(hwnd, hb, sizeof hb), index);
    return 0;
}

EXPORT HWND GetParent(HWND hwnd)
{
    char hb[32];
    log_line("GetParent hwnd=%s result=0x0", hstr(hwnd, hb, sizeof hb));
    return NULL;
}

/* ---- user32.dll: hooks ---------------------------------------------------------------- */

EXPORT HANDLE SetWindowsHookEx(int id_hook, HOOKPROC proc, HANDLE module, DWORD thread_id)
{
    char hb[32];
    struct handle *h = NULL;
    (void)module;
    if (id_hook == WH_KEYBOARD_LL && proc != NULL && thread_id == 0)
    {
        pthread_mutex_lock(&table_lock);
        h = new_handle(KIND_HOOK, BASE_HOOK);
        if (h != NULL)
        {
            h->proc = proc;
            h->order = next_hook_order++;
        }
        pthread_mutex_unlock(&table_lock);
    }
    HANDLE result = h != NULL ? (HANDLE)h->value : NULL;
    log_line("SetWindowsHookEx idHook=%d hhk=%s", id_hook, hstr(result, hb, sizeof hb));
    if (result == NULL)
    {
        errno = ERROR_INVALID_PARAMETER;
    }
    return result;
}

EXPORT BOOL UnhookWindowsHookEx(HANDLE hook)
{
    return free_handle(hook, KIND_HOOK, "UnhookWindowsHookEx hhk");
}

/* There is no other hook in the chain. */
EXPORT LRESULT CallNextHookEx(HANDLE hook, int code, WPARAM wparam, LPARAM lparam)
{
    (void)hook;
    (void)code;
    (void)wparam;
    (void)lparam;
    log_line("CallNextHookEx");
    return 0;
}

/* ---- user32.dll: device notifications ------------------------------------------------- */

EXPORT HANDLE RegisterDeviceNotification(HWND recipient, const void *filter, DWORD flags)
{
    char hb[32], nb[32];
    DWORD type = filter != NULL ? ((const DWORD *)filter)[1] : 0;
    struct handle *h;
    pthread_mutex_lock(&table_lock);
    h = new_handle(KIND_NOTIFY, BASE_NOTIFY);
    if (h != NULL)
    {
        h->hwnd = recipient;
    }
    if (h != NULL && !watcher_started)
    {
        struct stat st;
        pin_library();
        watcher_present = device_file_stat(&st);
        watcher_dev = watcher_present ? st.st_dev : 0;
        watcher_ino = watcher_present ? st.st_ino : 0;
        if (pthread_create(&watcher_thread, NULL, watcher_main, NULL) == 0)
        {
            pthread_detach(watcher_thread);
            watcher_started = 1;
        }
    }
    pthread_mutex_unlock(&table_lock);
    HANDLE result = h != NULL ? (HANDLE)h->value : NULL;
    log_line("RegisterDeviceNotification hwnd=%s type=%u flags=0x%x handle=%s", hstr(recipient, hb, sizeof hb), type,
             flags, hstr(result, nb, sizeof nb));
    if (result != NULL && mono_domain_get() != NULL)
    {
        /* Called on the window's thread: make room for the messages the watcher and reader post. */
        enlarge_post_queue(recipient);
    }
    return result;
}

EXPORT BOOL UnregisterDeviceNotification(HANDLE notification)
{
    return free_handle(notification, KIND_NOTIFY, "UnregisterDeviceNotification handle");
}

/* ---- kernel32.dll --------------------------------------------------------------------- */

EXPORT HANDLE GetModuleHandleW(const WCHAR *name)
{
    char nb[256];
    log_line("GetModuleHandle name=%s", wstr(name, nb, sizeof nb));
    /* The usual base address of an exe. */
    return name == NULL ? (HANDLE)0x400000 : NULL;
}

/* Only the device path opens: a handle that reads HID_DEVICE_FILE from its start. */
EXPORT HANDLE CreateFileW(const WCHAR *name, DWORD access, DWORD share, void *security, DWORD disposition,
                          DWORD flags, HANDLE template_file)
{
    char nb[512], hb[32];
    struct stat st;
    struct handle *h = NULL;
    int error = ERROR_FILE_NOT_FOUND;
    (void)security;
    (void)template_file;
    wstr(name, nb, sizeof nb);
    if (name != NULL && strcasecmp(nb, get_device_path()) == 0 && device_file_stat(&st))
    {
        int fd = open(device_file(), O_RDONLY | O_CLOEXEC);
        if (fd >= 0 && fstat(fd, &st) == 0)
        {
            pthread_mutex_lock(&table_lock);
            h = new_handle(KIND_DEVICE, BASE_DEVICE);
            if (h != NULL)
            {
                h->fd = fd;
                h->st_dev = st.st_dev;
                h->st_ino = st.st_ino;
                h->offset = 0;
            }
            pthread_mutex_unlock(&table_lock);
        }
        if (h == NULL && fd >= 0)
        {
            close(fd);
        }
    }
    HANDLE result = h != NULL ? (HANDLE)h->value : INVALID_HANDLE_VALUE;
    log_line("CreateFile path=%s access=0x%x share=0x%x disposition=%u flags=0x%x handle=%s", nb, access, share,
             disposition, flags, hstr(result, hb, sizeof hb));
    if (h == NULL)
    {
        errno = error;
    }
    return result;
}

/*
 * Overlapped (lpOverlapped not null): completes at once with the next report when there is one,
 * else returns FALSE with ERROR_IO_PENDING and the read completes during WaitForSingleObject or
 * GetOverlappedResult. Without lpOverlapped it waits at most 50 ms and then succeeds with 0 bytes.
 * Fails with ERROR_DEVICE_NOT_CONNECTED once the device file is gone.
 */
EXPORT BOOL ReadFile(HANDLE file, void *buffer, DWORD to_read, DWORD *read, OVERLAPPED *overlapped)
{
    char hb[32], bb[64];
    int error = 0;
    BOOL done = FALSE;
    pthread_mutex_lock(&table_lock);
    struct handle *h = find_handle(file, KIND_DEVICE);
    if (h == NULL)
    {
        error = ERROR_INVALID_HANDLE;
    }
    else if (!device_alive(h))
    {
        error = ERROR_DEVICE_NOT_CONNECTED;
    }
    else if (buffer == NULL || to_read < REPORT_LENGTH)
    {
        error = ERROR_INVALID_USER_BUFFER;
    }
    else if (overlapped != NULL)
    {
        if (h->pending != NULL)
        {
            error = ERROR_INVALID_PARAMETER;
        }
        else
        {
            set_event_value(overlapped->hEvent, 0);
            if (take_report(h, buffer))
            {
                overlapped->Internal = 0;
                overlapped->InternalHigh = REPORT_LENGTH;
                set_event_value(overlapped->hEvent, 1);
                if (read != NULL)
                {
                    *read = REPORT_LENGTH;
                }
                done = TRUE;
            }
            else
            {
                overlapped->Internal = STATUS_PENDING;
                overlapped->InternalHigh = 0;
                h->pending = overlapped;
                h->pending_buffer = buffer;
                error = ERROR_IO_PENDING;
            }
        }
    }
    else
    {
        uint64_t deadline = now_ms() + 50;
        for (;;)
        {
            if (take_report(h, buffer))
            {
                done = TRUE;
                break;
            }
            if (now_ms() >= deadline)
            {
                break;
            }
            pthread_mutex_unlock(&table_lock);
            sleep_ms(5);
            pthread_mutex_lock(&table_lock);
            h = find_handle(file, KIND_DEVICE);
            if (h == NULL || !device_alive(h))
            {
                error = ERROR_DEVICE_NOT_CONNECTED;
                break;
            }
        }
        if (error == 0 && read != NULL)
        {
            *read = done ? REPORT_LENGTH : 0;
        }
        if (error == 0 && !done)
        {
            pthread_mutex_unlock(&table_lock);
            return TRUE;
        }
    }
    pthread_mutex_unlock(&table_lock);

    if (done)
    {
        log_line("ReadFile handle=%s bytes=%s", hstr(file, hb, sizeof hb),
                 bytes_str(buffer, REPORT_LENGTH, bb, sizeof bb));
        return TRUE;
    }
    if (error != ERROR_IO_PENDING)
    {
        log_line("ReadFile handle=%s error=%d", hstr(file, hb, sizeof hb), error);
    }
    errno = error;
    return FALSE;
}

/* Output reports are only logged. */
EXPORT BOOL WriteFile(HANDLE file, const void *buffer, DWORD to_write, DWORD *written, OVERLAPPED *overlapped)
{
    char hb[32], bb[256];
    int error = 0;
    pthread_mutex_lock(&table_lock);
    struct handle *h = find_handle(file, KIND_DEVICE);
    if (h == NULL)
    {
        error = ERROR_INVALID_HANDLE;
    }
    else if (!device_alive(h))
    {
        error = ERROR_DEVICE_NOT_CONNECTED;
    }
    pthread_mutex_unlock(&table_lock);
    if (error != 0)
    {
        log_line("WriteFile handle=%s error=%d", hstr(file, hb, sizeof hb), error);
        errno = error;
        return FALSE;
    }
    log_line("WriteFile handle=%s bytes=%s", hstr(file, hb, sizeof hb),
             bytes_str((const BYTE *)buffer, buffer != NULL ? to_write : 0, bb, sizeof bb));
    if (written != NULL)
    {
        *written = to_write;
    }
    if (overlapped != NULL)
    {
        overlapped->Internal = 0;
        overlapped->InternalHigh = to_write;
        pthread_mutex_lock(&table_lock);
        set_event_value(overlapped->hEvent, 1);
        pthread_mutex_unlock(&table_lock);
    }
    return TRUE;
}

/* Cancels the pending read of the handle; it completes with ERROR_OPERATION_ABORTED. */
EXPORT BOOL CancelIo(HANDLE file)
{
    pthread_mutex_lock(&table_lock);
    struct handle *h = find_handle(file, KIND_DEVICE);
    if (h != NULL && h->pending != NULL)
    {
        complete_read(h, STATUS_CANCELLED, 0);
    }
    pthread_mutex_unlock(&table_lock);
    if (h == NULL)
    {
        errno = ERROR_INVALID_HANDLE;
        return FALSE;
    }
    return TRUE;
}

EXPORT BOOL GetOverlappedResult(HANDLE file, OVERLAPPED *overlapped, DWORD *transferred, BOOL wait)
{
    for (;;)
    {
        pthread_mutex_lock(&table_lock);
        progress_reads();
        struct handle *h = find_handle(file, KIND_DEVICE);
        int pending = h != NULL && h->pending == overlapped;
        if (!pending)
        {
            uintptr_t status = overlapped->Internal;
            DWORD count = (DWORD)overlapped->InternalHigh;
            pthread_mutex_unlock(&table_lock);
            if (transferred != NULL)
            {
                *transferred = count;
            }
            if (status == 0)
            {
                return TRUE;
            }
            errno = status == STATUS_PENDING ? ERROR_INVALID_HANDLE : (int)status_to_error(status);
            return FALSE;
        }
        pthread_mutex_unlock(&table_lock);
        if (!wait)
        {
            errno = ERROR_IO_INCOMPLETE;
            return FALSE;
        }
        sleep_ms(5);
    }
}

EXPORT HANDLE CreateEventW(void *security, BOOL manual_reset, BOOL initial_state, const WCHAR *name)
{
    char hb[32];
    (void)security;
    (void)name;
    pthread_mutex_lock(&table_lock);
    struct handle *h = new_handle(KIND_EVENT, BASE_EVENT);
    if (h != NULL)
    {
        h->manual_reset = manual_reset != 0;
        h->signaled = initial_state != 0;
    }
    pthread_mutex_unlock(&table_lock);
    HANDLE result = h != NULL ? (HANDLE)h->value : NULL;
    log_line("CreateEvent manualReset=%d initialState=%d handle=%s", manual_reset != 0, initial_state != 0,
             hstr(result, hb, sizeof hb));
    return result;
}

/* Waits on an event, completing pending device reads meanwhile (polled every 5 ms). */
EXPORT DWORD WaitForSingleObject(HANDLE object, DWORD milliseconds)
{
    uint64_t deadline = now_ms() + milliseconds;
    for (;;)
    {
        pthread_mutex_lock(&table_lock);
        progress_reads();
        struct handle *e = find_handle(object, KIND_EVENT);
        if (e == NULL)
        {
            pthread_mutex_unlock(&table_lock);
            errno = ERROR_INVALID_HANDLE;
            return WAIT_FAILED;
        }
        if (e->signaled)
        {
            if (!e->manual_reset)
            {
                e->signaled = 0;
            }
            pthread_mutex_unlock(&table_lock);
            return WAIT_OBJECT_0;
        }
        pthread_mutex_unlock(&table_lock);
        uint64_t now = now_ms();
        if (milliseconds != INFINITE && now >= deadline)
        {
            return WAIT_TIMEOUT;
        }
        sleep_ms(milliseconds != INFINITE && deadline - now < 5 ? (unsigned)(deadline - now) : 5);
    }
}

EXPORT BOOL CloseHandle(HANDLE object)
{
    char hb[32];
    int found = 0;
    pthread_mutex_lock(&table_lock);
    struct handle *h = find_handle(object, KIND_DEVICE);
    if (h == NULL)
    {
        h = find_handle(object, KIND_EVENT);
    }
    if (h != NULL)
    {
        if (h->kind == KIND_DEVICE)
        {
            if (h->pending != NULL)
            {
                complete_read(h, STATUS_CANCELLED, 0);
            }
            if (h->fd >= 0)
            {
                close(h->fd);
            }
        }
        h->kind = KIND_FREE;
        found = 1;
    }
    pthread_mutex_unlock(&table_lock);
    log_line("CloseHandle handle=%s", hstr(object, hb, sizeof hb));
    if (!found)
    {
        errno = ERROR_INVALID_HANDLE;
    }
    return found;
}

/* ---- hid.dll -------------------------------------------------------------------------- */

EXPORT void HidD_GetHidGuid(GUID *guid)
{
    log_line("HidD_GetHidGuid");
    if (guid != NULL)
    {
        *guid = hid_guid;
    }
}

EXPORT BOOLEAN HidD_GetAttributes(HANDLE device, HIDD_ATTRIBUTES *attributes)
{
    char hb[32];
    int ok;
    pthread_mutex_lock(&table_lock);
    struct handle *h = find_handle(device, KIND_DEVICE);
    ok = h != NULL && device_alive(h) && attributes != NULL;
    pthread_mutex_unlock(&table_lock);
    if (ok)
    {
        attributes->Size = sizeof *attributes;
        attributes->VendorID = DEVICE_VENDOR_ID;
        attributes->ProductID = DEVICE_PRODUCT_ID;
        attributes->VersionNumber = DEVICE_VERSION;
        log_line("HidD_GetAttributes handle=%s vid=0x%04x pid=0x%04x", hstr(device, hb, sizeof hb), DEVICE_VENDOR_ID,
                 DEVICE_PRODUCT_ID);
        return 1;
    }
    log_line("HidD_GetAttributes handle=%s error=%d", hstr(device, hb, sizeof hb), ERROR_INVALID_HANDLE);
    errno = ERROR_INVALID_HANDLE;
    return 0;
}

EXPORT BOOLEAN HidD_GetPreparsedData(HANDLE device, void **preparsed)
{
    char hb[32];
    int ok;
    pthread_mutex_lock(&table_lock);
    struct handle *h = find_handle(device, KIND_DEVICE);
    ok = h != NULL && device_alive(h) && preparsed != NULL;
    pthread_mutex_unlock(&table_lock);
    log_line("HidD_GetPreparsedData handle=%s ok=%d", hstr(device, hb, sizeof hb), ok);
    if (!ok)
    {
        errno = ERROR_INVALID_HANDLE;
        return 0;
    }
    *preparsed = &preparsed_marker;
    return 1;
}

EXPORT BOOLEAN HidD_FreePreparsedData(void *preparsed)
{
    log_line("HidD_FreePreparsedData");
    return preparsed == &preparsed_marker;
}

/* A vendor-defined collection with 8-byte input and output reports. */
EXPORT NTSTATUS HidP_GetCaps(void *preparsed, HIDP_CAPS *caps)
{
    if (preparsed != &preparsed_marker || caps == NULL)
    {
        log_line("HidP_GetCaps status=0x%x", (unsigned)HIDP_STATUS_INVALID_PREPARSED_DATA);
        return HIDP_STATUS_INVALID_PREPARSED_DATA;
    }
    memset(caps, 0, sizeof *caps);
    caps->UsagePage = 0xFF00;
    caps->Usage = 0x01;
    caps->InputReportByteLength = REPORT_LENGTH;
    caps->OutputReportByteLength = REPORT_LENGTH;
    caps->NumberLinkCollectionNodes = 1;
    log_line("HidP_GetCaps input=%d output=%d", REPORT_LENGTH, REPORT_LENGTH);
    return HIDP_STATUS_SUCCESS;
}

/* ---- setupapi.dll --------------------------------------------------------------------- */

/* The set holds the device when the HID interface class is asked for and the device file exists. */
EXPORT HANDLE SetupDiGetClassDevsW(const GUID *class_guid, const WCHAR *enumerator, HWND parent, DWORD flags)
{
    char hb[32];
    struct stat st;
    (void)enumerator;
    (void)parent;
    int present = class_guid != NULL && memcmp(class_guid, &hid_guid, sizeof hid_guid) == 0 &&
                  (flags & DIGCF_DEVICEINTERFACE) != 0 && device_file_stat(&st);
    pthread_mutex_lock(&table_lock);
    struct handle *h = new_handle(KIND_DEVINFO, BASE_DEVINFO);
    if (h != NULL)
    {
        h->present = present;
    }
    pthread_mutex_unlock(&table_lock);
    HANDLE result = h != NULL ? (HANDLE)h->value : INVALID_HANDLE_VALUE;
    log_line("SetupDiGetClassDevs flags=0x%x devices=%d handle=%s", flags, present, hstr(result, hb, sizeof hb));
    return result;
}

/* Index 0 is the device while the set holds it and its file still exists. */
EXPORT BOOL SetupDiEnumDeviceInterfaces(HANDLE set, void *device_info, const GUID *interface_guid, DWORD index,
                                        SP_DEVICE_INTERFACE_DATA *data)
{
    struct stat st;
    int error = 0;
    (void)device_info;
    pthread_mutex_lock(&table_lock);
    struct handle *h = find_handle(set, KIND_DEVINFO);
    int present = h != NULL && h->present;
    pthread_mutex_unlock(&table_lock);
    if (h == NULL)
    {
        error = ERROR_INVALID_HANDLE;
    }
    else if (data == NULL || data->cbSize != sizeof *data)
    {
        error = ERROR_INVALID_USER_BUFFER;
    }
    else if (index != 0 || !present || interface_guid == NULL ||
             memcmp(interface_guid, &hid_guid, sizeof hid_guid) != 0 || !device_file_stat(&st))
    {
        error = ERROR_NO_MORE_ITEMS;
    }
    log_line("SetupDiEnumDeviceInterfaces index=%u found=%d", index, error == 0);
    if (error != 0)
    {
        errno = error;
        return FALSE;
    }
    data->InterfaceClassGuid = hid_guid;
    data->Flags = SPINT_ACTIVE;
    data->Reserved = 0;
    return TRUE;
}

/*
 * SP_DEVICE_INTERFACE_DETAIL_DATA_W: a DWORD cbSize (8 on 64-bit, 6 on 32-bit, as Windows checks)
 * followed by the UTF-16 path at offset 4. Without a big enough buffer it gives the size needed
 * and fails with ERROR_INSUFFICIENT_BUFFER.
 */
EXPORT BOOL SetupDiGetDeviceInterfaceDetailW(HANDLE set, SP_DEVICE_INTERFACE_DATA *data, void *detail,
                                             DWORD detail_size, DWORD *required_size, void *device_info)
{
    const char *path = get_device_path();
    DWORD needed = 4 + 2 * (DWORD)(strlen(path) + 1);
    int error = 0;
    (void)device_info;
    pthread_mutex_lock(&table_lock);
    struct handle *h = find_handle(set, KIND_DEVINFO);
    pthread_mutex_unlock(&table_lock);
    if (required_size != NULL)
    {
        *required_size = needed;
    }
    if (h == NULL)
    {
        error = ERROR_INVALID_HANDLE;
    }
    else if (data == NULL || data->cbSize != sizeof *data)
    {
        error = ERROR_INVALID_USER_BUFFER;
    }
    else if (detail == NULL || detail_size < needed)
    {
        error = ERROR_INSUFFICIENT_BUFFER;
    }
    else if (*(DWORD *)detail != (sizeof(void *) == 8 ? 8u : 6u))
    {
        error = ERROR_INVALID_USER_BUFFER;
    }
    if (error != 0)
    {
        log_line("SetupDiGetDeviceInterfaceDetail size=%u required=%u error=%d", detail_size, needed, error);
        errno = error;
        return FALSE;
    }
    WCHAR *out = (WCHAR *)((BYTE *)detail + 4);
    size_t i = 0;
    for (; path[i] != '\0'; i++)
    {
        out[i] = (WCHAR)(unsigned char)path[i];
    }
    out[i] = 0;
    log_line("SetupDiGetDeviceInterfaceDetail path=%s", path);
    return TRUE;
}

EXPORT BOOL SetupDiDestroyDeviceInfoList(HANDLE set)
{
    return free_handle(set, KIND_DEVINFO, "SetupDiDestroyDeviceInfoList handle");
}
