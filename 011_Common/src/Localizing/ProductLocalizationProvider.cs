using System.Globalization;
using System.IO;
using System.Linq;

namespace Common.Localizing
{
    /// <summary>
    /// The language that the product is installed in: that of the product's satellite resource assembly in a
    /// culture's folder of the installation (e.g. "ru-RU\Security.resources.dll"), or English (en-US) without one.
    /// </summary>
    public sealed class ProductLocalizationProvider
    {
        private const string DefaultCultureName = "en-US";

        private readonly string _installationPath;

        public ProductLocalizationProvider(string installationPath)
        {
            _installationPath = installationPath;
        }

        public CultureInfo CreateCultureInfo()
        {
            string satelliteAssemblyName = typeof(ProductLocalizationProvider).Assembly.GetName().Name + ".resources.dll";
            CultureInfo installedCulture = CultureInfo.GetCultures(CultureTypes.AllCultures)
                .Where(culture => !string.IsNullOrEmpty(culture.Name))
                .FirstOrDefault(culture => File.Exists(Path.Combine(Path.Combine(_installationPath, culture.Name), satelliteAssemblyName)));

            return installedCulture ?? CultureInfo.GetCultureInfo(DefaultCultureName);
        }
    }
}
