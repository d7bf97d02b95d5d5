namespace Enterprise.Pelnelix.Interfaces.ZufLight
{
    /// <summary>
    /// Component does not fail normally itself. Failure can happen
    /// in a different module, but reported within component.
    /// </summary>
    public enum FailedComponentId
    {       
        /// <summary>
        /// Whole product failed
        /// </summary>
        Product = 0,

        /// <summary>
        /// Failed module is antivirus
        /// </summary>
        Antivirus = 1,

        /// <summary>
        /// Failed module is antispam scanner
        /// </summary>
        AntispamScanner = 2,

        /// <summary>
        /// Failed module is antispam bases compiler
        /// </summary>
        AntispamBasesCompiler = 3,

        /// <summary>
        /// Failed event is antiphishing module failure
        /// </summary>
        Antiphishing = 4,

        /// <summary>
        /// Failed module is updater
        /// </summary>
        Updater = 7,

        /// <summary>
        /// Failed module is Licensing
        /// </summary>
        Licensing = 8,

        /// <summary>
        /// Failed module is MailboxScanner
        /// </summary>
        MailboxScanner = 100
    }
}
