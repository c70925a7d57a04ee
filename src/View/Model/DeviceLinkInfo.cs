/*
 * Holds the user id, converted to a string, and the device link code taken from a DeviceLinkVO,
 * for display.
 */
using Product.DM;

namespace Product.View.Model
{
    public class DeviceLinkInfo
    {
        public DeviceLinkInfo(DeviceLinkVO vo)
        {
            UserId = vo.UserId.ToString();
            DeviceLinkCode = vo.DeviceLinkCode;
        }

        public string UserId
        {
            get;
            private set;
        }

        public string DeviceLinkCode
        {
            get;
            private set;
        }
    }
}
