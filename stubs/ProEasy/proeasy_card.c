/* Stand-in for ProEasy.dll (the client library of the data server that talks to the devices): the
   calls of ProEasyDotNet (003): memory card files, backup data read, device/symbol writes and the
   cancel of queued access. The calculator dialog's calls are in proeasy_calc.c; both build into
   libProEasy.so. ANSI strings (UTF-8 under Mono); 0 = success, non-zero = refused.

   Data, under the folder named by PROEASY_STUB_DIR (default: the current directory), read on each call:
     card/<node>/...                 the node's memory card (CF/SD); no such folder: the card is refused.
                                     Folder arguments are relative to it ("" or "\" = its root; '\' or '/').
     backup/<node>/<type>_<number>.bin  backup data of that type (the unsigned value, e.g. 2 = LOG,
                                     32770 = sampling with group) and number, as EasyBackupDataReadEx gives.
     values.txt                      "<node> <device or symbol> <value>" lines, one per written name.
   A card list file holds count records of 32 bytes (flat) or 292 bytes (recursive): name 8+NUL@0,
   extension 3+NUL@9, size@16, time stamp@20 (BCD yy yy mm dd hh mm ss), folder 256+NUL@29 (recursive
   only: "\" then the path below the card root, '\' separated). Files only, sorted by name; the free
   space is that of the file system holding the card folder. */
#define _GNU_SOURCE
#include <dirent.h>
#include <limits.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/statvfs.h>
#include <time.h>

#define ERR_NO_CARD 1   /* the node has no memory card */
#define ERR_NO_FILE 2   /* a file or folder that isn't there */
#define ERR_IO      3   /* a local file that can't be read or written */
#define ERR_ARG     4   /* an argument the call doesn't take */

static const char *stub_dir(void)
{
    const char *d = getenv("PROEASY_STUB_DIR");
    return d && *d ? d : ".";
}

/* out = <stub dir>/card/<node>[/<folder>][/<file>] with '\' as '/'; 0 when the node has no card */
static int card_path(char *out, const char *node, const char *folder, const char *file)
{
    struct stat st;
    int n = snprintf(out, PATH_MAX, "%s/card/%s", stub_dir(), node);
    if (stat(out, &st) != 0 || !S_ISDIR(st.st_mode))
        return 0;
    if (folder && *folder)
        n += snprintf(out + n, PATH_MAX - n, "/%s", folder);
    if (file && *file)
        snprintf(out + n, PATH_MAX - n, "/%s", file);
    for (char *p = out; *p; p++)
        if (*p == '\\')
            *p = '/';
    return 1;
}

/* copies src to dst opened with mode ("wb" or "ab"); the byte count, or -ERR_NO_FILE / -ERR_IO */
static long copy_file(const char *src, const char *dst, const char *mode)
{
    char buf[8192];
    size_t n;
    long total = 0;
    FILE *in = fopen(src, "rb"), *out;
    if (!in)
        return -ERR_NO_FILE;
    if (!(out = fopen(dst, mode))) {
        fclose(in);
        return -ERR_IO;
    }
    while ((n = fread(buf, 1, sizeof buf, in)) > 0) {
        fwrite(buf, 1, n, out);
        total += (long)n;
    }
    fclose(in);
    return fclose(out) == 0 ? total : -ERR_IO;
}

static unsigned char bcd(int v) { return (unsigned char)(((v / 10) << 4) | (v % 10)); }

