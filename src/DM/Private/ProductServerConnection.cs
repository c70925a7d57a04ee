/*
 * Static HTTP layer that runs requests as coroutines on Game.Instance. WebStaticCall downloads
 * from the static host with a stall timeout, and ApiCall posts API requests as form fields with
 * timeout-based retry and error routing. Each call gets a GUID request id and is tracked in one of
 * two dictionaries until it finishes, so StopAllRequest can stop everything at once. A
 * connection-level failure calls StopAllRequest and raises
 * CommonConnectionEventDM.ConnectionErrorEvent instead of the caller's callback, so callbacks
 * receive only successful or specially handled results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace Product.DM.Private
{
	public static class ProductServerConnection
	{
		/// <summary>
		/// Pending static downloads by request id; A holds the coroutine and B the UnityWebRequest
		/// once sending starts, so StopAllRequest can dispose it.
		/// </summary>
		static Dictionary<string, Tuple<Coroutine, UnityWebRequest>> currentStaticRequestList = 
									new Dictionary<string, Tuple<Coroutine, UnityWebRequest>>();
		/// <summary>
		/// Pending API calls by request id; a retry replaces the entry with its new coroutine under
		/// the same id.
		/// </summary>
		static Dictionary<string, Coroutine> currentApiRequestList = new Dictionary<string, Coroutine>();

		public static void WebStaticCall<WebReq, T>(WebReq req, Action<T> callback) where WebReq : WebRequestData
		{
			// Adds to the caller's own header dictionary with Add, so one WebRequestData instance
			// can be passed only once or the duplicate key throws.
			req.RequestHeaders.Add("x-app-version", AppConst.AppVersion);

			var requestId = Guid.NewGuid().ToString();
			// StartCoroutine runs the body up to its first yield, so the yield null at its start
			// lets the id be added below before the coroutine can remove it.
			var current = Tuple<Coroutine, UnityWebRequest>.Get(null, null);
			current.A = Game.Instance.StartCoroutine(WebStaticCall(requestId, current, req.Path, req.RequestHeaders, callback));
			currentStaticRequestList.Add(requestId, current);
		}

		static IEnumerator WebStaticCall<T>(string requestId, Tuple<Coroutine, UnityWebRequest> request, 
				string url, Dictionary<string, string> headers, Action<T> callback)
		{
			// コルーチンの重複起動抑止を避けるためにワンフレーム遅延
			yield return null;

			// Clock.Now() is appended as the query string, so repeated fetches of the same path
			// use different URLs.
			using (var webRes = GetWebRequest<T>(new Uri($"{AppConfig.StaticUrl}{url}?{Clock.Now()}").ToString(), headers))
			{
				// Stored so StopAllRequest can dispose the request while it is still downloading.
				request.B = webRes.Req;
				var progress = webRes.Req.Send();

				// Send からレス取得までタイムアウトを計測する
				var startTime = Time.realtimeSinceStartup;
				var lastDownloadBytes = 0f;
				var isTimeout = false;
				// The timer measures stall time, not total time: it restarts whenever
				// downloadedBytes grows. With WebStaticTimeOutSec at 10, a transfer that gains
				// bytes every 5 seconds keeps running, while one with no new bytes for over 10
				// seconds is aborted.
				while (!progress.isDone)
				{
					var currentBytes = webRes.Req.downloadedBytes;
					// 差分がある場合はまだダウンロード継続中なので、タイマーをリセット
					if (lastDownloadBytes < currentBytes)
					{
						lastDownloadBytes = webRes.Req.downloadedBytes;
						startTime = Time.realtimeSinceStartup;
					}
					// 差分がない場合はタイムアウトしているか計算
					else if (AppConfig.WebStaticTimeOutSec < (Time.realtimeSinceStartup - startTime))
					{
						// Stops the transfer after the stall limit; the outcome is then judged by
						// the error check below.
						webRes.Req.Abort();
						break;
					}

					yield return null;
				}
				// The id is removed before any callback or error event, so a StopAllRequest from
				// there no longer sees this request.
				currentStaticRequestList.Remove(requestId);

				// 通信がエラーの場合
				if (isTimeout || !webRes.Req.isDone || webRes.Req.isError)
				{
					// 通信エラー処理
					StopAllRequest();
					// Every pending request, static or API, has just been stopped, and callback is
					// not called for this download.
					CommonConnectionEventDM.ConnectionErrorEvent.SafeInvoke(ConnectError.Connection, null);
					yield break;
				}

				// Data is read inside the using block, while the UnityWebRequest and its download
				// handler are still alive.
				callback.SafeInvoke(webRes.Data);
			}
		}

		/// <summary>
		/// Gives each download kind one shape: the request, its handler, and the typed result read
		/// from the handler.
		/// </summary>
		interface IWebRequest<T> : IDisposable
		{
			UnityWebRequest Req { get; }
			DownloadHandler Res { get; }
			T Data { get; }
		}

		class WebRequestFromString : IWebRequest<string>
		{
			public UnityWebRequest Req { get; private set; }
			public DownloadHandler Res { get { return Req.downloadHandler; } }
			public string Data { get { return Res.text; } }

			public WebRequestFromString(string url, IDictionary<string, string> param)
			{
				Req = UnityWebRequest.Get(url);
				if (param != null)
				{
					foreach (var kv in param)
					{
						Req.SetRequestHeader(kv.Key, kv.Value);
					}
				}
			}

			public void Dispose()
			{
				Req.Dispose();
			}
		}

		class WebRequestFromBytes : IWebRequest<byte[]>
		{
			public UnityWebRequest Req { get; private set; }
			public DownloadHandler Res { get { return Req.downloadHandler; } }
			public byte[] Data { get { return Res.data; } }

			public WebRequestFromBytes(string url, IDictionary<string, string> param)
			{
				Req = UnityWebRequest.Get(url);
				if (param != null)
				{
					foreach (var kv in param)
					{
						Req.SetRequestHeader(kv.Key, kv.Value);
					}
				}
			}

			public void Dispose()
			{
				Req.Dispose();
			}
		}

		class WebRequestFromTexture : IWebRequest<Texture>
		{
			public UnityWebRequest Req { get; private set; }
			public DownloadHandler Res { get { return Req.downloadHandler; } }
			/// <summary>
			/// The cast relies on UnityWebRequest.GetTexture having created a
			/// DownloadHandlerTexture.
			/// </summary>
			public Texture Data { get { return ((DownloadHandlerTexture)Res).texture; } }

			public WebRequestFromTexture(string url, IDictionary<string, string> param)
			{
				Req = UnityWebRequest.GetTexture(url);
				if (param != null)
				{
					foreach (var kv in param)
					{
						Req.SetRequestHeader(kv.Key, kv.Value);
					}
				}
			}

			public void Dispose()
			{
				Req.Dispose();
			}
		}

		class WebRequestFromAssetBundle : IWebRequest<AssetBundle>
		{
			public UnityWebRequest Req { get; private set; }
			public DownloadHandler Res { get { return Req.downloadHandler; } }
			public AssetBundle Data { get { return ((DownloadHandlerAssetBundle)Res).assetBundle; } }

			public WebRequestFromAssetBundle(string url, IDictionary<string, string> param)
			{
				Req = UnityWebRequest.GetAssetBundle(url);
				if (param != null)
				{
					foreach (var kv in param)
					{
						Req.SetRequestHeader(kv.Key, kv.Value);
					}
				}
			}

			public void Dispose()
			{
				Req.Dispose();
			}
		}

		class WebRequestFromAudioClip : IWebRequest<AudioClip>
		{
			public UnityWebRequest Req { get; private set; }
			public DownloadHandler Res { get { return Req.downloadHandler; } }
			public AudioClip Data { get { return ((DownloadHandlerAudioClip)Res).audioClip; } }

			public WebRequestFromAudioClip(string url, IDictionary<string, string> param)
			{
				// Audio is always requested with AudioType.ACC, whatever the URL points to.
				Req = UnityWebRequest.GetAudioClip(url, AudioType.ACC);
				if (param != null)
				{
					foreach (var kv in param)
					{
						Req.SetRequestHeader(kv.Key, kv.Value);
					}
				}
			}

			public void Dispose()
			{
				Req.Dispose();
			}
		}

		/// <summary>
		/// Chooses the wrapper by exact type match on T, so a subtype such as Texture2D reaches the
		/// throw. Each branch's cast succeeds because that wrapper implements IWebRequest for that
		/// very T.
		/// </summary>
		static IWebRequest<T> GetWebRequest<T>(string url, Dictionary<string, string> param)
		{
			var type = typeof(T);

			if (type == typeof(byte[]))
			{
				return new WebRequestFromBytes(url, param) as IWebRequest<T>;
			}

			if (type == typeof(string))
			{
				return new WebRequestFromString(url, param) as IWebRequest<T>;
			}

			if (type == typeof(AssetBundle))
			{
				return new WebRequestFromAssetBundle(url, param) as IWebRequest<T>;
			}

			if (type == typeof(Texture))
			{
				return new WebRequestFromTexture(url, param) as IWebRequest<T>;
			}

			if (type == typeof(AudioClip))
			{
				return new WebRequestFromAudioClip(url, param) as IWebRequest<T>;
			}

			throw new System.Exception("unknown type : " + type);
		}


		/// <summary>
		/// Builds the form fields sent with every API post: p is the request serialized with
		/// JsonUtility and v the app version. m is the first VersionMaster row's version, added
		/// when the request wants it and the default SQLite database is open. t is the access token
		/// for auth requests, and rid is the generated request id.
		/// </summary>
		public static void ApiCall<ApiReq, ApiRes>(ApiReq req, Action<ApiRes> callback,
			Dictionary<ApplicationError, Action<ApiRes>> errors = null)
			where ApiReq : ApiRequestData
			where ApiRes : ApiResponseData
		{

			var url = new Uri($"{AppConfig.ApiUrl}{req.Path}");
			var param = new Dictionary<string, string>
			{
				{ "p", JsonUtility.ToJson(req) },
				{ "v", AppConst.AppVersion }
			};
			if (req.IsCheckMasterVersion && SqliteDB.IsOpen("default"))
			{
				// Reads element 0, so the version table must hold at least one row whenever the
				// database is open.
				param.Add("m", VersionMaster.GetList(null)[0].Version.ToString());
			}
			if (req.IsRequireAuth)
			{
				param.Add("t", DataStore.Instance.UserData.AccessToken);
			}
			var requestId = Guid.NewGuid().ToString();
			// The same rid goes out on every retry, because param is passed unchanged to each new
			// attempt.
			param.Add("rid", requestId);

			var coroutine = Game.Instance.StartCoroutine(ApiCall(requestId, url.ToString(), param, callback, errors));
			currentApiRequestList.Add(requestId, coroutine);
		}

		/// <summary>
		/// Each attempt is a fresh coroutine; retryCount and firstRequestTime are passed down so
		/// the backoff and the overall time limit span all attempts.
		/// </summary>
		static IEnumerator ApiCall<ApiRes>(string requestId, string url, Dictionary<string, string> param,
			Action<ApiRes> callback,
			Dictionary<ApplicationError, Action<ApiRes>> errorCallbacks = null,
			int retryCount = 0, long firstRequestTime = 0)
			where ApiRes : ApiResponseData
		{
			if (retryCount == 0)
			{
				// Only the first attempt records the start time; retries keep it, so
				// ApiMaxRetryTime limits the total across attempts.
				firstRequestTime = Clock.Now();
			}

			// コルーチンの重複起動抑止を避けるためにワンフレーム遅延
			yield return null;

			var form = new WWWForm();
			if (param != null && param.Count > 0)
			{
				foreach (var key in param.Keys)
				{
					form.AddField(key, param[key]);
				}
			}

			ApiRes res;
			using (var webRes = UnityWebRequest.Post(url, form))
			{
				// Headers are set per attempt, reading the current user id each time.
				webRes.SetRequestHeader("x-uid", DataStore.Instance.UserData.UserId.ToString());
				webRes.SetRequestHeader("x-app-version", AppConst.AppVersion);

				var progress = webRes.Send();

				// Send からレス取得までタイムアウトを計測する
				var startTime = Time.realtimeSinceStartup;
				var isTimeout = false;
				var shouldRetry = false;
				// The timeout doubles per retry: with ApiTimeOutSec 5, attempts 0, 1 and 2 allow
				// 5, 10 and 20 seconds.
				float apiTimeOutSec = AppConfig.ApiTimeOutSec * Mathf.Pow(2, retryCount);
				while (!progress.isDone)
				{
					// タイムアウトしているか計算
					if (apiTimeOutSec < (Time.realtimeSinceStartup - startTime))
					{
						webRes.Abort();
						// Retries only while both limits hold: fewer than ApiMaxRetryCount retries
						// so far, and Clock still before firstRequestTime + ApiMaxRetryTime.
						// Otherwise the attempt ends as a timeout.
						if (retryCount < AppConfig.ApiMaxRetryCount && Clock.Now() < firstRequestTime + AppConfig.ApiMaxRetryTime)
						{
							shouldRetry = true;
						}
						else
						{
							isTimeout = true;
						}
						break;
					}
					yield return null;
				}

				// A body equal to AppConst.ApiProcessingStr is not a final answer and goes through
				// the same retry-or-timeout choice as a stalled request.
				if (webRes.downloadHandler.text == AppConst.ApiProcessingStr)
				{
					if (retryCount < AppConfig.ApiMaxRetryCount && Clock.Now() < firstRequestTime + AppConfig.ApiMaxRetryTime)
					{
						shouldRetry = true;
					}
					else
					{
						isTimeout = true;
					}
				}
				if (shouldRetry)
				{
					// 毎回一秒待機すると来すぎるので
					var waitTime = apiTimeOutSec - (Time.realtimeSinceStartup - startTime);
					// Waits out the rest of this attempt's timeout before retrying, e.g. a
					// processing answer after 2 of 10 seconds waits 8 more, while a timed-out
					// attempt waits nothing.
					if (0 < waitTime)
					{
						yield return new WaitForSeconds(waitTime);
					}

					// 登録していたコルーチンを解除して、ApiCallを再実行
					currentApiRequestList.Remove(requestId);
					// Remove must precede Add under the same id, or Add throws on the duplicate
					// key.
					var routine = ApiCall<ApiRes>(requestId, url, param, callback, errorCallbacks, retryCount + 1, firstRequestTime);
					var coroutine = Game.Instance.StartCoroutine(routine);
					currentApiRequestList.Add(requestId, coroutine);
					yield break;
				}

				// A timeout makes Create set ConnectError.TimeOut even if the body parsed.
				res = ApiResponseData.Create<ApiRes>(webRes, isTimeout ? ConnectError.TimeOut : ConnectError.None);
			}

			// If the app is in review mode and the response no longer carries is_review, review
			// mode is turned off and all requests stop. The shared event then reports whatever
			// error the response holds.
			if (AppConfig.IsReview && !res.IsReview)
			{
				AppConfig.IsReview = false;
				StopAllRequest();
				CommonConnectionEventDM.ConnectionErrorEvent.SafeInvoke(res.ConnectError, res.ErrorOptions);
				yield break;
			}

			// Order matters: connection errors are checked before application errors, and only a
			// clean response updates Clock and reaches callback.
			if (res.ConnectError != ConnectError.None)
			{
				// 通信エラー処理
				StopAllRequest();
				CommonConnectionEventDM.ConnectionErrorEvent.SafeInvoke(res.ConnectError, res.ErrorOptions);
			}
			else if (res.ApplicationError != ApplicationError.None)
			{
				// An application error without a handler registered for that exact code escalates
				// to ConnectError.Fatal and stops every pending request. A handled error leaves
				// the other requests running and drops only this id.
				if (errorCallbacks == null || !errorCallbacks.ContainsKey(res.ApplicationError))
				{
					// 特殊処理の登録がない場合は、強制終了
					StopAllRequest();
					CommonConnectionEventDM.ConnectionErrorEvent.SafeInvoke(ConnectError.Fatal, res.ErrorOptions);
				}
				else
				{
					// エラーコールバック
					currentApiRequestList.Remove(requestId);
					errorCallbacks[res.ApplicationError].SafeInvoke(res);
				}
			}
			else
			{
				// サーバーの時間を更新
				Clock.Update(res.ServerTime);

				// 通信正常処理
				currentApiRequestList.Remove(requestId);
				// Clock has already been synced to ServerTime, so the callback sees server time.
				// The id is removed first, so a StopAllRequest inside the callback finds only
				// other requests.
				callback.SafeInvoke(res);
			}
		}

		/// <summary>
		/// Stops every tracked coroutine and empties both lists; it is also called from inside the
		/// coroutines when a request fails.
		/// </summary>
		public static void StopAllRequest()
		{
			// 完了していないリクエストを終了
			foreach (var request in currentStaticRequestList.Values)
			{
				if (request == null)
				{
					continue;
				}

				// A null B means the coroutine had not yet started sending, so there is no request
				// to dispose.
				if (request.B != null)
				{
					request.B.Dispose();
				}

				Game.Instance.StopCoroutine(request.A);
			}
			currentStaticRequestList.Clear();

			// API entries hold only the coroutine, so their requests are not disposed here.
			foreach (var request in currentApiRequestList.Values)
			{
				if (request == null)
				{
					continue;
				}

				Game.Instance.StopCoroutine(request);
			}
			currentApiRequestList.Clear();
		}
	}
}
