/*
 * Stand-in for the native XAM library (xam.dll) and a XAM storage system: an in-memory store that
 * lives as long as the process, written from its callers in src/.
 * This file holds the handles, the objects' fields, field iterators, error tokens and XUIDs.
 */
#include <ctype.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#include "xam.h"

static pthread_mutex_t mutex = PTHREAD_MUTEX_INITIALIZER;
static obj_t **table;
static int64_t table_size, next_handle = 1;
stored_t *store;

void lock(void) { pthread_mutex_lock(&mutex); }

int unlock(int status)
{
	pthread_mutex_unlock(&mutex);
	return status;
}

/* ---- objects ---- */

obj_t *obj_new(int kind, obj_t *owner)
{
	obj_t *o = calloc(1, sizeof *o);
	if (next_handle >= table_size) {
		table_size = table_size ? table_size * 2 : 64;
		table = realloc(table, table_size * sizeof *table);
		memset(table + next_handle, 0, (table_size - next_handle) * sizeof *table);
	}
	o->handle = next_handle++;
	o->kind = kind;
	o->owner = owner;
	table[o->handle] = o;
	return o;
}

/* Frees the object and every object that it owns. */
void obj_free(obj_t *o)
{
	for (int64_t h = 1; h < next_handle; h++)
		if (table[h] && table[h]->owner == o)
			obj_free(table[h]);
	table[o->handle] = NULL;
	fields_free(o->fields);
	fields_free(o->own);
	for (int i = 0; i < o->count; i++)
		free(o->names[i]);
	free(o->names);
	free(o->fname);
	free(o);
}

obj_t *obj_find(int64_t h)
{
	return h > 0 && h < next_handle ? table[h] : NULL;
}

/* Finds a live object of one of the kinds (a mask of 1 << kind) whose system is not abandoned. */
int obj_check(int64_t h, int kinds, obj_t **out)
{
	obj_t *o = obj_find(h);
	if (!o || !(kinds & (1 << o->kind)))
		return INVALID_HANDLE;
	for (obj_t *s = o; s; s = s->owner)
		if (s->abandoned)
			return XSYSTEM_ABANDONED;
	*out = o;
	return 0;
}

/* ---- fields ---- */

void iso_time(time_t t, char *out)
{
	struct tm tm;
	localtime_r(&t, &tm);
	strftime(out, 32, "%Y-%m-%dT%H:%M:%S", &tm);
}

void copy_text(char *out, const char *text)
{
	snprintf(out, STRING_SZ, "%s", text);
}

field_t *field_find(obj_t *o, const char *name)
{
	if (!name)
		return NULL;
	for (field_t *f = o->fields; f; f = f->next)
		if (!strcmp(f->name, name)) {
			if (o->kind == K_SYSTEM && !strcmp(name, ".xsystem.time")) {
				char now[32];
				iso_time(time(NULL), now);
				field_set(f, now, strlen(now) + 1);
			}
			return f;
		}
	return NULL;
}

void field_set(field_t *f, const void *v, size_t n)
{
	free(f->data);
	f->data = malloc(n ? n : 1);
	memcpy(f->data, v, n);
	f->len = n;
}

field_t *field_add(obj_t *o, const char *name, const char *type, bool binding, bool sys,
                   const void *v, size_t n)
{
	field_t *f = calloc(1, sizeof *f), **end = &o->fields;
	f->name = strdup(name);
	f->type = strdup(type);
	f->binding = binding;
	f->sys = sys;
	field_set(f, v, n);
	while (*end)
		end = &(*end)->next;
	*end = f;
	return f;
}

/* Creates or replaces a field that the stand-in owns. */
void field_sys(obj_t *o, const char *name, const char *type, const void *v, size_t n)
{
	field_t *f = field_find(o, name);
	if (f)
		field_set(f, v, n);
	else
		field_add(o, name, type, false, true, v, n);
}

static void field_free(field_t *f)
{
	free(f->name);
	free(f->type);
	free(f->data);
	free(f);
}

