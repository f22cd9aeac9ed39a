/*
 * Stand-in for the native XAM library (xam.dll) and a XAM storage system: an in-memory store that
 * lives as long as the process, written from its callers in src/.
 * This file holds the XStreams and the asynchronous calls.
 */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>

#include "xam.h"

/* ---- XStreams: each writes into, or reads from, its field's bytes at once ---- */

static int xstream_open(int64_t h, const char *name, const char *mode, int64_t *out)
{
	static const char *modes[] = {"readonly", "writeonly", "appendonly"};
	obj_t *o;
	field_t *f;
	int m = 0, st = obj_check(h, FIELDS, &o);
	if (st)
		return st;
	while (m < 3 && (!mode || strcmp(mode, modes[m])))
		m++;
	if (m == 3)
		return INVALID_XSTREAM_MODE;
	if (!(f = field_find(o, name)))
		return FIELD_NOT_FOUND;
	if (!f->stream)
		return INVALID_MIME_TYPE;
	if (m != S_READ && f->sys)
		return FIELD_IS_READ_ONLY;
	if (m != S_READ && (st = may_change(o, f->binding)))
		return st;
	if (m == S_WRITE) {
		field_set(f, "", 0);
		touch(o, f->binding);
	}
	obj_t *s = obj_new(K_XSTREAM, o);
	s->fname = strdup(name);
	s->mode = m;
	*out = s->handle;
	return 0;
}

XAM_EXPORT int XAM_OpenXStream(int64_t h, const char *name, const char *mode, int64_t *out)
{
	lock();
	return unlock(xstream_open(h, name, mode, out));
}

XAM_EXPORT int XAM_CreateXStream(int64_t h, const char *name, bool binding, const char *type, int64_t *out)
{
	obj_t *o;
	lock();
	int st = obj_check(h, FIELDS, &o);
	if (st || (st = field_create(o, name, binding, type && *type ? type : "application/octet-stream", "", 0)))
		return unlock(st);
	field_find(o, name)->stream = true;
	return unlock(xstream_open(h, name, "writeonly", out));
}

/* Finds a stream and its field, which the caller may have deleted. */
static int stream_get(int64_t h, obj_t **s, field_t **f)
{
	int st = obj_check(h, 1 << K_XSTREAM, s);
	if (st)
		return st;
	*f = (*s)->own ? (*s)->own : field_find((*s)->owner, (*s)->fname);
	return *f ? 0 : FIELD_NOT_FOUND;
}

static int xstream_write(int64_t h, const unsigned char *buf, int64_t n, int64_t *written)
{
	obj_t *s;
	field_t *f;
	int st = stream_get(h, &s, &f);
	if (st)
		return st;
	if (s->mode == S_READ)
		return OPERATION_NOT_ALLOWED;
	if (n < 0 || (!buf && n))
		return INVALID_PARAM;
	int64_t at = s->mode == S_APPEND ? (int64_t)f->len : s->pos;
	if (at + n > (int64_t)f->len) {
		f->data = realloc(f->data, at + n);
		if (at > (int64_t)f->len)
			memset(f->data + f->len, 0, at - f->len);
		f->len = at + n;
	}
	memcpy(f->data + at, buf, n);
	s->pos = at + n;
	touch(s->owner, f->binding);
	*written = n;
	return 0;
}

static int xstream_read(int64_t h, unsigned char *buf, int64_t n, int64_t *read)
{
	obj_t *s;
	field_t *f;
	int st = stream_get(h, &s, &f);
	if (st)
		return st;
	if (s->mode != S_READ)
		return OPERATION_NOT_ALLOWED;
	if (n < 0 || (!buf && n))
		return INVALID_PARAM;
	int64_t left = (int64_t)f->len - s->pos;
	if (n > left)
		n = left > 0 ? left : 0;
	memcpy(buf, f->data + s->pos, n);
	s->pos += n;
	*read = n;
	return 0;
}

XAM_EXPORT int XStream_Write(int64_t h, const unsigned char *buf, int64_t n, int64_t *written)
{
	lock();
	return unlock(xstream_write(h, buf, n, written));
}

XAM_EXPORT int XStream_Read(int64_t h, unsigned char *buf, int64_t n, int64_t *read)
{
	lock();
	return unlock(xstream_read(h, buf, n, read));
}

/* Whence 0, 1 and 2 are POSIX's SEEK_SET, SEEK_CUR and SEEK_END, on a read stream. */
XAM_EXPORT int XStream_Seek(int64_t h, int64_t offset, int64_t whence)
{
	obj_t *s;
	field_t *f;
	lock();
	int st = stream_get(h, &s, &f);
	if (st || s->mode != S_READ)
		return unlock(st ? st : OPERATION_NOT_ALLOWED);
	if (whence < 0 || whence > 2)
		return unlock(INVALID_PARAM);
	int64_t at = offset + (whence == 0 ? 0 : whence == 1 ? s->pos : (int64_t)f->len);
	if (at < 0 || at > (int64_t)f->len)
		return unlock(INVALID_PARAM);
	s->pos = at;
	return unlock(0);
}

XAM_EXPORT int XStream_Tell(int64_t h, int64_t *out)
{
	obj_t *s;
	lock();
	int st = obj_check(h, 1 << K_XSTREAM, &s);
	if (!st)
		*out = s->pos;
	return unlock(st);
}

XAM_EXPORT int XStream_Close(int64_t h)
{
	lock();
	return unlock(close_obj(h, K_XSTREAM));
}

