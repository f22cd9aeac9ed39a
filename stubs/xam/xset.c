/*
 * Stand-in for the native XAM library (xam.dll) and a XAM storage system: an in-memory store that
 * lives as long as the process, written from its callers in src/.
 * This file holds the systems, authentication, and the XSets: commit, open, copy, delete, holds
 * and access.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#include "xam.h"

#define PROTOCOL "snia-xam://"

XAM_EXPORT int XAMLibrary_Connect(const char *xri, int64_t *out)
{
	static const char *policies[] = {
		".xsystem.management.policy.list", ".xsystem.deletion.autodelete.policy.list",
		".xsystem.deletion.shred.policy.list", ".xsystem.storage.policy.list",
		".xsystem.retention.enabled.policy.list", ".xsystem.retention.duration.policy.list",
	};
	int64_t max_fields = 10000, max_stream = (int64_t)1 << 32;
	bool yes = true, no = false;
	char name[STRING_SZ];
	if (!xri || strncmp(xri, PROTOCOL, strlen(PROTOCOL)) || !xri[strlen(PROTOCOL)])
		return INVALID_XRI;
	lock();
	obj_t *s = obj_new(K_SYSTEM, NULL);
	field_sys(s, ".xsystem.identity", STRING_T, xri, strlen(xri) + 1);
	field_sys(s, ".xsystem.auth.SASLmechanism.default", STRING_T, "ANONYMOUS", 10);
	field_sys(s, ".xsystem.time", DATETIME_T, "", 1);
	field_sys(s, ".xsystem.limits.maxFieldsPerXSet", INT_T, &max_fields, 8);
	field_sys(s, ".xsystem.limits.maxSizeOfXStream", INT_T, &max_stream, 8);
	field_sys(s, ".xsystem.job.commit.supported", BOOLEAN_T, &no, 1);
	field_sys(s, ".xsystem.job.xam.job.query.level1.supported", BOOLEAN_T, &yes, 1);
	field_sys(s, ".xsystem.job.xam.job.query.level2.supported", BOOLEAN_T, &no, 1);
	field_sys(s, ".xsystem.job.xam.job.query.continuance.supported", BOOLEAN_T, &no, 1);
	field_sys(s, ".xsystem.deletion.autodelete", BOOLEAN_T, &no, 1);
	field_sys(s, ".xsystem.deletion.shred", BOOLEAN_T, &no, 1);
	for (size_t i = 0; i < sizeof policies / sizeof *policies; i++) {
		snprintf(name, sizeof name, "%s.default", policies[i]);
		field_sys(s, name, STRING_T, "default", 8);
	}
	*out = s->handle;
	return unlock(0);
}

/* The buffer is "MECHANISM\0identity"; only ANONYMOUS is known. */
XAM_EXPORT int XSystem_Authenticate(int64_t h, const char *buf, int64_t count, int64_t *out)
{
	obj_t *sys;
	char identity[STRING_SZ], expires[32], text[2 * STRING_SZ];
	lock();
	int st = obj_check(h, 1 << K_SYSTEM, &sys);
	if (st || !buf || count < 0)
		return unlock(st ? st : INVALID_PARAM);
	size_t mech = strnlen(buf, count);
	if (mech != 9 || strncmp(buf, "ANONYMOUS", 9))
		return unlock(AUTH_FAILED);
	snprintf(identity, sizeof identity, "%.*s", (int)((size_t)count > mech ? count - mech - 1 : 0),
	         buf + mech + 1);
	iso_time(time(NULL) + 24 * 3600, expires);
	field_sys(sys, ".xsystem.auth.identity.authentication", STRING_T, identity, strlen(identity) + 1);
	field_sys(sys, ".xsystem.auth.identity.authorization", STRING_T, identity, strlen(identity) + 1);
	field_sys(sys, ".xsystem.auth.expiration", DATETIME_T, expires, strlen(expires) + 1);

	obj_t *s = obj_new(K_XSTREAM, sys);
	int n = snprintf(text, sizeof text, "mechanism=ANONYMOUS\nidentity=%s\nexpiration=%s\n",
	                 identity, expires);
	s->own = calloc(1, sizeof *s->own);
	s->own->name = strdup(".xsystem.auth.result");
	s->own->type = strdup("text/plain");
	s->own->stream = true;
	field_set(s->own, text, n);
	s->mode = S_READ;
	*out = s->handle;
	return unlock(0);
}