void field_remove(obj_t *o, field_t *f)
{
	field_t **p = &o->fields;
	while (*p != f)
		p = &(*p)->next;
	*p = f->next;
	field_free(f);
}

field_t *fields_copy(field_t *f)
{
	field_t *head = NULL, **end = &head;
	for (; f; f = f->next) {
		field_t *c = malloc(sizeof *c);
		*c = *f;
		c->name = strdup(f->name);
		c->type = strdup(f->type);
		c->data = NULL;
		field_set(c, f->data, f->len);
		c->next = NULL;
		*end = c;
		end = &c->next;
	}
	return head;
}

void fields_free(field_t *f)
{
	while (f) {
		field_t *next = f->next;
		field_free(f);
		f = next;
	}
}

/* A readonly XSet refuses changes, a restricted one changes to binding fields. */
int may_change(obj_t *o, bool binding)
{
	if (o->kind == K_XSET && (o->mode == M_READONLY || (o->mode == M_RESTRICTED && binding)))
		return OPERATION_NOT_ALLOWED;
	return 0;
}

/* Notes a change to a field: a binding change makes the next commit store a new XSet. */
void touch(obj_t *o, bool binding)
{
	if (binding)
		o->dirty = true;
}

/* Adds a field that the caller creates. */
int field_create(obj_t *o, const char *name, bool binding, const char *type, const void *v, size_t n)
{
	int st;
	if (!name || !*name)
		return INVALID_FIELD_NAME;
	if (*name == '.')
		return FIELD_IS_READ_ONLY;
	if (field_find(o, name))
		return FIELD_EXISTS;
	if ((st = may_change(o, binding)))
		return st;
	field_add(o, name, type, binding, false, v, n);
	touch(o, binding);
	return 0;
}

static int create(int64_t h, const char *name, bool binding, const char *type, const void *v, size_t n)
{
	obj_t *o;
	int st = obj_check(h, FIELDS, &o);
	return st ? st : field_create(o, name, binding, type, v, n);
}

/* Finds a field that the caller may change. */
static int writable(int64_t h, const char *name, obj_t **o, field_t **f)
{
	int st = obj_check(h, FIELDS, o);
	if (st)
		return st;
	if (!(*f = field_find(*o, name)))
		return FIELD_NOT_FOUND;
	if ((*f)->sys)
		return FIELD_IS_READ_ONLY;
	return may_change(*o, (*f)->binding);
}

static int set(int64_t h, const char *name, const char *type, const void *v, size_t n)
{
	obj_t *o;
	field_t *f;
	int st = writable(h, name, &o, &f);
	if (st)
		return st;
	if (f->stream || strcmp(f->type, type))
		return INVALID_MIME_TYPE;
	field_set(f, v, n);
	touch(o, f->binding);
	return 0;
}

static int readable(int64_t h, const char *name, field_t **f)
{
	obj_t *o;
	int st = obj_check(h, FIELDS, &o);
	if (st)
		return st;
	return (*f = field_find(o, name)) ? 0 : FIELD_NOT_FOUND;
}

static int get(int64_t h, const char *name, const char *type, void *out, size_t n)
{
	field_t *f;
	int st = readable(h, name, &f);
	if (st)
		return st;
	if (f->stream || strcmp(f->type, type))
		return INVALID_MIME_TYPE;
	if (!out)
		return INVALID_PARAM;
	if (n == STRING_SZ)
		copy_text(out, (char *)f->data);
	else
		memcpy(out, f->data, n);
	return 0;
}

#define TEXT(s) (s), (s) ? strlen(s) + 1 : 0

XAM_EXPORT int XAM_CreateBoolean(int64_t h, const char *name, bool binding, bool v)
{
	lock();
	return unlock(create(h, name, binding, BOOLEAN_T, &v, 1));
}

XAM_EXPORT int XAM_CreateInt(int64_t h, const char *name, bool binding, int64_t v)
{
	lock();
	return unlock(create(h, name, binding, INT_T, &v, 8));
}

