/* Stand-in for the Windows DLLs kernel32, user32, gdi32 and shell32 on Linux: only the functions that the
 * project's own [DllImport]s (002_raltaLia/src/Borland/Vcl/Units) are called for. The build compiles this file
 * into one shared object and copies it to the output under each DLL name (stubs/win32/win32.targets).
 * Real work where it can be done (atom table, MulDiv, rectangles, text measuring with fixed metrics);
 * a plain stand-in for the OS UI: no window exists and nothing is drawn, opened or launched; dialogs keep
 * their item texts here, and the shell's folder browser is shown to the user by the C# side (StandInSetDialogUI).
 *
 * Strings: on Linux .NET marshals CharSet.Auto and CharSet.Ansi strings alike as UTF-8 (char *), so every
 * string here is UTF-8; counts that the callers pass (DrawText's nCount) are in UTF-16 units as in C#.
 * Handles are 32-bit values (the imports declare them uint/int). */
#define _GNU_SOURCE /* dladdr */
#include <dlfcn.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { int32_t x, y; } POINT;

/* Fixed, deterministic text metrics shared with the C# canvas stand-in (stubs/Borland): every character
 * (UTF-16 unit) is CHAR_WIDTH pixels wide, every line LINE_HEIGHT pixels high; DT_EXPANDTABS stops every
 * TAB_CHARS characters as Windows's default tab stop does. */
#define CHAR_WIDTH 8
#define LINE_HEIGHT 16
#define TAB_CHARS 8

/* Fixed screen of the stand-in (GetSystemMetrics): 1024 x 768, system icons 32 x 32. */
#define SCREEN_WIDTH 1024
#define SCREEN_HEIGHT 768
#define ICON_SIZE 32

/* Plain stand-in handles (non-zero, never windows that exist). */
#define DESKTOP_WINDOW 0x00010010u
#define SCREEN_DC 0x01000001u

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* Decodes UTF-8 into code points, taking at most max_units UTF-16 units (max_units < 0: up to the NUL). */
static uint32_t *decode(const char *s, int max_units, int *n)
{
    const unsigned char *p = (const unsigned char *)(s ? s : "");
    uint32_t *cp = malloc((strlen((const char *)p) + 1) * sizeof *cp);
    int units = 0, k = 0;
    while (*p && (max_units < 0 || units < max_units)) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (c >= 0x80 && c < 0xC0) c = 0xFFFD;
        else if (more) c &= 0x3F >> more;
        for (; more && (*p & 0xC0) == 0x80; more--) c = c << 6 | (*p++ & 0x3F);
        if (more) c = 0xFFFD;
        units += c > 0xFFFF ? 2 : 1;
        cp[k++] = c;
    }
    *n = k;
    return cp;
}

/* ---- kernel32 ---- */

/* Global atom table of this process: string atoms 0xC000..0xFFFF, reference counted, names compared
 * case-insensitively (ASCII letters), at most 255 characters. Integer atoms ("#123") are not supported. */
#define ATOM_FIRST 0xC000
#define ATOM_SLOTS 0x4000
static struct { char *name; int refs; } atoms[ATOM_SLOTS];

static int same_name(const char *a, const char *b)
{
    for (; *a && *b; a++, b++) {
        int x = *a >= 'a' && *a <= 'z' ? *a - 32 : *a, y = *b >= 'a' && *b <= 'z' ? *b - 32 : *b;
        if (x != y) return 0;
    }
    return *a == *b;
}

static int find_atom(const char *name)
{
    for (int i = 0; i < ATOM_SLOTS; i++)
        if (atoms[i].refs && same_name(atoms[i].name, name)) return i;
    return -1;
}

static int valid_name(const char *name)
{
    int n;
    if (!name || !*name) return 0;
    free(decode(name, 256, &n));
    return n <= 255;
}

uint16_t GlobalAddAtom(const char *name)
{
    int i, result = 0;
    if (!valid_name(name)) return 0;
    pthread_mutex_lock(&lock);
    if ((i = find_atom(name)) < 0)
        for (i = 0; i < ATOM_SLOTS && atoms[i].refs; i++) ;
    if (i < ATOM_SLOTS) {
        if (!atoms[i].refs) atoms[i].name = strdup(name);
        atoms[i].refs++;
        result = ATOM_FIRST + i;
    }
    pthread_mutex_unlock(&lock);
    return (uint16_t)result;
}

