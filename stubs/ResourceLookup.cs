/*
 * Stand-in for ResourceLookup, the table that hides OSExtension's own SQL text, column names and
 * connection-string keys. It decodes nothing: every entry is an empty string, so UserDAL builds no
 * usable SQL or connection string and the data-backed jobs cannot reach a database with it.
 */
public static class ResourceLookup
{
    public static readonly string w = string.Empty;
    public static readonly string E = string.Empty;
    public static readonly string n = string.Empty;
    public static readonly string A = string.Empty;
    public static readonly string C = string.Empty;
    public static readonly string G = string.Empty;

    public static string ad(int id) => string.Empty;
}
