/* Stand-in for the USB link driver that Designer.Monitor's ipcUSB (008) calls: the link is a TCP
   connection to the stand-in device on 127.0.0.1 at the port in the environment variable
   MONITOR_USB_PORT (its control port), carrying the same bytes a USB link would. */
#include <errno.h>
#include <stdlib.h>
#include <time.h>
#include <unistd.h>
#include <poll.h>
#include <arpa/inet.h>
#include <netinet/in.h>
#include <netinet/tcp.h>
#include <sys/socket.h>

/* Opens the link; returns its handle, or -1 when there is no device. */
int usb_open(void)
{
	const char *port = getenv("MONITOR_USB_PORT");
	struct sockaddr_in a = { 0 };
	int one = 1, fd;
	if (port == NULL || (fd = socket(AF_INET, SOCK_STREAM, 0)) < 0) return -1;
	a.sin_family = AF_INET;
	a.sin_port = htons((unsigned short)atoi(port));
	a.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
	if (connect(fd, (struct sockaddr *)&a, sizeof a) != 0) { close(fd); return -1; }
	setsockopt(fd, IPPROTO_TCP, TCP_NODELAY, &one, sizeof one);
	return fd;
}

/* Returns the bytes written, or -1. */
int usb_write(int h, const unsigned char *buf, int len)
{
	return len == 0 ? 0 : (int)send(h, buf, (size_t)len, MSG_NOSIGNAL);
}

/* Reads up to len bytes into buf + off within timeout_ms; returns the count, 0 on timeout, -1 when the link is gone. */
int usb_read(int h, unsigned char *buf, int off, int len, int timeout_ms)
{
	struct pollfd p = { h, POLLIN, 0 };
	struct timespec t;
	long end;
	int r;
	clock_gettime(CLOCK_MONOTONIC, &t);
	end = t.tv_sec * 1000L + t.tv_nsec / 1000000 + timeout_ms;
	while ((r = poll(&p, 1, timeout_ms)) < 0 && errno == EINTR)
	{
		if (timeout_ms <= 0) continue;
		clock_gettime(CLOCK_MONOTONIC, &t);
		timeout_ms = (int)(end - (t.tv_sec * 1000L + t.tv_nsec / 1000000));
		if (timeout_ms < 0) timeout_ms = 0;
	}
	if (r <= 0) return r;
	while ((r = (int)recv(h, buf + off, (size_t)len, 0)) < 0 && errno == EINTR);
	return r == 0 ? -1 : r;
}

void usb_close(int h)
{
	close(h);
}
