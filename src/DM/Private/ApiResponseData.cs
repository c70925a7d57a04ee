/*
 * Defines the common response base that ApiCall parses from a UnityWebRequest body, plus
 * ApiParamBase with its presence flag and the nullable Long and Int wrappers used in payloads.
 * Create parses the body into the concrete response type. When parsing yields null, it builds a
 * body that carries only a connect error. When the parsed body has a nested error_option_obj
 * string, it fills ErrorOptionObj by reflection. Getters elsewhere read the flag n to tell a
 * present object from a default-built one.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using System.Reflection;

namespace Product.DM.Private
{
	public abstract class ApiResponseData : ApiParamBase
	{
		[SerializeField] int connect_error;
		[SerializeField] int application_error;
		[SerializeField] string error_options;
		[SerializeField] string error_option_obj;

		[SerializeField] long t;
		[SerializeField] bool is_review;

		protected ApiResponseData() { }

		public static T Create<T>(UnityWebRequest webReq, ConnectError error = ConnectError.None) where T : ApiResponseData
		{
			// Request errors are only logged here; the result still comes from parsing the body.
			if (!string.IsNullOrEmpty(webReq.error))
			{
				MyLogger.LogError(webReq.error);
			}

			// JsonUtility fills only the fields present in the body and the rest keep their
			// defaults, so connect_error and application_error stay 0 when the server omits them.
			var t = JsonUtility.FromJson<T>(webReq.downloadHandler.text);

			if (t == null)
			{
				// An unparsable body still yields a response: its connect_error is Connection if
				// the request itself failed, otherwise the passed error.
				t = JsonUtility.FromJson<T>("{\"connect_error\": " + (webReq.isError ? (int)ConnectError.Connection : (int)error) + "}");
			}
			else if (error != ConnectError.None)
			{
				// An explicit error overrides whatever the server body said, and ErrorOptionObj is
				// then left unfilled.
				t.connect_error = (int)error;
			}
			else if (!string.IsNullOrEmpty(t.error_option_obj))
			{
				// T must declare a public property named ErrorOptionObj with a setter, since its
				// type is read here and the nested JSON string is parsed into that type.
				var fi = typeof(T).GetProperty("ErrorOptionObj"); // ErrorOptionObj プロパティを取得
				var type = fi.PropertyType; // 型を取得
				var v = JsonUtility.FromJson(t.error_option_obj, type);
				fi.SetValue(t, v, null);
			}

			return t;
		}

		public ConnectError ConnectError => (ConnectError)connect_error;
		public ApplicationError ApplicationError => (ApplicationError)application_error;
		public string ErrorOptions => error_options;
		public long ServerTime => t;
		public bool IsReview => is_review;
	}

	[Serializable]
	public class ApiParamBase
	{
		/// <summary>
		/// Presence flag exposed through ThisIsNotNull; payload constructors set it true, so a JSON
		/// object without it reads as absent.
		/// </summary>
		[SerializeField] protected bool n;
		public ApiParamBase() { }

		public bool ThisIsNotNull { get { return n; } protected set { n = value; } }
		protected bool thisIsNotNull { get { return n; } set { n = value; } }
	}

	[Serializable]
	public class Long : ApiParamBase
	{
		[SerializeField] long v;

		/// <summary>
		/// Maps null to n = false with value 0: new Long(null).Value is 0 and ThisIsNotNull is
		/// false, while new Long(5) keeps 5 with n = true.
		/// </summary>
		public Long(long? v)
		{
			if (v == null)
			{
				this.n = false;
				this.v = 0;
			}
			else
			{
				this.n = true;
				this.v = (long)v;
			}
		}

		public long Value { get { return v; } }
	}

	[Serializable]
	public class Int : ApiParamBase
	{
		[SerializeField] int v;

		/// <summary>
		/// Same mapping as Long for int: null gives 0 and a false flag.
		/// </summary>
		public Int(int? v)
		{
			if (v == null)
			{
				this.n = false;
				this.v = 0;
			}
			else
			{
				this.n = true;
				this.v = (int)v;
			}
		}

		public int Value { get { return v; } }
	}
}
