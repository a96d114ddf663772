/* Stand-in for the WebGL plug-in Redirect (src/Plugins/WebGL/Redirect.jslib): prints where the page would be sent. */
#include <stdio.h>

void Redirect(const char *url)
{
    printf("Redirect %s\n", url);
    fflush(stdout);
}