uint16_t GlobalFindAtom(const char *name)
{
    int i;
    if (!valid_name(name)) return 0;
    pthread_mutex_lock(&lock);
    i = find_atom(name);
    pthread_mutex_unlock(&lock);
    return (uint16_t)(i < 0 ? 0 : ATOM_FIRST + i);
}

/* Returns 0 on success, the atom itself when it is not in the table. */
uint16_t GlobalDeleteAtom(uint16_t atom)
{
    int i = atom - ATOM_FIRST, result = atom;
    if (atom < ATOM_FIRST) return 0; /* integer atoms: nothing to delete */
    pthread_mutex_lock(&lock);
    if (atoms[i].refs) {
        if (--atoms[i].refs == 0) { free(atoms[i].name); atoms[i].name = NULL; }
        result = 0;
    }
    pthread_mutex_unlock(&lock);
    return (uint16_t)result;
}

/* number * numerator / denominator through 64 bits, rounded half away from zero; -1 on a zero denominator
 * or when the result does not fit in 32 bits. */
int32_t MulDiv(int32_t number, int32_t numerator, int32_t denominator)
{
    int64_t p = (int64_t)number * numerator, q, r;
    if (denominator == 0) return -1;
    q = p / denominator;
    r = p % denominator;
    if (2 * llabs(r) >= llabs((int64_t)denominator)) q += (p < 0) == (denominator < 0) ? 1 : -1;
    return q > INT32_MAX || q < INT32_MIN ? -1 : (int32_t)q;
}

/* Global memory: blocks allocated by handle (1..MEM_SLOTS); GlobalLock gives the block's address. */
#define MEM_SLOTS 256
static void *memory[MEM_SLOTS];

uint32_t GlobalAlloc(uint32_t flags, size_t bytes)
{
    uint32_t h = 0;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MEM_SLOTS; i++)
        if (!memory[i]) { memory[i] = calloc(1, bytes ? bytes : 1); h = i + 1; break; }
    pthread_mutex_unlock(&lock);
    return h;
}

static void *global_memory(uint32_t h)
{
    void *p;
    pthread_mutex_lock(&lock);
    p = h >= 1 && h <= MEM_SLOTS ? memory[h - 1] : NULL;
    pthread_mutex_unlock(&lock);
    return p;
}

void *GlobalLock(uint32_t h) { return global_memory(h); }
int32_t GlobalUnlock(uint32_t h) { return 0; }

/* Returns 0 on success, the handle when it is not allocated. */
uint32_t GlobalFree(uint32_t h)
{
    uint32_t result = h;
    pthread_mutex_lock(&lock);
    if (h >= 1 && h <= MEM_SLOTS && memory[h - 1]) { free(memory[h - 1]); memory[h - 1] = NULL; result = 0; }
    pthread_mutex_unlock(&lock);
    return result;
}

/* ---- user32 ---- */

#define DT_WORDBREAK 0x10
#define DT_SINGLELINE 0x20
#define DT_EXPANDTABS 0x40
#define DT_CALCRECT 0x400
#define DT_NOPREFIX 0x800

static int is_space(uint32_t c) { return c == ' ' || c == '\t'; }

/* Lays the text out with the fixed metrics: lines end at CR, LF or CR LF (not with DT_SINGLELINE); with
 * DT_WORDBREAK a line breaks after the last space that keeps it within limit pixels (the spaces at the
 * break are dropped; a word wider than limit stays whole, as in Windows). Returns the number of lines and
 * the widest line's width. */
