using System;
using System.Linq;

namespace SQLite4Unity3d {
    /// <summary>
    /// Flags controlling the creation of new tables.
    /// </summary>
    [Flags]
    public enum CreateFlags {
        /// <summary>
        /// Use the default creation options.
        /// </summary>
        None = 0x000,
        /// <summary>
        /// Create a primary key index for a property called 'Id' (case-insensitive).
        /// This avoids the need for the [PrimaryKey] attribute.
        /// </summary>
        ImplicitPK = 0x001,
        /// <summary>
        /// Create indices for properties ending in 'Id' (case-insensitive).
        /// This avoids the need for the [Indexed] attribute.
        /// </summary>
        ImplicitIndex = 0x002,
        /// <summary>
        /// Create a primary key for a property called 'Id' and
        /// create an indexes for properties ending in 'Id' (case-insensitive).
        /// </summary>
        AllImplicit = 0x003,
        /// <summary>
        /// Force the primary key property to be auto incrementing.
        /// This avoids the need for the [AutoIncrement] attribute.
        /// The primary key property on the class should have type int or long.
        /// </summary>
        AutoIncPK = 0x004
    }

    /// <summary>
    /// Flags controlling how the connection should be opened.
    /// </summary>
    [Flags]
    public enum SQLiteOpenFlags {
        /// <summary>
        /// The database is opened in read-only mode.
        /// If the database does not already exist, an error is returned.
        /// </summary>
        ReadOnly = 0x00000001,
        /// <summary>
        /// The database is opened for reading and writing if possible,
        /// or reading only if the file is write protected by the operating system.
        /// In either case the database must already exist, otherwise an error is returned.
        /// </summary>
        ReadWrite = 0x00000002,
        /// <summary>
        /// The database is created if it does not already exist
        /// </summary>
        Create = 0x00000004, // Used in combination with ReadWrite
        /// <summary>
        /// The new database connection will use the "multi-thread" threading mode.
        /// This means that separate threads are allowed to use SQLite at the same
        /// time, as long as each thread is using a different database connection.
        /// </summary>
        NoMutex = 0x00008000, // Real
        /// <summary>
        /// The new database connection will use the "serialized" threading mode.
        /// This means the multiple threads can safely attempt to use the same
        /// database connection at the same time. (Mutexes will block any actual
        /// concurrency, but in this mode there is no harm in trying.)
        /// </summary>
        FullMutex = 0x00010000, // Real
        /// <summary>
        /// The database is opened shared cache enabled, overriding the default shared cache setting.
        /// The [use of shared cache mode is discouraged] and hence shared cache
        /// capabilities may be omitted from many builds of SQLite. In such cases
        /// this option is a no-op.
        /// </summary>
        SharedCache = 0x00020000, // Ignored
        /// <summary>
        /// The database is opened shared cache disabled, overriding the default shared cache setting.
        /// </summary>
        PrivateCache = 0x00040000, // Ignored
        /// <summary>
        /// The database Complete Protection: Files are stored in an encrypted format on disk and
        /// become inaccessible immediately after the user logs out and the device is locked.
        /// Note that implemenations may ignore this value or return an error depending on device.
        /// </summary>
        ProtectionComplete = 0x00100000,
        /// <summary>
        /// The database Complete Unless Open Protection: Files are stored in an encrypted format
        /// on disk and become inaccessible immediately after the user logs out and the device is
        /// locked . How ever, when the protected file is opened before the device is locked,
        /// the file remains accessible even after the device is locked.
        /// Note that implemenations may ignore this value or return an error depending on device.
        /// </summary>
        ProtectionCompleteUnlessOpen = 0x00200000,
        /// <summary>
        /// The database Complete Until First User Authentication: Files are stored in an encrypted
        /// format on disk and remain inaccessible after a reboot until after the user initially
        /// unlocks the device.
        /// Note that implemenations may ignore this value or return an error depending on device.
        /// </summary>
        ProtectionCompleteUntilFirstUserAuthentication = 0x00300000,
        /// <summary>
        /// The database None Protection: Files have no special protections in place and are
        /// always accessible.
        /// Note that implemenations may ignore this value or return an error depending on device.
        /// </summary>
        ProtectionNone = 0x00400000,
    }
}
