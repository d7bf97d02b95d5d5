namespace Enterprise.Pelnelix.Interfaces.Licensing
{
    /// <summary>
    /// Provides API to allows store and retrieve generic activation data.
    /// </summary>
    public interface ILicensingDataStorage
    {
        /// <summary>
        /// Loads data from storage.
        /// </summary>
        /// <returns>Data from storage. If data not found then should be returned <b>null</b>.</returns>
        byte[] Load();

        /// <summary>
        /// Saves data to storage.
        /// <param name="data">Data to store data.</param>
        /// </summary>
        void Save(byte[] data);
    }
}
