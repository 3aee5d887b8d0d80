/* Stand-in for the Windows host's wininet.dll: reports a LAN connection. */
#define INTERNET_CONNECTION_LAN 2

int InternetGetConnectedState(int *flags, int reserved)
{
    *flags = INTERNET_CONNECTION_LAN;
    return 1;
}