XAM_EXPORT int XSystem_Abandon(int64_t h)
{
	obj_t *sys;
	lock();
	int st = obj_check(h, 1 << K_SYSTEM, &sys);
	if (!st)
		sys->abandoned = true;
	return unlock(st);
}

/* Closing works on an abandoned system too, and frees what it opened. */
int close_obj(int64_t h, int kind)
{
	obj_t *o = obj_find(h);
	if (!o || o->kind != kind)
		return INVALID_HANDLE;
	obj_free(o);
	return 0;
}

XAM_EXPORT int XSystem_Close(int64_t h)
{
	lock();
	return unlock(close_obj(h, K_SYSTEM));
}

XAM_EXPORT int XSet_Close(int64_t h)
{
	lock();
	return unlock(close_obj(h, K_XSET));
}

static int xset_mode(const char *mode, int fallback, int *out)
{
	static const char *modes[] = {"readonly", "restricted", "unrestricted"};
	*out = fallback;
	if (!mode)
		return 0;
	for (int i = 0; i < 3; i++)
		if (!strcmp(mode, modes[i])) {
			*out = i;
			return 0;
		}
	return INVALID_XSET_MODE;
}

XAM_EXPORT int XSystem_CreateXSet(int64_t h, const char *mode, int64_t *out)
{
	obj_t *sys;
	char now[32];
	int m;
	lock();
	int st = obj_check(h, 1 << K_SYSTEM, &sys);
	if (st || (st = xset_mode(mode, M_UNRESTRICTED, &m)))
		return unlock(st);
	obj_t *x = obj_new(K_XSET, sys);
	x->mode = m;
	iso_time(time(NULL), now);
	field_sys(x, ".xset.time.creation", DATETIME_T, now, strlen(now) + 1);
	*out = x->handle;
	return unlock(0);
}

/* ---- the store ---- */

stored_t *stored_find(const unsigned char *xuid)
{
	stored_t *s = store;
	while (s && (!xuid || memcmp(s->xuid, xuid, XUID_SZ)))
		s = s->next;
	return s;
}

/* A new XSet, or one whose binding fields changed, is stored under a new XUID. */
int xset_commit(obj_t *x, unsigned char *xuid)
{
	char now[32];
	if (x->mode == M_READONLY)
		return OPERATION_NOT_ALLOWED;
	if (!x->has_xuid || x->dirty)
		xuid_make(x->xuid);
	x->has_xuid = true;
	x->dirty = false;
	iso_time(time(NULL), now);
	field_sys(x, ".xset.xuid", XUID_T, x->xuid, XUID_SZ);
	field_sys(x, ".xset.time.commit", DATETIME_T, now, strlen(now) + 1);
	stored_t *s = stored_find(x->xuid), **end = &store;
	if (!s) {
		s = calloc(1, sizeof *s);
		memcpy(s->xuid, x->xuid, XUID_SZ);
		while (*end)
			end = &(*end)->next;
		*end = s;
	}
	fields_free(s->fields);
	s->fields = fields_copy(x->fields);
	s->access = time(NULL);
	memcpy(xuid, x->xuid, XUID_SZ);
	return 0;
}

XAM_EXPORT int XSet_Commit(int64_t h, unsigned char *xuid)
{
	obj_t *x;
	lock();
	int st = obj_check(h, 1 << K_XSET, &x);
	return unlock(st ? st : xset_commit(x, xuid));
}

/* Opens a stored XSet, or copies it as a new XSet without an XUID. */
int xset_open(obj_t *sys, const unsigned char *xuid, const char *mode, bool copy, obj_t **out)
{
	int m, st = xset_mode(mode, M_READONLY, &m);
	stored_t *s = xuid ? stored_find(xuid) : NULL;
	if (st || !s)
		return st ? st : XSET_INACCESSIBLE;
	obj_t *x = obj_new(K_XSET, sys);
	x->mode = m;
	x->fields = fields_copy(s->fields);
	if (copy) {
		field_remove(x, field_find(x, ".xset.xuid"));
	} else {
		x->has_xuid = true;
		memcpy(x->xuid, s->xuid, XUID_SZ);
		s->access = time(NULL);
	}
	*out = x;
	return 0;
}

