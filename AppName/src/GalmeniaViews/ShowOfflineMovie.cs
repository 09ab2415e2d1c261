using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using AppName.Core;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AppName.GalmeniaViews
{
    /// <summary>
    /// Plays a downloaded recording: the file is kept encrypted (AES-256-CBC, key = SHA-256 of the
    /// password, the 16-byte IV first) and decrypted into the cache folder to be played there.
    /// </summary>
    public class ShowOfflineMovie : ContentPage
    {
        public ShowOfflineMovie(string filePath, string encryptPassword)
        {
            Title = Uri.UnescapeDataString(Path.GetFileNameWithoutExtension(filePath));
            Resources = new VideoPlayerResources();
            var moviePath = Path.Combine(FileSystem.CacheDirectory, Path.GetFileName(filePath));
            using (var aes = Aes.Create())
            using (var input = File.OpenRead(filePath))
            {
                var iv = new byte[16];
                input.Read(iv, 0, iv.Length);
                using (var sha = SHA256.Create())
                    aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(encryptPassword));
                aes.IV = iv;
                using (var crypto = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var output = File.Create(moviePath))
                    crypto.CopyTo(output);
            }
            Content = new VideoPlayer { AutoPlay = true, Source = moviePath };
        }
    }
}
