// Stand-in for Xamanimation's animations: each runs through Xamarin.Forms' own view animations.
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamanimation
{
    public class FadeInAnimation : AnimationBase
    {
        protected override Task BeginAnimation() => Target.FadeTo(1, Length);
    }

    public class FadeToAnimation : AnimationBase
    {
        public double Opacity { get; set; }

        protected override Task BeginAnimation() => Target.FadeTo(Opacity, Length);
    }

    public class ScaleToAnimation : AnimationBase
    {
        public double Scale { get; set; }

        protected override Task BeginAnimation() => Target.ScaleTo(Scale, Length);
    }

    public class RotateToAnimation : AnimationBase
    {
        public double Rotation { get; set; }

        protected override Task BeginAnimation() => Target.RotateTo(Rotation, Length);
    }

    public class TranslateToAnimation : AnimationBase
    {
        public double TranslateY { get; set; }

        protected override Task BeginAnimation() => Target.TranslateTo(Target.TranslationX, TranslateY, Length);
    }

    // Turns the target in around its vertical axis, from edge-on to facing the user, while it becomes opaque.
    public class TurnstileInAnimation : AnimationBase
    {
        protected override Task BeginAnimation()
        {
            Target.RotationY = 90;
            return Task.WhenAll(Target.RotateYTo(0, Length), Target.FadeTo(1, Length));
        }
    }
}
