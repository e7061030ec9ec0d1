/* Stand-in for Windows' wininet.dll (FTP part) and kernel32.dll's SetLastError, as 006's
   FTPWrapper calls them by P/Invoke: real FTP over sockets (passive mode, binary), with WinINet's
   error numbers kept in a per-thread last error. Strings arrive as UTF-8; local paths may use '\'.
   Built by 006's project into libwininet.so and mapped by the dllmap in its .dll.config. */
#include <errno.h>
#include <fnmatch.h>
#include <netdb.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <arpa/inet.h>
#include <sys/socket.h>

enum { SESSION = 1, CONNECTION, FIND };
typedef struct { int kind; int fd; FILE *in; } handle;

static __thread uint32_t last_error;
static __thread int resp_code;
static __thread char resp_text[1024];

/* Mono takes a call's last error (SetLastError = true) from errno as the call returns, so each
   exported function hands the thread's last error on through errno when it leaves. */
static void hand_on_last_error(int *unused) { errno = (int)last_error; }
#define LAST_ERROR_ON_RETURN int last_error_on_return __attribute__((cleanup(hand_on_last_error)))

uint32_t SetLastError(uint32_t code) { LAST_ERROR_ON_RETURN; last_error = code; return 0; }

static int fail(uint32_t code) { last_error = code; return 0; }

static int is(void *h, int kind) { return h != NULL && ((handle *)h)->kind == kind; }

/* Reads one reply (all lines of a multi-line one); keeps code and text; returns the code. */
static int reply(handle *c)
{
	char line[512];
	resp_text[0] = 0;
	resp_code = 0;
	while (fgets(line, sizeof line, c->in) != NULL) {
		if (strlen(resp_text) + strlen(line) < sizeof resp_text)
			strcat(resp_text, line);
		if (strlen(line) > 3 && line[3] == ' ' && line[0] >= '1' && line[0] <= '5') {
			resp_code = atoi(line);
			break;
		}
	}
	resp_text[strcspn(resp_text, "\r")] = 0;
	return resp_code;
}

/* Sends "verb arg" and returns the reply code; 0 when the connection broke. */
static int command(handle *c, const char *verb, const char *arg)
{
	char buf[1100];
	int n = snprintf(buf, sizeof buf, arg ? "%s %s\r\n" : "%s\r\n", verb, arg);
	if (send(c->fd, buf, n, MSG_NOSIGNAL) != n)
		return 0;
	return reply(c);
}

/* A negative or missing reply sets the error (12003 carries the server's text) and returns 0. */
static int ok(int code, int expected)
{
	if (code == 0)
		return fail(12030);
	if (code / 100 != expected)
		return fail(12003);
	return 1;
}

static int dial(const char *host, const char *port)
{
	struct addrinfo hints = { 0 }, *res;
	int fd;
	hints.ai_socktype = SOCK_STREAM;
	if (getaddrinfo(host, port, &hints, &res) != 0)
		return -2;
	fd = socket(res->ai_family, SOCK_STREAM, 0);
	if (fd >= 0 && connect(fd, res->ai_addr, res->ai_addrlen) != 0) {
		close(fd);
		fd = -1;
	}
	freeaddrinfo(res);
	return fd;
}

/* PASV, connect to the control connection's peer at the given port, send the command and wait
   for its preliminary reply. Returns the data socket or -1 with the error set. */
static int open_data(handle *c, const char *verb, const char *arg)
{
	struct sockaddr_storage peer;
	socklen_t len = sizeof peer;
	char host[64], port[8], *p;
	int h1, h2, h3, h4, p1, p2, fd;
	if (!ok(command(c, "PASV", NULL), 2))
		return -1;
	if ((p = strchr(resp_text, '(')) == NULL || sscanf(p, "(%d,%d,%d,%d,%d,%d)", &h1, &h2, &h3, &h4, &p1, &p2) != 6)
		return fail(12003) - 1;
	getpeername(c->fd, (struct sockaddr *)&peer, &len);
	getnameinfo((struct sockaddr *)&peer, len, host, sizeof host, NULL, 0, NI_NUMERICHOST);
	snprintf(port, sizeof port, "%d", p1 * 256 + p2);
	if ((fd = dial(host, port)) < 0)
		return fail(12029) - 1;
	if (!ok(command(c, verb, arg), 1)) {
		close(fd);
		return -1;
	}
	return fd;
}

