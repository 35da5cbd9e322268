/* Stand-in for kernel32.dll (Windows): the console session and the OOBE registration, whose
 * error code goes to errno (Mono's last error). STUB_OOBE: unset or "done", registration fails
 * with 5023 (OOBE already done); "pending:N", it succeeds and the callback is called from
 * another thread after N seconds; "fail", it fails with another error. */
#include <errno.h>
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef void (*oobe_callback)(void *context);

static oobe_callback pending_callback;
static void *pending_context;
static int pending_seconds;

unsigned int WTSGetActiveConsoleSessionId(void)
{
    return 0;
}

static void *wait_for_oobe(void *unused)
{
    sleep(pending_seconds);
    pending_callback(pending_context);
    return NULL;
}

int RegisterWaitUntilOOBECompleted(oobe_callback callback, void *context, void **wait_handle)
{
    const char *oobe = getenv("STUB_OOBE");
    pthread_t thread;

    *wait_handle = NULL;
    if (oobe == NULL || strcmp(oobe, "done") == 0) {
        errno = 5023; /* ERROR_STATE_TRANSITION_NOT_AVAILABLE */
        return 0;
    }
    if (strncmp(oobe, "pending:", 8) != 0) {
        errno = 87; /* ERROR_INVALID_PARAMETER */
        return 0;
    }
    pending_callback = callback;
    pending_context = context;
    pending_seconds = atoi(oobe + 8);
    pthread_create(&thread, NULL, wait_for_oobe, NULL);
    pthread_detach(thread);
    *wait_handle = (void *)1;
    return 1;
}
