/* Stand-in for the Windows iphlpapi.dll: GetExtendedUdpTable and GetExtendedTcpTable (IPv4,
   owner-pid tables) read from /proc/net/udp, /proc/net/tcp and the /proc/<pid>/fd socket links.
   Rows are laid out as MIB_UDPROW_OWNER_PID / MIB_TCPROW_OWNER_PID (address and port in network
   byte order). Returns 0, or 122 (insufficient buffer) with the size needed. */
#include <arpa/inet.h>
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef struct { uint32_t state, addr, port, raddr, rport; unsigned long inode; uint32_t pid; } row_t;

static int read_rows(const char *path, row_t **out)
{
    FILE *f = fopen(path, "r");
    char line[512];
    int n = 0, cap = 64;
    row_t *rows = malloc(cap * sizeof(row_t));
    if (f == NULL) { *out = rows; return 0; }
    fgets(line, sizeof line, f);
    while (fgets(line, sizeof line, f)) {
        row_t r = {0};
        if (sscanf(line, " %*d: %8X:%4X %8X:%4X %2X %*X:%*X %*X:%*X %*X %*u %*u %lu",
                   &r.addr, &r.port, &r.raddr, &r.rport, &r.state, &r.inode) != 6) continue;
        if (n == cap) rows = realloc(rows, (cap *= 2) * sizeof(row_t));
        rows[n++] = r;
    }
    fclose(f);
    *out = rows;
    return n;
}

/* Finds the process owning each socket inode. */
static void find_owners(row_t *rows, int n)
{
    DIR *proc = opendir("/proc");
    struct dirent *p;
    if (proc == NULL) return;
    while ((p = readdir(proc)) != NULL) {
        char dir[300], link[600], target[128];
        DIR *fds;
        struct dirent *fd;
        if (p->d_name[0] < '0' || p->d_name[0] > '9') continue;
        snprintf(dir, sizeof dir, "/proc/%s/fd", p->d_name);
        if ((fds = opendir(dir)) == NULL) continue;
        while ((fd = readdir(fds)) != NULL) {
            unsigned long inode;
            ssize_t len;
            snprintf(link, sizeof link, "%s/%s", dir, fd->d_name);
            len = readlink(link, target, sizeof target - 1);
            if (len <= 0) continue;
            target[len] = 0;
            if (sscanf(target, "socket:[%lu]", &inode) != 1) continue;
            for (int i = 0; i < n; i++)
                if (rows[i].inode == inode) rows[i].pid = (uint32_t)atoi(p->d_name);
        }
        closedir(fds);
    }
    closedir(proc);
}

static uint32_t get_table(const char *path, int tcp, void *table, int *size)
{
    row_t *rows;
    int n = read_rows(path, &rows);
    int words = tcp ? 6 : 3;
    int needed = 4 + n * words * 4;
    if (table == NULL || *size < needed) {
        *size = needed;
        free(rows);
        return 122;
    }
    find_owners(rows, n);
    uint32_t *t = table;
    *t++ = (uint32_t)n;
    for (int i = 0; i < n; i++) {
        if (tcp) *t++ = rows[i].state;
        *t++ = rows[i].addr;
        *t++ = htons((uint16_t)rows[i].port);
        if (tcp) { *t++ = rows[i].raddr; *t++ = htons((uint16_t)rows[i].rport); }
        *t++ = rows[i].pid;
    }
    free(rows);
    return 0;
}

uint32_t GetExtendedUdpTable(void *table, int *size, int sort, int af, int cls, int reserved)
{
    return get_table("/proc/net/udp", 0, table, size);
}

uint32_t GetExtendedTcpTable(void *table, int *size, int sort, int af, int cls, int reserved)
{
    return get_table("/proc/net/tcp", 1, table, size);
}
