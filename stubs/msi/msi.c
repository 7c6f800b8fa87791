/* Stand-in for the Windows Installer engine (msi.dll) behind DTF, for the functions that the
 * custom actions reach through DTF. A package is a text file of Property=Value lines (its Property
 * table); Installer.OpenPackage opens it into a session whose properties are read and written in
 * memory. Records hold their fields. MsiProcessMessage formats a record as Windows Installer does
 * and hands it to the external UI handler, or else prints informational messages. Strings are
 * UTF-16, as DTF marshals them. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t wchar;
typedef int (*INSTALLUI_HANDLERW)(void *context, unsigned int messageType, const wchar *message);

#define ERROR_SUCCESS 0
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_MORE_DATA 234
#define ERROR_INSTALL_PACKAGE_OPEN_FAILED 1619
#define INSTALLMESSAGE_INFO 0x04000000u
#define MAX_HANDLES 4096

typedef struct { wchar *name, *value; } Property;
typedef struct { Property *items; size_t count; } Session;
typedef struct { wchar **fields; unsigned int count; } Record;
typedef struct { int kind; void *object; } Handle; /* kind: 0 free, 1 session, 2 record */

static Handle handles[MAX_HANDLES];
static INSTALLUI_HANDLERW uiHandler;
static unsigned int uiFilter;
static void *uiContext;

static size_t wlen(const wchar *s) { size_t n = 0; while (s && s[n]) n++; return n; }

static wchar *wdup(const wchar *s, size_t n) {
	wchar *copy = malloc((n + 1) * sizeof(wchar));
	memcpy(copy, s, n * sizeof(wchar));
	copy[n] = 0;
	return copy;
}

static int wequal(const wchar *a, const wchar *b) {
	size_t n = wlen(a);
	return n == wlen(b) && memcmp(a, b, n * sizeof(wchar)) == 0;
}

/* A growing UTF-16 string. */
typedef struct { wchar *text; size_t length, capacity; } Buffer;

static void append(Buffer *b, const wchar *s, size_t n) {
	if (b->length + n + 1 > b->capacity) {
		b->capacity = (b->length + n + 1) * 2;
		b->text = realloc(b->text, b->capacity * sizeof(wchar));
	}
	memcpy(b->text + b->length, s, n * sizeof(wchar));
	b->length += n;
	b->text[b->length] = 0;
}

static void appendAscii(Buffer *b, const char *s) {
	for (; *s; s++) { wchar c = (unsigned char)*s; append(b, &c, 1); }
}

/* UTF-8 <-> UTF-16 for the package file and standard output. */
static wchar *fromUtf8(const char *s, size_t n) {
	Buffer b = { 0 };
	append(&b, (const wchar *)"", 0);
	for (size_t i = 0; i < n;) {
		unsigned char c = s[i];
		uint32_t cp; int extra;
		if (c < 0x80) { cp = c; extra = 0; }
		else if (c >> 5 == 6) { cp = c & 0x1F; extra = 1; }
		else if (c >> 4 == 14) { cp = c & 0x0F; extra = 2; }
		else { cp = c & 0x07; extra = 3; }
		for (i++; extra-- > 0 && i < n; i++) cp = cp << 6 | (s[i] & 0x3F);
		if (cp >= 0x10000) {
			wchar pair[2] = { (wchar)(0xD800 + ((cp - 0x10000) >> 10)), (wchar)(0xDC00 + ((cp - 0x10000) & 0x3FF)) };
			append(&b, pair, 2);
		} else { wchar w = (wchar)cp; append(&b, &w, 1); }
	}
	return b.text;
}

/* Writes the UTF-8 form of s into out (size bytes at most, terminated). */
static void toUtf8(const wchar *s, char *out, size_t size) {
	size_t n = 0;
	for (size_t i = 0; s && s[i] && n + 5 < size; i++) {
		uint32_t cp = s[i];
		if (cp >= 0xD800 && cp < 0xDC00 && s[i + 1]) { cp = 0x10000 + ((cp - 0xD800) << 10) + (s[i + 1] - 0xDC00); i++; }
		if (cp < 0x80) out[n++] = (char)cp;
		else if (cp < 0x800) { out[n++] = (char)(0xC0 | cp >> 6); out[n++] = (char)(0x80 | (cp & 0x3F)); }
		else if (cp < 0x10000) { out[n++] = (char)(0xE0 | cp >> 12); out[n++] = (char)(0x80 | (cp >> 6 & 0x3F)); out[n++] = (char)(0x80 | (cp & 0x3F)); }
		else { out[n++] = (char)(0xF0 | cp >> 18); out[n++] = (char)(0x80 | (cp >> 12 & 0x3F)); out[n++] = (char)(0x80 | (cp >> 6 & 0x3F)); out[n++] = (char)(0x80 | (cp & 0x3F)); }
	}
	out[n] = 0;
}

