/*
 * Stand-in for the WELDAVIO driver's native module (WELDAVIO.w32): the driver handle, property and
 * connection-type entry points that EditDriver's DriverProperty.Build declares (cdecl, UTF-16 text,
 * uint32 results, 0 = success). Each handle gets its own copy of the driver's property table
 * below; GetProperty/GetPropertySize read it and SetProperty changes or adds to it.
 * The attestationkey is plain data, not a key made for any certification check.
 * The address entry points are in weldavio_address.c of the same module.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define ERR 0xffffffffu
#define MAX_HANDLES 64

/* The driver's own data: maker id 0x0042 in the high 16 bits of id, type 0x0001. */
static const char *const props[][2] = {
	{ "name", "WELDAVIO Series" },
	{ "dllname", "WELDAVIO" },
	{ "id", "4325377" },
	{ "makername", "WELDAVIO Controls" },
	{ "vendername", "Example Automation Ltd." },
	{ "version", "1.00.00" },
	{ "runtimeversion", "1.00" },
	{ "attestationkey", "NOT-ISSUED" },
	{ "stringmode", "0" },
	{ "deviceitemsize", "16" },
	{ "systemdeviceinfo", "0" },
	{ "@bool@issoftplctype", "False" },
	{ "Platform", "1" },
	{ "dev,model", "0" },
};
#define NPROPS (sizeof(props) / sizeof(props[0]))

static const struct { const char *type; uint32_t max; } conns[] = {
	{ "sio", 1 }, { "udp", 16 }, { "tcp", 16 },
};
#define NCONNS (sizeof(conns) / sizeof(conns[0]))

typedef struct { uint16_t *key, *val; } entry;
typedef struct { int used; size_t n; entry *e; } driver;
static driver drivers[MAX_HANDLES];

static size_t wlen(const uint16_t *s) { size_t n = 0; while (s[n]) n++; return n; }

static uint16_t *wdup(const uint16_t *s)
{
	size_t n = wlen(s) + 1;
	uint16_t *d = malloc(n * sizeof(uint16_t));
	memcpy(d, s, n * sizeof(uint16_t));
	return d;
}

static uint16_t *wfrom(const char *s)
{
	size_t n = strlen(s) + 1, i;
	uint16_t *d = malloc(n * sizeof(uint16_t));
	for (i = 0; i < n; i++) d[i] = (unsigned char)s[i];
	return d;
}

/* Copies s into a buffer of cap characters, always terminated; 0 if it fitted. */
static uint32_t wput(uint16_t *buf, uint32_t cap, const uint16_t *s)
{
	size_t n = wlen(s);
	if (!buf || cap == 0) return ERR;
	if (n >= cap) { memcpy(buf, s, (cap - 1) * sizeof(uint16_t)); buf[cap - 1] = 0; return ERR; }
	memcpy(buf, s, (n + 1) * sizeof(uint16_t));
	return 0;
}

static driver *get(uint32_t h)
{
	return (h >= 1 && h <= MAX_HANDLES && drivers[h - 1].used) ? &drivers[h - 1] : NULL;
}

static entry *find(driver *d, const uint16_t *key)
{
	size_t i;
	for (i = 0; i < d->n; i++)
		if (wlen(d->e[i].key) == wlen(key) && !memcmp(d->e[i].key, key, wlen(key) * sizeof(uint16_t)))
			return &d->e[i];
	return NULL;
}

uint32_t CreateDriver(uint32_t *handle)
{
	uint32_t h;
	size_t i;
	for (h = 0; h < MAX_HANDLES && drivers[h].used; h++) ;
	if (h == MAX_HANDLES || !handle) return ERR;
	drivers[h].used = 1;
	drivers[h].n = NPROPS;
	drivers[h].e = malloc(NPROPS * sizeof(entry));
	for (i = 0; i < NPROPS; i++) {
		drivers[h].e[i].key = wfrom(props[i][0]);
		drivers[h].e[i].val = wfrom(props[i][1]);
	}
	*handle = h + 1;
	return 0;
}

uint32_t ReleaseDriver(uint32_t h)
{
	driver *d = get(h);
	size_t i;
	if (!d) return ERR;
	for (i = 0; i < d->n; i++) { free(d->e[i].key); free(d->e[i].val); }
	free(d->e);
	memset(d, 0, sizeof(*d));
	return 0;
}

/* An unknown key gives "" and an error. */
uint32_t GetProperty(uint32_t h, const uint16_t *key, uint16_t *val, uint32_t len)
{
	driver *d = get(h);
	entry *e = d && key ? find(d, key) : NULL;
	if (!e) { if (val && len) val[0] = 0; return ERR; }
	return wput(val, len, e->val);
}

uint32_t SetProperty(uint32_t h, const uint16_t *key, const uint16_t *val)
{
	driver *d = get(h);
	entry *e;
	if (!d || !key || !val) return ERR;
	if ((e = find(d, key)) != NULL) {
		free(e->val);
	} else {
		d->e = realloc(d->e, (d->n + 1) * sizeof(entry));
		e = &d->e[d->n++];
		e->key = wdup(key);
	}
	e->val = wdup(val);
	return 0;
}

/* The characters a value buffer needs, its terminator included. */
uint32_t GetPropertySize(uint32_t h, const uint16_t *key, uint16_t *size)
{
	driver *d = get(h);
	entry *e = d && key ? find(d, key) : NULL;
	if (!e || !size) return ERR;
	*size = (uint16_t)(wlen(e->val) + 1);
	return 0;
}

uint32_t EnumConnectTypeCount(uint32_t h, uint32_t *count, uint16_t *maxlen)
{
	size_t i, m = 0;
	if (!get(h) || !count || !maxlen) return ERR;
	for (i = 0; i < NCONNS; i++) if (strlen(conns[i].type) > m) m = strlen(conns[i].type);
	*count = NCONNS;
	*maxlen = (uint16_t)(m + 1);
	return 0;
}

uint32_t EnumConnectType(uint32_t h, uint32_t index, uint16_t *key, uint16_t cap, uint32_t *connectMax)
{
	uint16_t *type;
	uint32_t r;
	if (!get(h) || index >= NCONNS || !connectMax) return ERR;
	type = wfrom(conns[index].type);
	r = wput(key, cap, type);
	free(type);
	*connectMax = conns[index].max;
	return r;
}
