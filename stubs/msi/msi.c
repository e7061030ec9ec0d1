/* Stand-in for the Windows Installer library msi.dll (MsiQueryProductState): on this machine
 * no Windows Installer product is ever installed, so every product is INSTALLSTATE_UNKNOWN. */
#define INSTALLSTATE_UNKNOWN (-1)

int MsiQueryProductStateW(const void *product)
{
    (void)product;
    return INSTALLSTATE_UNKNOWN;
}

int MsiQueryProductState(const void *product)
{
    return MsiQueryProductStateW(product);
}
