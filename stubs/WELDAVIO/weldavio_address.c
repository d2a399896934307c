/*
 * Stand-in for the address half of the WELDAVIO driver's native module (WELDAVIO.w32): the entry
 * points that EditDriver's DriverAPIs calls to turn address text into 16-byte device items and
 * back, to step and compare items, to draw device maps, and to list property keys and defaults.
 * Written from its callers (002 DriverAPIs, 007 DeviceControl), working from its input alone.
 *
 * Address text: a type prefix, four decimal digits, then an optional member: "X_0012",
 * "T_0012.ET", "D_0012.X[5]", ".ALL" for none. Prefixes X_ Y_ M_ I_ Q_ F_ R_ A_ need model
 * bit 0x0002; T_ C_ N_ J_ U_ D_ take members. The text given back is the form 007 DeviceControl
 * splits when it loads: prefix, four digits, then ".ALL" or the bare member ("T_0012ET",
 * "D_00125" for bit 5).
 * Device item: bytes 2-3 the type key (the keys DeviceControl.ControlInitialize maps to prefixes,
 * 0x80 added when a member is set), bytes 4-7 the address, byte 8 the member (1 + its index, or
 * 1 + the bit of D_). A zeroed item is the system (dummy) item. A device map has ten addresses
 * a row. Calls return 0 on success and 1 on any error; the bit and float flags change nothing.
 */
#include <stdint.h>
#include <string.h>
#include <stdio.h>

#define ITEM 16
#define COLS 10

typedef struct { const char *prefix; uint16_t key; int needmodel; uint32_t count; const char *members; } DevType;

static const DevType types[] = {
	{ "X_", 34, 1, 1024, NULL }, { "Y_", 36, 1, 1024, NULL }, { "M_", 52, 1, 8192, NULL },
	{ "I_", 38, 1, 1024, NULL }, { "Q_", 40, 1, 1024, NULL }, { "F_", 82, 1, 1024, NULL },
	{ "R_", 84, 1, 1024, NULL }, { "A_", 110, 1, 256, NULL },
	{ "T_", 98, 0, 512, "PT ET Q TI R" }, { "C_", 100, 0, 512, "PV CV Q QD QU UP R" },
	{ "N_", 102, 0, 64, "YR MO DAY" }, { "J_", 104, 0, 64, "HR MIN SEC MS" },
	{ "U_", 106, 0, 64, "KP TI TD PA BA ST Q UO TO PF IF" }, { "D_", 66, 0, 8192, "" },
};
#define NTYPES (sizeof(types) / sizeof(types[0]))

/* Default address per GetDefaultAddress type (1..10), without and with model bit 0x0002. */
static const char *deftypes[10][2] = { { "T_", "X_" }, { "T_", "I_" }, { NULL, "F_" }, { NULL, "R_" }, { NULL, "T_" },
	{ NULL, "C_" }, { NULL, "N_" }, { NULL, "J_" }, { NULL, "U_" }, { NULL, "A_" } };

/* Property groups the panels restore, with each key's default ("all" lists every key). */
static const char *props[][3] = {
	{ "guiportsio", "[sio],speed", "0192" }, { "guiportsio", "[sio],siotype", "1" },
	{ "guiportsio", "[sio],length", "2" }, { "guiportsio", "[sio],parity", "2" },
	{ "guiportsio", "[sio],stop", "1" }, { "guiportsio", "[sio],flow", "4" },
	{ "guiportsio", "[sio],timeout", "3" }, { "guiportsio", "[sio],retry", "2" },
	{ "guiportsio", "[sio],txwait", "0" }, { "guiportsio", "[sio],station", "1" },
	{ "guiportgmu", "[gmu],timeout", "3" }, { "guiportgmu", "[gmu],retry", "2" },
	{ "guiportusb", "[usb],timeout", "3" }, { "guiportusb", "[usb],retry", "2" },
	{ "guimachinesio", "[node],station", "1" }, { "guimachinegmu", "[node],unit", "0" },
};
#define NPROPS (sizeof(props) / sizeof(props[0]))

/* UTF-16 helpers */
static int wequals(const uint16_t *w, const char *s)
{
	while (*s && *w == (uint8_t)*s) { w++; s++; }
	return *w == 0 && *s == 0;
}
static int wput(uint16_t *w, unsigned cap, const char *s)
{
	size_t n = strlen(s);
	if (w == NULL || n >= cap) return 1;
	for (size_t i = 0; i <= n; i++) w[i] = (uint8_t)s[i];
	return 0;
}

