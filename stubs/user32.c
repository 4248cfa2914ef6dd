/* Stand-in for the one user32.dll function that Spell calls: there are no windows to switch
   between here, so SwitchToThisWindow does nothing. Stubs.csproj builds it into libuser32.so. */
void SwitchToThisWindow(void *hWnd, int fAltTab)
{
}