XAM_EXPORT int XAM_CreateDouble(int64_t h, const char *name, bool binding, double v)
{
	lock();
	return unlock(create(h, name, binding, DOUBLE_T, &v, 8));
}

XAM_EXPORT int XAM_CreateXUID(int64_t h, const char *name, bool binding, const unsigned char *v)
{
	lock();
	return unlock(v ? create(h, name, binding, XUID_T, v, XUID_SZ) : INVALID_PARAM);
}

XAM_EXPORT int XAM_CreateString(int64_t h, const char *name, bool binding, const char *v)
{
	lock();
	return unlock(v ? create(h, name, binding, STRING_T, TEXT(v)) : INVALID_PARAM);
}

XAM_EXPORT int XAM_CreateDatetime(int64_t h, const char *name, bool binding, const char *v)
{
	lock();
	return unlock(v ? create(h, name, binding, DATETIME_T, TEXT(v)) : INVALID_PARAM);
}

XAM_EXPORT int XAM_SetBoolean(int64_t h, const char *name, bool v)
{
	lock();
	return unlock(set(h, name, BOOLEAN_T, &v, 1));
}

XAM_EXPORT int XAM_SetInt(int64_t h, const char *name, int64_t v)
{
	lock();
	return unlock(set(h, name, INT_T, &v, 8));
}

XAM_EXPORT int XAM_SetDouble(int64_t h, const char *name, double v)
{
	lock();
	return unlock(set(h, name, DOUBLE_T, &v, 8));
}

XAM_EXPORT int XAM_SetXUID(int64_t h, const char *name, const unsigned char *v)
{
	lock();
	return unlock(v ? set(h, name, XUID_T, v, XUID_SZ) : INVALID_PARAM);
}

XAM_EXPORT int XAM_SetString(int64_t h, const char *name, const char *v)
{
	lock();
	return unlock(v ? set(h, name, STRING_T, TEXT(v)) : INVALID_PARAM);
}

XAM_EXPORT int XAM_SetDatetime(int64_t h, const char *name, const char *v)
{
	lock();
	return unlock(v ? set(h, name, DATETIME_T, TEXT(v)) : INVALID_PARAM);
}

XAM_EXPORT int XAM_GetBoolean(int64_t h, const char *name, bool *out)
{
	lock();
	return unlock(get(h, name, BOOLEAN_T, out, 1));
}

XAM_EXPORT int XAM_GetInt(int64_t h, const char *name, int64_t *out)
{
	lock();
	return unlock(get(h, name, INT_T, out, 8));
}

XAM_EXPORT int XAM_GetDouble(int64_t h, const char *name, double *out)
{
	lock();
	return unlock(get(h, name, DOUBLE_T, out, 8));
}

XAM_EXPORT int XAM_GetXUID(int64_t h, const char *name, unsigned char *out)
{
	lock();
	return unlock(get(h, name, XUID_T, out, XUID_SZ));
}

XAM_EXPORT int XAM_GetString(int64_t h, const char *name, char *out)
{
	lock();
	return unlock(get(h, name, STRING_T, out, STRING_SZ));
}

XAM_EXPORT int XAM_GetDatetime(int64_t h, const char *name, char *out)
{
	lock();
	return unlock(get(h, name, DATETIME_T, out, STRING_SZ));
}

XAM_EXPORT int XAM_DeleteField(int64_t h, const char *name)
{
	obj_t *o;
	field_t *f;
	lock();
	int st = writable(h, name, &o, &f);
	if (!st) {
		touch(o, f->binding);
		field_remove(o, f);
	}
	return unlock(st);
}

static int set_binding(int64_t h, const char *name, bool binding)
{
	obj_t *o;
	field_t *f;
	int st = writable(h, name, &o, &f);
	if (st || (st = may_change(o, binding)))
		return st;
	if (f->binding != binding)
		touch(o, true);
	f->binding = binding;
	return 0;
}

XAM_EXPORT int XAM_SetFieldAsBinding(int64_t h, const char *name)
{
	lock();
	return unlock(set_binding(h, name, true));
}

