/* Stand-in for the phone's aygshell.dll sound calls: sounds are accepted, and no audio is played. */
#include <unistd.h>

int SndOpen(const char *file, void **sound)
{
    *sound = (void *)1;
    return 0;
}

int SndPlayAsync(void *sound, unsigned int flags) { return 0; }

int SndClose(void *sound) { return 0; }

int SndStop(int scope, void *sound) { return 0; }

/* Takes about a second, as a short sound would, so a loop around it neither spins nor outlives a
 * stop for long. */
int SndPlaySync(const char *file, unsigned int flags)
{
    sleep(1);
    return 0;
}