static void printUtf8(const wchar *s) {
	size_t size = wlen(s) * 4 + 6;
	char *text = malloc(size);
	toUtf8(s, text, size);
	puts(text);
	fflush(stdout);
	free(text);
}

static int newHandle(int kind, void *object) {
	for (int h = 1; h < MAX_HANDLES; h++)
		if (handles[h].kind == 0) { handles[h].kind = kind; handles[h].object = object; return h; }
	return 0;
}

static void *getHandle(int h, int kind) {
	return (h > 0 && h < MAX_HANDLES && handles[h].kind == kind) ? handles[h].object : NULL;
}

static Property *findProperty(Session *session, const wchar *name) {
	for (size_t i = 0; i < session->count; i++)
		if (wequal(session->items[i].name, name)) return &session->items[i];
	return NULL;
}

static void setProperty(Session *session, const wchar *name, const wchar *value) {
	Property *p = findProperty(session, name);
	if (!p) {
		session->items = realloc(session->items, (session->count + 1) * sizeof(Property));
		p = &session->items[session->count++];
		p->name = wdup(name, wlen(name));
	} else {
		free(p->value);
	}
	p->value = wdup(value, wlen(value));
}

unsigned int MsiOpenPackageExW(const wchar *szPackagePath, unsigned int dwOptions, int *hProduct)
{
	char path[4096];
	(void)dwOptions;
	toUtf8(szPackagePath, path, sizeof path);
	FILE *file = fopen(path, "r");
	if (!file) return ERROR_INSTALL_PACKAGE_OPEN_FAILED;

	Session *session = calloc(1, sizeof(Session));
	char line[8192];
	while (fgets(line, sizeof line, file)) {
		size_t length = strcspn(line, "\r\n");
		char *equals = memchr(line, '=', length);
		if (!equals || equals == line) continue;
		wchar *name = fromUtf8(line, equals - line);
		wchar *value = fromUtf8(equals + 1, length - (equals + 1 - line));
		setProperty(session, name, value);
		free(name); free(value);
	}
	fclose(file);

	/* Windows Installer itself sets OriginalDatabase to the package that was opened. */
	static const wchar originalDatabase[] = { 'O','r','i','g','i','n','a','l','D','a','t','a','b','a','s','e',0 };
	if (!findProperty(session, originalDatabase)) setProperty(session, originalDatabase, szPackagePath);

	*hProduct = newHandle(1, session);
	return ERROR_SUCCESS;
}

int MsiGetMode(int hInstall, unsigned int iRunMode)
{
	(void)hInstall; (void)iRunMode;
	return 0; /* immediate execution: not scheduled, not rollback, not commit */
}

unsigned int MsiGetPropertyW(int hInstall, const wchar *szName, wchar *szValueBuf, unsigned int *pcchValueBuf)
{
	Session *session = getHandle(hInstall, 1);
	if (!session) return ERROR_INVALID_HANDLE;
	if (!szName || !pcchValueBuf) return ERROR_INVALID_PARAMETER;
	Property *p = findProperty(session, szName);
	const wchar *value = p ? p->value : NULL;
	size_t length = wlen(value);
	unsigned int size = *pcchValueBuf;
	*pcchValueBuf = (unsigned int)length;
	if (szValueBuf && size > 0) {
		size_t copied = length < size ? length : size - 1;
		if (copied) memcpy(szValueBuf, value, copied * sizeof(wchar));
		szValueBuf[copied] = 0;
	}
	return length < size ? ERROR_SUCCESS : ERROR_MORE_DATA;
}