static int layout(const uint32_t *cp, int n, unsigned fmt, int limit, int *widest)
{
    int lines = 0, pos = 0, tab = TAB_CHARS * CHAR_WIDTH;
    *widest = 0;
    if (n == 0) return 0;
    for (;;) {
        int end = pos, s = pos;
        while (end < n && ((fmt & DT_SINGLELINE) || (cp[end] != '\r' && cp[end] != '\n'))) end++;
        do {
            int x = 0, j, brk = -1, next = 0, w;
            for (j = s; j < end; j++) {
                if ((fmt & DT_WORDBREAK) && is_space(cp[j])) {
                    if (j == s || !is_space(cp[j - 1])) brk = x;
                    next = j + 1;
                }
                x += cp[j] == '\t' && (fmt & DT_EXPANDTABS) ? tab - x % tab : (cp[j] > 0xFFFF ? 2 : 1) * CHAR_WIDTH;
                if ((fmt & DT_WORDBREAK) && x > limit && !is_space(cp[j]) && brk >= 0) break;
            }
            if (j < end) { w = brk; s = next; } else { w = x; s = end; }
            if (w > *widest) *widest = w;
            lines++;
        } while (s < end);
        if (end >= n) return lines;
        pos = end + (cp[end] == '\r' && end + 1 < n && cp[end + 1] == '\n' ? 2 : 1);
    }
}

/* Draws nothing. Measures the text (nCount UTF-16 units, -1 = up to the NUL); without DT_NOPREFIX "&&"
 * counts as one '&' and a single '&' (the accelerator mark) takes no room. With DT_CALCRECT the rectangle
 * becomes left/top + the widest line and the height of all lines. Returns the text's height. */
int32_t DrawText(uint32_t dc, const char *text, int32_t count, RECT *rect, uint32_t fmt)
{
    int n, k = 0, lines, widest;
    uint32_t *cp = decode(text, count, &n);
    for (int i = 0; i < n; i++) {
        if (!(fmt & DT_NOPREFIX) && cp[i] == '&' && ++i >= n) break;
        cp[k++] = cp[i];
    }
    lines = layout(cp, k, fmt, rect->right - rect->left, &widest);
    free(cp);
    if (fmt & DT_CALCRECT) {
        rect->right = rect->left + widest;
        rect->bottom = rect->top + lines * LINE_HEIGHT;
    }
    return lines * LINE_HEIGHT;
}

int32_t SetRect(RECT *r, int32_t left, int32_t top, int32_t right, int32_t bottom)
{
    r->left = left; r->top = top; r->right = right; r->bottom = bottom;
    return 1;
}

int32_t InflateRect(RECT *r, int32_t dx, int32_t dy)
{
    r->left -= dx; r->top -= dy; r->right += dx; r->bottom += dy;
    return 1;
}

int32_t GetSystemMetrics(int32_t index)
{
    switch (index) {
    case 0: return SCREEN_WIDTH;  /* SM_CXSCREEN */
    case 1: return SCREEN_HEIGHT; /* SM_CYSCREEN */
    case 11: case 12: return ICON_SIZE; /* SM_CXICON, SM_CYICON */
    default: return 0;
    }
}

/* The cursor rests at the screen's top left corner. */
/* The mouse cursor: where the user (a test, the example) has put it; (0, 0) at start. */
static POINT cursor;
int32_t GetCursorPos(POINT *p) { pthread_mutex_lock(&lock); *p = cursor; pthread_mutex_unlock(&lock); return 1; }
int32_t SetCursorPos(int32_t x, int32_t y) { pthread_mutex_lock(&lock); cursor.x = x; cursor.y = y; pthread_mutex_unlock(&lock); return 1; }

uint32_t GetDesktopWindow(void) { return DESKTOP_WINDOW; }

/* A device context for measuring; nothing is drawn on it. */
uint32_t GetDC(uint32_t wnd) { return SCREEN_DC; }
int32_t ReleaseDC(uint32_t wnd, uint32_t dc) { return dc == SCREEN_DC; }

/* The system icons IDI_APPLICATION..IDI_SHIELD (hInstance 0) have stand-in handles; there are no other
 * icon resources. */
uint32_t LoadIcon(int32_t instance, int32_t id)
{
    return instance == 0 && id >= 32512 && id <= 32518 ? 0x00020000u + (uint32_t)id : 0;
}

/* The active window is remembered as set; none is active at the start. */
static uint32_t active_window;

uint32_t GetActiveWindow(void) { return active_window; }

uint32_t SetActiveWindow(uint32_t wnd)
{
    pthread_mutex_lock(&lock);
    uint32_t previous = active_window;
    active_window = wnd;
    pthread_mutex_unlock(&lock);
    return previous;
}

/* One window at a time may be locked; 0 unlocks. */
static uint32_t locked_window;

