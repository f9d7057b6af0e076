/*
 * Stand-in for the Windows API that parts 005 and 009 import, which Windows, their host, provides
 * and Mono does not: the registry functions of advapi32.dll, the critical policy sections of
 * userenv.dll and GetDesktopWindow of user32.dll.
 *
 * The registry is this process's own, in memory: keys under the predefined HKEY_LOCAL_MACHINE
 * handle, their names compared without case, values kept with their type and bytes. Mono passes
 * the strings of these imports as UTF-16 to the functions with the W suffix. One lock makes every
 * call safe from several threads at once.
 *
 * RegNotifyChangeKeyValue accepts the registration and returns 0, but it cannot set a Mono wait
 * handle, so a settings object here never hears of a change by itself: it refreshes through
 * RereadSettings.
 *
 * The build compiles this file into libadvapi32.so; libAdvapi32.so, libuserenv.so and
 * libuser32.so are empty libraries that need it, so every import reaches this one registry.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t WCHAR;
typedef int32_t LONG;
typedef uint32_t DWORD;
typedef intptr_t HKEY;

#define ERROR_SUCCESS 0
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_MORE_DATA 234
#define ERROR_KEY_DELETED 1018
#define REG_CREATED_NEW_KEY 1
#define REG_OPENED_EXISTING_KEY 2

/* The predefined handle, sign-extended as a 64-bit process sees it. */
#define HKEY_LOCAL_MACHINE ((HKEY)(int32_t)0x80000002)
/* Opened keys get handles from here on, four apart, so none is 0 or -1. */
#define FIRST_HANDLE 0x1000

struct value
{
    WCHAR *name;
    DWORD type;
    uint8_t *data;
    DWORD size;
    struct value *next;
};

struct key
{
    WCHAR *name;
    struct key *parent;
    struct key *children;
    struct key *next;
    struct value *values;
    int deleted;
};

static const WCHAR no_name[1] = { 0 };
static pthread_mutex_t registry_lock = PTHREAD_MUTEX_INITIALIZER;
static struct key local_machine;
static struct key **handles;
static size_t handle_capacity;

static size_t wide_length(const WCHAR *text)
{
    size_t length = 0;
    while (text && text[length])
    {
        length++;
    }
    return length;
}

static WCHAR *wide_copy(const WCHAR *text, size_t length)
{
    WCHAR *copy = malloc((length + 1) * sizeof(WCHAR));
    memcpy(copy, text, length * sizeof(WCHAR));
    copy[length] = 0;
    return copy;
}

static WCHAR fold(WCHAR c)
{
    return (c >= 'A' && c <= 'Z') ? (WCHAR)(c - 'A' + 'a') : c;
}

/* Compares a whole stored name with the first length characters of text, without case. */
static int same_name(const WCHAR *name, const WCHAR *text, size_t length)
{
    size_t i;
    for (i = 0; i < length; i++)
    {
        if (name[i] == 0 || fold(name[i]) != fold(text[i]))
        {
            return 0;
        }
    }
    return name[length] == 0;
}

static struct key *key_of(HKEY handle)
{
    size_t index;
    if (handle == HKEY_LOCAL_MACHINE)
    {
        return &local_machine;
    }
    if (handle < FIRST_HANDLE || (handle - FIRST_HANDLE) % 4 != 0)
    {
        return NULL;
    }
    index = (size_t)(handle - FIRST_HANDLE) / 4;
    return index < handle_capacity ? handles[index] : NULL;
}

static HKEY open_handle(struct key *key)
{
    size_t index = 0;
    while (index < handle_capacity && handles[index])
    {
        index++;
    }
    if (index == handle_capacity)
    {
        size_t capacity = handle_capacity ? handle_capacity * 2 : 64;
        handles = realloc(handles, capacity * sizeof(struct key *));
        memset(handles + handle_capacity, 0, (capacity - handle_capacity) * sizeof(struct key *));
        handle_capacity = capacity;
    }
    handles[index] = key;
    return FIRST_HANDLE + (HKEY)index * 4;
}

