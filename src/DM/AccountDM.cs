/*
 * Wraps the account lifecycle server calls and copies their results into the shared DataStore
 * singleton. Login takes one of three paths. It reuses an existing session, logs in with the
 * stored credentials, or, when no account exists yet, calls startup to get credentials and then
 * calls itself again to log in. A login response is spread across many DataStore sections before
 * polling starts and the caller's callback runs. EndTutorial and LinkDevice check their input
 * locally first and report failures through separate callbacks without contacting the server.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Product.DM.Private;

namespace Product.DM
{
    public static class AccountDM
    {
        /// <summary>
        /// These properties read DataStore.Instance.UserData on every access, so they reflect
        /// whatever the last Update or Initialize stored there.
        /// </summary>
        public static bool DidAgreeTermsOfUse
        {
            get
            {
                return DataStore.Instance.UserData.DidAgreeTermsOfUse;
            }
        }

        public static int UserId
        {
            get {
                return DataStore.Instance.UserData.UserId;
            }
        }

        public static bool IsEndTutorial
        {
            get
            {
                return DataStore.Instance.UserData.IsEndTutorial;
            }
        }

        public static bool IsCreatedAccount
        {
            get
            {
                return DataStore.Instance.UserData.IsCreated;
            }
        }

        /// <summary>
        /// Only the local user data is changed here; no server request is made.
        /// </summary>
        public static void AgreeTermsOfUse()
        {
            DataStore.Instance.UserData.AgreeTermsOfUse();
        }

        /// <summary>
        /// Passing force as true skips the already-logged-in shortcut, so a login request is sent
        /// even when a session exists.
        /// </summary>
        public static void Login(Action loginEndCallback, bool force = false)
        {
            var userData = DataStore.Instance.UserData;
            // In the shortcut case the callback runs synchronously, before Login returns; on every
            // other path it runs later, from a server response.
            if (userData.IsLogined && !force) {
                loginEndCallback ();

                return;
            }

            // IsCreated picks the branch: with a stored id and secret the client logs in directly,
            // otherwise it first registers through the startup call.
            if (userData.IsCreated) {
                ProductServerConnection.ApiCall<LoginRequest, LoginResponse>(
                    new LoginRequest(
                        userData.UserId,
                        userData.Secret,
                        AppConfig.Platform
                    ),
                    (LoginResponse res) => {
                        // Each DataStore section is refreshed from its own part of the response.
                        // Several sections, such as CharacterData and StoryData, receive more than
                        // one update through different overloads.
                        userData.Update(res);

                        DataStore.Instance.QuestData.Update(res.Quests);
                        DataStore.Instance.QuestData.Update(res.QuestEventTutorialInfo);
                        DataStore.Instance.CharacterData.Update(res.Characters);
                        DataStore.Instance.CharacterData.Update(res.Students);
                        DataStore.Instance.CharacterData.Update(res.StudentAlbums);
                        DataStore.Instance.CharacterData.Update(res.Yokais);
                        DataStore.Instance.CharacterData.Update(res.YokaiAlbums);
                        DataStore.Instance.DeckData.Update(res.Decks);
                        DataStore.Instance.EasyTutorialData.Update(res.EasyTutorialProgresses);
                        DataStore.Instance.StoryData.Update(res.Stories);
                        DataStore.Instance.StoryData.Update(res.CharacterStories);
                        DataStore.Instance.StoryData.Update(res.LetterStories);
                        DataStore.Instance.StoryData.Update(res.EventStories);
                        DataStore.Instance.CharacterData.Update(res.CharacterCareInfos);
                        DataStore.Instance.PatData.Update(res.PatInfo);
                        DataStore.Instance.ItemData.Update(res.Items);
                        DataStore.Instance.UserData.Update(res.PurchaseInfo);
                        DataStore.Instance.UserData.UpdateBlockUserIds(res.BlockUserIds);

                        DataStore.Instance.GuildData.Update(res.Guild, null);

                        DataStore.Instance.MissionData.Update(res.MissionStatistics);
                        DataStore.Instance.UserData.UpdateTagLastReadAt(res.TagLastReadAt);

                        // This check runs after StoryData has been updated above, so it sees the
                        // story state that was just received. For example, if an account's first
                        // tutorial story is already read, both first-run flags are cleared, even
                        // if they were still set locally.
                        if (DataStore.Instance.OptionData.IsInFirstDownload || DataStore.Instance.OptionData.IsInFirstTutorial) {
                            if (StoryDM.GetTutorialStory1().IsRead) {
                                DataStore.Instance.OptionData.UpdateInFirstDownload(false);
                                DataStore.Instance.OptionData.UpdateInFirstTutorial(false);
                            }
                        }

                        // Polling starts only after every section has been filled from the
                        // response; then the caller is told that login finished.
                        DMPollingManager.Initialize();
                        loginEndCallback();
                    }
                );
            } else {
                ProductServerConnection.ApiCall<StartupRequest, StartupResponse>(
                    new StartupRequest(),
                    (StartupResponse res) => {
                        // The new id and secret are stored locally. Login then calls itself to run
                        // the login branch with those credentials. force is not passed on, so it
                        // defaults to false.
                        userData.Initialize(res.UserId, res.Secret);
                        FoxPluginDM.TrackAccountCreate();
                        Login(loginEndCallback);
                    }
                );
            }
        }

        /// <summary>
        /// All three names are checked before any request is sent. Each failing field adds its own
        /// flag, so the error callback gets a combined value. For example, a bad user name and a
        /// bad last name give UserName | LastName.
        /// </summary>
        public static void EndTutorial(string userName, string storyFirstName, string storyLastName, Action callback, Action<UserInputType> onNgWordErrorCallback)
        {
            var ngWordType = UserInputType.None;
            if (!NgWordDM.Validate(userName)) {
                ngWordType |= UserInputType.UserName;
            }
            if (!NgWordDM.Validate(storyFirstName)) {
                ngWordType |= UserInputType.FirstName;
            }
            if (!NgWordDM.Validate(storyLastName)) {
                ngWordType |= UserInputType.LastName;
            }

            // Any flagged field stops the method here, and no request is sent.
            if (ngWordType != UserInputType.None)
            {
                onNgWordErrorCallback.SafeInvoke(ngWordType);

                return;
            }

            ProductServerConnection.ApiCall<EndTutorialRequest, EndTutorialResponse>(
                new EndTutorialRequest(
                    userName,
                    storyFirstName,
                    storyLastName
                ),
                (res) => {
                    // The local name fields are set from the values that were submitted, not from
                    // the response, and only once the server accepts them.
                    DataStore.Instance.EasyTutorialData.Update(res.EasyTutorialProgresses);
                    DataStore.Instance.UserData.UpdateName(userName, storyFirstName, storyLastName);
                    DataStore.Instance.UserData.EndTutorial();

                    FoxPluginDM.TrackTutorialEnd();
                    callback();
                }
            );
        }

        public static void CreateDeviceLinkCode(Action<DeviceLinkVO> callback)
        {
            // The response also carries mission statistics, which are applied before the code is
            // wrapped in a DeviceLinkVO for the caller.
            ProductServerConnection.ApiCall<CreateDeviceLinkCodeRequest, CreateDeviceLinkCodeResponse>(
                new CreateDeviceLinkCodeRequest(),
                (CreateDeviceLinkCodeResponse res) => {
                    DataStore.Instance.MissionData.Update(res.UpdatedMissionStatistics);

                    callback (new DeviceLinkVO (res.DeviceLinkCode));
                }
            );
        }

        public static void LinkDevice(string inputedUserId, string inputedDeviceLinkCode, Action callback, Action inputErrorCallback, Action sameUserErrorCallback)
        {
            var converted = 0;
            // Empty input, or a user id that does not parse as an int (for example "abc" or
            // "12a"), goes to inputErrorCallback without a request.
            if (string.IsNullOrEmpty(inputedUserId) || string.IsNullOrEmpty(inputedDeviceLinkCode) || !int.TryParse(inputedUserId, out converted))
            {
                inputErrorCallback.SafeInvoke();

                return;
            }

            // Entering the current account's own id triggers sameUserErrorCallback. Because of the
            // converted > -1 guard, a negative entry such as "-1" never matches here and is sent
            // on to the server.
            if (converted > -1 && converted == DataStore.Instance.UserData.UserId)
            {
                sameUserErrorCallback.SafeInvoke();

                return;
            }

            // An InvalidInputData error from the server is routed to the same inputErrorCallback
            // that is used for local validation failures.
            ProductServerConnection.ApiCall<LinkDeviceRequest, LinkDeviceResponse>(
                new LinkDeviceRequest(DataStore.Instance.UserData.UserId, converted, inputedDeviceLinkCode),
                (LinkDeviceResponse res) => {
                    // On success the local credentials are replaced with the linked account's id
                    // and secret, and both first-run flags are cleared before the callback runs.
                    DataStore.Instance.UserData.Initialize(res.UserId, res.Secret);
                    OptionDM.UpdateInFirstDownload(false);
                    OptionDM.UpdateInFirstTutorial(false);

                    callback();
                },
                new Dictionary<ApplicationError, Action<LinkDeviceResponse>>()
                {
                    {ApplicationError.InvalidInputData, (LinkDeviceResponse res) => { inputErrorCallback(); } }
                }
            );
        }
    }
}
