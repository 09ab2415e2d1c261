/*
 * Holds process-wide session values as public static fields on App: the web endpoint base address,
 * the user's code, name, contact details and approval flags, class identifiers, a display title
 * and the version text, which any code can read or overwrite.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppName
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public  static string _strUrl = "https://online.institute.example/api/website";
        public static string _UserCode = "";
        public static string _UserName = "";
        public static string _Email = "";
        public static bool? _MobileApprove = false;
        public static bool? _EmailApprove = false;
        public static int _ClassID = 0;
        public static string _AdobeClassCode = "";
        public static string _Family = "";
        public static string _Mobile = "";
        public static string _TeacherName = "";
        public static string _Title = "کلاس اپ";
        /// <summary>
        /// Set once when App's statics are initialized, with slashes and commas turned into dots,
        /// so "1,2/3" becomes "1.2.3".
        /// </summary>
        public static string _Version = AppInfo.VersionString.Replace("/", ".").Replace(",", ".");
    }
}
