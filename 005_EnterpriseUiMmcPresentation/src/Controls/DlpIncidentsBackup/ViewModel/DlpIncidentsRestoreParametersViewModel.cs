/*
 * Backs a restore page where the user picks a backup archive path and a date range, plus a flag
 * for restoring everything. Every property reads and writes straight through to the shared restore
 * context, so the view model holds no copy of these values. Setters return early on an unchanged
 * value and otherwise raise a change notification for that property. File path and end date each
 * get a validator, and the browse command feeds the chosen path back through the same setter.
 */
using System;
using System.Windows.Input;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services;
using Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.ViewModel
{
    public sealed class DlpIncidentsRestoreParametersViewModel : PageViewModel
    {
        /// <summary>
        /// Holds the actual restore settings; other code holding this context sees edits made here.
        /// </summary>
        private readonly DlpIncidentsRestoreContext _context;
        private readonly IFilePathRequester _fileOpenPathRequester;
        private readonly IResourceProvider _resourceProvider;

        public DlpIncidentsRestoreParametersViewModel(DlpIncidentsRestoreContext context, IFilePathRequester fileOpenPathRequester, IResourceProvider resourceProvider)
        {
            _context = context;
            _fileOpenPathRequester = fileOpenPathRequester;
            _resourceProvider = resourceProvider;

            AskArchiveFilePathCommand = new CommandSkeleton(AskArchiveFilePath);

            // Registration ties each property to the method that returns its error text or
            // ValidationSucceeded.
            AddValidatedProperty(() => FilePath, ValidateFilePath);
            AddValidatedProperty(() => To, ValidateToDate);
        }

        public Boolean RestoreEverything
        {
            get
            {
                return _context.RestoreEverything;
            }
            set
            {
                // Skips the write and the PropertyChanged event when the flag already has this
                // value.
                if (_context.RestoreEverything == value)
                {
                    return;
                }

                _context.RestoreEverything = value;
                InvokePropertyChanged(() => RestoreEverything);
            }
        }

        private String ValidateToDate()
        {
            // The comparison is strict, so equal dates pass; From one day after To fails and
            // returns the localized range error.
            if (From > To)
            {
                return _resourceProvider.GetString_DlpIncidentsBackup_FromDataShouldBeBeforeToDate();
            }

            return ValidationSucceeded;
        }

        private String ValidateFilePath()
        {
            // A null, empty or whitespace-only path all count as not specified.
            if (FilePath.IsNullOrWhiteSpace())
            {
                return _resourceProvider.GetString_DlpIncidentsBackup_ArchiveFilePathNotSpecified();
            }

            return ValidationSucceeded;
        }

        #region File Path Property

        public String FilePath
        {
            get
            {
                return _context.BackupFilePath;
            }
            set
            {
                // String.Equals on two strings compares ordinally, so a path differing only in
                // letter case counts as a change.
                if (String.Equals(_context.BackupFilePath, value))
                {
                    return;
                }

                _context.BackupFilePath = value;
                InvokePropertyChanged(() => FilePath);
            }
        }

        #endregion

        #region From Property

        public DateTime From
        {
            get
            {
                return _context.From;
            }
            set
            {
                if (_context.From == value)
                {
                    return;
                }

                _context.From = value;
                InvokePropertyChanged(() => From);
            }
        }

        #endregion

        #region To Property

        public DateTime To
        {
            get
            {
                return _context.To;
            }
            set
            {
                if (_context.To == value)
                {
                    return;
                }

                _context.To = value;
                InvokePropertyChanged(() => To);
            }
        }

        #endregion

        #region AskArchiveFilePath Command

        public ICommand AskArchiveFilePathCommand { get; private set; }

        private void AskArchiveFilePath()
        {
            // Starts from an empty initial path, and the callback assigns through the FilePath
            // setter, so the context update and notification happen as if the user typed the path.
            _fileOpenPathRequester.RequestFilePath(String.Empty, _resourceProvider.GetString_DlpIncidentsBackup_ArchiveFileFilter(), (filePath) => FilePath = filePath);
        }

        #endregion
    }
}
