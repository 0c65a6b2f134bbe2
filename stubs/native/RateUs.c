/* Stand-in for the iOS app's native rating prompt, `_RateUs`, which IOS_Bridge reaches through
   [DllImport("__Internal")]. Built to lib__Internal.so, which .NET finds for that name beside the
   assemblies; it only reports that the rating prompt was asked for. */
#include <stdio.h>

void _RateUs(void)
{
    printf("Rating prompt asked for\n");
    fflush(stdout);
}
