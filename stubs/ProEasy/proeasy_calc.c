/*
 * Stand-in for the ProEasy.dll data-server client API: the node, machine and device-address calls
 * that the device-address dialog (004 EasyCalcDialog, 006 CalcControl) makes. Built into
 * libProEasy.so with the other C files of stubs/ProEasy.
 *
 * It answers from the text file nodes.txt in the folder named by PROEASY_STUB_DIR (default: the
 * current directory), read again on every call. One item a line, words split by blanks, '#' starts
 * a comment:
 *   runmode <0|1|2>                        the server's run mode (0: not running); default 1,
 *                                          and 0 when there is no nodes.txt
 *   node <name> <typeEx> <ip>              a node; typeEx as in NodeTypeNumberEx (0, 33, ...)
 *   machine <name> <driver> [mchno <min> <max>] [model <n>] [ext <id>] [tag <id>]
 *                                          a machine of the last node, with its driver dll name; mchno makes
 *                                          it "machine mode" (a machine number before the address)
 *   device <type> <bit|word> <dec|hex> <max> [member,member...]
 *                                          a device type of the last machine: address radix and highest
 *                                          address, and the members of a struct device
 * A device string is [<mchno>#]<type><address>[.<member>], e.g. "2#TMR15.PV". Types for AppKind 1 are
 * the bit devices, for any other AppKind the word devices. A string is fair when its type is one of the
 * machine's types for the AppKind, its address is a number in the type's radix not above its max,
 * its member is one of the type's members (required when the type has members, else none), and its
 * machine number is within min..max (required in machine mode, else none). The fair form is
 * upper case, the address without leading zeros.
 * The ext/tag file images are the files extfile<id> / tagfile<id> in the same folder.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

#define MAXN 16
#define MAXM 16
#define MAXD 32

typedef struct { char type[16]; int bit, hex; long max; char members[256]; } Dev;
typedef struct { char name[66], dll[66]; int mchmin, mchmax, mchmode, model, ext, tag, ndev; Dev dev[MAXD]; } Mach;
typedef struct { char name[66]; int typeex; uint32_t ip; int nmach; Mach mach[MAXM]; } Node;

static struct { int runmode, nnode; Node node[MAXN]; } db;

#pragma pack(push, 1)
typedef struct { uint32_t ip; uint16_t local; uint8_t typeex; char name[66]; uint8_t pad[3]; int32_t machines; } NodeInfo;
typedef struct { char name[66], dll[66]; } MachInfo;
#pragma pack(pop)
typedef struct { int32_t extfile; uint16_t model; uint8_t calledby, dummy; int32_t tagfile; } DrvConPoint;

static FILE *open_data(const char *name, const char *mode)
{
	const char *dir = getenv("PROEASY_STUB_DIR");
	char path[1024];
	snprintf(path, sizeof path, "%s/%s", dir && *dir ? dir : ".", name);
	return fopen(path, mode);
}

static void load(void)
{
	char line[512];
	FILE *f = open_data("nodes.txt", "r");
	memset(&db, 0, sizeof db);
	if (!f)
		return;
	db.runmode = 1;
	while (fgets(line, sizeof line, f)) {
		char *w[16], *s;
		int n = 0;
		if ((s = strchr(line, '#')))
			*s = 0;
		for (s = strtok(line, " \t\r\n"); s && n < 16; s = strtok(NULL, " \t\r\n"))
			w[n++] = s;
		Node *nd = db.nnode ? &db.node[db.nnode - 1] : NULL;
		Mach *m = nd && nd->nmach ? &nd->mach[nd->nmach - 1] : NULL;
		if (n == 2 && !strcmp(w[0], "runmode"))
			db.runmode = atoi(w[1]);
		else if (n >= 4 && !strcmp(w[0], "node") && db.nnode < MAXN) {
			nd = &db.node[db.nnode++];
			snprintf(nd->name, sizeof nd->name, "%s", w[1]);
			nd->typeex = atoi(w[2]);
			unsigned a, b, c, d;
			if (sscanf(w[3], "%u.%u.%u.%u", &a, &b, &c, &d) == 4)
				nd->ip = a << 24 | b << 16 | c << 8 | d;
		} else if (n >= 3 && !strcmp(w[0], "machine") && nd && nd->nmach < MAXM) {
			m = &nd->mach[nd->nmach++];
			snprintf(m->name, sizeof m->name, "%s", w[1]);
			snprintf(m->dll, sizeof m->dll, "%s", w[2]);
			for (int i = 3; i + 1 < n; i++) {
				if (!strcmp(w[i], "mchno") && i + 2 < n) {
					m->mchmode = 1;
					m->mchmin = atoi(w[++i]);
					m->mchmax = atoi(w[++i]);
				} else if (!strcmp(w[i], "model"))
					m->model = atoi(w[++i]);
				else if (!strcmp(w[i], "ext"))
					m->ext = atoi(w[++i]);
				else if (!strcmp(w[i], "tag"))
					m->tag = atoi(w[++i]);
			}
		} else if (n >= 5 && !strcmp(w[0], "device") && m && m->ndev < MAXD) {
			Dev *d = &m->dev[m->ndev++];
			snprintf(d->type, sizeof d->type, "%s", w[1]);
			d->bit = !strcmp(w[2], "bit");
			d->hex = !strcmp(w[3], "hex");
			d->max = strtol(w[4], NULL, d->hex ? 16 : 10);
			snprintf(d->members, sizeof d->members, "%s", n > 5 ? w[5] : "");
		}
	}
	fclose(f);
}

/* A handle names one machine: node index * 256 + machine index + 1. */
static Mach *machine_of(uint32_t h)
{
	load();
	if (h == 0 || (h - 1) / 256 >= (uint32_t)db.nnode)
		return NULL;
	Node *nd = &db.node[(h - 1) / 256];
	return (h - 1) % 256 < (uint32_t)nd->nmach ? &nd->mach[(h - 1) % 256] : NULL;
}