/* item fields */
static uint16_t ikey(const uint8_t *it) { return it[2] | it[3] << 8; }
static uint32_t iaddr(const uint8_t *it) { return it[4] | it[5] << 8 | it[6] << 16 | (uint32_t)it[7] << 24; }
static void iset(uint8_t *it, uint16_t key, uint32_t addr, uint8_t member)
{
	memset(it, 0, ITEM);
	it[2] = key & 0xFF; it[3] = key >> 8;
	for (int i = 0; i < 4; i++) it[4 + i] = addr >> (8 * i);
	it[8] = member;
	if (member) it[2] |= 0x80;
}
static const DevType *typeof_item(const uint8_t *it, uint16_t model)
{
	for (size_t i = 0; i < NTYPES; i++)
		if (types[i].key == (ikey(it) & 0xFF7F) && (!types[i].needmodel || (model & 2)))
			return &types[i];
	return NULL;
}
static int isbits(const DevType *t) { return t->members && !*t->members; }
/* Position along the type: a D_ bit counts 32 to an address, anything else counts addresses. */
static int64_t ipos(const DevType *t, const uint8_t *it)
{
	return isbits(t) && it[8] ? (int64_t)iaddr(it) * 32 + it[8] - 1 : iaddr(it);
}
static int iatpos(const DevType *t, const uint8_t *src, int64_t pos, uint8_t *dst)
{
	int bits = isbits(t) && src[8];
	int64_t addr = bits ? pos / 32 : pos;
	if (pos < 0 || addr >= t->count) return 1;
	iset(dst, ikey(src) & 0xFF7F, (uint32_t)addr, bits ? pos % 32 + 1 : src[8]);
	return 0;
}
/* n-th member name of a space separated list into out; 0 if there is none */
static int member_name(const char *list, int n, char *out)
{
	for (int i = 0; *list; i++) {
		size_t len = strcspn(list, " ");
		if (i == n) { memcpy(out, list, len); out[len] = 0; return 1; }
		list += len + (list[len] == ' ');
	}
	return 0;
}

uint32_t StringToDeviceItem(uint32_t h, uint16_t model, const uint16_t *text, void *item, uint16_t size, int32_t isbit, int32_t floatext)
{
	char s[40], name[8];
	size_t n = 0;
	(void)h; (void)isbit; (void)floatext;
	if (item == NULL || size < ITEM) return 1;
	memset(item, 0, size);
	if (text == NULL) return 0;
	for (; text[n]; n++) {
		if (n + 1 >= sizeof(s) || text[n] > 0x7E) return 1;
		s[n] = (char)text[n];
	}
	s[n] = 0;
	for (size_t i = 0; i < NTYPES; i++) {
		const DevType *t = &types[i];
		if (strncmp(s, t->prefix, 2) != 0 || (t->needmodel && !(model & 2))) continue;
		if (n < 6 || strspn(s + 2, "0123456789") < 4) return 1;
		uint32_t addr = (s[2] - '0') * 1000 + (s[3] - '0') * 100 + (s[4] - '0') * 10 + (s[5] - '0');
		const char *m = s + 6 + (s[6] == '.');
		int member = 0;
		if (addr >= t->count) return 1;
		if (*m && strcmp(m, "ALL") != 0) {
			if (t->members == NULL) return 1;
			if (isbits(t)) {
				unsigned bit; int used = -1;
				if (sscanf(m, "X[%2u]%n", &bit, &used) != 1 || used != (int)strlen(m))
					if (sscanf(m, "%2u%n", &bit, &used) != 1 || used != (int)strlen(m)) return 1;
				if (bit > 31) return 1;
				member = bit + 1;
			} else {
				while (member_name(t->members, member, name) && strcmp(name, m) != 0) member++;
				if (!member_name(t->members, member, name)) return 1;
				member++;
			}
		}
		iset(item, t->key, addr, member);
		return 0;
	}
	return 1;
}

uint32_t DeviceItemToString(uint32_t h, uint16_t model, const void *item, uint16_t *text, uint16_t size, int32_t isbit)
{
	const uint8_t *it = item;
	const DevType *t;
	char s[40], name[8] = "";
	(void)h; (void)isbit;
	if (it == NULL || (t = typeof_item(it, model)) == NULL) return 1;
	if (it[8] && isbits(t)) snprintf(name, sizeof(name), "%d", it[8] - 1);
	else if (it[8] && !member_name(t->members, it[8] - 1, name)) return 1;
	snprintf(s, sizeof(s), "%s%04u%s", t->prefix, iaddr(it), it[8] ? name : ".ALL");
	return wput(text, size, s);
}

