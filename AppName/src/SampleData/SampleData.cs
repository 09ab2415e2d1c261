using System.IO;
using System.Reflection;
using Newtonsoft.Json;

namespace AppName
{
    /// <summary>
    /// The sample screens' data, shipped as embedded JSON named after the page that shows it
    /// ("ArticlesListPage.xaml" reads SampleData/ArticlesListPage.json).
    /// </summary>
    public static class SampleData
    {
        public static T Load<T>(string pageFileName)
        {
            var name = "AppName.SampleData." + Path.GetFileNameWithoutExtension(pageFileName) + ".json";
            using (var stream = typeof(SampleData).GetTypeInfo().Assembly.GetManifestResourceStream(name))
            using (var reader = new StreamReader(stream))
                return JsonConvert.DeserializeObject<T>(reader.ReadToEnd());
        }
    }
}