unsigned int MsiSetPropertyW(int hInstall, const wchar *szName, const wchar *szValue)
{
	Session *session = getHandle(hInstall, 1);
	if (!session) return ERROR_INVALID_HANDLE;
	if (!szName) return ERROR_INVALID_PARAMETER;
	Property *p = findProperty(session, szName);
	if (wlen(szValue) == 0) {
		/* An empty value removes the property. */
		if (p) {
			free(p->name); free(p->value);
			*p = session->items[--session->count];
		}
		return ERROR_SUCCESS;
	}
	setProperty(session, szName, szValue);
	return ERROR_SUCCESS;
}

int MsiCreateRecord(unsigned int cParams)
{
	Record *record = calloc(1, sizeof(Record));
	record->count = cParams;
	record->fields = calloc(cParams + 1, sizeof(wchar *));
	return newHandle(2, record);
}

unsigned int MsiRecordGetFieldCount(int hRecord)
{
	Record *record = getHandle(hRecord, 2);
	return record ? record->count : (unsigned int)-1;
}

unsigned int MsiRecordSetStringW(int hRecord, unsigned int iField, const wchar *szValue)
{
	Record *record = getHandle(hRecord, 2);
	if (!record) return ERROR_INVALID_HANDLE;
	if (iField > record->count) return ERROR_INVALID_PARAMETER;
	free(record->fields[iField]);
	record->fields[iField] = wlen(szValue) ? wdup(szValue, wlen(szValue)) : NULL;
	return ERROR_SUCCESS;
}

/* Field 0 is a template whose [n] are filled in with field n; without one the fields are listed
 * as "1: value 2: value ...". */
static wchar *formatRecord(Record *record)
{
	Buffer b = { 0 };
	append(&b, (const wchar *)"", 0);
	const wchar *template = record->fields[0];
	if (template) {
		for (size_t i = 0; template[i]; i++) {
			if (template[i] == '[') {
				size_t j = i + 1;
				unsigned int field = 0;
				while (template[j] >= '0' && template[j] <= '9') field = field * 10 + (template[j++] - '0');
				if (template[j] == ']' && j > i + 1) {
					if (field <= record->count && record->fields[field])
						append(&b, record->fields[field], wlen(record->fields[field]));
					i = j;
					continue;
				}
			}
			append(&b, &template[i], 1);
		}
	} else {
		for (unsigned int field = 1; field <= record->count; field++) {
			if (!record->fields[field]) continue;
			char label[16];
			snprintf(label, sizeof label, "%s%u: ", b.length ? " " : "", field);
			appendAscii(&b, label);
			append(&b, record->fields[field], wlen(record->fields[field]));
		}
	}
	return b.text;
}

int MsiProcessMessage(int hInstall, unsigned int eMessageType, int hRecord)
{
	Record *record = getHandle(hRecord, 2);
	if (!getHandle(hInstall, 1) || !record) return -1;
	wchar *message = formatRecord(record);
	unsigned int type = eMessageType & 0xFF000000u;
	int result = 0;
	if (uiHandler && (uiFilter & (1u << (type >> 24))))
		result = uiHandler(uiContext, eMessageType, message);
	else if (type == INSTALLMESSAGE_INFO)
		printUtf8(message);
	free(message);
	return result;
}

INSTALLUI_HANDLERW MsiSetExternalUIW(INSTALLUI_HANDLERW puiHandler, unsigned int dwMessageFilter, void *pvContext)
{
	INSTALLUI_HANDLERW previous = uiHandler;
	uiHandler = puiHandler;
	uiFilter = dwMessageFilter;
	uiContext = pvContext;
	return previous;
}

int MsiGetLastErrorRecord(void)
{
	return 0; /* no error record is kept */
}

unsigned int MsiCloseHandle(int hAny)
{
	if (hAny <= 0 || hAny >= MAX_HANDLES || handles[hAny].kind == 0) return hAny == 0 ? ERROR_SUCCESS : ERROR_INVALID_HANDLE;
	if (handles[hAny].kind == 1) {
		Session *session = handles[hAny].object;
		for (size_t i = 0; i < session->count; i++) { free(session->items[i].name); free(session->items[i].value); }
		free(session->items);
		free(session);
	} else {
		Record *record = handles[hAny].object;
		for (unsigned int i = 0; i <= record->count; i++) free(record->fields[i]);
		free(record->fields);
		free(record);
	}
	handles[hAny].kind = 0;
	return ERROR_SUCCESS;
}
