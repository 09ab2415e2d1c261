using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace AppName
{
    /// <summary>
    /// The commands of a walkthrough's steps: the step button moves on, skip or close ends it.
    /// </summary>
    public class WalkthroughViewModel
    {
        public WalkthroughViewModel(Func<Task> close, Func<Task> moveNext)
        {
            CloseCommand = new Command(async () => await close());
            MoveNextCommand = new Command(async () => await moveNext());
        }

        public ICommand CloseCommand { get; }

        public ICommand MoveNextCommand { get; }
    }
}
