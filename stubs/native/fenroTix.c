/* Stand-in for fenroTix.dll, the licence and purchase engine that fenroTix (Module1) calls.
   A licence-server engine that always refuses: no engine is installed, nothing is activated,
   bought or updated, and no result block is ever handed out. */
#include <stddef.h>

#define FAILURE 1   /* ErrorCode.Failure: the engine cannot be installed */
#define NO_ENGINE 2 /* ErrorCode.NoEngine */

unsigned fenroTix_InstallEngineFrom(void *module) { return FAILURE; }

unsigned short fenroTix_WebStoreURL(char *a, char *b, char *url, unsigned short size) { return NO_ENGINE; }

unsigned fenroTix_ValidateActivation(char *a, char *b, char *c) { return NO_ENGINE; }

unsigned fenroTix_ManualActivateSerialNumber(char *a, char *b, char *c, char *d, char *e) { return NO_ENGINE; }

unsigned fenroTix_ActivateSerialNumber(char *a, char *b, char *c, unsigned short d) { return NO_ENGINE; }

unsigned fenroTix_SilentCheckForUpdate(char *a, char *b, char *c, unsigned short d, char *e) { return NO_ENGINE; }

unsigned fenroTix_CheckForUpdate(char *a, char *b, char *c, char *d, char *e, char *f, unsigned short g,
                                 char *h, char *i, char *j, char *k, char *l, void **result)
{
    if (result) *result = NULL;
    return NO_ENGINE;
}

unsigned fenroTix_Reinstall(char *a, char *b, char *c, char *d, char *e, char *f, unsigned short g,
                            char *h, char *i, void **result)
{
    if (result) *result = NULL;
    return NO_ENGINE;
}

unsigned fenroTix_Purchase(char *a, char *b, char *c, char *d, char *e, char *f, unsigned short g,
                           char *h, char *i, char *j, char *k, char *l, void **result)
{
    if (result) *result = NULL;
    return NO_ENGINE;
}

void fenroTix_DeleteResultData(void *result) { }

/* No result block exists, so no entry is found at any index. */
unsigned short fenroTix_IndexFileLocationData(void *r, char **a, char **b, unsigned short i)
{
    if (a) *a = NULL;
    if (b) *b = NULL;
    return 0;
}

unsigned short fenroTix_IndexShoppingCartData(void *r, char **a, char **b, unsigned short i)
{
    if (a) *a = NULL;
    if (b) *b = NULL;
    return 0;
}

unsigned short fenroTix_IndexSerialNumberData(void *r, char **a, char **b, char **c, unsigned short i)
{
    if (a) *a = NULL;
    if (b) *b = NULL;
    if (c) *c = NULL;
    return 0;
}