int32_t LockWindowUpdate(uint32_t wnd)
{
    int32_t ok = 1;
    pthread_mutex_lock(&lock);
    if (wnd && locked_window) ok = 0;
    else locked_window = wnd;
    pthread_mutex_unlock(&lock);
    return ok;
}

/* Returns whether the window was visible before: stand-in windows never are. */
int32_t ShowWindow(uint32_t wnd, int32_t cmd) { return 0; }

/* Texts of the stand-in's dialogs: one per dialog handle and item id, id 0 being the dialog's own caption.
 * The C# stand-in's dialogs (stubs/Borland) put their controls' texts here before they show and read them
 * back after, so that what a program sets with SetDlgItemText shows on the dialog. */
#define MAX_ITEMS 1024
static struct { uint32_t dlg; int32_t id; char *text; } items[MAX_ITEMS];

static int find_item(uint32_t dlg, int32_t id)
{
    for (int i = 0; i < MAX_ITEMS; i++)
        if (items[i].text && items[i].dlg == dlg && items[i].id == id) return i;
    return -1;
}

static int set_item(uint32_t dlg, int32_t id, const char *text)
{
    int i, ok = 0;
    if (!dlg) return 0;
    pthread_mutex_lock(&lock);
    if ((i = find_item(dlg, id)) < 0)
        for (i = 0; i < MAX_ITEMS && items[i].text; i++) ;
    if (i < MAX_ITEMS) {
        free(items[i].text);
        items[i].dlg = dlg; items[i].id = id; items[i].text = strdup(text ? text : "");
        ok = 1;
    }
    pthread_mutex_unlock(&lock);
    return ok;
}

int32_t SetDlgItemText(uint32_t dlg, int32_t id, const char *text) { return set_item(dlg, id, text); }

/* Copies the item's text (UTF-8, at most max - 1 bytes and a NUL); returns its length, 0 for no such item. */
int32_t GetDlgItemText(uint32_t dlg, int32_t id, char *buffer, int32_t max)
{
    int i, n = 0;
    if (!buffer || max <= 0) return 0;
    pthread_mutex_lock(&lock);
    if ((i = find_item(dlg, id)) >= 0) {
        n = (int)strlen(items[i].text);
        if (n > max - 1) n = max - 1;
        memcpy(buffer, items[i].text, n);
    }
    pthread_mutex_unlock(&lock);
    buffer[n] = 0;
    return n;
}

/* Fonts are not kept: the message is accepted. */
int32_t SendDlgItemMessage(uint32_t dlg, int32_t id, uint32_t msg, int32_t wparam, int32_t lparam) { return 0; }

#define WM_SETTEXT 12
#define BFFM_SETSELECTIONA 1126
#define BFFM_SETSELECTIONW 1127
#define BFF_EDIT 14148 /* the folder browser's edit box: its text is the selection */

/* The text messages the callers send: WM_SETTEXT sets a dialog's caption, BFFM_SETSELECTION (wparam 1: a
 * path) the folder browser's selection. Other messages go nowhere. */
intptr_t SendMessage(uint32_t wnd, uint32_t msg, intptr_t wparam, intptr_t lparam)
{
    const char *text = (const char *)lparam;
    if (msg == WM_SETTEXT) return set_item(wnd, 0, text);
    if ((msg == BFFM_SETSELECTIONA || msg == BFFM_SETSELECTIONW) && wparam) return set_item(wnd, BFF_EDIT, text);
    return 0;
}

/* Ends a dialog: its texts are dropped. */
int32_t EndDialog(uint32_t dlg, intptr_t result)
{
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_ITEMS; i++)
        if (items[i].text && items[i].dlg == dlg) { free(items[i].text); items[i].text = NULL; }
    pthread_mutex_unlock(&lock);
    return 1;
}

/* Dialog handles of the stand-in: distinct, never 0. */
static uint32_t next_dialog = 0x00050000u;

uint32_t StandInNewDialog(void)
{
    pthread_mutex_lock(&lock);
    uint32_t dlg = ++next_dialog;
    pthread_mutex_unlock(&lock);
    return dlg;
}

/* The stand-in's own entry: the C# side (stubs/Borland, the screen) registers how a native dialog is shown
 * to the user: as a form, by the modal rule. It gets the dialog's handle and returns 1 for OK. */
typedef int32_t (*dialog_ui)(uint32_t dlg);
static dialog_ui show_dialog;

