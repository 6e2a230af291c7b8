/*
 * Stand-in for the Windows shell library (shell32.dll), built as libshell32.so beside the exe.
 * It holds only what Controls/ShellAPI.cs declares and the program calls, and serves the file
 * system with "/" as the desktop root.
 *
 * An item ID list is a malloc'd, NUL-terminated path: a child's relative list is its name, an
 * absolute list is its full path, and the desktop's list is empty. Folders and enumerators are
 * COM objects with reference counting, whose vtables follow IShellFolder and IEnumIDList.
 */
#include <dirent.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

typedef int32_t HRESULT;
typedef uint32_t ULONG;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef HRESULT (*Method)();

#define S_OK 0
#define S_FALSE 1
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_FAIL ((HRESULT)0x80004005)

#define SHCONTF_FOLDERS 0x20
#define SHCONTF_NONFOLDERS 0x40
#define SHCONTF_INCLUDEHIDDEN 0x80
#define SFGAO_FOLDER 0x20000000u
#define SFGAO_HASSUBFOLDER 0x80000000u
#define SHGFI_PIDL 0x8
#define SHGFI_DISPLAYNAME 0x200
#define SHGFI_SYSICONINDEX 0x4000
#define FOLDER_ICON 3
#define FILE_ICON 0

static const GUID IID_IUnknown = {0x00000000, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IShellFolder = {0x000214E6, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IEnumIDList = {0x000214F2, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};

typedef struct {
    const Method *vtbl;
    ULONG refs;
    const GUID *iid;
    char *path;     /* a folder's full path */
    char **names;   /* an enumerator's children */
    int count, next;
} Object;

typedef struct {
    void *hIcon;
    int iIcon;
    uint32_t dwAttributes;
    char szDisplayName[260];
    char szTypeName[80];
} SHFILEINFOA;

static int is_dir(const char *path)
{
    struct stat st;
    return stat(path, &st) == 0 && S_ISDIR(st.st_mode);
}

/* The path a list names, relative to a folder: absolute lists stand alone. */
static char *resolve(const char *folder, const char *pidl)
{
    if (pidl == NULL || pidl[0] == '\0')
        return strdup(folder[0] ? folder : "/");
    if (pidl[0] == '/')
        return strdup(pidl);
    size_t n = strlen(folder);
    char *path = malloc(n + strlen(pidl) + 2);
    strcpy(path, folder);
    if (n == 0 || folder[n - 1] != '/')
        strcat(path, "/");
    strcat(path, pidl);
    return path;
}

static int compare_names(const void *a, const void *b)
{
    return strcmp(*(char *const *)a, *(char *const *)b);
}

/* The visible children of a folder, sorted; an unreadable folder has none. */
static int list_children(const char *folder, unsigned flags, char ***names, int stop_at_first)
{
    int count = 0, size = 0;
    *names = NULL;
    DIR *dir = opendir(folder);
    if (dir == NULL)
        return 0;
    struct dirent *entry;
    while ((entry = readdir(dir)) != NULL) {
        const char *name = entry->d_name;
        if (strcmp(name, ".") == 0 || strcmp(name, "..") == 0)
            continue;
        if (name[0] == '.' && !(flags & SHCONTF_INCLUDEHIDDEN))
            continue;
        char *path = resolve(folder, name);
        int folder_child = is_dir(path);
        free(path);
        if (!(flags & (folder_child ? SHCONTF_FOLDERS : SHCONTF_NONFOLDERS)))
            continue;
        if (count == size) {
            size = size ? size * 2 : 16;
            *names = realloc(*names, size * sizeof(char *));
        }
        (*names)[count++] = strdup(name);
        if (stop_at_first)
            break;
    }
    closedir(dir);
    qsort(*names, count, sizeof(char *), compare_names);
    return count;
}

static void free_names(char **names, int count)
{
    for (int i = 0; i < count; i++)
        free(names[i]);
    free(names);
}

static const Method folder_vtbl[13];
static const Method enum_vtbl[7];

static Object *new_object(const Method *vtbl, const GUID *iid)
{
    Object *obj = calloc(1, sizeof(Object));
    obj->vtbl = vtbl;
    obj->refs = 1;
    obj->iid = iid;
    return obj;
}

static HRESULT QueryInterface(Object *self, const GUID *riid, void **ppv)
{
    if (memcmp(riid, &IID_IUnknown, sizeof(GUID)) == 0 || memcmp(riid, self->iid, sizeof(GUID)) == 0) {
        self->refs++;
        *ppv = self;
        return S_OK;
    }
    *ppv = NULL;
    return E_NOINTERFACE;
}

static ULONG AddRef(Object *self)
{
    return ++self->refs;
}

static ULONG Release(Object *self)
{
    ULONG refs = --self->refs;
    if (refs == 0) {
        free(self->path);
        free_names(self->names, self->count);
        free(self);
    }
    return refs;
}

static HRESULT NotImplemented()
{
    return E_NOTIMPL;
}

static Object *new_folder(char *path)
{
    Object *folder = new_object(folder_vtbl, &IID_IShellFolder);
    folder->path = path;
    return folder;
}

/* IShellFolder::EnumObjects */
static HRESULT EnumObjects(Object *self, void *hwnd, unsigned flags, Object **ppenum)
{
    Object *en = new_object(enum_vtbl, &IID_IEnumIDList);
    en->count = list_children(self->path, flags, &en->names, 0);
    *ppenum = en;
    return S_OK;
}

/* IShellFolder::BindToObject */
static HRESULT BindToObject(Object *self, const char *pidl, void *pbc, const GUID *riid, Object **ppv)
{
    char *path = resolve(self->path, pidl);
    if (!is_dir(path)) {
        free(path);
        *ppv = NULL;
        return E_FAIL;
    }
    *ppv = new_folder(path);
    return S_OK;
}

/* IShellFolder::GetAttributesOf, for the first item of the array. */
static HRESULT GetAttributesOf(Object *self, unsigned cidl, const char **apidl, ULONG *rgfInOut)
{
    char *path = resolve(self->path, cidl > 0 ? apidl[0] : NULL);
    ULONG attributes = 0;
    if (is_dir(path)) {
        char **names;
        int count = list_children(path, SHCONTF_FOLDERS, &names, 1);
        free_names(names, count);
        attributes = SFGAO_FOLDER | (count > 0 ? SFGAO_HASSUBFOLDER : 0);
    }
    free(path);
    *rgfInOut = attributes;
    return S_OK;
}

/* IEnumIDList::Next */
static HRESULT Next(Object *self, ULONG celt, char **rgelt, ULONG *pceltFetched)
{
    ULONG fetched = 0;
    while (fetched < celt && self->next < self->count)
        rgelt[fetched++] = strdup(self->names[self->next++]);
    if (fetched < celt)
        rgelt[fetched] = NULL;
    if (pceltFetched != NULL)
        *pceltFetched = fetched;
    return fetched == celt ? S_OK : S_FALSE;
}

/* IEnumIDList::Reset */
static HRESULT Reset(Object *self)
{
    self->next = 0;
    return S_OK;
}

static const Method folder_vtbl[13] = {
    (Method)QueryInterface, (Method)AddRef, (Method)Release,
    NotImplemented,            /* ParseDisplayName */
    (Method)EnumObjects,
    (Method)BindToObject,
    NotImplemented,            /* BindToStorage */
    NotImplemented,            /* CompareIDs */
    NotImplemented,            /* CreateViewObject */
    (Method)GetAttributesOf,
    NotImplemented,            /* GetUIObjectOf */
    NotImplemented,            /* GetDisplayNameOf */
    NotImplemented             /* SetNameOf */
};

static const Method enum_vtbl[7] = {
    (Method)QueryInterface, (Method)AddRef, (Method)Release,
    (Method)Next,
    NotImplemented,            /* Skip */
    (Method)Reset,
    NotImplemented             /* Clone */
};

HRESULT SHGetDesktopFolder(Object **ppshf)
{
    *ppshf = new_folder(strdup("/"));
    return S_OK;
}

HRESULT SHGetSpecialFolderLocation(void *hwnd, int csidl, char **ppidl)
{
    if (csidl != 0) /* CSIDL_DESKTOP only */
        return E_NOTIMPL;
    *ppidl = strdup("");
    return S_OK;
}

char *ILCombine(const char *pidl1, const char *pidl2)
{
    return pidl1[0] ? resolve(pidl1, pidl2) : resolve("/", pidl2);
}

int SHGetPathFromIDList(const char *pidl, char *pszPath)
{
    char *path = resolve("/", pidl);
    strncpy(pszPath, path, 255);
    pszPath[255] = '\0';
    free(path);
    return 1;
}

/*
 * Each folder gets its own name, but a child of the root gets its full path, as a drive shows
 * its letter. The return value stands for the system image list.
 */
intptr_t SHGetFileInfo(const char *pidl, uint32_t attributes, SHFILEINFOA *psfi, unsigned cb, unsigned flags)
{
    memset(psfi, 0, sizeof(SHFILEINFOA));
    if (flags & SHGFI_PIDL) {
        char *path = resolve("/", pidl);
        const char *name = strrchr(path, '/');
        if (name == path)
            name = path;        /* the root and its children */
        else
            name++;
        if (flags & SHGFI_DISPLAYNAME)
            strncpy(psfi->szDisplayName, name, sizeof(psfi->szDisplayName) - 1);
        psfi->iIcon = is_dir(path) ? FOLDER_ICON : FILE_ICON;
        free(path);
    }
    return (flags & SHGFI_SYSICONINDEX) ? 1 : 0;
}