uint32_t GetDefaultAddress(uint32_t h, uint16_t model, uint8_t type, void *item, uint16_t size)
{
	(void)h;
	if (item == NULL || size < ITEM || type < 1 || type > 10 || deftypes[type - 1][(model & 2) != 0] == NULL) return 1;
	for (size_t i = 0; i < NTYPES; i++)
		if (strcmp(types[i].prefix, deftypes[type - 1][(model & 2) != 0]) == 0) iset(item, types[i].key, 0, 0);
	return 0;
}

/* 0 (true) for the zeroed system item */
uint32_t IsSystemDeviceItem_UINT32(uint32_t h, const void *item)
{
	(void)h;
	return item != NULL && ikey(item) == 0 && iaddr(item) == 0 ? 0 : 1;
}

/* 0 (true) when both items are of one type and member (any bit of D_ counts as one type) */
uint32_t IsSameDeviceType_UINT32(uint32_t h, const void *item1, const void *item2)
{
	const uint8_t *a = item1, *b = item2;
	(void)h;
	if (a == NULL || b == NULL || ikey(a) == 0 || ikey(a) != ikey(b)) return 1;
	return a[8] == b[8] || (ikey(a) & 0xFF7F) == 66 ? 0 : 1;
}

uint32_t GetDeviceItemFromOffset(uint32_t h, uint16_t model, const void *src, int32_t offset, void *dst, uint32_t size, uint8_t access)
{
	const DevType *t;
	(void)h; (void)access;
	if (src == NULL || dst == NULL || size < ITEM || (t = typeof_item(src, model)) == NULL) return 1;
	return iatpos(t, src, ipos(t, src) + offset, dst);
}

uint32_t GetFirstAddress(uint32_t h, uint16_t model, const void *item1, void *item2, uint8_t access)
{
	const DevType *t;
	(void)h; (void)access;
	if (item1 == NULL || item2 == NULL || (t = typeof_item(item1, model)) == NULL) return 1;
	return iatpos(t, item1, 0, item2);
}

uint32_t GetLastAddress(uint32_t h, uint16_t model, const void *item1, void *item2, uint8_t access)
{
	const DevType *t;
	(void)h; (void)access;
	if (item1 == NULL || item2 == NULL || (t = typeof_item(item1, model)) == NULL) return 1;
	return iatpos(t, item1, isbits(t) && ((const uint8_t *)item1)[8] ? (int64_t)t->count * 32 - 1 : t->count - 1, item2);
}

/* offset = item2 - item1, counted as GetDeviceItemFromOffset steps */
uint32_t CompareDeviceItem(uint32_t h, uint16_t model, const void *item1, const void *item2, int64_t *offset, uint8_t access)
{
	const DevType *t;
	(void)access;
	if (offset == NULL || IsSameDeviceType_UINT32(h, item1, item2) != 0 || (t = typeof_item(item1, model)) == NULL) return 1;
	*offset = ipos(t, item2) - ipos(t, item1);
	return 0;
}

uint32_t GetDeviceItemArray(uint32_t h, uint16_t model, const void *item, uint32_t count, void *items, uint32_t bytes, uint16_t interval, uint8_t access)
{
	if (items == NULL || bytes < (uint64_t)count * ITEM) return 1;
	for (uint32_t i = 0; i < count; i++)
		if (GetDeviceItemFromOffset(h, model, item, (int32_t)(i * interval), (uint8_t *)items + i * ITEM, ITEM, access) != 0) return 1;
	return 0;
}

/* Device maps: the type's prefix heads the map, columns 0..9, a row per ten addresses. */
static const char *colheads = "0,1,2,3,4,5,6,7,8,9";

uint32_t GetDeviceMapHeaderSize(uint32_t h, uint16_t model, const void *item, uint32_t *addrsize, uint32_t *colsize, uint8_t access, uint8_t head)
{
	const DevType *t;
	(void)h; (void)access; (void)head;
	if (item == NULL || addrsize == NULL || colsize == NULL || (t = typeof_item(item, model)) == NULL) return 1;
	*addrsize = (uint32_t)strlen(t->prefix);
	*colsize = (uint32_t)strlen(colheads);
	return 0;
}

