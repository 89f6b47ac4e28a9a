/*
 * Backs the dialog shown when the configuration cannot be read. It shows the exception text and,
 * only for a writable configuration, offers a repair that overwrites the file with the defaults
 * and reads it back.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels
{
    /// <summary>
    /// Offers to reset a configuration that cannot be read to the defaults.
    /// </summary>
    public class ApplicationLoadErrorViewModel : ViewModelBase
    {
        private bool? _dialogResult;

        public ApplicationLoadErrorViewModel(ServerConfiguration configuration, Exception exception)
        {
            // A null exception gives a null report instead of throwing.
            ErrorReport = exception?.ToString();
            RepairCommand = new RelayCommand(
                () =>
                {
                    configuration.Load(true);
                    // Reached only if Load returns; if saving or reading throws, the exception
                    // propagates and the dialog result stays unset.
                    DialogResult = true;
                },
                () => !configuration.IsReadOnly);
        }

        public string ErrorReport { get; }

        public RelayCommand RepairCommand { get; }

        public bool? DialogResult
        {
            get { return _dialogResult; }
            set { Set(ref _dialogResult, value); }
        }
    }
}
