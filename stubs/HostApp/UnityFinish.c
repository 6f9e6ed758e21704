/* Stand-in for the host phone app's native UnityFinish, which the game calls to return to the app. */
#include <stdio.h>

void UnityFinish(void)
{
    printf("app: the game returned to the app\n");
    fflush(stdout);
}