static Node *node_named(const char *name)
{
	for (int i = 0; i < db.nnode; i++)
		if (!strcmp(db.node[i].name, name))
			return &db.node[i];
	return NULL;
}

/* UTF-16 <-> UTF-8 for the "W" calls (characters of the basic plane). */
static void from_w(const uint16_t *w, char *s, size_t n)
{
	size_t k = 0;
	for (; w && *w && k + 4 < n; w++) {
		if (*w < 0x80)
			s[k++] = (char)*w;
		else if (*w < 0x800) {
			s[k++] = (char)(0xC0 | *w >> 6);
			s[k++] = (char)(0x80 | (*w & 0x3F));
		} else {
			s[k++] = (char)(0xE0 | *w >> 12);
			s[k++] = (char)(0x80 | (*w >> 6 & 0x3F));
			s[k++] = (char)(0x80 | (*w & 0x3F));
		}
	}
	s[k] = 0;
}

static void to_w(const char *s, uint16_t *w, size_t n)
{
	const unsigned char *p = (const unsigned char *)s;
	size_t k = 0;
	while (*p && k + 1 < n) {
		if (*p < 0x80)
			w[k++] = *p++;
		else if (*p < 0xE0 && p[1]) {
			w[k++] = (uint16_t)((*p & 0x1F) << 6 | (p[1] & 0x3F));
			p += 2;
		} else if (p[1] && p[2]) {
			w[k++] = (uint16_t)((*p & 0x0F) << 12 | (p[1] & 0x3F) << 6 | (p[2] & 0x3F));
			p += 3;
		} else
			break;
	}
	w[k] = 0;
}

static int has_member(const char *members, const char *member)
{
	size_t n = strlen(member);
	for (const char *p = members; *p; p += strcspn(p, ","), p += *p == ',')
		if (n && strcspn(p, ",") == n && !strncasecmp(p, member, n))
			return 1;
	return 0;
}

/* The machine's device type that begins s (the longest one), for this AppKind or for any. */
static Dev *type_prefix(Mach *m, const char *s, int appkind)
{
	Dev *best = NULL;
	for (int i = 0; i < m->ndev; i++) {
		Dev *d = &m->dev[i];
		size_t n = strlen(d->type);
		if ((appkind < 0 || d->bit == (appkind == 1)) && !strncasecmp(s, d->type, n)
		    && (!best || n > strlen(best->type)))
			best = d;
	}
	return best;
}

/* Splits [mchno#]type address[.member]; 0 when a type of the machine begins it. */
static int split(Mach *m, const char *s, char *type, char *addr, char *mchno, char *member)
{
	const char *hash = strchr(s, '#');
	*mchno = 0;
	if (hash) {
		snprintf(mchno, 64, "%.*s", (int)(hash - s), s);
		s = hash + 1;
	}
	Dev *d = type_prefix(m, s, -1);
	if (!d)
		return 1;
	snprintf(type, 64, "%s", d->type);
	s += strlen(d->type);
	size_t n = strcspn(s, ".");
	snprintf(addr, 64, "%.*s", (int)n, s);
	snprintf(member, 64, "%s", s[n] ? s + n + 1 : "");
	return 0;
}

