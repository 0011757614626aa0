using System;

namespace GaldeZo.M3History
{
    /// <summary>
    /// Sent with M3Device.DeviceConnected and DeviceRemoved.
    /// </summary>
    public class EventMessage : EventArgs
    {
    }
}
