using System;
using System.Globalization;
using System.Windows.Data;
using Enterprise.Common;
using Enterprise.Configuration.Subsets.Dlp.Dashboard;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.Services
{
    public sealed class ErrorTypeToSeverityConverter : IValueConverter
    {
        /// <summary>
        /// MaintenanceError maps to Warning, three errors map to Error, and
        /// UnsupportedAsFalsePositiveError maps to FatalError. Any other value throws, so extend
        /// this switch when the enum grows.
        /// </summary>
        public static ErrorTypeSeverity Convert(DlpModuleErrorType errorType)
        {
            switch (errorType)
            {
                case DlpModuleErrorType.MaintenanceError:
                    return ErrorTypeSeverity.Warning;
                case DlpModuleErrorType.EngineError:
                case DlpModuleErrorType.PackageKeysError:
                case DlpModuleErrorType.PolicyCatalogError:
                    return ErrorTypeSeverity.Error;
                case DlpModuleErrorType.UnsupportedAsFalsePositiveError:
                    return ErrorTypeSeverity.FatalError;
                default:
                    throw new InvalidEnumValueException(errorType);
            }
        }

        #region IValueConverter Members

        public object Convert(object value, [NullIsOk] Type targetType, [NullIsOk] object parameter,
                              [NullIsOk] CultureInfo culture)
        {
            // The unboxing cast throws on null or on any value that is not a DlpModuleErrorType.
            return Convert((DlpModuleErrorType) value);
        }

        public object ConvertBack(object value, [NullIsOk] Type targetType, [NullIsOk] object parameter,
                                  [NullIsOk] CultureInfo culture)
        {
            // This converter is one-way only.
            throw new NotSupportedException();
        }

        #endregion
    }
}
