using System.Collections.Generic;

namespace AppName
{
    /// <summary>
    /// The title and the actions that CustomActionSheet offers, read from SampleData/CustomActionSheet.json.
    /// </summary>
    public class CustomActionSheetViewModel
    {
        public string Title { get; set; }

        public List<CustomActionSheetAction> Actions { get; set; }
    }

    public class CustomActionSheetAction
    {
        public string Icon { get; set; }

        public string Label { get; set; }
    }
}
