/*
 * Stand-in for ole32's CoCreateInstance and for MMC's COM class MMCVersionInfo, the one COM class that the
 * program creates (CommonEnvironmentInfoCollector). MMC is the console host, which is not on this machine:
 * the object answers IMMCVersionInfo.GetMMCVersion with MMC 3.0, the version that the console needs. Mono
 * loads it as ole32.dll from LD_LIBRARY_PATH (libole32.so, built by setup.sh).
 */
#include <stdint.h>
#include <string.h>

typedef struct { uint32_t data1; uint16_t data2, data3; uint8_t data4[8]; } Guid;

static const Guid ClsidMmcVersionInfo = { 0xD6FEDB1D, 0xCF21, 0x4BD9, { 0xAF, 0x3B, 0xC5, 0x46, 0x8E, 0x9C, 0x66, 0x84 } };
static const Guid IidUnknown = { 0x00000000, 0x0000, 0x0000, { 0xC0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46 } };
static const Guid IidMmcVersionInfo = { 0xA8D2C5FE, 0xCDCB, 0x4B9D, { 0xBD, 0xE5, 0xA2, 0x73, 0x43, 0xFF, 0x54, 0xBC } };

enum { Ok = 0, NoInterface = (int32_t)0x80004002, ClassNotRegistered = (int32_t)0x80040154 };

typedef struct { void **methods; } ComObject;

static int32_t QueryInterface(ComObject *self, const Guid *interfaceId, void **result)
{
    if (memcmp(interfaceId, &IidUnknown, sizeof(Guid)) == 0 || memcmp(interfaceId, &IidMmcVersionInfo, sizeof(Guid)) == 0)
    {
        *result = self;
        return Ok;
    }
    *result = 0;
    return NoInterface;
}

/* The object lives as long as the process, so counting references has nothing to free. */
static uint32_t AddRef(ComObject *self) { (void)self; return 1; }
static uint32_t Release(ComObject *self) { (void)self; return 1; }

static int32_t GetMmcVersion(ComObject *self, int32_t *versionMajor, int32_t *versionMinor)
{
    (void)self;
    *versionMajor = 3;
    *versionMinor = 0;
    return Ok;
}

static void *MmcVersionInfoMethods[] = { (void *)QueryInterface, (void *)AddRef, (void *)Release, (void *)GetMmcVersion };
static ComObject MmcVersionInfo = { MmcVersionInfoMethods };

int32_t CoCreateInstance(const Guid *classId, void *outer, uint32_t context, const Guid *interfaceId, void **result)
{
    (void)outer;
    (void)context;
    if (memcmp(classId, &ClsidMmcVersionInfo, sizeof(Guid)) != 0)
    {
        *result = 0;
        return ClassNotRegistered;
    }
    return QueryInterface(&MmcVersionInfo, interfaceId, result);
}
