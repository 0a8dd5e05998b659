/* Stand-in for the device's browser, IExplore.exe, that the client starts with a URL
 * (Process.Start("IExplore.exe", url): requesting access, a GPS field's map, a field opened in
 * the browser). It requests the URL over HTTP and prints the answer (status line, headers and
 * page) on its standard output. Built as an executable named IExplore.exe beside the client;
 * Mono starts it when it is found on PATH (a .NET exe found there would be restarted by its bare
 * name under mono, which then cannot open it). */
#include <netdb.h>
#include <stdio.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

int main(int argc, char **argv)
{
    char host[256], port[16] = "80", buf[4096];
    const char *url, *path;
    struct addrinfo hints, *ai;
    size_t hostlen;
    ssize_t n;
    int s;

    if (argc < 2) {
        fprintf(stderr, "usage: IExplore.exe <url>\n");
        return 1;
    }
    printf("IExplore.exe: %s\n", argv[1]);
    fflush(stdout);
    url = argv[1];
    if (strncmp(url, "http://", 7) == 0)
        url += 7;
    else if (strstr(url, "://") != NULL) {
        fprintf(stderr, "IExplore.exe: only http is supported\n");
        return 1;
    }
    path = url + strcspn(url, "/?");
    hostlen = strcspn(url, ":/?");
    if (hostlen >= sizeof(host))
        hostlen = sizeof(host) - 1;
    memcpy(host, url, hostlen);
    host[hostlen] = 0;
    if (url[hostlen] == ':')
        snprintf(port, sizeof(port), "%.*s", (int)(path - url - hostlen - 1), url + hostlen + 1);

    memset(&hints, 0, sizeof(hints));
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(host, port, &hints, &ai) != 0) {
        fprintf(stderr, "IExplore.exe: cannot find %s\n", host);
        return 1;
    }
    s = socket(ai->ai_family, ai->ai_socktype, ai->ai_protocol);
    if (s < 0 || connect(s, ai->ai_addr, ai->ai_addrlen) != 0) {
        fprintf(stderr, "IExplore.exe: cannot connect to %s:%s\n", host, port);
        return 1;
    }
    freeaddrinfo(ai);
    snprintf(buf, sizeof(buf), "GET %s%s HTTP/1.0\r\nHost: %s\r\n\r\n", *path == '/' ? "" : "/", path, host);
    write(s, buf, strlen(buf));
    while ((n = read(s, buf, sizeof(buf))) > 0)
        fwrite(buf, 1, n, stdout);
    printf("\n");
    close(s);
    return 0;
}