static void local_path(char *dst, const char *src, size_t size)
{
	char *p;
	snprintf(dst, size, "%s", src);
	for (p = dst; *p; p++)
		if (*p == '\\')
			*p = '/';
}

/* Copies between a file and a socket, closes the socket and reads the final reply. */
static int transfer(handle *c, int fd, FILE *file, int upload)
{
	char buf[8192];
	ssize_t n;
	int good = 1;
	while (good && (n = upload ? (ssize_t)fread(buf, 1, sizeof buf, file) : recv(fd, buf, sizeof buf, 0)) > 0)
		good = upload ? send(fd, buf, n, MSG_NOSIGNAL) == n : fwrite(buf, 1, n, file) == (size_t)n;
	fclose(file);
	close(fd);
	return ok(reply(c), 2) && (good || fail(12030));
}

void *InternetOpen(const char *agent, uint32_t access, const char *proxy, const char *bypass, uint32_t flags)
{
	LAST_ERROR_ON_RETURN;
	handle *h = calloc(1, sizeof *h);
	h->kind = SESSION;
	return h;
}

int32_t InternetGetConnectedState(uint32_t *flags, uint32_t reserved)
{
	LAST_ERROR_ON_RETURN;
	*flags = 2;
	return 1;
}

void *InternetConnect(void *session, const char *server, uint32_t port, const char *user, const char *password,
	uint32_t service, uint32_t flags, uint32_t context)
{
	LAST_ERROR_ON_RETURN;
	char host[256], portText[8], *colon;
	handle *c;
	int fd, code;
	if (!is(session, SESSION))
		return fail(6), NULL;
	snprintf(host, sizeof host, "%s", server);
	snprintf(portText, sizeof portText, "%u", port);
	if ((colon = strchr(host, ':')) != NULL && strchr(colon + 1, ':') == NULL) {
		*colon = 0;
		snprintf(portText, sizeof portText, "%s", colon + 1);
	}
	if ((fd = dial(host, portText)) < 0)
		return fail(fd == -2 ? 12007 : 12029), NULL;
	c = calloc(1, sizeof *c);
	c->kind = CONNECTION;
	c->fd = fd;
	c->in = fdopen(dup(fd), "r");
	code = ok(reply(c), 2) ? command(c, "USER", user) : -1;
	if (code / 100 == 3)
		code = command(c, "PASS", password);
	if (code / 100 == 2) {
		if (ok(command(c, "TYPE", "I"), 2))
			return c;
	} else if (code >= 0) {
		fail(code == 0 ? 12030 : 12014);
	}
	fclose(c->in);
	close(fd);
	free(c);
	return NULL;
}

int32_t InternetGetLastResponseInfo(uint32_t *code, char *buffer, uint32_t *length)
{
	LAST_ERROR_ON_RETURN;
	uint32_t needed = strlen(resp_text) + 1;
	*code = resp_code;
	if (buffer == NULL || *length < needed) {
		*length = needed;
		return 0;
	}
	memcpy(buffer, resp_text, needed);
	*length = needed - 1;
	return 1;
}

int32_t InternetCloseHandle(void *h)
{
	LAST_ERROR_ON_RETURN;
	handle *c = h;
	if (h == NULL)
		return fail(6);
	if (c->kind == CONNECTION) {
		command(c, "QUIT", NULL);
		fclose(c->in);
		close(c->fd);
	}
	c->kind = 0;
	free(c);
	return 1;
}

int32_t FtpSetCurrentDirectory(void *h, const char *path)
{
	LAST_ERROR_ON_RETURN;
	return is(h, CONNECTION) ? ok(command(h, "CWD", path), 2) : fail(6);
}

int32_t FtpCreateDirectory(void *h, const char *path)
{
	LAST_ERROR_ON_RETURN;
	return is(h, CONNECTION) ? ok(command(h, "MKD", path), 2) : fail(6);
}

