// Stands in for Acr.UserDialogs: the loading dialog, which draws nothing here and closes when disposed.
using System;
using Xamarin.Forms;

namespace Acr.UserDialogs {
	public enum MaskType { Black, Clear, Gradient, None }

	public interface IUserDialogs {
		IDisposable Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null);
	}

	public static class UserDialogs {
		public static IUserDialogs Instance { get; set; } = new LoadingDialogs();

		// The page that dialogs are drawn over; no dialog here is drawn, so it is not asked for.
		public static void Init(Func<Page> topPage) { }

		sealed class LoadingDialogs : IUserDialogs {
			public IDisposable Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null) => new Closer();
		}

		sealed class Closer : IDisposable {
			public void Dispose() { }
		}
	}
}
