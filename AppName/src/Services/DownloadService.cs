/*
 * Streams a file from an address into a folder read from secure storage, or into the app data
 * folder when nothing is stored there, naming it after the address's last segment. It reads the
 * headers first, then copies in 80 KB chunks and reports a percentage whenever the length is
 * known.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace AppName.ViewModels.Download
{
    public interface IDownloadService
    {
        Task DownloadFileAsync(string url, IProgress<double> progress, CancellationToken token);
    }

    /// <summary>
    /// Saves the file named by the last part of the address in the folder stored under "strPath",
    /// reporting 0 to 100 percent as it arrives.
    /// </summary>
    public class DownloadService : IDownloadService
    {
        public async Task DownloadFileAsync(string url, IProgress<double> progress, CancellationToken token)
        {
            var folder = await SecureStorage.GetAsync("strPath") ?? FileSystem.AppDataDirectory;
            var path = Path.Combine(folder, Path.GetFileName(url));
            using (var client = new HttpClient())
            using (var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, token))
            {
                // A failing status throws here, before File.Create, so no file is made.
                response.EnsureSuccessStatusCode();
                // -1 marks a missing Content-Length; with 163840 total, 40960 received reports 25.
                var total = response.Content.Headers.ContentLength ?? -1L;
                using (var input = await response.Content.ReadAsStreamAsync())
                using (var output = File.Create(path))
                {
                    var buffer = new byte[81920];
                    long received = 0;
                    int read;
                    while ((read = await input.ReadAsync(buffer, 0, buffer.Length, token)) > 0)
                    {
                        await output.WriteAsync(buffer, 0, read, token);
                        received += read;
                        if (total > 0)
                            progress.Report(received * 100.0 / total);
                    }
                }
                // An unknown length gets a single report of 100 once the copy ends.
                if (total <= 0)
                    progress.Report(100);
            }
        }
    }
}