static void merge(char *out, size_t n, const char *type, const char *addr, const char *mchno, const char *member)
{
	snprintf(out, n, "%s%s%s%s%s%s", mchno, *mchno ? "#" : "", type, addr, *member ? "." : "", member);
}

/* The fair form of s into out, or 0 when s is not fair. */
static int fair(Mach *m, int appkind, const char *s, char *out, size_t n)
{
	char type[64], addr[64], mchno[64], member[64], num[32], *end;
	if (split(m, s, type, addr, mchno, member))
		return 0;
	Dev *d = type_prefix(m, type, appkind);
	if (!d || strcasecmp(d->type, type) || !*addr)
		return 0;
	long a = strtol(addr, &end, d->hex ? 16 : 10);
	if (*end || !isalnum((unsigned char)*addr) || a > d->max)
		return 0;
	if (*d->members ? !has_member(d->members, member) : *member != 0)
		return 0;
	if (m->mchmode) {
		long k = strtol(mchno, &end, 10);
		if (!*mchno || *end || k < m->mchmin || k > m->mchmax)
			return 0;
	} else if (*mchno)
		return 0;
	snprintf(num, sizeof num, d->hex ? "%lX" : "%ld", a);
	for (char *p = member; *p; p++)
		*p = (char)toupper((unsigned char)*p);
	merge(out, n, d->type, num, mchno, member);
	return 1;
}

/* ---- entry points ---- */

int32_t NPX_GetProServerInfo(int32_t *runmode)
{
	load();
	*runmode = db.runmode;
	return 0;
}

int32_t NPX_GetNPXInfo(uint8_t *info)
{
	load();
	memset(info, 0, 1056);
	uint32_t count = (uint32_t)db.nnode;
	memcpy(info + 1048, &count, 4);
	return db.runmode ? 0 : 1;
}

int32_t EasySetAPICompatibilityVersion(int32_t version) { (void)version; return 0; }

int32_t NPX_GetNodeInfoFromIndex(uint32_t index, int32_t max, NodeInfo *out, int32_t *got)
{
	load();
	*got = 0;
	for (uint32_t i = index; i < (uint32_t)db.nnode && *got < max; i++, ++*got) {
		NodeInfo *o = &out[*got];
		memset(o, 0, sizeof *o);
		o->ip = db.node[i].ip;
		o->local = (uint16_t)(i + 1);
		o->typeex = (uint8_t)db.node[i].typeex;
		snprintf(o->name, sizeof o->name, "%s", db.node[i].name);
		o->machines = db.node[i].nmach;
	}
	return 0;
}

int32_t NPX_GetMachineInfoFromIndex(const char *node, uint32_t index, int32_t max, MachInfo *out, int32_t *got)
{
	load();
	Node *nd = node_named(node);
	*got = 0;
	if (!nd)
		return (int32_t)0xC0B00067;
	for (uint32_t i = index; i < (uint32_t)nd->nmach && *got < max; i++, ++*got) {
		snprintf(out[*got].name, 66, "%s", nd->mach[i].name);
		snprintf(out[*got].dll, 66, "%s", nd->mach[i].dll);
	}
	return 0;
}

uint32_t EasyGetPLCHandle(const char *nodeAndMachine, uint32_t *handle, DrvConPoint *dcp)
{
	char node[66];
	const char *dot = strrchr(nodeAndMachine, '.');
	load();
	if (!dot)
		return 0xC0B00067;
	snprintf(node, sizeof node, "%.*s", (int)(dot - nodeAndMachine), nodeAndMachine);
	Node *nd = node_named(node);
	if (!nd)
		return 0xC0B00067;
	for (int i = 0; i < nd->nmach; i++)
		if (!strcmp(nd->mach[i].name, dot + 1)) {
			Mach *m = &nd->mach[i];
			*handle = (uint32_t)((nd - db.node) * 256 + i + 1);
			memset(dcp, 0, sizeof *dcp);
			dcp->extfile = m->ext;
			dcp->model = (uint16_t)m->model;
			dcp->tagfile = m->tag;
			return 0;
		}
	return 0xC0B00253;
}

int32_t PS4_IsMachineMode(uint32_t h, DrvConPoint *dcp, int32_t *min, int32_t *max)
{
	Mach *m = machine_of(h);
	(void)dcp;
	*min = m ? m->mchmin : 0;
	*max = m ? m->mchmax : 0;
	return m && m->mchmode;
}

