/*
 * Stand-in for the native XAM library (xam.dll) and a XAM storage system: an in-memory store that
 * lives as long as the process, written from its callers in src/.
 * This file runs query jobs over the stored XSets:
 *   select ".xset.xuid" [where "field" op literal [and "field" op literal ...]]
 * with op one of = != <> < <= > >= and a literal that is 'text', a number, true or false.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#include "xam.h"

#define JOB_COMMAND "org.snia.xam.job.command"
#define JOB_STATUS ".xam.job.status"

enum { EQ, NE, LT, LE, GT, GE };

typedef struct {
	char field[STRING_SZ], literal[STRING_SZ];
	int op;
	bool number;
	double value;
} cond_t;

static const char *skip(const char *p)
{
	while (isspace((unsigned char)*p))
		p++;
	return p;
}

static bool keyword(const char **p, const char *word)
{
	const char *q = skip(*p);
	size_t n = strlen(word);
	if (strncasecmp(q, word, n) || isalnum((unsigned char)q[n]) || q[n] == '_')
		return false;
	*p = q + n;
	return true;
}

static bool quoted(const char **p, char quote, char *out)
{
	const char *q = skip(*p), *end;
	if (*q != quote || !(end = strchr(q + 1, quote)) || end - q - 1 >= STRING_SZ)
		return false;
	memcpy(out, q + 1, end - q - 1);
	out[end - q - 1] = 0;
	*p = end + 1;
	return true;
}

static bool condition(const char **p, cond_t *c)
{
	static const char *ops[] = {"<=", ">=", "!=", "<>", "=", "<", ">"};
	static const int codes[] = {LE, GE, NE, NE, EQ, LT, GT};
	size_t i = 0;
	char *end;
	if (!quoted(p, '"', c->field))
		return false;
	*p = skip(*p);
	while (i < 7 && strncmp(*p, ops[i], strlen(ops[i])))
		i++;
	if (i == 7)
		return false;
	c->op = codes[i];
	*p += strlen(ops[i]);
	if (quoted(p, '\'', c->literal))
		return true;
	for (int b = 0; b < 2; b++)
		if (keyword(p, b ? "true" : "false")) {
			copy_text(c->literal, b ? "true" : "false");
			return true;
		}
	*p = skip(*p);
	c->value = strtod(*p, &end);
	if (end == *p || end - *p >= STRING_SZ)
		return false;
	snprintf(c->literal, STRING_SZ, "%.*s", (int)(end - *p), *p);
	c->number = true;
	*p = end;
	return true;
}

static int parse(const char *p, cond_t **conds, int *n)
{
	char selected[STRING_SZ];
	if (!keyword(&p, "select") || !quoted(&p, '"', selected) || strcmp(selected, ".xset.xuid"))
		return JOB_INVALID_CMD_SYNTAX;
	if (keyword(&p, "where"))
		do {
			*conds = realloc(*conds, (*n + 1) * sizeof **conds);
			memset(*conds + *n, 0, sizeof **conds);
			if (!condition(&p, *conds + (*n)++))
				return JOB_INVALID_CMD_SYNTAX;
		} while (keyword(&p, "and"));
	return *skip(p) ? JOB_INVALID_CMD_SYNTAX : 0;
}

static void text_of(field_t *f, char *out)
{
	if (!strcmp(f->type, BOOLEAN_T))
		copy_text(out, *f->data ? "true" : "false");
	else if (!strcmp(f->type, INT_T))
		snprintf(out, STRING_SZ, "%lld", (long long)*(int64_t *)f->data);
	else if (!strcmp(f->type, DOUBLE_T))
		snprintf(out, STRING_SZ, "%.17g", *(double *)f->data);
	else if (!strcmp(f->type, XUID_T))
		xamstub_XUIDText(f->data, out);
	else
		copy_text(out, (char *)f->data);
}

/* Numbers compare as numbers, other values as text. */
static bool holds(stored_t *s, cond_t *c)
{
	field_t *f = s->fields;
	char text[STRING_SZ];
	int cmp;
	while (f && strcmp(f->name, c->field))
		f = f->next;
	if (!f || f->stream)
		return false;
	if (c->number && (!strcmp(f->type, INT_T) || !strcmp(f->type, DOUBLE_T))) {
		double v = !strcmp(f->type, INT_T) ? (double)*(int64_t *)f->data : *(double *)f->data;
		cmp = (v > c->value) - (v < c->value);
	} else {
		text_of(f, text);
		cmp = strcmp(text, c->literal);
	}
	switch (c->op) {
	case EQ: return cmp == 0;
	case NE: return cmp != 0;
	case LT: return cmp < 0;
	case LE: return cmp <= 0;
	case GT: return cmp > 0;
	default: return cmp >= 0;
	}
}

static int submit(int64_t h)
{
	obj_t *x;
	cond_t *conds = NULL;
	int n = 0, st = obj_check(h, 1 << K_XSET, &x);
	if (st)
		return st;
	field_t *cmd = field_find(x, JOB_COMMAND), *query = field_find(x, "xam.job.query.command");
	if (!cmd)
		return NOT_A_JOB;
	if (cmd->stream || strcmp(cmd->type, STRING_T) || strcmp((char *)cmd->data, "xam.job.query"))
		return JOB_INVALID_CMD;
	if (!query || query->stream || strcmp(query->type, STRING_T) ||
	    (st = parse((char *)query->data, &conds, &n))) {
		free(conds);
		return JOB_INVALID_CMD_SYNTAX;
	}
	unsigned char *list = NULL;
	int64_t count = 0;
	for (stored_t *s = store; s; s = s->next) {
		int i = 0;
		while (i < n && holds(s, conds + i))
			i++;
		if (i < n)
			continue;
		list = realloc(list, (count + 1) * XUID_SZ);
		memcpy(list + count++ * XUID_SZ, s->xuid, XUID_SZ);
	}
	free(conds);
	field_sys(x, JOB_STATUS, STRING_T, "COMPLETE", 9);
	field_sys(x, "xam.job.query.results.count", INT_T, &count, 8);
	field_t *results = field_find(x, "xam.job.query.results");
	if (!results)
		results = field_add(x, "xam.job.query.results", "application/vnd.snia.query.xuid_list",
		                    false, true, "", 0);
	results->stream = true;
	field_set(results, list ? list : (unsigned char *)"", count * XUID_SZ);
	free(list);
	return 0;
}

XAM_EXPORT int XSet_SubmitJob(int64_t h)
{
	lock();
	return unlock(submit(h));
}

XAM_EXPORT int XSet_HaltJob(int64_t h)
{
	obj_t *x;
	lock();
	int st = obj_check(h, 1 << K_XSET, &x);
	if (!st && !field_find(x, JOB_STATUS))
		st = NOT_A_JOB;
	if (!st)
		field_sys(x, JOB_STATUS, STRING_T, "HALTED", 7);
	return unlock(st);
}
