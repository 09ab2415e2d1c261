/*
 * Downloads text from a URL, saves it as archivo.json in the app data directory, and returns the
 * same text.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Essentials;


namespace XMediaLocal
{
    public class Descargar
    {
       public async Task<string> DescargarCont(string archivo)
        {
            WebClient contenido = new WebClient();
            string descargar = await contenido.DownloadStringTaskAsync(archivo);
            var filePath = Path.Combine(FileSystem.AppDataDirectory, "archivo.json");
            // Each call overwrites the saved copy; a failed download throws before anything is
            // written.
            File.WriteAllText(filePath, descargar);
            return descargar;
        }

    }
}
