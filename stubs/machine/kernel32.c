/*
 * Stand-in for kernel32's Wow64EnableWow64FsRedirection, which PowerShellScript calls around its start of
 * PowerShell. Linux has no WOW64 file system redirection, so there is nothing to turn off or on: the call
 * succeeds. Mono looks kernel32's functions up in its own process, so the start command preloads the library
 * that stubs/machine/setup.sh builds from this file (LD_PRELOAD).
 */
int Wow64EnableWow64FsRedirection(int redirectionEnabled)
{
    (void)redirectionEnabled;
    return 1;
}
