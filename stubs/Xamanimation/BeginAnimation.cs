// Stand-in for Xamanimation's BeginAnimation: a trigger action that starts an animation or storyboard.
using Xamarin.Forms;

namespace Xamanimation
{
    public class BeginAnimation : TriggerAction<VisualElement>
    {
        public AnimationBase Animation { get; set; }

        protected override void Invoke(VisualElement sender)
        {
            _ = Animation?.Begin();
        }
    }
}