uint32_t GetDeviceTypesW(uint32_t h, DrvConPoint *dcp, uint16_t appkind, uint16_t *out)
{
	char list[769] = "";
	Mach *m = machine_of(h);
	(void)dcp;
	if (!m)
		return 1;
	for (int i = 0; i < m->ndev; i++)
		if (m->dev[i].bit == (appkind == 1) && strlen(list) + strlen(m->dev[i].type) + 2 < sizeof list) {
			strcat(list, m->dev[i].type);
			strcat(list, "\t");
		}
	to_w(list, out, 769);
	return 0;
}

uint32_t GetStructMemberNamesW(uint32_t h, const uint16_t *wtype, uint16_t *out, uint16_t datatype)
{
	char type[64];
	Mach *m = machine_of(h);
	(void)datatype;
	if (!m)
		return 1;
	from_w(wtype, type, sizeof type);
	for (int i = 0; i < m->ndev; i++)
		if (!strcasecmp(m->dev[i].type, type)) {
			char list[256];
			snprintf(list, sizeof list, "%s", m->dev[i].members);
			for (char *p = list; *p; p++)
				if (*p == ',')
					*p = '\t';
			to_w(list, out, 769);
			return 0;
		}
	return 1;
}

uint32_t PS4_SplitDevAddrW(uint32_t h, DrvConPoint *dcp, uint16_t appkind, const uint16_t *wdev,
	uint16_t *wtype, uint16_t *waddr, uint16_t *wmchno, uint16_t *wmember)
{
	char dev[257], type[64], addr[64], mchno[64], member[64];
	Mach *m = machine_of(h);
	(void)dcp; (void)appkind;
	if (!m)
		return 1;
	from_w(wdev, dev, sizeof dev);
	if (split(m, dev, type, addr, mchno, member))
		return 1;
	to_w(type, wtype, 257);
	to_w(addr, waddr, 257);
	to_w(mchno, wmchno, 257);
	to_w(member, wmember, 257);
	return 0;
}

uint32_t PS4_MergeDevAddrW(uint32_t h, DrvConPoint *dcp, uint16_t appkind, uint16_t *wout,
	const uint16_t *wtype, const uint16_t *waddr, const uint16_t *wmchno, const uint16_t *wmember)
{
	char type[64], addr[64], mchno[64], member[64], out[257];
	Mach *m = machine_of(h);
	(void)dcp; (void)appkind;
	from_w(wtype, type, sizeof type);
	from_w(waddr, addr, sizeof addr);
	from_w(wmchno, mchno, sizeof mchno);
	from_w(wmember, member, sizeof member);
	if (!m || !type_prefix(m, type, -1))
		return 1;
	merge(out, sizeof out, type, addr, mchno, member);
	to_w(out, wout, 257);
	return 0;
}

int32_t FairDeviceStringExW(uint32_t h, DrvConPoint *dcp, uint16_t appkind, const uint16_t *wdev, uint16_t *wout)
{
	char dev[257], out[257];
	Mach *m = machine_of(h);
	(void)dcp;
	from_w(wdev, dev, sizeof dev);
	if (!m || !fair(m, appkind, dev, out, sizeof out))
		return 0;
	to_w(out, wout, 257);
	return 1;
}

/* A file image: a 32-byte header with the whole size at offset 12, then the file's bytes. The
 * image stays until the next call for the same kind. */
static int32_t file_image(const char *kind, int32_t id, void **out, uint8_t **keep)
{
	char name[64];
	snprintf(name, sizeof name, "%s%d", kind, id);
	FILE *f = open_data(name, "rb");
	*out = NULL;
	if (!f)
		return 1;
	fseek(f, 0, SEEK_END);
	long n = ftell(f);
	fseek(f, 0, SEEK_SET);
	free(*keep);
	*keep = calloc(1, 32 + (size_t)n);
	uint32_t size = (uint32_t)(32 + n);
	memcpy(*keep + 12, &size, 4);
	n = (long)fread(*keep + 32, 1, (size_t)n, f);
	fclose(f);
	*out = *keep;
	return 0;
}

int32_t GetConnectDriverExtFileImage(uint8_t calledby, int32_t id, void **out)
{
	static uint8_t *keep;
	(void)calledby;
	return file_image("extfile", id, out, &keep);
}

int32_t TAG_GetTagFileImage(uint8_t calledby, int32_t id, void **out)
{
	static uint8_t *keep;
	(void)calledby;
	return file_image("tagfile", id, out, &keep);
}