uint32_t GetDeviceMapHeader(uint32_t h, uint16_t model, const void *item, uint16_t *addr, uint16_t addrsize, uint16_t *cols, uint16_t colsize, uint32_t *rows, uint8_t access, uint8_t head)
{
	const DevType *t;
	(void)h; (void)access; (void)head;
	if (item == NULL || rows == NULL || (t = typeof_item(item, model)) == NULL) return 1;
	*rows = (t->count + COLS - 1) / COLS;
	return wput(addr, addrsize, t->prefix) || wput(cols, colsize, colheads);
}

/* One 64-bit mask of the columns present per row, and the rows' first addresses as labels. */
uint32_t GetDeviceBitMap(uint32_t h, uint16_t model, const void *item, uint32_t start, uint32_t count, uint64_t *bitmap, uint16_t *labels, uint16_t size, uint8_t access, uint8_t copy)
{
	const DevType *t;
	char s[24];
	unsigned used = 0;
	(void)h; (void)access; (void)copy;
	if (item == NULL || bitmap == NULL || labels == NULL || (t = typeof_item(item, model)) == NULL
		|| (uint64_t)start + count > (t->count + COLS - 1) / COLS) return 1;
	labels[0] = 0;
	for (uint32_t i = 0; i < count; i++) {
		uint32_t first = (start + i) * COLS, n = t->count - first < COLS ? t->count - first : COLS;
		bitmap[i] = (1ULL << n) - 1;
		snprintf(s, sizeof(s), "%s%s%04u", i ? "," : "", t->prefix, first);
		if (wput(labels + used, size - used, s)) return 1;
		used += strlen(s);
	}
	return 0;
}

uint32_t DeviceMapToDeviceItem(uint32_t h, uint16_t model, const void *type, uint32_t column, uint32_t row, void *item, uint16_t size, uint8_t access, uint8_t head)
{
	const DevType *t;
	(void)h; (void)access; (void)head;
	if (type == NULL || item == NULL || size < ITEM || column >= COLS || (t = typeof_item(type, model)) == NULL
		|| (uint64_t)row * COLS + column >= t->count) return 1;
	iset(item, t->key, row * COLS + column, 0);
	return 0;
}

uint32_t DeviceItemToDeviceMap(uint32_t h, uint16_t model, const void *item, uint32_t *column, uint32_t *row, uint8_t access, uint8_t head)
{
	(void)h; (void)access; (void)head;
	if (item == NULL || column == NULL || row == NULL || typeof_item(item, model) == NULL) return 1;
	*column = iaddr(item) % COLS;
	*row = iaddr(item) / COLS;
	return 0;
}

/* Property keys of a group ("all": every group) and their defaults */
static int ingroup(const uint16_t *group, size_t i) { return wequals(group, "all") || wequals(group, props[i][0]); }

uint32_t EnumPropertyCount(uint32_t h, const uint16_t *group, uint32_t *count, uint32_t *maxlen)
{
	(void)h;
	if (group == NULL || count == NULL || maxlen == NULL) return 1;
	*count = *maxlen = 0;
	for (size_t i = 0; i < NPROPS; i++)
		if (ingroup(group, i)) {
			++*count;
			if (strlen(props[i][1]) + 1 > *maxlen) *maxlen = (uint32_t)strlen(props[i][1]) + 1;
		}
	return *count ? 0 : 1;
}

uint32_t EnumProperty(uint32_t h, const uint16_t *group, uint32_t index, uint16_t *key, uint16_t size)
{
	(void)h;
	if (group == NULL) return 1;
	for (size_t i = 0; i < NPROPS; i++)
		if (ingroup(group, i) && index-- == 0) return wput(key, size, props[i][1]);
	return 1;
}

uint32_t GetDefaultProperty(uint32_t h, const uint16_t *key, uint16_t *val, uint16_t size)
{
	(void)h;
	for (size_t i = 0; key != NULL && i < NPROPS; i++)
		if (wequals(key, props[i][1])) return wput(val, size, props[i][2]);
	return 1;
}

/* 0 when the driver knows the key (it has a default to give) */
uint32_t InQuiry(uint32_t h, const uint16_t *key)
{
	(void)h;
	for (size_t i = 0; key != NULL && i < NPROPS; i++)
		if (wequals(key, props[i][1])) return 0;
	return 1;
}
