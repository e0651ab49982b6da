/* Stand-in for the native iOS plugin that [DllImport("__Internal")] calls. */
#include <stdio.h>

int isDiamondClick(void) {
    printf("isDiamondClick\n");
    fflush(stdout);
    return 0;
}
