using System;
using System.Windows;
using Enterprise.Common.Archiving;
using Environment = System.Environment;
using Enterprise.InfoCollector.Services;

namespace Enterprise.InfoCollector
{
    public static class InfoCollectorProgram
    {
        /// <summary>
        /// Returns the controller's ExecutionResult as the exit code, or 1 on any exception that
        /// escapes.
        /// </summary>
        public static int Run(string[] arguments, string defaultArchiveFileNamePrefix,
            Func<IArchiveFactory, InfoCollectorSettings, InfoCollectorLogger, ITaskGroupsFactory> taskGroupFactoryCreator)
        {
            // Starts as true so that a failure while parsing settings is reported on the console
            // rather than in a message box.
            var isSilentMode = true;
            try
            {
                var settings = new InfoCollectorSettings(arguments, defaultArchiveFileNamePrefix);
                isSilentMode = settings.IsSilentMode;

                using (var logger = new InfoCollectorLogger(settings.InfoCollectorLogPath))
                {
                    var archiveFactory = new ZipArchiveFactory();
                    var taskGroupsFactory = taskGroupFactoryCreator(archiveFactory, settings, logger);

                    ApplicationControllerBase newController;
                    if (!settings.IsSilentMode)
                        newController = CreateInteractiveModeApplicationController(taskGroupsFactory, settings, logger);
                    else
                        newController = new SilentModeApplicationController(taskGroupsFactory, settings, logger);

                    // The controller is disposed before the logger, which is still needed while
                    // the worker is torn down.
                    using (var controller = newController)
                        return (int)controller.Execute();
                }
            }
            catch (Exception ex)
            {
                HandleException(ex, isSilentMode);
                return 1;
            }
        }

        /// <summary>
        /// Kept out of Run, so that a silent run never loads the types of the WPF window: a runtime
        /// without WPF, such as Mono, fails on them as soon as it compiles the method that creates it.
        /// </summary>
        private static ApplicationControllerBase CreateInteractiveModeApplicationController(ITaskGroupsFactory taskGroupsFactory,
            InfoCollectorSettings settings, InfoCollectorLogger logger)
        {
            return new InteractiveModeApplicationController(taskGroupsFactory, settings, logger);
        }

        private static void HandleException(Exception exception, bool isSilentMode)
        {
            var message = "Critical exception occured. Program will be closed." + Environment.NewLine + exception.Message;
            if (isSilentMode)
                Console.Error.WriteLine(message);
            else
                ShowErrorMessage(message);
        }

        /// <summary>
        /// Kept out of HandleException for the same reason as CreateInteractiveModeApplicationController:
        /// a silent run must not load WPF to report its error.
        /// </summary>
        private static void ShowErrorMessage(string message)
        {
            MessageBox.Show(message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
