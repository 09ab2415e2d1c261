using System.Collections.Generic;

namespace AppName
{
    /// <summary>
    /// A member's social circle: friends and gallery pictures, from the page's sample data or the default set.
    /// </summary>
    public class SocialViewModel
    {
        public SocialViewModel(string fileName)
        {
            Related = SampleData.Load<SocialRelated>(fileName ?? "SocialViewModel");
        }

        public SocialRelated Related { get; }
    }

    public class SocialRelated
    {
        public List<Friend> Friends { get; set; }
        public List<string> Images { get; set; }
    }

    public class Friend
    {
        public string Name { get; set; }
        public string Avatar { get; set; }
    }
}
