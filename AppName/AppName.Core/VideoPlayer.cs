/*
 * Keeps a video player's state in bindable properties and changes it through commands, and opens
 * such a player full screen from a button. Property callbacks tie the pieces together: setting
 * Source starts or stops play from AutoPlay, and a change of Message or of either template picks
 * the ControlTemplate again. FullScreenVideoBehavior builds a fresh player and page on each click,
 * pushes the page modally and pops it once the player's IsFullScreen turns false, which
 * ToggleFullScreenCommand can do.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace AppName.Core
{
	// Holds a video source and its play state for the skin template; drawing the frames is a
	// renderer's. While Message holds an error the error template is shown instead of the skin.
	public class VideoPlayer : TemplatedView
	{
		/// <summary>
		/// IsPlaying follows AutoPlay at the moment Source is set; AutoPlay has no callback, so it
		/// has to be set before Source to count, as the full-screen behaviour's initializer does.
		/// Setting Source to null stops play.
		/// </summary>
		public static readonly BindableProperty SourceProperty = BindableProperties.Create<VideoPlayer, string>(nameof(Source), null, p => p.IsPlaying = p.AutoPlay && p.Source != null);
		/// <summary>
		/// Both templates and Message rerun ShowTemplate, so ControlTemplate is right whichever of
		/// them is set last.
		/// </summary>
		public static readonly BindableProperty SkinTemplateProperty = BindableProperties.Create<VideoPlayer, ControlTemplate>(nameof(SkinTemplate), null, p => p.ShowTemplate());
		public static readonly BindableProperty ErrorTemplateProperty = BindableProperties.Create<VideoPlayer, ControlTemplate>(nameof(ErrorTemplate), null, p => p.ShowTemplate());
		public static readonly BindableProperty LoadingSpinnerColorProperty = BindableProperties.Create<VideoPlayer, Color>(nameof(LoadingSpinnerColor), Color.Default);
		public static readonly BindableProperty AutoPlayProperty = BindableProperties.Create<VideoPlayer, bool>(nameof(AutoPlay));
		public static readonly BindableProperty IsMutedProperty = BindableProperties.Create<VideoPlayer, bool>(nameof(IsMuted));
		public static readonly BindableProperty RepeatProperty = BindableProperties.Create<VideoPlayer, bool>(nameof(Repeat));
		public static readonly BindableProperty AspectProperty = BindableProperties.Create<VideoPlayer, Aspect>(nameof(Aspect), Aspect.AspectFit);
		/// <summary>
		/// Two-way by default, so a binding on VideoProgress also carries values set on the player
		/// back to the bound source.
		/// </summary>
		public static readonly BindableProperty VideoProgressProperty = BindableProperties.Create<VideoPlayer, double>(nameof(VideoProgress), 0d, null, BindingMode.TwoWay);
		public static readonly BindableProperty PositionProperty = BindableProperties.Create<VideoPlayer, TimeSpan>(nameof(Position));
		public static readonly BindableProperty DurationProperty = BindableProperties.Create<VideoPlayer, TimeSpan>(nameof(Duration));
		public static readonly BindableProperty IsPlayingProperty = BindableProperties.Create<VideoPlayer, bool>(nameof(IsPlaying));
		public static readonly BindableProperty IsFullScreenProperty = BindableProperties.Create<VideoPlayer, bool>(nameof(IsFullScreen));
		public static readonly BindableProperty MessageProperty = BindableProperties.Create<VideoPlayer, string>(nameof(Message), null, p => p.ShowTemplate());

		public VideoPlayer()
		{
			// The commands are built once and have no can-execute check, so the skin can run each
			// at any time; pause leaves Position where it is, while stop resets it.
			PlayCommand = new Command(() => IsPlaying = true);
			PauseCommand = new Command(() => IsPlaying = false);
			StopCommand = new Command(() => {
				IsPlaying = false;
				Position = TimeSpan.Zero;
				// Stop also zeroes VideoProgress, so a bound progress bar goes back to its start.
				VideoProgress = 0;
			});
			ToggleMuteCommand = new Command(() => IsMuted = !IsMuted);
			ToggleFullScreenCommand = new Command(() => IsFullScreen = !IsFullScreen);
			// Message is cleared before play resumes, so ShowTemplate swaps the error template
			// back to the skin first.
			RetryCommand = new Command(() => {
				Message = null;
				IsPlaying = true;
			});
		}

		public string Source { get => (string)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
		public ControlTemplate SkinTemplate { get => (ControlTemplate)GetValue(SkinTemplateProperty); set => SetValue(SkinTemplateProperty, value); }
		public ControlTemplate ErrorTemplate { get => (ControlTemplate)GetValue(ErrorTemplateProperty); set => SetValue(ErrorTemplateProperty, value); }
		public Color LoadingSpinnerColor { get => (Color)GetValue(LoadingSpinnerColorProperty); set => SetValue(LoadingSpinnerColorProperty, value); }
		public bool AutoPlay { get => (bool)GetValue(AutoPlayProperty); set => SetValue(AutoPlayProperty, value); }
		public bool IsMuted { get => (bool)GetValue(IsMutedProperty); set => SetValue(IsMutedProperty, value); }
		public bool Repeat { get => (bool)GetValue(RepeatProperty); set => SetValue(RepeatProperty, value); }
		public Aspect Aspect { get => (Aspect)GetValue(AspectProperty); set => SetValue(AspectProperty, value); }
		public double VideoProgress { get => (double)GetValue(VideoProgressProperty); set => SetValue(VideoProgressProperty, value); }
		public TimeSpan Position { get => (TimeSpan)GetValue(PositionProperty); set => SetValue(PositionProperty, value); }
		public TimeSpan Duration { get => (TimeSpan)GetValue(DurationProperty); set => SetValue(DurationProperty, value); }
		public bool IsPlaying { get => (bool)GetValue(IsPlayingProperty); set => SetValue(IsPlayingProperty, value); }
		public bool IsFullScreen { get => (bool)GetValue(IsFullScreenProperty); set => SetValue(IsFullScreenProperty, value); }
		public string Message { get => (string)GetValue(MessageProperty); set => SetValue(MessageProperty, value); }

		public ICommand PlayCommand { get; }
		public ICommand PauseCommand { get; }
		public ICommand StopCommand { get; }
		public ICommand ToggleMuteCommand { get; }
		public ICommand ToggleFullScreenCommand { get; }
		public ICommand RetryCommand { get; }

		/// <summary>
		/// Any non-empty Message picks ErrorTemplate; null or an empty string picks SkinTemplate. A
		/// template left null makes ControlTemplate null.
		/// </summary>
		void ShowTemplate() => ControlTemplate = string.IsNullOrEmpty(Message) ? SkinTemplate : ErrorTemplate;
	}

	// Opens a full-screen player of Source when the button is clicked; leaving full screen closes it.
	public class FullScreenVideoBehavior : Behavior<Button>
	{
		public static readonly BindableProperty SourceProperty = BindableProperties.Create<FullScreenVideoBehavior, string>(nameof(Source));

		public string Source { get => (string)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
		/// <summary>
		/// Plain properties rather than bindable ones: they are read once per click and handed to
		/// the new player.
		/// </summary>
		public ControlTemplate SkinTemplate { get; set; }
		public ControlTemplate ErrorTemplate { get; set; }

		protected override void OnAttachedTo(Button bindable)
		{
			base.OnAttachedTo(bindable);
			bindable.Clicked += OnClicked;
		}

		protected override void OnDetachingFrom(Button bindable)
		{
			bindable.Clicked -= OnClicked;
			base.OnDetachingFrom(bindable);
		}

		async void OnClicked(object sender, EventArgs e)
		{
			// Initializer order matters: AutoPlay is set before Source so the Source callback
			// starts play, and Message is still null when SkinTemplate is set, so the skin is
			// shown.
			var player = new VideoPlayer { SkinTemplate = SkinTemplate, ErrorTemplate = ErrorTemplate, AutoPlay = true, IsFullScreen = true, Source = Source };
			var page = new ContentPage { BackgroundColor = Color.Black, Content = player };
			// Subscribed after the initializer, so setting IsFullScreen to true there cannot
			// trigger the pop; only a later change to false closes the page.
			player.PropertyChanged += async (s, a) => {
				if (a.PropertyName == nameof(VideoPlayer.IsFullScreen) && !player.IsFullScreen)
					await page.Navigation.PopModalAsync();
			};
			// The sender is the button this behaviour attached to, since OnClicked is hooked only
			// to its Clicked; that button's Navigation pushes the page modally.
			await ((Button)sender).Navigation.PushModalAsync(page);
		}
	}
}
