/* Stand-in for the phone's coredll.dll: only the calls the game makes. Nothing here drives a
 * device: the backlight, the vibration LED and the speaker are accepted and left alone. */
#include <stdio.h>
#include <string.h>

/* Twenty bytes from this machine's /etc/machine-id mixed with the application data, so each
 * machine has its own device ID. */
int GetDeviceUniqueID(const unsigned char *appData, int appDataLength, int version,
                      unsigned char *output, unsigned int *outputLength)
{
    char machineId[64] = "";
    FILE *f = fopen("/etc/machine-id", "r");
    if (f) {
        if (!fgets(machineId, sizeof machineId, f))
            machineId[0] = 0;
        fclose(f);
    }
    unsigned int hash = 2166136261u;
    size_t idLength = strlen(machineId);
    for (unsigned int i = 0; i < 20 && i < *outputLength; i++) {
        for (size_t j = 0; j < idLength; j++)
            hash = (hash ^ (unsigned char)machineId[j]) * 16777619u;
        for (int j = 0; j < appDataLength; j++)
            hash = (hash ^ appData[j]) * 16777619u;
        output[i] = (unsigned char)(hash >> 24);
    }
    *outputLength = 20;
    return 0;
}

int DevicePowerNotify(const char *device, int state, int flags) { return 1; }

int SetDevicePower(const char *device, int flags, int state) { return 0; }

/* One LED: the vibrator. */
int NLedGetDeviceInfo(unsigned int id, int *countInfo)
{
    *countInfo = 1;
    return 1;
}

int NLedSetDevice(unsigned int id, void *settingsInfo) { return 1; }

int PlaySound(const void *sound, void *module, int flags) { return 1; }
