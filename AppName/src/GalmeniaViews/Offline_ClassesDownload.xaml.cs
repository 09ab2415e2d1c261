/*
 * Lists a class's video sessions for offline use and marks each one as needing download or ready
 * to play. It does this by comparing the size of a locally stored file with the size the server
 * reports. Get_ListOf_Offline_Movie posts the user and class identifiers to the StudentClassVideos
 * endpoint, deserializes the list and fills the string flags the rows use. OnAppearing, the delete
 * handler and the play handler all call it to refresh lstView_Classes. The local folder comes from
 * the "strPath" secure-storage entry, and files are matched inside it by FileName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading.Tasks;
using AppName.Models;
using AppName.Services.Implementations;
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Forms;
using System.Net.Http.Headers;
using Acr.UserDialogs;

namespace AppName.GalmeniaViews
{
	public partial class Offline_ClassesDownload : ContentPage
	{
		/// <summary>
		/// Request body serialized as JSON for the session-list endpoint.
		/// </summary>
		public class SendInfo
		{
			public string Username { get; set; }
			public string UserCode { get; set; }
			public int ClassID { get; set; }
		}
		/// <summary>
		/// One session row. FileSize loses its last two characters, and the rest is compared as a
		/// whole number against the local size in megabytes.
		/// </summary>
		public class GetInfo
		{
			public int ClassID { get; set; }
			public string Title { get; set; }
			public string Descr { get; set; }
			public string FileAddress { get; set; }
			public string FileName { get; set; }
			public string FileSize { get; set; }
			/// <summary>
			/// IsNotDownload, PlayAble and Delete hold "true"/"false" strings, and
			/// Get_ListOf_Offline_Movie overwrites all three on every item of a returned list.
			/// </summary>
			public string IsNotDownload { get; set; }
			public string PlayAble { get; set; }
			public string Delete { get; set; }
			/// <summary>
			/// Handed to ShowOfflineMovie together with the file path when a session is played.
			/// </summary>
			public string EncryptPassword { get; set; }
		}
		/// <summary>
		/// Used only to build the page title; the session list is requested with App._ClassID
		/// instead.
		/// </summary>
		public StudentClasses _ItmClass { get; }
		public Offline_ClassesDownload(StudentClasses itmClass)
        {
            InitializeComponent();
			_ItmClass = itmClass;
		}
		/// <summary>
		/// Returns null when the response succeeds with a status other than 200, or when anything
		/// throws. Callers treat null as a connection failure.
		/// </summary>
		public async Task<List<GetInfo>> Get_ListOf_Offline_Movie(SendInfo entity)
		{
			try
			{
				HttpClient client = new HttpClient();
				// This sets ServicePointManager for the whole process, not just this client.
				System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls11;
				HttpContent httpContent = new StringContent(JsonConvert.SerializeObject(entity), Encoding.UTF8, "application/json");
				HttpResponseMessage response = await client.PostAsync(App._strUrl + "/StudentClassVideos", httpContent);
				if (response.EnsureSuccessStatusCode().StatusCode == System.Net.HttpStatusCode.OK)
				{
					var result = await response.Content.ReadAsStringAsync();
					List<GetInfo> videoList = JsonConvert.DeserializeObject<List<GetInfo>>(result);

					// With no stored folder, every item is marked as not downloaded.
					string strPath = await Xamarin.Essentials.SecureStorage.GetAsync("strPath");
					if (!string.IsNullOrEmpty(strPath))
					{
						foreach (var item in videoList)
						{
							if ((File.Exists(Path.Combine(strPath, item.FileName))))
							{
								FileInfo info = new FileInfo(Path.Combine(strPath, item.FileName));

								// A string shorter than two characters makes Remove throw, so the
								// catch returns null for the whole list.
								string strFileSizeCloud = item.FileSize.Remove(item.FileSize.Length - 2, 2);

								// Bytes are converted to megabytes; for example, 131,072,000 bytes
								// / 1024 / 1024 gives 125.
								float ftnFileSize = info.Length / 1024f / 1024f;

								int intFileSize = 0;

								// float.ToString() uses the current culture, and some cultures
								// print '/' or ',' as the decimal separator. Both branches keep only
								// the integer part before the separator.
								if (ftnFileSize.ToString().Contains('/'))
								{
									if (ftnFileSize.ToString().Split('/').Length > 0)
									{
										intFileSize = int.Parse(ftnFileSize.ToString().Split('/')[0].ToString());
									}
									else
									{
										intFileSize = int.Parse(ftnFileSize.ToString());
									}
								}
								else
								{
									if (ftnFileSize.ToString().Split('.', ',').Length > 0)
									{
										// Keeps only the integer part. A file of 124.97 MB gives
										// 124 and does not match a server value of 125, so the
										// file counts as incomplete.
										intFileSize = int.Parse(ftnFileSize.ToString().Split('.', ',')[0].ToString());
									}
									else
									{
										intFileSize = int.Parse(ftnFileSize.ToString());
									}
								}

								// Sizes match: the download button is hidden and play and delete
								// are enabled. A non-numeric server value makes int.Parse throw
								// and the list comes back null.
								if (intFileSize == int.Parse(strFileSizeCloud))
								{
									item.IsNotDownload = "false";
									item.PlayAble = "true";
									item.Delete = "true";
								}
								else
								{
									item.IsNotDownload = "true";
									item.PlayAble = "false";
									item.Delete = "false";
								}
							}
							else
							{
								item.IsNotDownload = "true";
								item.PlayAble = "false";
								item.Delete = "false";
							}
						}
					}
					else
					{
						foreach (var item in videoList)
						{
							item.IsNotDownload = "true";
							item.PlayAble = "false";
							item.Delete = "false";
						}
					}
					return videoList;
				}
				return null;
			}
			catch (Exception ex)
			{
				// The error is reported through ApplicationMethod.SendError; null tells callers to
				// alert the user and retry.
				await ApplicationMethod.SendError(new ApplicationError()
				{
					Code = "0",
					Descr = ex.Message + " - Inner:" + ex.InnerException?.ToString(),
					Title = "ErrorClassApp",
					UserName = App._UserName
				});
				return null;
			}
		}
		protected override async void OnAppearing()
		{
			try
			{
				// Without internet, the alert is awaited and then OnAppearing calls itself. This
				// repeats until connectivity returns, one alert per attempt.
				if (Xamarin.Essentials.Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet)
				{
					await DisplayAlert("عدم دسترسی به اینترنت", "عدم دسترسی به اینترنت\nدوباره سعی کنید", "دوباره تلاش کن");
					OnAppearing();
					return;
				}

				base.OnAppearing();
				// Request fields come from App-level statics, not from _ItmClass.
				var result = await Get_ListOf_Offline_Movie(new SendInfo() { UserCode = App._UserCode, Username = App._UserName, ClassID = App._ClassID });
				if (result == null)
				{
					await DisplayAlert("عدم دسترسی به اینترنت", "عدم دسترسی به اینترنت\nدوباره سعی کنید", "دوباره تلاش کن");
					// A failed load retries the same way as a missing connection, through a
					// recursive call.
					OnAppearing();
					return;
				}

				// ItemsSource gets a new list, so later refreshes replace it rather than mutate
				// it.
				lstView_Classes.ItemsSource = result.ToList();
				// lblNotRecord is shown for an empty list, and a later refresh with sessions shows
				// the list again.
				if (result.Count == 0)
				{
					lblNotRecord.IsVisible = true;
					lstView_Classes.IsVisible = false;
				}
				else
				{
					lblNotRecord.IsVisible = false;
					lstView_Classes.IsVisible = true;
				}

				// Title is a fixed prefix followed by the class title and teacher from _ItmClass.
				lblTitle.Text = "جلسات قابل دانلود - ";
				lblTitle.Text += _ItmClass.ClassTitle + " - " + _ItmClass.ClassTeacher;
			}
			catch (Exception ex)
			{
				await ApplicationMethod.SendError(new ApplicationError()
				{
					Code = "0",
					Descr = ex.Message + " - Inner:" + ex.InnerException?.ToString(),
					Title = "ErrorClassApp",
					UserName = App._UserName
				});
			}
		}
		/// <summary>
		/// The user confirms before anything happens. The button's CommandParameter carries the
		/// row's GetInfo.
		/// </summary>
		async void btnDelete_Clicked(object sender, EventArgs e)
		{
			bool confirmed = await DisplayAlert("آیا از حذف فایل اطمینان دارید؟", "پرسش", "بله", "خیر", FlowDirection.RightToLeft);
			if (!confirmed) { return; }

			GetInfo itmClass = (GetInfo)(sender as Button).CommandParameter;
			try
			{
				string strPath = await Xamarin.Essentials.SecureStorage.GetAsync("strPath");
				// If the file is already gone, nothing is deleted and the list is not refreshed.
				if (File.Exists(Path.Combine(strPath, itmClass.FileName)))
				{
					File.Delete(Path.Combine(strPath, itmClass.FileName));

					// Reloading recomputes the flags, so the deleted row shows its download button
					// again.
					var result = await Get_ListOf_Offline_Movie(new SendInfo() { UserCode = App._UserCode, Username = App._UserName, ClassID = App._ClassID });
					if (result == null)
					{
						await DisplayAlert("عدم دسترسی به اینترنت", "عدم دسترسی به اینترنت\nدوباره سعی کنید", "دوباره تلاش کن");
						// On failure this falls back to OnAppearing, which keeps retrying.
						OnAppearing();
						return;
					}

					lstView_Classes.ItemsSource = result.ToList();
				}
			}
			catch (Exception ex)
			{
				await ApplicationMethod.SendError(new ApplicationError()
				{
					Code = "0",
					Descr = ex.Message + " - Inner:" + ex.InnerException?.ToString(),
					Title = "ErrorClassApp",
					UserName = App._UserName
				});
			}
		}
		/// <summary>
		/// Plays a downloaded session only when its local size still matches the server size.
		/// </summary>
		async void btnPlay_Clicked(object sender, EventArgs e)
		{
			GetInfo itmClass = (GetInfo)(sender as Button).CommandParameter;
			int intFileSize = 0;
			try
			{
				string strPath = await Xamarin.Essentials.SecureStorage.GetAsync("strPath");
				// A missing file triggers an alert and a list refresh so the row's flags are
				// reset.
				if (!File.Exists(Path.Combine(strPath, itmClass.FileName)))
				{
					await DisplayAlert("فایل مورد نظر حذف شده", "خطا", "باشه");
					var result = await Get_ListOf_Offline_Movie(new SendInfo() { UserCode = App._UserCode, Username = App._UserName, ClassID = App._ClassID });
					if (result == null)
					{
						// Here a failed refresh only alerts; it does not retry.
						await DisplayAlert("عدم دسترسی به سرور", "خطا", "باشه");
						return;
					}

					lstView_Classes.ItemsSource = result.ToList();
					return;
				}

				FileInfo info = new FileInfo(Path.Combine(strPath, itmClass.FileName));

				// Same size check as in Get_ListOf_Offline_Movie: the server value is trimmed and
				// the local megabytes are truncated to an integer.
				string strFileSizeCloud = itmClass.FileSize.Remove(itmClass.FileSize.Length - 2, 2);

				float ftnFileSize = info.Length / 1024f / 1024f;

				if (ftnFileSize.ToString().Contains('/'))
				{
					if (ftnFileSize.ToString().Split('/').Length > 0)
					{
						intFileSize = int.Parse(ftnFileSize.ToString().Split('/')[0].ToString());
					}
					else
					{
						intFileSize = int.Parse(ftnFileSize.ToString());
					}
				}
				else
				{
					if (ftnFileSize.ToString().Split('.', ',').Length > 0)
					{
						intFileSize = int.Parse(ftnFileSize.ToString().Split('.', ',')[0].ToString());
					}
					else
					{
						intFileSize = int.Parse(ftnFileSize.ToString());
					}
				}

				if (intFileSize == int.Parse(strFileSizeCloud))
				{
					// Every .mp4 file in the app cache directory is deleted before the player page
					// opens.
					string[] cachedMovies = Directory.GetFiles(Xamarin.Essentials.FileSystem.CacheDirectory, "*.mp4");
					foreach (string file in cachedMovies)
					{
						File.Delete(file);
					}
					// The loading dialog stays up through a 300 ms wait and the navigation, and
					// closes when the using block ends.
					using (UserDialogs.Instance.Loading("درحال دریافت اطلاعات", null, null, true, MaskType.Black))
					{
						await Task.Delay(300);
						// The player receives the full local path and the row's EncryptPassword.
						await Navigation.PushAsync(new GalmeniaViews.ShowOfflineMovie(Path.Combine(strPath, itmClass.FileName), itmClass.EncryptPassword));
					}
				}
				else
				{
					// Sizes differ, so no navigation happens and the download is reported as
					// incomplete.
					await DisplayAlert("فایل دانلود شده، کامل نیست", "خطا", "باشه");
				}
			}
			catch (Exception ex)
			{
				await ApplicationMethod.SendError(new ApplicationError()
				{
					Code = "0",
					Descr = ex.Message + " - Inner:" + ex.InnerException?.ToString(),
					Title = "ErrorClassApp",
					UserName = App._UserName
				});
			}
		}
		/// <summary>
		/// Opens DownloadPageClass for the row's FileAddress after asking for storage read and
		/// write permissions. Navigation goes ahead whatever the permission results are.
		/// </summary>
		async void btnViewMovieOfflineClass_Clicked(object sender, EventArgs e)
		{
			try
			{
				GetInfo itmClass = (GetInfo)(sender as Button).CommandParameter;
				string url = itmClass.FileAddress;

				string filename = Path.GetFileName(url);
				if (await Xamarin.Essentials.Permissions.CheckStatusAsync<Xamarin.Essentials.Permissions.StorageRead>() != Xamarin.Essentials.PermissionStatus.Granted)
				{
					await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.StorageRead>();
				}
				if (await Xamarin.Essentials.Permissions.CheckStatusAsync<Xamarin.Essentials.Permissions.StorageWrite>() != Xamarin.Essentials.PermissionStatus.Granted)
				{
					await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.StorageWrite>();
				}
				await Navigation.PushAsync(new DownloadPageClass(url));
			}
			catch (Exception ex)
			{
				await ApplicationMethod.SendError(new ApplicationError()
				{
					Code = "0",
					Descr = ex.Message + " - Inner:" + ex.InnerException?.ToString(),
					Title = "ErrorClassApp",
					UserName = App._UserName
				});
				// Besides reporting the error, the exception message is shown to the user.
				await DisplayAlert("خطا", ex.Message, "بله");
			}
			finally
			{
				// Runs after the push completes or after an error, so the list reloads then and
				// reloads again when the page reappears.
				OnAppearing();
			}
		}

		void btnSelectPath_Clicked(object sender, EventArgs e)
		{

		}
	}
}
