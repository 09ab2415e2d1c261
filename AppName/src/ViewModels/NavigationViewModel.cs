using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace AppName
{
    /// <summary>
    /// The items (and, for the description list, the category) of a navigation list or dashboard,
    /// read from the sample data named after the page.
    /// </summary>
    public class NavigationViewModel : ObservableObject
    {
        object selectedItem;

        public NavigationViewModel(string xamlFileName) => SampleFill.Into(this, xamlFileName);

        public List<NavigationItem> Items { get; set; }

        public NavigationItem Category { get; set; }

        public object SelectedItem
        {
            get => selectedItem;
            set => Set(ref selectedItem, value);
        }
    }

    public class NavigationItem
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Icon { get; set; }
        [JsonConverter(typeof(HexColorConverter))]
        public Color BackgroundColor { get; set; }
        public string BackgroundImage { get; set; }
        public int ItemCount { get; set; }
        public bool IsNotification { get; set; }
    }

    static class SampleFill
    {
        // Sets the target's properties from the page's sample data.
        public static void Into(object target, string xamlFileName) =>
            JsonSerializer.CreateDefault().Populate(SampleData.Load<JObject>(xamlFileName).CreateReader(), target);
    }

    class HexColorConverter : JsonConverter<Color>
    {
        public override Color ReadJson(JsonReader reader, Type objectType, Color existingValue, bool hasExistingValue, JsonSerializer serializer) =>
            Color.FromHex((string)reader.Value);

        public override void WriteJson(JsonWriter writer, Color value, JsonSerializer serializer) => throw new NotSupportedException();
    }
}
