/* Stand-in for explorer, the Windows shell: it only stays running, so that the process list
 * shows a process named explorer. */
#include <unistd.h>

int main(void)
{
    for (;;) {
        pause();
    }
}
