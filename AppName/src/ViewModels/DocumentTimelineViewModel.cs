using System.Collections.Generic;

namespace AppName
{
    /// <summary>
    /// The events of a document's life, each from its author's side (IsInbound) or the other.
    /// </summary>
    public class DocumentTimelineViewModel
    {
        public List<DocumentTimelineEvent> DocumentTimelineList { get; } = SampleData.Load<List<DocumentTimelineEvent>>("DocumentTimelinePage.xaml");
    }

    public class DocumentTimelineEvent
    {
        public bool IsInbound { get; set; }
        public string Author { get; set; }
        public string When { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }
    }
}