/*
 * Follows a path of names split by backslashes below parent, where empty names are passed over.
 * With create set, missing keys are added and *created tells whether the last one was new.
 */
static struct key *find_key(struct key *parent, const WCHAR *path, int create, int *created)
{
    struct key *current = parent;
    const WCHAR *start = path;
    if (created)
    {
        *created = 0;
    }
    while (start && *start)
    {
        const WCHAR *end = start;
        struct key *child;
        while (*end && *end != '\\')
        {
            end++;
        }
        if (end > start)
        {
            size_t length = (size_t)(end - start);
            for (child = current->children; child && !same_name(child->name, start, length); child = child->next)
            {
            }
            if (!child)
            {
                if (!create)
                {
                    return NULL;
                }
                child = calloc(1, sizeof(struct key));
                child->name = wide_copy(start, length);
                child->parent = current;
                child->next = current->children;
                current->children = child;
                if (created)
                {
                    *created = 1;
                }
            }
            else if (created)
            {
                *created = 0;
            }
            current = child;
        }
        start = *end ? end + 1 : end;
    }
    return current;
}

static struct value **find_value(struct key *key, const WCHAR *name)
{
    struct value **slot;
    if (!name)
    {
        name = no_name;
    }
    for (slot = &key->values; *slot; slot = &(*slot)->next)
    {
        if (same_name((*slot)->name, name, wide_length(name)))
        {
            return slot;
        }
    }
    return slot;
}

/* Looks up a usable key behind a handle, or says why there is none. */
static LONG usable_key(HKEY handle, struct key **key)
{
    *key = key_of(handle);
    if (!*key)
    {
        return ERROR_INVALID_HANDLE;
    }
    return (*key)->deleted ? ERROR_KEY_DELETED : ERROR_SUCCESS;
}

LONG RegOpenKeyExW(HKEY hKey, const WCHAR *subKey, DWORD options, DWORD samDesired, HKEY *result)
{
    struct key *base, *found;
    LONG rv;
    pthread_mutex_lock(&registry_lock);
    *result = 0;
    rv = usable_key(hKey, &base);
    if (rv == ERROR_SUCCESS)
    {
        found = find_key(base, subKey, 0, NULL);
        if (found)
        {
            *result = open_handle(found);
        }
        else
        {
            rv = ERROR_FILE_NOT_FOUND;
        }
    }
    pthread_mutex_unlock(&registry_lock);
    return rv;
}

LONG RegCreateKeyExW(HKEY hKey, const WCHAR *subKey, DWORD reserved, const WCHAR *className, DWORD options,
                     DWORD samDesired, void *securityAttributes, HKEY *result, DWORD *disposition)
{
    struct key *base;
    int created;
    LONG rv;
    pthread_mutex_lock(&registry_lock);
    *result = 0;
    rv = usable_key(hKey, &base);
    if (rv == ERROR_SUCCESS)
    {
        *result = open_handle(find_key(base, subKey, 1, &created));
        if (disposition)
        {
            *disposition = created ? REG_CREATED_NEW_KEY : REG_OPENED_EXISTING_KEY;
        }
    }
    pthread_mutex_unlock(&registry_lock);
    return rv;
}

LONG RegCloseKey(HKEY hKey)
{
    LONG rv = ERROR_SUCCESS;
    pthread_mutex_lock(&registry_lock);
    if (!key_of(hKey))
    {
        rv = ERROR_INVALID_HANDLE;
    }
    else if (hKey != HKEY_LOCAL_MACHINE)
    {
        handles[(hKey - FIRST_HANDLE) / 4] = NULL;
    }
    pthread_mutex_unlock(&registry_lock);
    return rv;
}

/*
 * Without a buffer, tells the value's type and size. With one too small, tells the size and
 * returns ERROR_MORE_DATA.
 */
