namespace AppName.Services
{
    /// <summary>
    /// The platform head's identification of this device, sent with the login.
    /// </summary>
    public interface IDevice
    {
        string GetIden();
    }
}
