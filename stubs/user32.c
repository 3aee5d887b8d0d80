/* Stand-in for the Windows host's user32.dll: "sets" the wallpaper by printing its file's path. */
#include <stdio.h>
#define SPI_SETDESKWALLPAPER 20

int SystemParametersInfo(int action, int param, const char *value, int winIni)
{
    if (action != SPI_SETDESKWALLPAPER)
        return 0;
    printf("%s\n", value);
    fflush(stdout);
    return 1;
}