void StandInSetDialogUI(dialog_ui ui) { show_dialog = ui; }

/* The native clipboard is an empty stand-in: it can be opened by one window at a time and lists no format. */
static int clipboard_open;
static uint32_t clipboard_owner;

int32_t OpenClipboard(uint32_t owner)
{
    int32_t ok = 1;
    pthread_mutex_lock(&lock);
    if (clipboard_open && clipboard_owner != owner) ok = 0;
    else { clipboard_open = 1; clipboard_owner = owner; }
    pthread_mutex_unlock(&lock);
    return ok;
}

int32_t CloseClipboard(void)
{
    pthread_mutex_lock(&lock);
    int32_t ok = clipboard_open;
    clipboard_open = 0;
    pthread_mutex_unlock(&lock);
    return ok;
}

uint32_t EnumClipboardFormats(uint32_t format) { return 0; }

/* There is no help viewer: the request is accepted and nothing is shown. */
int32_t WinHelp(uint32_t wnd, const char *file, uint32_t command, uint32_t data) { return 1; }

/* ---- shell32 ---- */

/* Nothing is launched: returns SE_ERR_NOASSOC (31, "no application is associated"), a failure value
 * (<= 32), since nothing was opened. The callers (the shareware prompt) ignore the result. */
int32_t ShellExecute(uint32_t wnd, const char *operation, const char *file, const char *parameters,
                     const char *directory, int32_t show)
{
    return 31;
}

void DragAcceptFiles(uint32_t wnd, int32_t accept) { }

/* A drop handle is global memory holding DROPFILES (offset of the names, drop point, flags) and the file
 * names, each ended by NUL, the list by a second NUL: UTF-8 names (fWide 0) or UTF-16 (fWide 1). With index
 * 0xFFFFFFFF the count of names; with no buffer the length of the name; else the name copied, cut to size - 1. */
typedef struct { uint32_t pFiles; POINT pt; int32_t fNC, fWide; } DROPFILES;

/* The program loads each DLL name as its own copy of this library, so shell32 reaches the global memory of
 * kernel32 (the copy beside it, which the program loaded) as Windows's shell32 calls kernel32. */
static void *kernel32(const char *name)
{
    Dl_info info;
    char path[4096], *slash;
    void *k;
    if (!dladdr((void *)kernel32, &info) || !info.dli_fname || strlen(info.dli_fname) >= sizeof path - 16) return NULL;
    strcpy(path, info.dli_fname);
    slash = strrchr(path, '/');
    strcpy(slash ? slash + 1 : path, "kernel32.dll");
    k = dlopen(path, RTLD_NOW);
    return k ? dlsym(k, name) : NULL;
}

uint32_t DragQueryFile(int32_t drop, uint32_t index, char *buffer, uint32_t size)
{
    void *(*lock)(uint32_t) = (void *(*)(uint32_t))kernel32("GlobalLock");
    const DROPFILES *df = lock ? lock((uint32_t)drop) : NULL;
    uint32_t n = 0, len;
    const char *p;
    if (!df) return 0;
    for (p = (const char *)df + df->pFiles; *p; p += strlen(p) + 1, n++)
        if (n == index) {
            len = (uint32_t)strlen(p);
            if (!buffer) return len;
            if (size == 0) return 0;
            if (len > size - 1) len = size - 1;
            memcpy(buffer, p, len);
            buffer[len] = 0;
            return len;
        }
    return index == 0xFFFFFFFFu ? n : 0;
}

void DragFinish(int32_t drop)
{
    uint32_t (*global_free)(uint32_t) = (uint32_t (*)(uint32_t))kernel32("GlobalFree");
    if (global_free) global_free((uint32_t)drop);
}

/* The shell's folder browser. A PIDL of the stand-in is a block "PIDL" + the folder's path (UTF-8); the
 * desktop's path is empty. Nothing frees PIDLs: the shell allocator (IMalloc, a COM interface) cannot be
 * reached from .NET on this platform. */
#define MAX_PATH 260
#define CSIDL_DESKTOP 0
#define BFFM_INITIALIZED 1

