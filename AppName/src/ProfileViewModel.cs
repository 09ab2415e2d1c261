/*
 * Reads the profile page's sample data once, at construction, into three read-only strings.
 */
using System.Collections.Generic;

namespace AppName
{
    /// <summary>
    /// The person that ProfilePage shows, read from SampleData/ProfilePage.json.
    /// </summary>
    public class ProfileViewModel
    {
        public ProfileViewModel()
        {
            var profile = SampleData.Load<Dictionary<string, string>>("ProfilePage.xaml");
            // Indexing throws KeyNotFoundException if the JSON lacks Image, Name or Description.
            Image = profile[nameof(Image)];
            Name = profile[nameof(Name)];
            Description = profile[nameof(Description)];
        }

        public string Image { get; }

        public string Name { get; }

        public string Description { get; }
    }
}
