using System.Threading.Tasks;

namespace AppName.Core.ViewModels
{
    /// <summary>
    /// Behind CheckDifferentScreenPage, which asks it to check the screen each time it appears.
    /// </summary>
    public class CheckDifferentScreenViewModel
    {
        public Task CheckScreenHydrated() => Task.CompletedTask;
    }
}
