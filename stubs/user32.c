/* Stand-in for user32.dll (Windows): the taskbar window is always there. */
#include <stddef.h>
#include <string.h>

void *FindWindow(const char *class_name, const char *window_name)
{
    if (class_name != NULL && strcmp(class_name, "Shell_TrayWnd") == 0) {
        return (void *)1;
    }
    return NULL;
}
