/*
 * Stand-in for the few functions of Windows' kernel32 that the project calls: the ini file
 * functions GetPrivateProfileString and WritePrivateProfileString, through which LireBD keeps
 * LireBD.ini, and LoadLibrary through dlopen. Mono finds it as libkernel32.so beside the assembly.
 */
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s))
        s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1]))
        *--end = '\0';
    return s;
}

/* Reads the whole file; NULL when it can't be read. */
static char *read_file(const char *path)
{
    FILE *f = fopen(path, "rb");
    char *data;
    long size;
    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    size = ftell(f);
    fseek(f, 0, SEEK_SET);
    data = malloc(size + 1);
    size = (long)fread(data, 1, size, f);
    data[size] = '\0';
    fclose(f);
    return data;
}

/* Is this line "[section]"? */
static int is_section(const char *line, const char *section)
{
    char copy[1024];
    char *s, *end;
    snprintf(copy, sizeof copy, "%s", line);
    s = trim(copy);
    if (*s != '[' || !(end = strchr(s, ']')))
        return -1;
    *end = '\0';
    return section && strcasecmp(trim(s + 1), section) == 0;
}

/* The value of "key=value" in this line, or NULL. */
static const char *key_value(const char *line, const char *key)
{
    const char *eq = strchr(line, '=');
    char name[1024];
    if (!eq || eq - line >= (long)sizeof name)
        return NULL;
    memcpy(name, line, eq - line);
    name[eq - line] = '\0';
    return strcasecmp(trim(name), key) == 0 ? eq + 1 : NULL;
}

/* Cuts the line that starts at line, and returns the start of the next one. */
static char *next_line(char *line)
{
    char *next = line + strcspn(line, "\r\n");
    if (*next == '\r' && next[1] == '\n')
        *next++ = '\0';
    if (*next)
        *next++ = '\0';
    return next;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *path)
{
    char *data = read_file(path);
    const char *found = def ? def : "";
    const char *value;
    char *line, *next;
    int in_section = 0, n = 0;
    for (line = data; line && *line; line = next) {
        int kind;
        next = next_line(line);
        kind = is_section(line, section);
        if (kind >= 0)
            in_section = kind;
        else if (in_section && key && (value = key_value(line, key))) {
            found = trim((char *)value);
            break;
        }
    }
    if (size > 0) {
        n = (int)strlen(found);
        if (n > size - 1)
            n = size - 1;
        memmove(ret, found, n);
        ret[n] = '\0';
    }
    free(data);
    return n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    char *data = read_file(path);
    char *line, *next, *tmp;
    int in_section = 0, section_seen = 0, written = 0;
    FILE *f;
    if (!section || !key || !value)
        return 0;
    tmp = malloc(strlen(path) + 5);
    sprintf(tmp, "%s.tmp", path);
    f = fopen(tmp, "wb");
    for (line = data; f && line && *line; line = next) {
        int kind;
        next = next_line(line);
        kind = is_section(line, section);
        if (kind >= 0) {
            if (in_section && !written) {
                fprintf(f, "%s=%s\n", key, value);
                written = 1;
            }
            in_section = kind;
            section_seen |= kind;
        } else if (in_section && key_value(line, key)) {
            if (!written)
                fprintf(f, "%s=%s\n", key, value);
            written = 1;
            continue;
        }
        fprintf(f, "%s\n", line);
    }
    if (f && !written) {
        if (!section_seen)
            fprintf(f, "[%s]\n", section);
        fprintf(f, "%s=%s\n", key, value);
    }
    free(data);
    if (!f || fclose(f) != 0 || rename(tmp, path) != 0) {
        free(tmp);
        return 0;
    }
    free(tmp);
    return 1;
}

void *LoadLibrary(const char *path)
{
    return dlopen(path, RTLD_NOW);
}
