/*
 * Pairs a device-link code with the current user's id, read from the DataStore when constructed.
 */
namespace Product.DM {
  public class DeviceLinkVO {
    public DeviceLinkVO(string deviceLinkCode) {
      UserId = Product.DM.Private.DataStore.Instance.UserData.UserId;
      DeviceLinkCode = deviceLinkCode;
    }
    public int UserId { get; private set; }

    public string DeviceLinkCode { get; private set; }
  }
}
