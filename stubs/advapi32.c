/* Stand-in for Windows' advapi32.dll: RevertToSelf goes back to the process's own user. */
#include <unistd.h>

int RevertToSelf(void)
{
	return seteuid(getuid()) == 0;
}
