/*
 * Drives one file download through IDownloadService and exposes bool flags that show or hide
 * buttons and labels for the running, finished and cancelled views. StartDownloadAsync stores a
 * new CancellationTokenSource in _cts and hands its token, plus a Progress callback into
 * ReportProgress, to the service. StopDownloadAsync cancels the source that Start stored, which
 * surfaces as OperationCanceledException inside Start. ReportProgress moves the bar and switches
 * to the finished view once the value reaches 100. The address comes from the static _strUrl,
 * which every instance shares.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using AppName;

using static AppName.ViewModels.FileListViewModel;

namespace AppName.ViewModels.Download
{
    public class DownloadViewModel : ViewModelBase
    {
        #region PROPRIETES

        double _progressValue;

        bool _showBtnReturn;
        bool _showBtnDl;
        bool _ShowFinieshDownloadLbl;
        bool _ShowCancelDownloadLbl;
        bool _btnStopDownloadShow;

        public bool ShowBtnReturn { get { return _showBtnReturn; } set { Set(ref _showBtnReturn, value); } }

        public bool ShowFinieshDownloadLbl
        {
            get { return _ShowFinieshDownloadLbl; }
            set { Set(ref _ShowFinieshDownloadLbl, value); }
        }
        public bool ShowCancelDownloadLbl
        {
            get { return _ShowCancelDownloadLbl; }
            set { Set(ref _ShowCancelDownloadLbl, value); }
        }
        public bool btnStopDownloadShow
        {
            get { return _btnStopDownloadShow; }
            set { Set(ref _btnStopDownloadShow, value); }
        }

        public bool ShowBtnDl { get { return _showBtnDl; } set { Set(ref _showBtnDl, value); } }


        public double ProgressValue
        {
            get { return _progressValue; }
            set { Set(ref _progressValue, value); }
        }

        CancellationTokenSource _cts;

        bool _isDownloading;

        public bool IsDownloading
        {
            get { return _isDownloading; }
            set { Set(ref _isDownloading, value); }
        }

        /// <summary>
        /// Static, so one value is shared by every DownloadViewModel; it must be set before
        /// StartDownloadAsync reads it.
        /// </summary>
        public static string _strUrl { get; set; }
        #endregion

        #region COMMANDS

        public ICommand StartDownloadCommand { get; }
        public ICommand StopDownloadCommand { get; }

        #endregion

        readonly IDownloadService _downloadService;

        public DownloadViewModel(IDownloadService downloadService)
        {
            _downloadService = downloadService;


            StartDownloadCommand = new RelayCommand(async () =>
                await StartDownloadAsync());

            StopDownloadCommand = new RelayCommand(async () =>
                await StopDownloadAsync());
        }

        

        public async Task StartDownloadAsync()
        {
            // The Progress<T> constructor captures our UI context,
            //  so the lambda will be run on the UI thread.
            var progress = new Progress<double>(ReportProgress);

            // A fresh source for each download, so a cancel from an earlier run doesn't stop this
            // one at once.
            _cts = new CancellationTokenSource();
            try
            {
                IsDownloading = true;
                ShowBtnDl = false;

                // Read once here, so changing _strUrl mid-download doesn't affect the running
                // transfer.
                var url = _strUrl;

                // Start
                btnStopDownloadShow = true;
                ShowCancelDownloadLbl = false;
                ShowFinieshDownloadLbl = false;
                ShowBtnReturn = false;

                // When the service honours the token, a stop request ends this await with
                // OperationCanceledException.
                await _downloadService.DownloadFileAsync(url, progress, _cts.Token);
            }
            catch (OperationCanceledException)
            {
                // StopDownloadAsync has usually set the cancelled view already; this branch hides
                // the download button and shows the return button.
                IsDownloading = false;
                ShowBtnDl = false;
                ShowBtnReturn = true;
                // Cancel on a source that is already cancelled does nothing more, so this is a
                // no-op after a stop request; the source is then replaced.
                _cts.Cancel();
                _cts = new CancellationTokenSource();
            }
            catch (Exception)
            {
                // Any other failure, such as a network error or a bad address, shows the
                // stopped view that a cancel shows.
                ShowBtnReturn = true;
                ShowCancelDownloadLbl = true;
                btnStopDownloadShow = false;
            }
            finally
            {
                // Runs on success, cancel and other failures alike.
                IsDownloading = false;
            }
        }

        public async Task StopDownloadAsync()
        {
            try
            {
                // The flags switch to the cancelled view before the token fires, so the user sees
                // the stop at once.
                IsDownloading = false;
                ShowBtnDl = false;
                ShowBtnReturn = true;
                ShowFinieshDownloadLbl = false;
                ShowCancelDownloadLbl = true;
                btnStopDownloadShow = false;
                // Signals the token that StartDownloadAsync passed to DownloadFileAsync; the
                // replacement on the next line leaves _cts ready for later use.
                _cts.Cancel();
                _cts = new CancellationTokenSource();
            }
            catch (OperationCanceledException)
            {
                IsDownloading = false;
                ShowFinieshDownloadLbl = false;
                ShowCancelDownloadLbl = true;
                btnStopDownloadShow = false;
            }
            finally
            {
                IsDownloading = false;
                ShowFinieshDownloadLbl = false;
                ShowCancelDownloadLbl = true;
                btnStopDownloadShow = false;
            }
        }

        internal void ReportProgress(double value)
        {
            ProgressValue = value;
            // Example: a report of 100 (or more) switches to the finished view and hides the stop
            // button; 99.9 only moves the bar. Start's finally then clears IsDownloading once the
            // service returns.
            if (ProgressValue >= 100)
            {
                ShowBtnReturn = true;
                ShowBtnDl = false;
                ShowFinieshDownloadLbl = true;
                ShowCancelDownloadLbl = false;
                btnStopDownloadShow = false;
            }
        }
    }

}