int32_t FtpDeleteFile(void *h, const char *path)
{
	LAST_ERROR_ON_RETURN;
	return is(h, CONNECTION) ? ok(command(h, "DELE", path), 2) : fail(6);
}

int32_t FtpPutFile(void *h, const char *localFile, const char *remoteFile, uint32_t flags, uint32_t context)
{
	LAST_ERROR_ON_RETURN;
	char path[1024];
	FILE *file;
	int fd;
	if (!is(h, CONNECTION))
		return fail(6);
	local_path(path, localFile, sizeof path);
	if ((file = fopen(path, "rb")) == NULL)
		return fail(2);
	if ((fd = open_data(h, "STOR", remoteFile)) < 0) {
		fclose(file);
		return 0;
	}
	return transfer(h, fd, file, 1);
}

int32_t FtpGetFile(void *h, const char *remoteFile, const char *localFile, int32_t failIfExists,
	uint32_t flags, uint32_t attributes, uint32_t context)
{
	LAST_ERROR_ON_RETURN;
	char path[1024];
	FILE *file;
	int fd;
	if (!is(h, CONNECTION))
		return fail(6);
	local_path(path, localFile, sizeof path);
	if (failIfExists && access(path, F_OK) == 0)
		return fail(80);
	if ((fd = open_data(h, "RETR", remoteFile)) < 0)
		return 0;
	if ((file = fopen(path, "wb")) == NULL) {
		close(fd);
		reply(h);
		return fail(2);
	}
	return transfer(h, fd, file, 0);
}

/* WIN32_FIND_DATA as FileData (006) lays it out under Mono: 11 DWORDs, then the names. */
typedef struct {
	uint32_t attributes, times[6], sizeHigh, sizeLow, reserved0, reserved1;
	char name[260], alternate[14];
} find_data;

/* NLST of the path (a folder or a file), or of its folder when the last part is a * or ? pattern;
   the first name that matches goes into data, with its size when the server tells it. No match:
   NULL and error 18. */
void *FtpFindFirstFile(void *h, const char *path, find_data *data, uint32_t flags, uint32_t context)
{
	LAST_ERROR_ON_RETURN;
	char folder[1024], listing[65536], target[1300], pattern[260] = "*", *line, *name = NULL, *save;
	const char *base;
	size_t used = 0;
	ssize_t n;
	int fd;
	handle *c = h, *f;
	if (!is(h, CONNECTION))
		return fail(6), NULL;
	snprintf(folder, sizeof folder, "%s", path ? path : "");
	base = strrchr(folder, '/') ? strrchr(folder, '/') + 1 : folder;
	if (strpbrk(base, "*?") != NULL) {
		snprintf(pattern, sizeof pattern, "%s", base);
		folder[base == folder ? 0 : base - folder - 1] = 0;
		base = "";
	}
	if ((fd = open_data(c, "NLST", folder[0] ? folder : NULL)) < 0)
		return NULL;
	while ((n = recv(fd, listing + used, sizeof listing - 1 - used, 0)) > 0)
		used += n;
	listing[used] = 0;
	close(fd);
	if (!ok(reply(c), 2))
		return NULL;
	for (line = strtok_r(listing, "\r\n", &save); line != NULL && name == NULL; line = strtok_r(NULL, "\r\n", &save)) {
		line = strrchr(line, '/') ? strrchr(line, '/') + 1 : line;
		if (fnmatch(pattern, line, 0) == 0)
			name = line;
	}
	if (name == NULL)
		return fail(18), NULL;
	memset(data, 0, sizeof *data);
	snprintf(data->name, sizeof data->name, "%s", name);
	data->attributes = 0x80;
	/* the entry is the path itself when a file was named, else a member of the folder */
	if (strcmp(base, name) == 0)
		snprintf(target, sizeof target, "%s", path);
	else
		snprintf(target, sizeof target, "%s%s%s", folder, folder[0] ? "/" : "", name);
	if (command(c, "SIZE", target) == 213)
		data->sizeLow = (uint32_t)strtoull(resp_text + 4, NULL, 10);
	f = calloc(1, sizeof *f);
	f->kind = FIND;
	return f;
}
