/*
 * Stand-in for the native XAM library (xam.dll, xam_toolkit.dll) and a XAM storage system: an
 * in-memory store that lives as long as the process, written from its callers in src/. This
 * header is shared by the stand-in's own files.
 */
#ifndef XAM_STANDIN_H
#define XAM_STANDIN_H

#include <stdbool.h>
#include <stddef.h>
#include <stdint.h>
#include <time.h>

#define XAM_EXPORT __attribute__((visibility("default")))

#define XUID_SZ 80
#define STRING_SZ 512

/* Status codes, as the Errors class in src/xam.cs numbers them. */
enum {
	INVALID_PARAM = 1003, INVALID_HANDLE = 1005, INVALID_MIME_TYPE = 1006,
	INVALID_XSTREAM_MODE = 1007, INVALID_XRI = 1008, INVALID_XSET_MODE = 1009,
	INVALID_FIELD_NAME = 1010, FIELD_NOT_FOUND = 1013, FIELD_IS_READ_ONLY = 1014,
	FIELD_EXISTS = 1015, XSYSTEM_ABANDONED = 1019, AUTH_FAILED = 1028, BAD_XUID_FORMAT = 1029,
	XSET_INACCESSIBLE = 1030, OPERATION_NOT_ALLOWED = 1033, NOT_A_JOB = 1035,
	JOB_INVALID_CMD = 1036, JOB_INVALID_CMD_SYNTAX = 1037, XSET_INVALID_HOLD_ID = 1044
};

#define BOOLEAN_T "application/vnd.snia.xam.boolean"
#define INT_T "application/vnd.snia.xam.int"
#define DOUBLE_T "application/vnd.snia.xam.double"
#define STRING_T "application/vnd.snia.xam.string"
#define DATETIME_T "application/vnd.snia.xam.datetime"
#define XUID_T "application/vnd.snia.xam.xuid"

enum kind { K_LIBRARY = 1, K_SYSTEM, K_XSET, K_XSTREAM, K_ITERATOR, K_ASYNC };
#define FIELDS ((1 << K_LIBRARY) | (1 << K_SYSTEM) | (1 << K_XSET))
enum xset_mode { M_READONLY, M_RESTRICTED, M_UNRESTRICTED };
enum stream_mode { S_READ, S_WRITE, S_APPEND };

typedef struct field {
	char *name, *type;
	bool stream, binding, sys;  /* sys: made by the stand-in, read-only to the caller */
	unsigned char *data;        /* 1-byte bool, int64, double, NUL-ended text, XUID or stream bytes */
	size_t len;
	struct field *next;
} field_t;

typedef struct obj {
	int64_t handle;
	int kind;
	field_t *fields;            /* library, system, XSet */
	struct obj *owner;          /* XSet: its system; XStream, iterator: the object it reads */
	bool abandoned;             /* system */
	int mode;                   /* XSet or XStream mode */
	bool has_xuid, dirty;       /* XSet: stored under xuid; binding fields changed since */
	unsigned char xuid[XUID_SZ];
	char *fname;                /* XStream: its field's name, or */
	field_t *own;               /* a field of its own (authentication result) */
	int64_t pos;                /* XStream position, iterator index */
	char **names;               /* iterator */
	int count;
	int64_t opid, r_xset, r_stream, r_read, r_written; /* async record */
	int status;
	unsigned char r_xuid[XUID_SZ];
	unsigned produced;          /* async: which results the record holds (R_*) */
} obj_t;

enum { R_XSET = 1, R_STREAM = 2, R_XUID = 4, R_READ = 8, R_WRITTEN = 16 };

typedef struct stored {
	unsigned char xuid[XUID_SZ];
	field_t *fields;
	char **holds;
	int nholds;
	time_t access;
	struct stored *next;
} stored_t;

extern stored_t *store;

/* xam.c */
void lock(void);
int unlock(int status);
obj_t *obj_new(int kind, obj_t *owner);
void obj_free(obj_t *o);
obj_t *obj_find(int64_t h);
int obj_check(int64_t h, int kinds, obj_t **out);
field_t *field_find(obj_t *o, const char *name);
field_t *field_add(obj_t *o, const char *name, const char *type, bool binding, bool sys,
                   const void *v, size_t n);
void field_set(field_t *f, const void *v, size_t n);
int field_create(obj_t *o, const char *name, bool binding, const char *type, const void *v, size_t n);
void field_sys(obj_t *o, const char *name, const char *type, const void *v, size_t n);
void field_remove(obj_t *o, field_t *f);
field_t *fields_copy(field_t *f);
void fields_free(field_t *f);
int may_change(obj_t *o, bool binding);
void touch(obj_t *o, bool binding);
void iso_time(time_t t, char *out);
void copy_text(char *out, const char *text);
void xuid_make(unsigned char *xuid);
/* exported for the toolkit */
int xamstub_IsXStream(int64_t h, const char *name, bool *out);
bool xamstub_XUIDValid(const unsigned char *x);
int xamstub_XUIDText(const unsigned char *x, char *out);
int xamstub_XUIDParse(const char *text, unsigned char *x);

/* xset.c */
int close_obj(int64_t h, int kind);
int xset_open(obj_t *sys, const unsigned char *xuid, const char *mode, bool copy, obj_t **out);
int xset_commit(obj_t *x, unsigned char *xuid);
stored_t *stored_find(const unsigned char *xuid);


#endif
