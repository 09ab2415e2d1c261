namespace AppName.ViewModels
{
    /// <summary>
    /// The downloaded files of a class.
    /// </summary>
    public class FileListViewModel
    {
    }
}
