/* Stands in for the Windows DLLs shell32, kernel32 and advapi32 (not available under Mono): the few
 * calls BootstrapperCore (Command.GetCommandLineArgs) and OutlookInfo make. The registry calls read
 * Mono's own registry: $MONO_REGISTRY_PATH/LocalMachine (default /etc/mono/registry), one
 * folder per key, values in values.xml. Mapped by the dllmap in
 * BootstrapperCore.dll.config and GarraTo.Setup.Client.BootstrapperExtension.dll.config. */
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

typedef uint16_t wchar16;

#define ERROR_SUCCESS 0
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_MORE_DATA 234
#define ERROR_NO_MORE_ITEMS 259
#define REG_SZ 1

static size_t wlen(const wchar16 *s) { size_t n = 0; while (s[n]) n++; return n; }

static int is_space(wchar16 c) { return c == ' ' || c == '\t'; }

/* shell32!CommandLineToArgvW: Windows rules. The first argument ends at white space or, quoted,
 * at the next quote. Later ones: 2n backslashes before a quote give n backslashes and the quote
 * toggles quoting; 2n+1 give n backslashes and a literal quote; "" inside quotes is a quote.
 * One block holds the pointers and the strings, so LocalFree frees it at once. */
wchar16 **CommandLineToArgvW(const wchar16 *cmd, int *argc)
{
	size_t n = wlen(cmd);
	wchar16 **argv = malloc((n + 2) * sizeof(wchar16 *) + (n + 1) * 2 * sizeof(wchar16) + sizeof(wchar16));
	wchar16 *out;
	const wchar16 *p = cmd;
	int count = 0;
	if (!argv)
		return NULL;
	out = (wchar16 *)(argv + n + 2);

	/* program name */
	argv[count++] = out;
	if (*p == '"') {
		p++;
		while (*p && *p != '"')
			*out++ = *p++;
		if (*p == '"')
			p++;
	} else {
		while (*p && !is_space(*p))
			*out++ = *p++;
	}
	*out++ = 0;

	for (;;) {
		int quoted = 0;
		while (is_space(*p))
			p++;
		if (!*p)
			break;
		argv[count++] = out;
		while (*p && (quoted || !is_space(*p))) {
			if (*p == '\\') {
				size_t slashes = 0;
				while (*p == '\\') { slashes++; p++; }
				if (*p == '"') {
					for (size_t i = 0; i < slashes / 2; i++) *out++ = '\\';
					if (slashes % 2) { *out++ = '"'; p++; }
				} else {
					for (size_t i = 0; i < slashes; i++) *out++ = '\\';
				}
			} else if (*p == '"') {
				p++;
				if (quoted && *p == '"') { *out++ = '"'; p++; }
				else quoted = !quoted;
			} else {
				*out++ = *p++;
			}
		}
		*out++ = 0;
	}
	argv[count] = NULL;
	*argc = count;
	return argv;
}

/* kernel32!LocalFree */
void *LocalFree(void *mem)
{
	free(mem);
	return NULL;
}

/* A key handle is the folder of the key in Mono's registry. */
struct regkey { char path[4096]; };

static const char *root_folder(uintptr_t hkey, char *buf, size_t size)
{
	const char *env;
	switch (hkey) {
	case 0x80000002: /* HKEY_LOCAL_MACHINE */
		env = getenv("MONO_REGISTRY_PATH");
		snprintf(buf, size, "%s/LocalMachine", env ? env : "/etc/mono/registry");
		return buf;
	default:
		if (hkey < 0x80000000u || hkey > 0x8000000fu) {
			snprintf(buf, size, "%s", ((struct regkey *)hkey)->path);
			return buf;
		}
		return NULL;
	}
}

