/* Stand-in for the two kernel32.dll functions through which the add-in reaches the host's modules
   (src/Helpers/LsListHelper.cs): GetModuleHandle gives the host module of that name, found next to this
   library as lib<name>.so, and GetProcAddress the address of one of its exports. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>

void *GetModuleHandle(const char *name)
{
    Dl_info info;
    char path[4096], base[256];
    const char *dot;
    size_t len;
    char *slash;

    if (name == NULL || !dladdr((void *)GetModuleHandle, &info) || info.dli_fname == NULL)
        return NULL;
    /* "layer4.dll" -> "liblayer4.so" in this library's folder */
    dot = strrchr(name, '.');
    len = dot != NULL && strcasecmp(dot, ".dll") == 0 ? (size_t)(dot - name) : strlen(name);
    if (len >= sizeof(base))
        return NULL;
    memcpy(base, name, len);
    base[len] = '\0';
    snprintf(path, sizeof(path), "%s", info.dli_fname);
    slash = strrchr(path, '/');
    if (slash == NULL)
        return NULL;
    snprintf(slash + 1, sizeof(path) - (size_t)(slash + 1 - path), "lib%s.so", base);
    return dlopen(path, RTLD_NOW);
}

void *GetProcAddress(void *module, const char *name)
{
    char plain[256];
    const char *at;
    void *address;

    if (module == NULL || name == NULL)
        return NULL;
    address = dlsym(module, name);
    if (address != NULL || name[0] != '?')
        return address;
    /* A C++ decorated name such as "?gFlag@@3HA" is exported here under its plain name "gFlag". */
    at = strchr(name, '@');
    if (at == NULL || (size_t)(at - name - 1) >= sizeof(plain))
        return NULL;
    memcpy(plain, name + 1, (size_t)(at - name - 1));
    plain[at - name - 1] = '\0';
    return dlsym(module, plain);
}