static int open_sync(int64_t h, const unsigned char *xuid, const char *mode, bool copy, int64_t *out)
{
	obj_t *sys, *x;
	lock();
	int st = obj_check(h, 1 << K_SYSTEM, &sys);
	if (!st && !(st = xset_open(sys, xuid, mode, copy, &x)))
		*out = x->handle;
	return unlock(st);
}

XAM_EXPORT int XSystem_OpenXSet(int64_t h, const unsigned char *xuid, const char *mode, int64_t *out)
{
	return open_sync(h, xuid, mode, false, out);
}

XAM_EXPORT int XSystem_CopyXSet(int64_t h, const unsigned char *xuid, const char *mode, int64_t *out)
{
	return open_sync(h, xuid, mode, true, out);
}

/* Finds the stored XSet that a system names. */
static int find_stored(int64_t h, const unsigned char *xuid, stored_t **out)
{
	obj_t *sys;
	int st = obj_check(h, 1 << K_SYSTEM, &sys);
	if (st)
		return st;
	return (*out = xuid ? stored_find(xuid) : NULL) ? 0 : XSET_INACCESSIBLE;
}

XAM_EXPORT int XSystem_DeleteXSet(int64_t h, const unsigned char *xuid)
{
	stored_t *s, **p = &store;
	lock();
	int st = find_stored(h, xuid, &s);
	if (!st) {
		while (*p != s)
			p = &(*p)->next;
		*p = s->next;
		fields_free(s->fields);
		for (int i = 0; i < s->nholds; i++)
			free(s->holds[i]);
		free(s->holds);
		free(s);
	}
	return unlock(st);
}

static int hold(int64_t h, const unsigned char *xuid, const char *id, bool release)
{
	stored_t *s;
	int i, st = find_stored(h, xuid, &s);
	if (st)
		return st;
	if (!id || !*id)
		return XSET_INVALID_HOLD_ID;
	for (i = 0; i < s->nholds && strcmp(s->holds[i], id); i++)
		;
	if (release) {
		if (i == s->nholds)
			return XSET_INVALID_HOLD_ID;
		free(s->holds[i]);
		s->holds[i] = s->holds[--s->nholds];
	} else if (i == s->nholds) {
		s->holds = realloc(s->holds, (s->nholds + 1) * sizeof *s->holds);
		s->holds[s->nholds++] = strdup(id);
	}
	return 0;
}

XAM_EXPORT int XSystem_HoldXSet(int64_t h, const unsigned char *xuid, const char *id)
{
	lock();
	return unlock(hold(h, xuid, id, false));
}

XAM_EXPORT int XSystem_ReleaseXSet(int64_t h, const unsigned char *xuid, const char *id)
{
	lock();
	return unlock(hold(h, xuid, id, true));
}

XAM_EXPORT int XSystem_IsXSetRetained(int64_t h, const unsigned char *xuid, bool *out)
{
	stored_t *s;
	lock();
	int st = find_stored(h, xuid, &s);
	if (!st)
		*out = s->nholds > 0;
	return unlock(st);
}

XAM_EXPORT int XSystem_AccessXSet(int64_t h, const unsigned char *xuid, int64_t mode, bool *out)
{
	stored_t *s;
	(void)mode;
	lock();
	int st = find_stored(h, xuid, &s);
	*out = !st;
	if (!st)
		s->access = time(NULL);
	return unlock(st == XSET_INACCESSIBLE ? 0 : st);
}

XAM_EXPORT int XSystem_GetXSetAccessTime(int64_t h, const unsigned char *xuid, char *out)
{
	stored_t *s;
	lock();
	int st = find_stored(h, xuid, &s);
	if (!st)
		iso_time(s->access, out);
	return unlock(st);
}
