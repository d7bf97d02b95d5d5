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
        /// A module that is not installed or a server that does not answer maps to FatalError; a
        /// database connection, scanning or licence error maps to Error. Any other value throws, so
        /// extend this switch when the enum grows.
        /// </summary>
        public static ErrorTypeSeverity Convert(DlpModuleErrorType errorType)
        {
            switch (errorType)
            {
                case DlpModuleErrorType.DatabaseConnection:
                case DlpModuleErrorType.Scanning:
                case DlpModuleErrorType.License:
                    return ErrorTypeSeverity.Error;
                case DlpModuleErrorType.NotInstalled:
                case DlpModuleErrorType.ServerUnavailable:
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
