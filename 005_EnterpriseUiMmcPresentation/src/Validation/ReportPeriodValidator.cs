using System;
using System.Runtime.Serialization;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.Common.Bootstrapping.Logging;

namespace Enterprise.Ui.Mmc.Presentation.Validation
{
    /// <summary>
    /// Validator for <see cref="ReportPeriodValidator.ReportPeriod"/>.
    /// </summary>
    public sealed class ReportPeriodValidator : IValidator<ReportPeriodValidator.ReportPeriod>
    {
        /// <summary>
        /// Value object for report period.
        /// </summary>
        [DataContract]
        public sealed class ReportPeriod
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="ReportPeriod"/> class.
            /// </summary>
            /// <param name="fromDate">
            /// Report start time.
            /// </param>
            /// <param name="toDate">
            /// Report end time.
            /// </param>
            public ReportPeriod(DateTime fromDate, DateTime toDate)
            {
                // The pair is immutable once built, so a period cannot change between construction
                // and validation.
                _fromDate = fromDate;
                _toDate = toDate;
            }

            /// <summary>
            /// Start time of report.
            /// </summary>
            public DateTime FromDate
            {
                get
                {
                    return _fromDate;
                }
            }

            /// <summary>
            /// End time of report.
            /// </summary>
            public DateTime ToDate
            {
                get
                {
                    return _toDate;
                }
            }

            [DataMember]
            private readonly DateTime _fromDate;
            [DataMember]
            private readonly DateTime _toDate;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportPeriodValidator"/> class.
        /// </summary>
        /// <param name="resourceProvider">
        /// Provides localized strings for validation error messages.
        /// </param>
        [EventLogAspect]
        public ReportPeriodValidator(IResourceProvider resourceProvider)
        {
            _resourceProvider = resourceProvider;
        }

        /// <summary>
        /// Validates the properties of the specified <see cref="ReportPeriod"/> object.
        /// </summary>
        /// <remarks>
        /// The method is thread-safe.
        /// </remarks>
        /// <param name="reportPeriod">
        /// Report period to be validated.
        /// </param>
        /// <returns>
        /// A validation result that contains errors (if any) detected during validation.
        /// </returns>
        [EventLogAspect]
        public ValidationResult Validate(ReportPeriod reportPeriod)
        {
            // Equal dates are valid, so a period that starts and ends at the same moment passes;
            // only a start strictly after the end fails. DateTime comparison uses ticks alone and
            // ignores Kind, so both dates should share the same kind.
            var isValid = reportPeriod.FromDate <= reportPeriod.ToDate;

            // A failing period yields exactly one error, the incorrect-period message.
            return isValid
              ? ValidationResult.Valid
              : new ValidationResult(
                  _resourceProvider.GetString_Reports_Incorrect_Period());
        }

        private readonly IResourceProvider _resourceProvider;
    }
}
