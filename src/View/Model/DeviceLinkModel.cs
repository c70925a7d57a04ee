/*
 * Wraps AccountDM's device link calls for the view. Creating a code delivers it wrapped in a
 * DeviceLinkInfo. Linking maps each of AccountDM's two failure callbacks to its own localization
 * key for errorCallback.
 */
using Product.DM;
using System;

namespace Product.View.Model
{
    public class DeviceLinkModel
    {
        public string DeviceLinkCreateInfoText { get { return Localizer.Localize("UI_DES_DATA_TRANSFER_PROCEDURE_AND_CAUTION"); } }

        public DeviceLinkModel()
        {
        }

        public void CreateDeviceLinkCode(Action<DeviceLinkInfo> callback)
        {
            AccountDM.CreateDeviceLinkCode(
                vo =>
                {
                    callback.SafeInvoke(new DeviceLinkInfo(vo));
                });
        }

        public void LinkDevice(string inputedUserId, string inputedDeviceLinkCode, Action callback, Action<string> errorCallback)
        {
            // errorCallback receives a localization key, not display text.
            AccountDM.LinkDevice(inputedUserId, inputedDeviceLinkCode, callback,
                () => errorCallback.SafeInvoke("UI_DES_INCORRECT_USER_ID_OR_CODE_INPUT_ERROR"),
                () => errorCallback.SafeInvoke("UI_DES_ALREADY_USER_ID_INPUT_ERROR"));
        }
    }
}
