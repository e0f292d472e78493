namespace Brivotix.VTSuite.Core
{
    /// <summary>
    /// Status of a record. Both spellings are in use; each pair names the same stored value.
    /// </summary>
    public enum Status
    {
        Inactive = 0,
        INACTIVE = 0,
        Active = 1,
        ACTIVE = 1
    }

    /// <summary>
    /// Version of the printer's framework; the configurator lists them in this order.
    /// </summary>
    public enum FrameworkVersion
    {
        V1_0 = 0,
        V1_1 = 1,
        V1_2 = 2,
        V1_3 = 3,
        V1_4 = 4,
        V1_5 = 5,
        Null = 6
    }

    /// <summary>
    /// Where a user's password is checked: in the database or in the directory.
    /// </summary>
    public enum UserType
    {
        DoesNotExist = 0,
        DATABASE_USER = 1,
        NETWORK_USER = 2
    }

    /// <summary>
    /// UNIQUE: the print quota serves every function; EACH: each function has its own quota.
    /// </summary>
    public enum QuotaType
    {
        UNIQUE = 0,
        EACH = 1
    }

    /// <summary>
    /// How the directory bind is made (the settings file's Authentication element).
    /// </summary>
    public enum AuthenticationType
    {
        Simple = 0,
        Secure = 1
    }

    /// <summary>
    /// Where the printers' users are known (the settings file's PlaceToAuthenticate element).
    /// </summary>
    public enum PlaceToAuthenticate
    {
        DataBase = 0,
        Network = 1
    }

    /// <summary>
    /// Kind of directory server (the settings file's ActiveDirectoryType element).
    /// </summary>
    public enum ActiveDirectoryType
    {
        AD_MS = 0,
        LDAP = 1
    }
}
