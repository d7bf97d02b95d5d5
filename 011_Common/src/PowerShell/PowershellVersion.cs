/*
 * PowerShell versions with explicit values 0 to 2; Default is 0, so an unset field reads as
 * Default.
 */
namespace Common.PowerShell
{
    public enum PowershellVersion
    {
        Default=0,
        Version2=1,
        Version3=2,        
    }
}
