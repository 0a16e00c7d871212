/*
 * Stand-in for the Windows kernel32 INI functions GetPrivateProfileString and
 * WritePrivateProfileString, which every VelveTia part calls through [DllImport("kernel32")].
 * Mono finds this library as libkernel32.so beside the assembly. It reads and writes real INI
 * files; a '\' in the path is taken as '/'. Section and key names match without regard to case.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *unix_path(const char *path)
{
    char *p = strdup(path ? path : ""), *c;
    for (c = p; *c; c++)
        if (*c == '\\')
            *c = '/';
    return p;
}

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s))
        s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1]))
        *--e = 0;
    return s;
}

/* Reads the whole file into lines; returns the count, or 0 when the file is missing. */
static int read_lines(const char *path, char ***lines)
{
    FILE *f = fopen(path, "r");
    char buf[8192];
    int n = 0, cap = 64;
    *lines = malloc(cap * sizeof(char *));
    if (!f)
        return 0;
    while (fgets(buf, sizeof buf, f)) {
        buf[strcspn(buf, "\r\n")] = 0;
        if (n == cap)
            *lines = realloc(*lines, (cap *= 2) * sizeof(char *));
        (*lines)[n++] = strdup(buf);
    }
    fclose(f);
    return n;
}

/* Returns 1 when the line is "[section]" (any section when name is NULL). */
static int is_section(const char *line, const char *name)
{
    char tmp[8192], *t, *end;
    strncpy(tmp, line, sizeof tmp - 1);
    tmp[sizeof tmp - 1] = 0;
    t = trim(tmp);
    if (*t != '[' || !(end = strchr(t, ']')))
        return 0;
    *end = 0;
    return name == NULL || strcasecmp(trim(t + 1), name) == 0;
}

/* Splits "key=value" into trimmed key and value in out buffers; returns 0 when it is no such line. */
static int split_entry(const char *line, char *key, char *val, size_t size)
{
    char tmp[8192], *eq, *k, *v;
    size_t len;
    strncpy(tmp, line, sizeof tmp - 1);
    tmp[sizeof tmp - 1] = 0;
    k = trim(tmp);
    if (*k == ';' || *k == '#' || *k == '[' || !(eq = strchr(k, '=')))
        return 0;
    *eq = 0;
    k = trim(k);
    v = trim(eq + 1);
    len = strlen(v);
    if (len >= 2 && v[0] == '"' && v[len - 1] == '"') {
        v[len - 1] = 0;
        v++;
    }
    snprintf(key, size, "%s", k);
    snprintf(val, size, "%s", v);
    return 1;
}

static void free_lines(char **lines, int n)
{
    int i;
    for (i = 0; i < n; i++)
        free(lines[i]);
    free(lines);
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *file)
{
    char *path = unix_path(file), **lines, k[8192], v[8192];
    const char *found = NULL;
    int n = read_lines(path, &lines), i, in = 0, len = 0;
    free(path);
    if (size <= 0)
        return 0;
    ret[0] = 0;
    for (i = 0; i < n; i++) {
        if (is_section(lines[i], NULL)) {
            in = section && is_section(lines[i], section);
            continue;
        }
        if (!in || !split_entry(lines[i], k, v, sizeof k))
            continue;
        if (key == NULL) { /* list the section's keys, each ended by a NUL */
            int kl = strlen(k);
            if (len + kl + 2 > size)
                break;
            memcpy(ret + len, k, kl + 1);
            len += kl + 1;
            ret[len] = 0;
        } else if (strcasecmp(k, key) == 0) {
            found = v;
            break;
        }
    }
    if (key != NULL) {
        if (!found)
            found = def ? def : "";
        snprintf(ret, size, "%s", found);
        len = strlen(ret);
    }
    free_lines(lines, n);
    return len;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *file)
{
    char *path = unix_path(file), **lines, k[8192], v[8192];
    int n = read_lines(path, &lines), i, in = 0, done = 0, last = -1, seen = 0;
    FILE *f = fopen(path, "w");
    free(path);
    if (!f || !section) {
        if (f)
            fclose(f);
        free_lines(lines, n);
        return 0;
    }
    /* find the section and the line after its last entry */
    for (i = 0; i < n; i++) {
        if (is_section(lines[i], NULL)) {
            in = is_section(lines[i], section);
            if (in) {
                seen = 1;
                last = i;
            }
            continue;
        }
        if (in && *trim(strcpy(k, lines[i])))
            last = i;
    }
    in = 0;
    for (i = 0; i < n; i++) {
        if (is_section(lines[i], NULL))
            in = is_section(lines[i], section);
        if (in && key == NULL)
            continue; /* a NULL key deletes the section */
        if (in && !done && split_entry(lines[i], k, v, sizeof k) && strcasecmp(k, key) == 0) {
            if (val)
                fprintf(f, "%s=%s\n", key, val);
            done = 1;
            continue;
        }
        fprintf(f, "%s\n", lines[i]);
        if (i == last && !done && key && val) {
            fprintf(f, "%s=%s\n", key, val);
            done = 1;
        }
    }
    if (!seen && key && val)
        fprintf(f, "[%s]\n%s=%s\n", section, key, val);
    fclose(f);
    free_lines(lines, n);
    return 1;
}
