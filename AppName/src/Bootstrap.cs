/*
 * Bootstrap.Instance lazily creates and reuses a single Bootstrap, whose Setup registers download
 * types in MvvmLight's default container.
 */
using AppName.ViewModels.Download;
using GalaSoft.MvvmLight.Ioc;

namespace AppName
{
    public class Bootstrap
    {
        private static Bootstrap instance;

        public static Bootstrap Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Bootstrap();
                }
                return instance;
            }
        }

        /// <summary>
        /// Run this before resolving IDownloadService or DownloadViewModel from SimpleIoc.Default,
        /// as resolving them relies on these registrations.
        /// </summary>
        public void Setup()
        {
            SimpleIoc.Default.Register<IDownloadService, DownloadService>();
            SimpleIoc.Default.Register<DownloadViewModel>();
        }
    }
}