/* writes a record for each file of <root>/<rel> (and, when recursive, of its sub folders) */
static int list_dir(FILE *out, const char *root, const char *rel, int recursive, int *count)
{
    char dir[PATH_MAX], path[PATH_MAX], sub[PATH_MAX];
    struct dirent **names;
    struct stat st;
    snprintf(dir, sizeof dir, "%s/%s", root, rel);
    int n = scandir(dir, &names, NULL, alphasort);
    if (n < 0)
        return ERR_NO_FILE;
    for (int i = 0; i < n; i++) {
        const char *name = names[i]->d_name;
        snprintf(path, sizeof path, "%s/%s", dir, name);
        if (name[0] == '.' || stat(path, &st) != 0) {
            /* "." and "..": not files */
        } else if (S_ISDIR(st.st_mode)) {
            if (recursive) {
                snprintf(sub, sizeof sub, "%s%s%s", rel, *rel ? "/" : "", name);
                list_dir(out, root, sub, recursive, count);
            }
        } else {
            unsigned char rec[292] = {0};
            const char *dot = strrchr(name, '.');
            size_t base = dot ? (size_t)(dot - name) : strlen(name);
            uint32_t size = (uint32_t)st.st_size;
            struct tm tm;
            memcpy(rec, name, base < 8 ? base : 8);
            if (dot)
                strncpy((char *)rec + 9, dot + 1, 3);
            memcpy(rec + 16, &size, 4);
            localtime_r(&st.st_mtime, &tm);
            int year = tm.tm_year + 1900;
            unsigned char stamp[7] = {bcd(year / 100), bcd(year % 100), bcd(tm.tm_mon + 1), bcd(tm.tm_mday),
                                      bcd(tm.tm_hour), bcd(tm.tm_min), bcd(tm.tm_sec)};
            memcpy(rec + 20, stamp, 7);
            if (recursive) {
                char *folder = (char *)rec + 29;
                snprintf(folder, 257, "\\%s", rel);
                for (char *p = folder; *p; p++)
                    if (*p == '/')
                        *p = '\\';
            }
            fwrite(rec, 1, recursive ? 292 : 32, out);
            (*count)++;
        }
        free(names[i]);
    }
    free(names);
    return 0;
}

static int get_list(const char *node, const char *dir, int *count, const char *save, int recursive)
{
    char root[PATH_MAX];
    *count = 0;
    if (!card_path(root, node, NULL, NULL))
        return ERR_NO_CARD;
    FILE *out = fopen(save, "wb");
    if (!out)
        return ERR_IO;
    while (*dir == '\\' || *dir == '/')
        dir++;
    int rc = list_dir(out, root, dir, recursive, count);
    fclose(out);
    return rc;
}

int EasyGetListInCfCard(const char *node, const char *dir, int *count, const char *save)
{
    return get_list(node, dir, count, save, 0);
}

int EasyGetListRecursivelyInCfCard(const char *node, const char *dir, int *count, const char *save)
{
    return get_list(node, dir, count, save, 1);
}

int EasyFileReadInCfCard(const char *node, const char *folder, const char *file, const char *local, int *size)
{
    char path[PATH_MAX];
    *size = 0;
    if (!card_path(path, node, folder, file))
        return ERR_NO_CARD;
    long n = copy_file(path, local, "wb");
    if (n < 0)
        return (int)-n;
    *size = (int)n;
    return 0;
}

int EasyFileWriteInCfCard(const char *node, const char *local, const char *folder, const char *file)
{
    char path[PATH_MAX];
    if (!card_path(path, node, folder, file))
        return ERR_NO_CARD;
    long n = copy_file(local, path, "wb"); /* here the source is local and the card the target */
    return n == -ERR_IO ? ERR_NO_FILE : n < 0 ? ERR_IO : 0;
}

int EasyFileDeleteInCfCard(const char *node, const char *folder, const char *file)
{
    char path[PATH_MAX];
    if (!card_path(path, node, folder, file))
        return ERR_NO_CARD;
    return remove(path) == 0 ? 0 : ERR_NO_FILE;
}

int EasyFileRenameInCfCard(const char *node, const char *folder, const char *file, const char *rename_to)
{
    char from[PATH_MAX], to[PATH_MAX];
    if (!card_path(from, node, folder, file) || !card_path(to, node, folder, rename_to))
        return ERR_NO_CARD;
    return rename(from, to) == 0 ? 0 : ERR_NO_FILE;
}

int EasyGetCfFreeSpaceEx(const char *node, int *lo, int *hi)
{
    char path[PATH_MAX];
    struct statvfs vfs;
    *lo = *hi = 0;
    if (!card_path(path, node, NULL, NULL))
        return ERR_NO_CARD;
    if (statvfs(path, &vfs) != 0)
        return ERR_IO;
    uint64_t free_bytes = (uint64_t)vfs.f_bavail * vfs.f_frsize;
    *lo = (int)(uint32_t)free_bytes;
    *hi = (int)(uint32_t)(free_bytes >> 32);
    return 0;
}

