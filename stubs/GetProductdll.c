/* Stand-in for GetProductdll.dll: the machine's PCI product id is STUB_PRODUCT_ID (decimal), 0
 * when unset. */
#include <stdlib.h>

int GetProductID_PCI(void)
{
    const char *id = getenv("STUB_PRODUCT_ID");
    return id == NULL ? 0 : atoi(id);
}
