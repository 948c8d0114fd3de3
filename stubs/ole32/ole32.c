/*
 * Stand-in for Windows' ole32.dll as Mono uses it (libole32.so): only CoCreateInstance.
 * For the licence dongle's class id (CLSID 0CA5A93D-F6BD-4398-809A-9F767276EF77) it hands out a
 * COM object with the TINYLib `Tiny` interface (stubs/TINYLib/Tiny.cs) that always answers
 * "no dongle": TinyErrCode = 1, every string empty. Any other class id: REGDB_E_CLASSNOTREG.
 * Set OLE32_STUB_TRACE=1 to print each call on stderr.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <stdio.h>

typedef int32_t HRESULT;
typedef uint16_t WCHAR;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;

#define S_OK                0
#define E_NOINTERFACE       ((HRESULT)0x80004002)
#define E_POINTER           ((HRESULT)0x80004003)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)
#define NO_DONGLE_ERR       1

static const GUID CLSID_Tiny = {0x0CA5A93D, 0xF6BD, 0x4398, {0x80,0x9A,0x9F,0x76,0x72,0x76,0xEF,0x77}};
static const GUID IID_Tiny   = {0x6E1C2D4A, 0x8B3F, 0x4C59, {0x9A,0x7E,0x2F,0x1D,0x0B,0x5C,0x3A,0x91}};
static const GUID IID_IUnknown = {0x00000000, 0x0000, 0x0000, {0xC0,0,0,0,0,0,0,0x46}};

static void trace(const char *what, const GUID *g)
{
    if (!getenv("OLE32_STUB_TRACE"))
        return;
    if (g)
        fprintf(stderr, "ole32 stub: %s {%08X-%04X-%04X-%02X%02X-%02X%02X%02X%02X%02X%02X}\n", what,
                g->d1, g->d2, g->d3, g->d4[0], g->d4[1], g->d4[2], g->d4[3],
                g->d4[4], g->d4[5], g->d4[6], g->d4[7]);
    else
        fprintf(stderr, "ole32 stub: %s\n", what);
}

/* A BSTR as Mono (non-Windows) allocates and frees it: malloc'd, 4-byte byte length, UTF-16, NUL. */
static WCHAR *empty_bstr(void)
{
    char *p = malloc(sizeof(uint32_t) + sizeof(WCHAR));
    if (!p)
        return NULL;
    memset(p, 0, sizeof(uint32_t) + sizeof(WCHAR));
    return (WCHAR *)(p + sizeof(uint32_t));
}

typedef struct TinyObj TinyObj;

/* vtable: IUnknown, then Tiny's members in declaration order. */
typedef struct {
    HRESULT  (*QueryInterface)(TinyObj *self, const GUID *riid, void **ppv);
    uint32_t (*AddRef)(TinyObj *self);
    uint32_t (*Release)(TinyObj *self);
    HRESULT  (*FirstTinyHID)(TinyObj *self, WCHAR *hidKey);
    HRESULT  (*get_TinyErrCode)(TinyObj *self, int32_t *value);
    HRESULT  (*GetDataPartitionHID)(TinyObj *self, int32_t partition, int32_t length, WCHAR **value);
    HRESULT  (*GetSerialNumberHID)(TinyObj *self, WCHAR **value);
    HRESULT  (*DisconnectFromTinyHID)(TinyObj *self);
} TinyVtbl;

struct TinyObj {
    const TinyVtbl *vtbl;
    uint32_t refs;
};

static uint32_t tiny_AddRef(TinyObj *self)
{
    return __atomic_add_fetch(&self->refs, 1, __ATOMIC_SEQ_CST);
}

static uint32_t tiny_Release(TinyObj *self)
{
    uint32_t n = __atomic_sub_fetch(&self->refs, 1, __ATOMIC_SEQ_CST);
    if (n == 0) {
        trace("Release: freed", NULL);
        free(self);
    }
    return n;
}

static HRESULT tiny_QueryInterface(TinyObj *self, const GUID *riid, void **ppv)
{
    trace("QueryInterface", riid);
    if (!ppv)
        return E_POINTER;
    if (riid && (!memcmp(riid, &IID_IUnknown, sizeof(GUID)) || !memcmp(riid, &IID_Tiny, sizeof(GUID)))) {
        tiny_AddRef(self);
        *ppv = self;
        return S_OK;
    }
    *ppv = NULL;
    return E_NOINTERFACE;
}

static HRESULT tiny_FirstTinyHID(TinyObj *self, WCHAR *hidKey)
{
    (void)self; (void)hidKey;
    trace("FirstTinyHID", NULL);
    return S_OK;
}

static HRESULT tiny_get_TinyErrCode(TinyObj *self, int32_t *value)
{
    (void)self;
    trace("get_TinyErrCode", NULL);
    if (!value)
        return E_POINTER;
    *value = NO_DONGLE_ERR;
    return S_OK;
}

static HRESULT tiny_GetDataPartitionHID(TinyObj *self, int32_t partition, int32_t length, WCHAR **value)
{
    (void)self; (void)partition; (void)length;
    trace("GetDataPartitionHID", NULL);
    if (!value)
        return E_POINTER;
    *value = empty_bstr();
    return S_OK;
}

static HRESULT tiny_GetSerialNumberHID(TinyObj *self, WCHAR **value)
{
    (void)self;
    trace("GetSerialNumberHID", NULL);
    if (!value)
        return E_POINTER;
    *value = empty_bstr();
    return S_OK;
}

static HRESULT tiny_DisconnectFromTinyHID(TinyObj *self)
{
    (void)self;
    trace("DisconnectFromTinyHID", NULL);
    return S_OK;
}

static const TinyVtbl tiny_vtbl = {
    tiny_QueryInterface, tiny_AddRef, tiny_Release,
    tiny_FirstTinyHID, tiny_get_TinyErrCode, tiny_GetDataPartitionHID,
    tiny_GetSerialNumberHID, tiny_DisconnectFromTinyHID
};

HRESULT CoCreateInstance(const GUID *rclsid, void *outer, uint32_t clsctx, const GUID *riid, void **ppv)
{
    (void)outer; (void)clsctx;
    trace("CoCreateInstance", rclsid);
    if (!ppv)
        return E_POINTER;
    *ppv = NULL;
    if (!rclsid || memcmp(rclsid, &CLSID_Tiny, sizeof(GUID)))
        return REGDB_E_CLASSNOTREG;

    TinyObj *obj = malloc(sizeof *obj);
    if (!obj)
        return (HRESULT)0x8007000E; /* E_OUTOFMEMORY */
    obj->vtbl = &tiny_vtbl;
    obj->refs = 1;
    HRESULT hr = tiny_QueryInterface(obj, riid, ppv);
    tiny_Release(obj);  /* the caller holds the reference QueryInterface took, if any */
    return hr;
}
