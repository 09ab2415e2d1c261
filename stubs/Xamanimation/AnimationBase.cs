// Stand-in for Xamanimation's AnimationBase: an animation of one target that can be started.
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamanimation
{
    public abstract class AnimationBase
    {
        public VisualElement Target { get; set; }

        // Milliseconds, written as text as the pages give it.
        public string Duration { get; set; } = "250";

        protected uint Length => uint.Parse(Duration, CultureInfo.InvariantCulture);

        public Task Begin() => BeginAnimation();

        protected abstract Task BeginAnimation();
    }
}
