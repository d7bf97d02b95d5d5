namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.View
{
    #pragma warning disable 1591

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    public partial class DlpOpenIncidentsByCategoryStatisticsView : global::System.Windows.Controls.UserControl, global::System.Windows.Markup.IComponentConnector {

        #line 49 "..\..\..\Controls\DlpDashboard\View\DlpOpenIncidentsByCategoryStatisticsView.xaml"
        internal System.Windows.Controls.ItemsControl _categoryNames;

        #line default
        #line hidden


        #line 83 "..\..\..\Controls\DlpDashboard\View\DlpOpenIncidentsByCategoryStatisticsView.xaml"
        internal System.Windows.FrameworkElement _exactCanvasHeightCalculator;

        #line default
        #line hidden


        #line 149 "..\..\..\Controls\DlpDashboard\View\DlpOpenIncidentsByCategoryStatisticsView.xaml"
        internal System.Windows.Controls.TextBlock _newItemsLegend;

        #line default
        #line hidden

        private bool _contentLoaded;

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Enterprise.Ui.Mmc.Presentation;component/controls/dlpdashboard/view/dlpop" +
                    "enincidentsbycategorystatisticsview.xaml", System.UriKind.Relative);

            #line 1 "..\..\..\Controls\DlpDashboard\View\DlpOpenIncidentsByCategoryStatisticsView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);

            #line default
            #line hidden
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void global::System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
                case 1:
                    this._categoryNames = ((System.Windows.Controls.ItemsControl)(target));
                    return;
                case 2:
                    this._exactCanvasHeightCalculator = ((System.Windows.FrameworkElement)(target));
                    return;
                case 3:
                    this._newItemsLegend = ((System.Windows.Controls.TextBlock)(target));
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