static void to_utf8(const wchar16 *in, char *out, size_t size)
{
	size_t o = 0;
	for (; *in && o + 4 < size; in++) {
		uint32_t c = *in;
		if (c >= 0xD800 && c < 0xDC00 && in[1] >= 0xDC00 && in[1] < 0xE000) {
			c = 0x10000 + ((c - 0xD800) << 10) + (in[1] - 0xDC00);
			in++;
		}
		if (c < 0x80) out[o++] = (char)c;
		else if (c < 0x800) { out[o++] = 0xC0 | (c >> 6); out[o++] = 0x80 | (c & 0x3F); }
		else if (c < 0x10000) { out[o++] = 0xE0 | (c >> 12); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
		else { out[o++] = 0xF0 | (c >> 18); out[o++] = 0x80 | ((c >> 12) & 0x3F); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
	}
	out[o] = 0;
}

/* UTF-8 to UTF-16; returns the length in UTF-16 units. */
static size_t to_utf16(const char *in, wchar16 *out, size_t size)
{
	size_t o = 0;
	const unsigned char *s = (const unsigned char *)in;
	while (*s && o + 2 < size) {
		uint32_t c = *s++;
		if (c >= 0xF0) { c = ((c & 7) << 18) | ((s[0] & 0x3F) << 12) | ((s[1] & 0x3F) << 6) | (s[2] & 0x3F); s += 3; }
		else if (c >= 0xE0) { c = ((c & 0xF) << 12) | ((s[0] & 0x3F) << 6) | (s[1] & 0x3F); s += 2; }
		else if (c >= 0xC0) { c = ((c & 0x1F) << 6) | (s[0] & 0x3F); s += 1; }
		if (c >= 0x10000) { c -= 0x10000; out[o++] = 0xD800 + (c >> 10); out[o++] = 0xDC00 + (c & 0x3FF); }
		else out[o++] = (wchar16)c;
	}
	out[o] = 0;
	return o;
}

/* Finds a child folder whose name matches without case, as registry names do. */
static int find_child(const char *folder, const char *name, char *result, size_t size)
{
	DIR *dir = opendir(folder);
	struct dirent *entry;
	int found = 0;
	if (!dir)
		return 0;
	while ((entry = readdir(dir)) != NULL) {
		if (strcasecmp(entry->d_name, name) == 0) {
			snprintf(result, size, "%s/%s", folder, entry->d_name);
			found = 1;
			break;
		}
	}
	closedir(dir);
	return found;
}

/* advapi32!RegOpenKeyExW; both registry views (KEY_WOW64_*) are the same folder here. */
int RegOpenKeyExW(uintptr_t hkey, const wchar16 *subkey, uint32_t options, int sam, uintptr_t *result)
{
	char path[4096], name[4096], next[4096];
	char *part, *save;
	struct regkey *key;
	struct stat st;
	(void)options; (void)sam;

	if (!root_folder(hkey, path, sizeof path))
		return ERROR_INVALID_HANDLE;
	static const wchar16 empty[1] = { 0 };
	to_utf8(subkey ? subkey : empty, name, sizeof name);
	for (part = strtok_r(name, "\\", &save); part; part = strtok_r(NULL, "\\", &save)) {
		if (!find_child(path, part, next, sizeof next))
			return ERROR_FILE_NOT_FOUND;
		strcpy(path, next);
	}
	if (stat(path, &st) != 0 || !S_ISDIR(st.st_mode))
		return ERROR_FILE_NOT_FOUND;

	key = malloc(sizeof *key);
	snprintf(key->path, sizeof key->path, "%s", path);
	*result = (uintptr_t)key;
	return ERROR_SUCCESS;
}

static int compare_names(const void *a, const void *b)
{
	return strcasecmp(*(char *const *)a, *(char *const *)b);
}

/* advapi32!RegEnumKeyExW: the index-th subkey in name order; *length is in characters. */
int RegEnumKeyExW(uintptr_t hkey, uint32_t index, wchar16 *name, int *length, void *reserved,
	void *cls, void *classLength, void *lastWriteTime)
{
	char path[4096], child[4096];
	char *names[1024];
	size_t count = 0, i;
	DIR *dir;
	struct dirent *entry;
	struct stat st;
	int rc;
	(void)reserved; (void)cls; (void)classLength; (void)lastWriteTime;

	if (!root_folder(hkey, path, sizeof path) || !(dir = opendir(path)))
		return ERROR_INVALID_HANDLE;
	while ((entry = readdir(dir)) != NULL && count < 1024) {
		if (entry->d_name[0] == '.')
			continue;
		snprintf(child, sizeof child, "%s/%s", path, entry->d_name);
		if (stat(child, &st) == 0 && S_ISDIR(st.st_mode))
			names[count++] = strdup(entry->d_name);
	}
	closedir(dir);
	qsort(names, count, sizeof names[0], compare_names);

	if (index >= count) {
		rc = ERROR_NO_MORE_ITEMS;
	} else {
		wchar16 buf[4096];
		size_t n = to_utf16(names[index], buf, 4096);
		if ((size_t)*length <= n) {
			rc = ERROR_MORE_DATA;
		} else {
			memcpy(name, buf, (n + 1) * sizeof(wchar16));
			*length = (int)n;
			rc = ERROR_SUCCESS;
		}
	}
	for (i = 0; i < count; i++)
		free(names[i]);
	return rc;
}

/* Decodes the XML entities Mono writes (&amp; &lt; &gt; &quot; &apos;) in place. */
static void xml_decode(char *s)
{
	static const char *from[] = { "&amp;", "&lt;", "&gt;", "&quot;", "&apos;" };
	static const char to[] = { '&', '<', '>', '"', '\'' };
	char *r = s, *w = s;
	while (*r) {
		int done = 0;
		if (*r == '&') {
			for (int i = 0; i < 5; i++) {
				size_t l = strlen(from[i]);
				if (strncmp(r, from[i], l) == 0) { *w++ = to[i]; r += l; done = 1; break; }
			}
		}
		if (!done)
			*w++ = *r++;
	}
	*w = 0;
}

/* Copies the attribute value of attr="..." found in [start, end) to out. */
static int xml_attribute(const char *start, const char *end, const char *attr, char *out, size_t size)
{
	char pattern[64];
	const char *p, *q;
	snprintf(pattern, sizeof pattern, "%s=\"", attr);
	p = strstr(start, pattern);
	if (!p || p >= end)
		return 0;
	p += strlen(pattern);
	q = strchr(p, '"');
	if (!q || q > end || (size_t)(q - p) >= size)
		return 0;
	memcpy(out, p, q - p);
	out[q - p] = 0;
	xml_decode(out);
	return 1;
}

/* advapi32!RegEnumValueW: the index-th value of values.xml in file order. *nameLength is in
 * characters; *dataLength in bytes, including the terminating null. */
int RegEnumValueW(uintptr_t hkey, uint32_t index, wchar16 *valueName, int *nameLength, void *reserved,
	int *type, wchar16 *data, int *dataLength)
{
	char path[4096], file[4200], name[4096], kind[64];
	char *xml, *p;
	FILE *f;
	long size;
	uint32_t i = 0;
	int rc = ERROR_NO_MORE_ITEMS;
	(void)reserved;

	if (!root_folder(hkey, path, sizeof path))
		return ERROR_INVALID_HANDLE;
	snprintf(file, sizeof file, "%s/values.xml", path);
	if (!(f = fopen(file, "rb")))
		return ERROR_NO_MORE_ITEMS;
	fseek(f, 0, SEEK_END);
	size = ftell(f);
	fseek(f, 0, SEEK_SET);
	xml = malloc(size + 1);
	size = (long)fread(xml, 1, size, f);
	xml[size] = 0;
	fclose(f);

	for (p = strstr(xml, "<value "); p; p = strstr(p + 1, "<value "), i++) {
		char *tagEnd = strchr(p, '>'), *close;
		if (!tagEnd)
			break;
		if (i != index)
			continue;
		close = strstr(tagEnd, "</value>");
		if (!xml_attribute(p, tagEnd, "name", name, sizeof name))
			name[0] = 0;
		if (!xml_attribute(p, tagEnd, "type", kind, sizeof kind))
			strcpy(kind, "string");
		{
			wchar16 wname[4096];
			size_t n = to_utf16(name, wname, 4096);
			size_t valueLen = close ? (size_t)(close - tagEnd - 1) : 0;
			char *value = malloc(valueLen + 1);
			/* UTF-16 never needs more units than UTF-8 has bytes; the room for a surrogate
			 * pair and the null is added. */
			wchar16 *wvalue = malloc((valueLen + 3) * sizeof(wchar16));
			size_t m;
			memcpy(value, tagEnd + 1, valueLen);
			value[valueLen] = 0;
			xml_decode(value);
			m = to_utf16(value, wvalue, valueLen + 3);
			if ((size_t)*nameLength <= n || (data && (size_t)*dataLength < (m + 1) * sizeof(wchar16))) {
				*dataLength = (int)((m + 1) * sizeof(wchar16));
				rc = ERROR_MORE_DATA;
			} else {
				memcpy(valueName, wname, (n + 1) * sizeof(wchar16));
				*nameLength = (int)n;
				if (data)
					memcpy(data, wvalue, (m + 1) * sizeof(wchar16));
				*dataLength = (int)((m + 1) * sizeof(wchar16));
				if (type)
					*type = strcmp(kind, "string") == 0 ? REG_SZ : 0;
				rc = ERROR_SUCCESS;
			}
			free(value);
			free(wvalue);
		}
		break;
	}
	free(xml);
	return rc;
}