LONG RegQueryValueExW(HKEY hKey, const WCHAR *valueName, DWORD *reserved, DWORD *type, uint8_t *data, DWORD *dataSize)
{
    struct key *key;
    struct value *value;
    LONG rv;
    pthread_mutex_lock(&registry_lock);
    rv = usable_key(hKey, &key);
    if (rv == ERROR_SUCCESS)
    {
        value = *find_value(key, valueName);
        if (!value)
        {
            rv = ERROR_FILE_NOT_FOUND;
        }
        else
        {
            if (type)
            {
                *type = value->type;
            }
            if (data && dataSize && *dataSize < value->size)
            {
                rv = ERROR_MORE_DATA;
            }
            else if (data && value->size)
            {
                memcpy(data, value->data, value->size);
            }
            if (dataSize)
            {
                *dataSize = value->size;
            }
        }
    }
    pthread_mutex_unlock(&registry_lock);
    return rv;
}

LONG RegSetValueExW(HKEY hKey, const WCHAR *valueName, DWORD reserved, DWORD type, const uint8_t *data, DWORD dataSize)
{
    struct key *key;
    struct value **slot;
    LONG rv;
    pthread_mutex_lock(&registry_lock);
    rv = usable_key(hKey, &key);
    if (rv == ERROR_SUCCESS)
    {
        slot = find_value(key, valueName);
        if (!*slot)
        {
            *slot = calloc(1, sizeof(struct value));
            (*slot)->name = wide_copy(valueName ? valueName : no_name, wide_length(valueName));
        }
        free((*slot)->data);
        (*slot)->type = type;
        (*slot)->size = dataSize;
        (*slot)->data = malloc(dataSize ? dataSize : 1);
        if (dataSize)
        {
            memcpy((*slot)->data, data, dataSize);
        }
    }
    pthread_mutex_unlock(&registry_lock);
    return rv;
}

LONG RegDeleteValueW(HKEY hKey, const WCHAR *valueName)
{
    struct key *key;
    struct value **slot, *value;
    LONG rv;
    pthread_mutex_lock(&registry_lock);
    rv = usable_key(hKey, &key);
    if (rv == ERROR_SUCCESS)
    {
        slot = find_value(key, valueName);
        value = *slot;
        if (!value)
        {
            rv = ERROR_FILE_NOT_FOUND;
        }
        else
        {
            *slot = value->next;
            free(value->name);
            free(value->data);
            free(value);
        }
    }
    pthread_mutex_unlock(&registry_lock);
    return rv;
}

/*
 * A key with subkeys is refused, as Windows does, and so are the keys right under
 * HKEY_LOCAL_MACHINE, which are its hives there. The deleted key stays in memory, marked, so that
 * handles still open on it answer ERROR_KEY_DELETED.
 */
LONG RegDeleteKeyExW(HKEY hKey, const WCHAR *subKey, DWORD samDesired, DWORD reserved)
{
    struct key *base, *key, **link;
    struct value *value;
    LONG rv;
    pthread_mutex_lock(&registry_lock);
    rv = usable_key(hKey, &base);
    if (rv == ERROR_SUCCESS)
    {
        key = find_key(base, subKey, 0, NULL);
        if (!key)
        {
            rv = ERROR_FILE_NOT_FOUND;
        }
        else if (key == &local_machine || key->parent == &local_machine || key->children)
        {
            rv = ERROR_ACCESS_DENIED;
        }
        else
        {
            for (link = &key->parent->children; *link != key; link = &(*link)->next)
            {
            }
            *link = key->next;
            while ((value = key->values))
            {
                key->values = value->next;
                free(value->name);
                free(value->data);
                free(value);
            }
            key->deleted = 1;
        }
    }
    pthread_mutex_unlock(&registry_lock);
    return rv;
}

LONG RegDeleteKeyW(HKEY hKey, const WCHAR *subKey)
{
    return RegDeleteKeyExW(hKey, subKey, 0, 0);
}