typedef int32_t (*BFFCALLBACK)(uint32_t wnd, uint32_t msg, intptr_t lparam, intptr_t data);
typedef struct {
    uint32_t hwndOwner;
    void *pidlRoot;
    char *pszDisplayName;
    const char *lpszTitle;
    uint32_t ulFlags;
    BFFCALLBACK lpfn;
    intptr_t lParam;
    int32_t iImage;
} BROWSEINFO;

static void *make_pidl(const char *path)
{
    char *p = malloc(4 + strlen(path) + 1);
    memcpy(p, "PIDL", 4);
    strcpy(p + 4, path);
    return p;
}

static const char *pidl_path(const void *pidl)
{
    return pidl && memcmp(pidl, "PIDL", 4) == 0 ? (const char *)pidl + 4 : NULL;
}

/* Only the desktop (the root of the tree) is known; other special folders do not exist here (E_FAIL). */
int32_t SHGetSpecialFolderLocation(uint32_t owner, int32_t folder, void **pidl)
{
    *pidl = folder == CSIDL_DESKTOP ? make_pidl("") : NULL;
    return *pidl ? 0 : (int32_t)0x80004005;
}

/* Copies the folder's path (at most MAX_PATH - 1 bytes); false for a PIDL without a path (the desktop). */
int32_t SHGetPathFromIDList(const void *pidl, char *path)
{
    const char *p = pidl_path(pidl);
    if (!path) return 0;
    path[0] = 0;
    if (!p || !*p) return 0;
    strncat(path, p, MAX_PATH - 1);
    return 1;
}

/* Shows the folder browser: its texts are set (caption, the title, the buttons OK, Cancel and New Folder, the
 * label "Folder:" and the edit box holding the selection), the caller's callback gets BFFM_INITIALIZED, then
 * the user answers through the registered dialog UI. On OK, the PIDL of the folder in the edit box (none when
 * it is empty), its name in pszDisplayName; else 0. */
/* The four DLL names are copies of this library, each with data of its own: dialogs and their texts are
 * user32's. The shell's copy reaches them through user32.dll, the copy beside it. */
static void *from_user32(const char *name)
{
    static void *lib;
    if (!lib) {
        Dl_info info;
        char path[4096], *slash;
        if (!dladdr((void *)from_user32, &info) || strlen(info.dli_fname) >= sizeof path - 16) return NULL;
        strcpy(path, info.dli_fname);
        slash = strrchr(path, '/');
        strcpy(slash ? slash + 1 : path, "user32.dll");
        lib = dlopen(path, RTLD_LAZY);
    }
    return lib ? dlsym(lib, name) : NULL;
}

void *SHBrowseForFolder(BROWSEINFO *bi)
{
    uint32_t (*new_dialog)(void) = (uint32_t (*)(void))from_user32("StandInNewDialog");
    int32_t (*set)(uint32_t, int32_t, const char *) = (int32_t (*)(uint32_t, int32_t, const char *))from_user32("SetDlgItemText");
    int32_t (*get)(uint32_t, int32_t, char *, int32_t) = (int32_t (*)(uint32_t, int32_t, char *, int32_t))from_user32("GetDlgItemText");
    int32_t (*end)(uint32_t, intptr_t) = (int32_t (*)(uint32_t, intptr_t))from_user32("EndDialog");
    uint32_t dlg;
    char path[MAX_PATH];
    void *pidl = NULL;
    if (!new_dialog || !set || !get || !end) return NULL;
    dlg = new_dialog();
    set(dlg, 0, "Browse for Folder");
    set(dlg, 14146, bi->lpszTitle ? bi->lpszTitle : "");
    set(dlg, 1, "OK");
    set(dlg, 2, "Cancel");
    set(dlg, 14150, "Make New Folder");
    set(dlg, 14152, "Folder:");
    set(dlg, BFF_EDIT, "");
    if (bi->lpfn) bi->lpfn(dlg, BFFM_INITIALIZED, 0, bi->lParam);
    if (show_dialog && show_dialog(dlg) == 1 && get(dlg, BFF_EDIT, path, MAX_PATH) > 0) {
        const char *name = strrchr(path, '/');
        pidl = make_pidl(path);
        if (bi->pszDisplayName) {
            bi->pszDisplayName[0] = 0;
            strncat(bi->pszDisplayName, name && name[1] ? name + 1 : path, MAX_PATH - 1);
        }
    }
    end(dlg, pidl != NULL);
    return pidl;
}