XAM_EXPORT int XAM_SetFieldAsNonbinding(int64_t h, const char *name)
{
	lock();
	return unlock(set_binding(h, name, false));
}

XAM_EXPORT int XAM_ContainsField(int64_t h, const char *name, bool *out)
{
	obj_t *o;
	lock();
	int st = obj_check(h, FIELDS, &o);
	if (!st)
		*out = field_find(o, name) != NULL;
	return unlock(st);
}

XAM_EXPORT int XAM_GetFieldType(int64_t h, const char *name, char *out)
{
	field_t *f;
	lock();
	int st = readable(h, name, &f);
	if (!st)
		copy_text(out, f->type);
	return unlock(st);
}

XAM_EXPORT int XAM_GetFieldLength(int64_t h, const char *name, int64_t *out)
{
	field_t *f;
	lock();
	int st = readable(h, name, &f);
	if (!st) {
		bool text = !strcmp(f->type, STRING_T) || !strcmp(f->type, DATETIME_T);
		*out = f->stream ? (int64_t)f->len : text ? (int64_t)strlen((char *)f->data) : 8;
	}
	return unlock(st);
}

XAM_EXPORT int XAM_GetFieldBinding(int64_t h, const char *name, bool *out)
{
	field_t *f;
	lock();
	int st = readable(h, name, &f);
	if (!st)
		*out = f->binding;
	return unlock(st);
}

XAM_EXPORT int XAM_GetFieldReadOnly(int64_t h, const char *name, bool *out)
{
	field_t *f;
	lock();
	int st = readable(h, name, &f);
	if (!st)
		*out = f->sys;
	return unlock(st);
}

/* For the toolkit: whether a field is an XStream. */
XAM_EXPORT int xamstub_IsXStream(int64_t h, const char *name, bool *out)
{
	field_t *f;
	lock();
	int st = readable(h, name, &f);
	if (!st)
		*out = f->stream;
	return unlock(st);
}

/* ---- iterators ---- */

XAM_EXPORT int XAM_OpenFieldIterator(int64_t h, const char *pattern, int64_t *out)
{
	obj_t *o;
	lock();
	int st = obj_check(h, FIELDS, &o);
	if (!st) {
		obj_t *it = obj_new(K_ITERATOR, o);
		size_t n = pattern ? strlen(pattern) : 0;
		for (field_t *f = o->fields; f; f = f->next)
			if (!strncmp(f->name, pattern ? pattern : "", n)) {
				it->names = realloc(it->names, (it->count + 1) * sizeof *it->names);
				it->names[it->count++] = strdup(f->name);
			}
		*out = it->handle;
	}
	return unlock(st);
}

XAM_EXPORT int XIterator_HasNext(int64_t h, bool *out)
{
	obj_t *it;
	lock();
	int st = obj_check(h, 1 << K_ITERATOR, &it);
	if (!st)
		*out = it->pos < it->count;
	return unlock(st);
}

XAM_EXPORT int XIterator_Next(int64_t h, char *out)
{
	obj_t *it;
	lock();
	int st = obj_check(h, 1 << K_ITERATOR, &it);
	if (!st && it->pos >= it->count)
		st = INVALID_PARAM;
	if (!st)
		copy_text(out, it->names[it->pos++]);
	return unlock(st);
}

XAM_EXPORT int XIterator_Close(int64_t h)
{
	lock();
	obj_t *it = obj_find(h);
	if (!it || it->kind != K_ITERATOR)
		return unlock(INVALID_HANDLE);
	obj_free(it);
	return unlock(0);
}

/* ---- error tokens ---- */

