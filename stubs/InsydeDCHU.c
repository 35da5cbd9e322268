/* Stand-in for InsydeDCHU.DLL, the firmware interface (a device). The device is the folder
 * STUB_DCHU_DIR (default: the current folder): pageN.bin is app-settings page N, wmiC.bin the
 * data of WMI command C, wmiC-S.bin the 256-byte reply of command C with sub-command S. Bytes
 * past the end of a file read as 0. Success answers 1. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static void device_file(char *path, size_t size, const char *name)
{
    const char *dir = getenv("STUB_DCHU_DIR");
    snprintf(path, size, "%s/%s", dir == NULL ? "." : dir, name);
}

static int read_device(const char *name, int offset, int length, unsigned char *buffer)
{
    char path[4096];
    FILE *file;

    device_file(path, sizeof path, name);
    memset(buffer, 0, length);
    file = fopen(path, "rb");
    if (file == NULL) {
        return 1;
    }
    if (fseek(file, offset, SEEK_SET) == 0) {
        fread(buffer, 1, length, file);
    }
    fclose(file);
    return 1;
}

static int write_device(const char *name, int offset, int length, const unsigned char *buffer)
{
    char path[4096];
    FILE *file;

    device_file(path, sizeof path, name);
    file = fopen(path, "r+b");
    if (file == NULL) {
        file = fopen(path, "w+b");
    }
    if (file == NULL) {
        return 0;
    }
    fseek(file, offset, SEEK_SET);
    fwrite(buffer, 1, length, file);
    fclose(file);
    return 1;
}

int GetDCHU_Data_Integer(int command, int *data)
{
    char name[32];
    snprintf(name, sizeof name, "wmi%d.bin", command);
    return read_device(name, 0, 4, (unsigned char *)data);
}

int GetDCHU_Data_Buffer(int command, unsigned char *buffer)
{
    char name[32];
    snprintf(name, sizeof name, "wmi%d.bin", command);
    return read_device(name, 0, 256, buffer);
}

int SetDCHU_Data(int command, const unsigned char *buffer, int length)
{
    char name[32];
    snprintf(name, sizeof name, "wmi%d.bin", command);
    return write_device(name, 0, length, buffer);
}

int SetDCHU_DataEx(int command, const unsigned char *buffer, int length, unsigned char *output)
{
    char name[32];
    snprintf(name, sizeof name, "wmi%d-%d.bin", command, buffer[0]);
    return read_device(name, 0, 256, output);
}

int ReadAppSettings(int page, int offset, int length, unsigned char *buffer)
{
    char name[32];
    snprintf(name, sizeof name, "page%d.bin", page);
    return read_device(name, offset, length, buffer);
}

int WriteAppSettings(int page, int offset, int length, const unsigned char *buffer)
{
    char name[32];
    snprintf(name, sizeof name, "page%d.bin", page);
    return write_device(name, offset, length, buffer);
}
