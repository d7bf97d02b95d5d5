/*
 * Lets HTML text be bound to a WebBrowser through the DocumentSource attached property; each
 * change of the value makes the browser render that string.
 */
using System.Windows;
using System.Windows.Controls;
using PostSharp.Aspects.Advices;

namespace Enterprise.Ui.Mmc.Presentation.AttachedBehaviour.AttachedProperties
{
    public static class WebBrowserBehaviour
    {
        /// <summary>
        /// The metadata registers only a change callback, so the default is null and setting the
        /// value again to an equal string does not navigate.
        /// </summary>
        public static readonly DependencyProperty DocumentSourceProperty = DependencyProperty.RegisterAttached("DocumentSource",
            typeof(string), typeof(WebBrowserBehaviour), new FrameworkPropertyMetadata(OnDocumentSourceChanged));

        [MethodExecutionAdvice(typeof(EnterpriseMethodExecutionDebugging))]
        public static string GetDocumentSource(DependencyObject obj)
        {
            return (string)obj.GetValue(DocumentSourceProperty);
        }

        [MethodExecutionAdvice(typeof(EnterpriseMethodExecutionDebugging))]
        public static void SetDocumentSource(DependencyObject obj, string value)
        {
            obj.SetValue(DocumentSourceProperty, value);
        }

        private static void OnDocumentSourceChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var browser = dependencyObject as WebBrowser;

            var htmlText = (string)args.NewValue;
            // A null or empty value shows a blank document instead, for example after a binding
            // source clears its text.
            browser.NavigateToString(string.IsNullOrEmpty(htmlText) ? "<html></html>" : htmlText);
        }
    }
}