/* the stand-in keeps no backup number beyond the file name, so reserved is not used */
int EasyBackupDataReadEx(const char *save, const char *node, int16_t type, int16_t save_mode, int number, int reserved)
{
    char path[PATH_MAX];
    if (save_mode != 0 && save_mode != 1)
        return ERR_ARG;
    snprintf(path, sizeof path, "%s/backup/%s/%u_%d.bin", stub_dir(), node, (unsigned)(uint16_t)type, number);
    long n = copy_file(path, save, save_mode ? "ab" : "wb");
    return n < 0 ? (int)-n : 0;
}

/* the value of a VARIANT (vt@0, value@8) as text; 0 for a type the stand-in doesn't take */
static int variant_text(const unsigned char *v, char *out, size_t size)
{
    const unsigned char *p = v + 8;
    switch (*(const uint16_t *)v) {
    case 2:  snprintf(out, size, "%d", *(const int16_t *)p); break;
    case 3: case 22: snprintf(out, size, "%d", *(const int32_t *)p); break;
    case 4:  snprintf(out, size, "%.7g", *(const float *)p); break;
    case 5:  snprintf(out, size, "%.15g", *(const double *)p); break;
    case 11: snprintf(out, size, "%d", *(const int16_t *)p ? 1 : 0); break;
    case 16: snprintf(out, size, "%d", *(const int8_t *)p); break;
    case 17: snprintf(out, size, "%u", *p); break;
    case 18: snprintf(out, size, "%u", *(const uint16_t *)p); break;
    case 19: case 23: snprintf(out, size, "%u", *(const uint32_t *)p); break;
    case 20: snprintf(out, size, "%lld", (long long)*(const int64_t *)p); break;
    case 21: snprintf(out, size, "%llu", (unsigned long long)*(const uint64_t *)p); break;
    case 8: { /* BSTR: UTF-16, to UTF-8 */
        const uint16_t *s = *(const uint16_t *const *)p;
        size_t n = 0;
        for (; s && *s && n + 4 < size; s++) {
            if (*s < 0x80) {
                out[n++] = (char)*s;
            } else if (*s < 0x800) {
                out[n++] = (char)(0xC0 | (*s >> 6));
                out[n++] = (char)(0x80 | (*s & 0x3F));
            } else {
                out[n++] = (char)(0xE0 | (*s >> 12));
                out[n++] = (char)(0x80 | ((*s >> 6) & 0x3F));
                out[n++] = (char)(0x80 | (*s & 0x3F));
            }
        }
        out[n] = 0;
        break;
    }
    default:
        return 0;
    }
    return 1;
}

/* sets "<node> <name> <value>" in values.txt, replacing that node's and name's line */
static int write_value(const char *node, const char *name, const unsigned char *variant)
{
    char path[PATH_MAX], value[1024], line[2048], key[1024];
    char *text = NULL;
    size_t len = 0;
    if (!variant_text(variant, value, sizeof value))
        return ERR_ARG;
    snprintf(path, sizeof path, "%s/values.txt", stub_dir());
    snprintf(key, sizeof key, "%s %s ", node, name);
    FILE *keep = open_memstream(&text, &len), *f = fopen(path, "r");
    while (f && fgets(line, sizeof line, f))
        if (strncmp(line, key, strlen(key)) != 0)
            fputs(line, keep);
    if (f)
        fclose(f);
    fprintf(keep, "%s%s\n", key, value);
    fclose(keep);
    f = fopen(path, "w");
    if (f)
        fwrite(text, 1, len, f);
    free(text);
    return f && fclose(f) == 0 ? 0 : ERR_IO;
}

/* count and app kind are not used: the stand-in takes one value, kept as text */
int WriteDeviceVariant(const char *node, const char *device, const void *variant, int16_t count, int16_t app_kind)
{
    return write_value(node, device, variant);
}

int WriteSymbolVariant(const char *node, const char *symbol, const void *variant)
{
    return write_value(node, symbol, variant);
}

/* nothing is queued in the stand-in: a cancel always succeeds */
int CancelQueuingAccess(void) { return 0; }

int CancelQueuingAccessM(void *server) { return 0; }