static const char *tokens[] = {
	"xam/unknown error", "xam/out of memory", "xam/invalid parameter", "xam/non-UTF8 parameter",
	"xam/invalid handle", "xam/invalid mime type", "xam/invalid xstream mode", "xam/invalid XRI",
	"xam/invalid xset mode", "xam/invalid field name", "xam/vim not found",
	"xam/vim symbol not found", "xam/field not found", "xam/field is read only",
	"xam/field exists", "xam/field in use", "xam/reached maximum field limit",
	"xam/filesystem error", "xam/xsystem abandoned", "xam/xset abandoned",
	"xam/xstream abandoned", "xam/xsystem corrupted", "xam/xset corrupted",
	"xam/xstream corrupted", "xam/connection failed", "xam/authentication required",
	"xam/authentication data needed", "xam/authentication failed", "xam/bad xuid format",
	"xam/xset inaccessible", "xam/async operation pending", "xam/operation not supported",
	"xam/operation not allowed", "xam/object in use", "xam/not a job", "xam/job command invalid",
	"xam/job invalid command syntax", "xam/job level not supported",
	"xam/job insufficent permissions", "xam/job insufficent resources", "xam/job already running",
	"xam/xset is under retention", "xam/xset is under hold", "xam/invalid hold id",
	"xam/invalid retention value or sequence", "xam/invalid policy name",
	"xam/async operation halted",
};

XAM_EXPORT bool XAM_GetErrorToken(int64_t h, int status, char *out)
{
	(void)h;
	int i = status - 1001, n = sizeof tokens / sizeof *tokens;
	if (status && (i < 0 || i >= n))
		return false;
	copy_text(out, status ? tokens[i] : "xam/OK");
	return true;
}

/* ---- XUIDs: a length byte, the payload, a check byte, then zeros ---- */

static unsigned char xuid_check(const unsigned char *x, int n)
{
	unsigned char c = 0x5a;
	for (int i = 0; i < n; i++)
		c = (unsigned char)(c * 31 + x[i]);
	return c;
}

void xuid_make(unsigned char *xuid)
{
	static uint64_t counter;
	uint32_t process = (uint32_t)getpid() ^ (uint32_t)time(NULL);
	uint64_t n = ++counter;
	memset(xuid, 0, XUID_SZ);
	xuid[0] = 12;
	memcpy(xuid + 1, &process, 4);
	memcpy(xuid + 5, &n, 8);
	xuid[13] = xuid_check(xuid, 13);
}

XAM_EXPORT bool xamstub_XUIDValid(const unsigned char *x)
{
	int n = x[0];
	if (n < 1 || n > XUID_SZ - 2 || x[n + 1] != xuid_check(x, n + 1))
		return false;
	for (int i = n + 2; i < XUID_SZ; i++)
		if (x[i])
			return false;
	return true;
}

/* Writes the XUID as hexadecimal text of its length byte, payload and check byte. */
XAM_EXPORT int xamstub_XUIDText(const unsigned char *x, char *out)
{
	*out = 0;
	if (!xamstub_XUIDValid(x))
		return BAD_XUID_FORMAT;
	for (int i = 0; i < x[0] + 2; i++)
		sprintf(out + 2 * i, "%02x", x[i]);
	return 0;
}

XAM_EXPORT int xamstub_XUIDParse(const char *text, unsigned char *x)
{
	size_t len = text ? strlen(text) : 0;
	unsigned char b[XUID_SZ] = {0};
	if (len % 2 || len < 6 || len > 2 * XUID_SZ)
		return BAD_XUID_FORMAT;
	for (size_t i = 0; i < len / 2; i++) {
		unsigned v;
		if (!isxdigit((unsigned char)text[2 * i]) || !isxdigit((unsigned char)text[2 * i + 1]))
			return BAD_XUID_FORMAT;
		sscanf(text + 2 * i, "%2x", &v);
		b[i] = (unsigned char)v;
	}
	if ((size_t)b[0] + 2 != len / 2 || !xamstub_XUIDValid(b))
		return BAD_XUID_FORMAT;
	memcpy(x, b, XUID_SZ);
	return 0;
}

/* ---- the library object ---- */

__attribute__((constructor)) static void library_init(void)
{
	obj_t *lib = obj_new(K_LIBRARY, NULL);
	field_sys(lib, ".xam.identity", STRING_T, TEXT("XAM stand-in (stubs/xam)"));
}
