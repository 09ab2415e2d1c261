/*
 * Plain data holders with settable properties and no logic. Eight of the classes carry both
 * UserCode and Username, and three share the intValue and stringValue pair. Their property names,
 * including the lower-case and prefixed ones, are part of the exchanged format, so they stay as
 * written even where they break C# naming style. Renaming a property without matching the other
 * side would silently drop that field.
 */
namespace AppName.Models
{
    // Request and answer bodies of the institute's web API, with the field names the server uses.
    public class User
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string DeviceInfo { get; set; }
        /// <summary>
        /// Both ids default to 0 when not set, and a 0 would be sent as is.
        /// </summary>
        public int CompanyID { get; set; }
        public int PlatFormID { get; set; }
        public string VersionString { get; set; }
    }

    public class UserLogin
    {
        public int intValue { get; set; }
        public string stringValue { get; set; }
        public string Family { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Nullable so that a missing approval state stays distinct from false.
        /// </summary>
        public bool? EmailApprove { get; set; }
        public bool? MobileApprove { get; set; }
        public string LinkApplication { get; set; }
    }

    /// <summary>
    /// Has no properties, so an instance carries no data.
    /// </summary>
    public class LoginFastValidateUserCode
    {
    }

    public class ApplicationError
    {
        public string Code { get; set; }
        public string Descr { get; set; }
        public string Title { get; set; }
        public string UserName { get; set; }
    }

    public class UserCodeModel
    {
        public string UserCode { get; set; }
        public string Username { get; set; }
    }

    public class StudentClasses
    {
        public int ClassID { get; set; }
        public string ClassTitle { get; set; }
        public string ClassTeacher { get; set; }
        public string DarsTitle { get; set; }
        public string GroupTitle { get; set; }
        public string CourseTitle { get; set; }
        public string AdobeClassCode { get; set; }
        public bool HasVideo { get; set; }
        public bool HasOffline { get; set; }
        public bool HasOnline { get; set; }
        /// <summary>
        /// These string twins of the three Has flags are set independently, and nothing here keeps
        /// them in agreement with the booleans.
        /// </summary>
        public string strHasVideo { get; set; }
        public string strHasOffline { get; set; }
        public string strHasOnline { get; set; }
    }

    public class UserGetListOfRecordings
    {
        public string UserCode { get; set; }
        public string Username { get; set; }
        public int ClassID { get; set; }
        public int ClassFolder { get; set; }
    }

    public class ListOfRecordings
    {
        /// <summary>
        /// The start, end and creation times are strings, so no parsing or time-zone handling
        /// happens in this class.
        /// </summary>
        public string crName { get; set; }
        public string crTimeStart { get; set; }
        public string crTimeEnd { get; set; }
        public string crDateCreated { get; set; }
        /// <summary>
        /// Has the same name and type as UserGetClassRecorded.crPath.
        /// </summary>
        public string crPath { get; set; }
    }

    public class UserGetClassRecorded
    {
        public string UserCode { get; set; }
        public string Username { get; set; }
        public int ClassID { get; set; }
        public string crPath { get; set; }
    }

    public class LoginInAdobeMeetingRecording
    {
        public int intValue { get; set; }
        public string stringValue { get; set; }
    }

    public class GetLoginInAdobeMeetingURL
    {
        public string UserCode { get; set; }
        public string Username { get; set; }
        public int ClassID { get; set; }
    }

    public class LoginInAdobeMeetingURL
    {
        public int intValue { get; set; }
        public string stringValue { get; set; }
    }

    public class UserChangePassword
    {
        public string NewPassword { get; set; }
        public string UserCode { get; set; }
        public string Username { get; set; }
    }

    public class UserEmailRequired
    {
        public string Email { get; set; }
        public string UserCode { get; set; }
        public string Username { get; set; }
    }

    public class UserMobileRequired
    {
        public string Mobile { get; set; }
        public string UserCode { get; set; }
        public string Username { get; set; }
    }

    public class UserApprovalCodeCheck
    {
        public string Code { get; set; }
        /// <summary>
        /// Each check flag sits beside the address it applies to, so one code check can name email,
        /// mobile, both or neither.
        /// </summary>
        public bool EmailCheck { get; set; }
        public string Email { get; set; }
        public bool MobileCheck { get; set; }
        public string Mobile { get; set; }
        public string UserCode { get; set; }
        public string Username { get; set; }
    }
}