/* Counts a key's subkeys and values. The key class is not kept, so none is written. */
LONG RegQueryInfoKeyW(HKEY hKey, WCHAR *className, DWORD *classNameLength, DWORD *reserved, DWORD *subKeys,
                      DWORD *maxSubKeyLength, DWORD *maxClassLength, DWORD *values, DWORD *maxValueNameLength,
                      DWORD *maxValueLength, DWORD *securityDescriptorSize, void *lastWriteTime)
{
    struct key *key, *child;
    struct value *value;
    DWORD keyCount = 0, keyNameMax = 0, valueCount = 0, valueNameMax = 0, valueMax = 0;
    LONG rv;
    pthread_mutex_lock(&registry_lock);
    rv = usable_key(hKey, &key);
    if (rv == ERROR_SUCCESS)
    {
        for (child = key->children; child; child = child->next)
        {
            keyCount++;
            if (wide_length(child->name) > keyNameMax)
            {
                keyNameMax = (DWORD)wide_length(child->name);
            }
        }
        for (value = key->values; value; value = value->next)
        {
            valueCount++;
            if (wide_length(value->name) > valueNameMax)
            {
                valueNameMax = (DWORD)wide_length(value->name);
            }
            if (value->size > valueMax)
            {
                valueMax = value->size;
            }
        }
        if (classNameLength)
        {
            *classNameLength = 0;
        }
        if (subKeys)
        {
            *subKeys = keyCount;
        }
        if (maxSubKeyLength)
        {
            *maxSubKeyLength = keyNameMax;
        }
        if (maxClassLength)
        {
            *maxClassLength = 0;
        }
        if (values)
        {
            *values = valueCount;
        }
        if (maxValueNameLength)
        {
            *maxValueNameLength = valueNameMax;
        }
        if (maxValueLength)
        {
            *maxValueLength = valueMax;
        }
        if (securityDescriptorSize)
        {
            *securityDescriptorSize = 0;
        }
    }
    pthread_mutex_unlock(&registry_lock);
    return rv;
}

LONG RegNotifyChangeKeyValue(HKEY hKey, int watchSubtree, DWORD notifyFilter, void *event, int asynchronous)
{
    struct key *key;
    LONG rv;
    pthread_mutex_lock(&registry_lock);
    rv = usable_key(hKey, &key);
    pthread_mutex_unlock(&registry_lock);
    return rv;
}

/*
 * The machine and the user policy sections: each a lock that its owner thread may enter again,
 * like the Windows mutex behind it. The handle names the section.
 */
static pthread_mutex_t policy_sections[2];
static pthread_once_t policy_sections_once = PTHREAD_ONCE_INIT;

static void create_policy_sections(void)
{
    pthread_mutexattr_t attributes;
    pthread_mutexattr_init(&attributes);
    pthread_mutexattr_settype(&attributes, PTHREAD_MUTEX_RECURSIVE);
    pthread_mutex_init(&policy_sections[0], &attributes);
    pthread_mutex_init(&policy_sections[1], &attributes);
    pthread_mutexattr_destroy(&attributes);
}

void *EnterCriticalPolicySection(int machine)
{
    int section = machine ? 0 : 1;
    pthread_once(&policy_sections_once, create_policy_sections);
    if (pthread_mutex_lock(&policy_sections[section]) != 0)
    {
        return NULL;
    }
    return (void *)(intptr_t)(section + 1);
}

/* Fails (0) for a handle that names no section or a section this thread does not hold. */
int LeaveCriticalPolicySection(void *section)
{
    intptr_t index = (intptr_t)section - 1;
    pthread_once(&policy_sections_once, create_policy_sections);
    if (index < 0 || index > 1)
    {
        return 0;
    }
    return pthread_mutex_unlock(&policy_sections[index]) == 0;
}

void *GetDesktopWindow(void)
{
    return (void *)(intptr_t)0x10010;
}
