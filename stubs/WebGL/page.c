/* Stand-in for the WebGL page's JavaScript functions get_url and openWindow (a web build's
   plugin, imported by the game with DllImport("__Internal")): a tiny native library holding the
   page URL the host sets (empty by default) and the last window the game opened. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static char *page_url;
static char *window_url;

static char *copy(const char *s)
{
    size_t n = strlen(s) + 1;
    char *c = malloc(n);
    memcpy(c, s, n);
    return c;
}

/* A malloc'd copy: .NET frees a returned string. */
const char *get_url(void)
{
    return copy(page_url ? page_url : "");
}

void openWindow(const char *url)
{
    free(window_url);
    window_url = copy(url ? url : "");
    printf("openWindow: %s\n", window_url);
    fflush(stdout);
}

/* For the host. */
void set_url(const char *url)
{
    free(page_url);
    page_url = copy(url ? url : "");
}

/* A malloc'd copy, or NULL when no window was opened. */
const char *last_window(void)
{
    return window_url ? copy(window_url) : NULL;
}

void reset_page(void)
{
    free(page_url);
    free(window_url);
    page_url = NULL;
    window_url = NULL;
}