/* ---- asynchronous calls: the work is done before they return, and kept in a record ---- */

typedef void (*callback_t)(int64_t);

struct call {
	callback_t callback;
	int64_t handle;
};

static void *run_callback(void *p)
{
	struct call c = *(struct call *)p;
	free(p);
	c.callback(c.handle);
	return NULL;
}

/* Keeps the operation's status and calls the callback from a thread of its own. */
static int finish(obj_t *a, int status, unsigned produced, callback_t callback, int64_t *out)
{
	a->status = status;
	a->produced = status ? 0 : produced;
	*out = a->handle;
	if (callback) {
		pthread_t t;
		struct call *c = malloc(sizeof *c);
		c->callback = callback;
		c->handle = a->handle;
		if (!pthread_create(&t, NULL, run_callback, c))
			pthread_detach(t);
	}
	return unlock(0);
}

static obj_t *record(int64_t opid)
{
	lock();
	obj_t *a = obj_new(K_ASYNC, NULL);
	a->opid = opid;
	return a;
}

static int open_async(int64_t h, const unsigned char *xuid, const char *mode, bool copy, int64_t id,
                      callback_t cb, int64_t *out)
{
	obj_t *a = record(id), *sys, *x;
	int st = obj_check(h, 1 << K_SYSTEM, &sys);
	if (!st && !(st = xset_open(sys, xuid, mode, copy, &x)))
		a->r_xset = x->handle;
	return finish(a, st, R_XSET, cb, out);
}

XAM_EXPORT int XSystem_AsyncOpenXSet(int64_t h, const unsigned char *xuid, const char *mode,
                                     int64_t id, callback_t cb, int64_t *out)
{
	return open_async(h, xuid, mode, false, id, cb, out);
}

XAM_EXPORT int XSystem_AsyncCopyXSet(int64_t h, const unsigned char *xuid, const char *mode,
                                     int64_t id, callback_t cb, int64_t *out)
{
	return open_async(h, xuid, mode, true, id, cb, out);
}

XAM_EXPORT int XAM_AsyncOpenXStream(int64_t h, const char *name, const char *mode, int64_t id,
                                    callback_t cb, int64_t *out)
{
	obj_t *a = record(id);
	return finish(a, xstream_open(h, name, mode, &a->r_stream), R_STREAM, cb, out);
}

XAM_EXPORT int XSet_AsyncCommit(int64_t h, int64_t id, callback_t cb, int64_t *out)
{
	obj_t *a = record(id), *x;
	int st = obj_check(h, 1 << K_XSET, &x);
	if (!st)
		st = xset_commit(x, a->r_xuid);
	a->r_xset = h;
	return finish(a, st, R_XSET | R_XUID, cb, out);
}

XAM_EXPORT int XStream_AsyncRead(int64_t h, unsigned char *buf, int64_t n, int64_t id, callback_t cb,
                                 int64_t *out)
{
	obj_t *a = record(id);
	a->r_stream = h;
	return finish(a, xstream_read(h, buf, n, &a->r_read), R_STREAM | R_READ, cb, out);
}

XAM_EXPORT int XStream_AsyncWrite(int64_t h, const unsigned char *buf, int64_t n, int64_t id,
                                  callback_t cb, int64_t *out)
{
	obj_t *a = record(id);
	a->r_stream = h;
	return finish(a, xstream_write(h, buf, n, &a->r_written), R_STREAM | R_WRITTEN, cb, out);
}

XAM_EXPORT int XStream_AsyncClose(int64_t h, int64_t id, callback_t cb, int64_t *out)
{
	obj_t *a = record(id);
	return finish(a, close_obj(h, K_XSTREAM), 0, cb, out);
}

/* Finds a record; asking it for a result that it did not produce gives its status. */
static int result(int64_t h, unsigned what, obj_t **a)
{
	int st = obj_check(h, 1 << K_ASYNC, a);
	if (st || !what || ((*a)->produced & what))
		return st;
	return (*a)->status ? (*a)->status : INVALID_PARAM;
}

#define GETTER(name, what, type, value) \
	XAM_EXPORT int name(int64_t h, type *out) \
	{ \
		obj_t *a; \
		lock(); \
		int st = result(h, what, &a); \
		if (!st) \
			*out = (value); \
		return unlock(st); \
	}

GETTER(XAsync_IsComplete, 0, bool, true)
GETTER(XAsync_GetStatus, 0, int, a->status)
GETTER(XAsync_GetXOPID, 0, int64_t, a->opid)
GETTER(XAsync_GetXSet, R_XSET, int64_t, a->r_xset)
GETTER(XAsync_GetXStream, R_STREAM, int64_t, a->r_stream)
GETTER(XAsync_GetBytesRead, R_READ, int64_t, a->r_read)
GETTER(XAsync_GetBytesWritten, R_WRITTEN, int64_t, a->r_written)

XAM_EXPORT int XAsync_GetXUID(int64_t h, unsigned char *out)
{
	obj_t *a;
	lock();
	int st = result(h, R_XUID, &a);
	if (!st)
		memcpy(out, a->r_xuid, XUID_SZ);
	return unlock(st);
}

/* Every operation is complete when its call returns, so halting leaves it as it is. */
XAM_EXPORT int XAsync_Halt(int64_t h)
{
	obj_t *a;
	lock();
	return unlock(obj_check(h, 1 << K_ASYNC, &a));
}

XAM_EXPORT int XAsync_Close(int64_t h)
{
	lock();
	return unlock(close_obj(h, K_ASYNC));
}
