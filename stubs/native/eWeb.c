/* Stand-in for eWeb.dll, the web store and activation engine that fenroTix (Module1) calls.
   A licence-server engine that always refuses: every purchase, activation, validation and update
   check answers "engine not installed", and no result block is ever handed out. */
#include <stddef.h>

#define SDK_ENGINE_NOT_INSTALLED ((int)0xE0010004) /* ErrorCode.SdkEngineNotInstalled */
#define SDK_OBJECT_NOT_FOUND ((int)0xE0010009)     /* ErrorCode.SdkObjectNotFound */

static unsigned char prefill; /* the one empty prefill block; nothing is ever stored in it */

int eWeb_IsSystemCompatible(void) { return 1; } /* the stand-in runs here; it refuses below */

int eWeb_WebStoreURL(char *a, char *b, char *url, int size) { return SDK_ENGINE_NOT_INSTALLED; }

int eWeb_ManualActivateSerialNumber(char *a, char *b, char *c, char *d, char *e) { return SDK_ENGINE_NOT_INSTALLED; }

int eWeb_ValidateActivation(char *a, char *b, char *c) { return SDK_ENGINE_NOT_INSTALLED; }

int eWeb_ActivateSerialNumber(char *a, char *b, char *c, int d) { return SDK_ENGINE_NOT_INSTALLED; }

int eWeb_SilentCheckForUpdate(char *a, char *b, char *c, int d, char *e) { return SDK_ENGINE_NOT_INSTALLED; }

int eWeb_CheckForUpdateEx(char *a, char *b, char *c, unsigned char *prefillData, unsigned char **result)
{
    if (result) *result = NULL;
    return SDK_ENGINE_NOT_INSTALLED;
}

int eWeb_CheckForUpdate(char *a, char *b, char *c, char *d, char *e, char *f, char *g, char *h, char *i,
                        unsigned char **result)
{
    if (result) *result = NULL;
    return SDK_ENGINE_NOT_INSTALLED;
}

int eWeb_PurchaseEx(char *a, char *b, char *c, unsigned char *prefillData, unsigned char **result)
{
    if (result) *result = NULL;
    return SDK_ENGINE_NOT_INSTALLED;
}

int eWeb_Purchase(char *a, char *b, char *c, char *d, char *e, char *f, char *g, char *h, char *i,
                  unsigned char **result)
{
    if (result) *result = NULL;
    return SDK_ENGINE_NOT_INSTALLED;
}

int eWeb_InstallEngineFromResource(void *module, int id, char *type) { return SDK_ENGINE_NOT_INSTALLED; }

unsigned char *eWeb_NewPrefillData(void) { return &prefill; }

int eWeb_AddPrefillData(unsigned char *p, char *key, char *value) { return SDK_ENGINE_NOT_INSTALLED; }

void eWeb_DisposePrefillData(unsigned char *p) { }

void eWeb_DisposeResultData(unsigned char *r) { }

int eWeb_GetOrderItemByIndex(unsigned char *r, unsigned short index, char *a, char *b, char *c, char *d,
                             char *e, char *f, char *g, char *h, char *i)
{
    return SDK_OBJECT_NOT_FOUND;
}

int eWeb_IndexGetResultDataValue(unsigned char *r, char *key, char *name, unsigned short index, char *value,
                                 unsigned short size)
{
    return SDK_OBJECT_NOT_FOUND;
}

int eWeb_GetResultDataValue(unsigned char *r, char *key, char *value, unsigned short size) { return SDK_OBJECT_NOT_FOUND; }

int eWeb_GetResultDataValueLength(unsigned char *r, char *key, unsigned short *length)
{
    if (length) *length = 0;
    return SDK_OBJECT_NOT_FOUND;
}
