/*
 * Distinguishes antivirus databases from antispam databases; the members take the implicit values
 * 0 and 1.
 */
namespace Common.Dashboard
{
    public enum DatabaseType
    {
        AntivirusDatabase,
        AntispamDatabase
    }
}
