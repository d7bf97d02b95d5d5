using Enterprise.Common.Aop;
using Enterprise.Common.Logging;
using Enterprise.Notifications;
using Enterprise.Notifications.Transformation;

namespace Common.Notifications
{
    /// <summary>
    /// <see cref="INotifier"/> that writes to the product log.
    /// </summary>
    public sealed class ProductLogNotifier : INotifier
    {
        /// <summary>
        /// Product logger.
        /// </summary>
        private readonly ISupportInformationLogger _logger;

        /// <summary>
        /// Template for the log info.
        /// </summary>
        private readonly string _productLogTemplate;

        /// <summary>
        /// Template transformer.
        /// </summary>
        private readonly ITemplateTransformer _templateTransformer;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductLogNotifier"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="templateTransformer">The template transformer.</param>
        /// <param name="productLogTemplate">The product log template.</param>
        public ProductLogNotifier(ISupportInformationLogger logger, ITemplateTransformer templateTransformer,
                                  [NotEmpty] string productLogTemplate)
        {
            // The template is checked for emptiness by the NotEmpty aspect on the parameter; the
            // other arguments are stored unchecked.
            _templateTransformer = templateTransformer;
            _logger = logger;
            _productLogTemplate = productLogTemplate;
        }

        /// <summary>
        /// Notifies using the specified value provider.
        /// </summary>
        /// <param name="valueProvider">The value provider.</param>
        public void Notify(IEntityValueProvider valueProvider)
        {
            // The template is filled from the provider on every call, so the logged text reflects
            // the values at notify time rather than at construction.
            _logger.Log(_templateTransformer.Transform(_productLogTemplate, valueProvider));
        }
    }
}
