/* Stand-in for the Windows host's user32.dll: SystemParametersInfo only says what it was asked.
   Mono passes the CharSet.Auto string as UTF-8 char* on Linux. */
#include <stdio.h>

#define SPI_SETDESKWALLPAPER 20

int SystemParametersInfo(unsigned int action, unsigned int uParam, const char *vParam, unsigned int winIni)
{
    if (action == SPI_SETDESKWALLPAPER)
        printf("SystemParametersInfo: wallpaper %s\n", vParam);
    else
        printf("SystemParametersInfo: action %u\n", action);
    fflush(stdout);
    return 1;
}
