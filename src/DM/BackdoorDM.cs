/*
 * Debug helpers that ask the server to change the current account and then copy the changed state
 * into DataStore. They cover money, coins, stamina, level, intimacy, card limits, time, presents,
 * account takeover and group joining. Every public method carries Conditional("DEBUG"), so calls
 * to it are dropped from callers built without that symbol, and its callback never fires there.
 * Most methods follow one pattern: build a request, call ApiCall, apply the returned updated
 * status, then invoke the callback through SafeInvoke. SendAndGetAllPresent chains three server
 * calls, and TakeOverUser swaps credentials and restarts the app.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Product.DM.Private;

namespace Product.DM
{
    public static class BackdoorDM
    {
        [Conditional("DEBUG")]
        public static void SendAddVirtualMoney(int addVirtualMoney, Action callback)
        {
            // The second constructor argument is passed as null.
            var reqData = new BackdoorAddMoneyRequest(addVirtualMoney, null);
            ProductServerConnection.ApiCall<BackdoorAddMoneyRequest, BackdoorAddMoneyResponse>(
                reqData,
                (BackdoorAddMoneyResponse res) =>
                {
                    // The returned user status replaces the local one, so the new amount is
                    // visible to DataStore readers before the callback runs.
                    DataStore.Instance.UserData.Update(res.UpdatedUserStatus);
                    callback.SafeInvoke();
                }
            );
        }

        [Conditional("DEBUG")]
        public static void SendAddCoin(int addCoin, Action callback)
        {
            var reqData = new BackdoorAddCoinRequest(addCoin);
            ProductServerConnection.ApiCall<BackdoorAddCoinRequest, BackdoorAddCoinResponse>(
                reqData,
                (BackdoorAddCoinResponse res) =>
                {
                    DataStore.Instance.UserData.Update(res.UpdatedUserStatus);
                    callback.SafeInvoke();
                }
            );
        }



        [Conditional("DEBUG")]
        public static void SendPresent(List<int> itemMIds, List<int> amounts, Action callback)
        {
            // Both lists are copied to arrays in their own order and tagged with the Debug history
            // reason.
            var reqData = new BackdoorAddPresentTestRequest(itemMIds.ToArray(), amounts.ToArray(), ItemHistoryReason.Debug);
            ProductServerConnection.ApiCall<BackdoorAddPresentTestRequest, BackdoorAddPresentTestResponse>(
                reqData,
                (BackdoorAddPresentTestResponse _) =>
                {
                    // The response is discarded and no DataStore section is updated from it.
                    callback.SafeInvoke();
                }
            );
        }

        [Conditional("DEBUG")]
        public static void SendAndGetAllPresent(List<int> itemMIds, List<int> amounts, Action callback)
        {
            var reqData = new BackdoorAddPresentTestRequest(itemMIds.ToArray(), amounts.ToArray(), ItemHistoryReason.Debug);
            ProductServerConnection.ApiCall<BackdoorAddPresentTestRequest, BackdoorAddPresentTestResponse>(
                reqData,
                (BackdoorAddPresentTestResponse _) =>
                {
                    // The clock is moved forward by one PresentBoxUpdateInterval before the box is
                    // fetched. Present items are then requested with the arguments 1 and 100.
                    Clock.Update(Clock.Now() + AppParameter.PresentBoxUpdateInterval);
                    PresentBoxDM.GetPresentItems(
                        1,
                        100,
                        (int i, List<PresentItemVO> presents) =>
                        {
                            // Every fetched present is received by id in one call. The caller's
                            // callback fires only after this third request completes.
                            PresentBoxDM.Receive(
                                presents.Select(p => p.Id).ToArray(),
                                (long[] ids, List<PresentReceiveItemVO> received) => {
                                    callback.SafeInvoke();
                                }
                            );
                        }
                    );
                }
            );
        }

        [Conditional("DEBUG")]
        public static void UpdateStaminaByTargeRate(int rate, Action callback)
        {
            // rate is forwarded unchanged, and the returned status replaces the local user status.
            var reqData = new BackdoorUpdateStaminaRequest(rate);
            ProductServerConnection.ApiCall<BackdoorUpdateStaminaRequest, BackdoorUpdateStaminaResponse>(
                reqData,
                (BackdoorUpdateStaminaResponse res) =>
                {
                    DataStore.Instance.UserData.Update(res.UpdatedUserStatus);
                    callback.SafeInvoke();
                }
            );
        }

        [Conditional("DEBUG")]
        public static void UpdateDebugTime(long? time, Action callback)
        {
            // time is nullable and passed through as is. The local clock is then reset to the
            // server time reported in the response.
            ProductServerConnection.ApiCall<BackdoorUpdateDebugTimeRequest, BackdoorUpdateDebugTimeResponse>(
                new BackdoorUpdateDebugTimeRequest(time),
                (BackdoorUpdateDebugTimeResponse res) =>
                {
                    Clock.Update(res.ServerTime);
                    callback.SafeInvoke();
                }
            );
        }

        [Conditional("DEBUG")]
        public static void UpdateCardLimitByCount(bool isStudent, int count, Action callback)
        {
            ProductServerConnection.ApiCall<BackdoorUpdateCardLimitByCountRequest, BackdoorUpdateCardLimitByCountResponse>(
                new BackdoorUpdateCardLimitByCountRequest(isStudent, count),
                (BackdoorUpdateCardLimitByCountResponse res) =>
                {
                    DataStore.Instance.UserData.Update(res.UpdatedUserStatus);
                    callback.SafeInvoke();
                }
            );
        }

        [Conditional("DEBUG")]
        public static void SendAddIntimacy(long studentCardId, int addIntimacy, Action callback)
        {
            ProductServerConnection.ApiCall<BackdoorAddIntimacyRequest, BackdoorAddIntimacyResponse>(
                new BackdoorAddIntimacyRequest(studentCardId, addIntimacy),
                (BackdoorAddIntimacyResponse res) =>
                {
                    // The response returns the student card and its album entry separately, so
                    // both are applied.
                    DataStore.Instance.CharacterData.Update(res.UpdatedStudent);
                    DataStore.Instance.CharacterData.Update(res.UpdatedStudentAlbum);
                    
                    callback.SafeInvoke();
                }
            );
        }

        [Conditional("DEBUG")]
        public static void UpdateUserLv(int lv, Action callback)
        {
            // A level at or below the current level sends no request, and the callback runs
            // immediately. For example, asking for level 5 while at level 7 only invokes the
            // callback.
            if (lv <= DataStore.Instance.UserData.Status.Level)
            {
                callback.SafeInvoke();

                return;
            }

            ProductServerConnection.ApiCall<BackdoorUpdateUserLvRequest, BackdoorUpdateUserLvResponse>(
                new BackdoorUpdateUserLvRequest(lv),
                (BackdoorUpdateUserLvResponse res) =>
                {
                    DataStore.Instance.UserData.Update(res.UpdatedUserStatus);
                    
                    callback.SafeInvoke();
                }
            );
        }

        [Conditional("DEBUG")]
        public static void TakeOverUser(int userId, Action callback)
        {
            ProductServerConnection.ApiCall<BackdoorTakeOverUserRequest, BackdoorTakeOverUserResponse>(
                new BackdoorTakeOverUserRequest(userId),
                (BackdoorTakeOverUserResponse res) => {
                    // The local credentials are replaced with the target account's id and secret,
                    // and the app is restarted before the callback runs.
                    DataStore.Instance.UserData.Initialize(res.UserId, res.Secret);
                    AppInitializer.Restart();

                    callback();
                }
            );
        }

        [Conditional("DEBUG")]
        public static void TakeOverUserAndLogin(int userId, Action callback)
        {
        }

        [Conditional("DEBUG")]
        public static void DirectGroupJoinFullMember(long groupId, Action callback)
        {
            // The response is discarded; only the callback runs.
            ProductServerConnection.ApiCall<BackdoorDirectJoinFullMemberRequest, BackdoorDirectJoinFullMemberResponse>(
                new BackdoorDirectJoinFullMemberRequest(groupId),
                (BackdoorDirectJoinFullMemberResponse _) => {
                    callback.SafeInvoke();
                }
            );
        }
    }
}
