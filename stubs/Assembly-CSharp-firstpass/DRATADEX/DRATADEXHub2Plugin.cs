// Stand-in for the publisher SDK's sign-in hub plugin (namespace DRATADEXHub2Plugin); not the SDK. It plays the
// hub server too: guests and accounts live in memory, and each request is answered next frame, as a native
// callback would be, by SendMessage(callback, json) on the GameObject that the caller names; each answer is logged as it goes.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace DRATADEXHub2Plugin
{
	public static class DRATADEXHub
	{
		public const string GAME_INDEX = "1";
		public const string APP_ID = "1000001";
		/// <summary>The app's version; UpdatePatchManager offers a new app when the CDN's AppVersion is higher.</summary>
		public const string BUNDLE_VERSION = "1.0.0";
		public static readonly HubPlugin plugin = new HubPlugin();
	}

	public static class SocialService
	{
		public const string Facebook = "facebook";
		public const string GooglePlus = "googleplus";
	}

	public static class SocialRequestType
	{
		public const string InvitationList = "invitation_list";
		public const string AppInvitation = "app_invitation";
		public const string Share = "share";
		public const string AppMessage = "app_message";
		public const string Query = "query";
	}

	/// <summary>Every method returns 0 (request accepted); the answer comes with the callback.</summary>
	public class HubPlugin
	{
		/// <summary>The id of the one device that this player plays.</summary>
		internal const string DeviceId = "400000000000001";
		const int ERROR_GUEST = 1402;       // no such guest (LoginManager then offers the account login)
		const int ERROR_NOT_SIGNED_IN = 1403;
		const int ERROR_CANDIDATE = 1405;   // GuestBind to a uid that GuestAcquireUid did not hand out
		const int ERROR_PATH = 1404;

		private int m_LastId = new System.Random().Next(100000000, 900000000);   // each device its own ids, kept in hub.json
		private readonly HashSet<string> m_Guests = new HashSet<string>();        // made by guest/create, not bound yet
		private readonly HashSet<string> m_Candidates = new HashSet<string>();    // handed out by GuestAcquireUid, not bound yet
		private string m_DeviceAccount;   // the account bound to this device: device/registered says is_registered
		private string m_SignedIn;        // the account signed in (Auth, GuestBind), read by user/me

		/// <summary>Reads back the ids that earlier runs made, which the hub's server would keep (file hub.json).</summary>
		public int Initialize()
		{
			string path = System.IO.Path.Combine(Application.persistentDataPath, "hub.json");
			if (!System.IO.File.Exists(path))
				return 0;
			JsonNode state = JsonNode.Parse(System.IO.File.ReadAllText(path));
			m_LastId = (int)state["last"];
			m_DeviceAccount = (string)state["device"];
			foreach (JsonNode guest in state["guests"].AsArray())
				m_Guests.Add((string)guest);
			foreach (JsonNode uid in state["candidates"]?.AsArray() ?? new JsonArray())
				m_Candidates.Add((string)uid);
			return 0;
		}

		private void Save()
		{
			var guests = new JsonArray();
			foreach (string guest in m_Guests)
				guests.Add(guest);
			var candidates = new JsonArray();
			foreach (string uid in m_Candidates)
				candidates.Add(uid);
			var state = new JsonObject { ["last"] = m_LastId, ["device"] = m_DeviceAccount, ["guests"] = guests, ["candidates"] = candidates };
			System.IO.Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllText(System.IO.Path.Combine(Application.persistentDataPath, "hub.json"), state.ToJsonString());
		}

		public int AsyncRequest(string path, string json, GameObject target, string callback)
		{
			JsonObject reply;
			switch (path)
			{
				case "device/registered":
					reply = Ok();
					reply["is_registered"] = m_DeviceAccount != null;
					break;
				case "guest/create":
					string guest = NewId();
					m_Guests.Add(guest);
					Save();
					reply = Ok();
					reply["guest_uid"] = guest;
					reply["did"] = DeviceId;
					break;
				case "guest/auth":
					string uid = Field(json, "guest_uid")?.ToString();
					if (uid == null || !m_Guests.Contains(uid))
						reply = Error(ERROR_GUEST, "guest " + uid + " not found");
					else
					{
						reply = Ok();
						reply["guest_uid"] = uid;
						reply["did"] = DeviceId;
					}
					break;
				case "user/me":
					reply = m_SignedIn == null ? Error(ERROR_NOT_SIGNED_IN, "not signed in") : UserOf(Ok(), m_SignedIn);
					break;
				case "users":
					// The accounts of the uid_list that the hub holds (this device's).
					var users = new JsonArray();
					foreach (JsonNode listed in Field(json, "uid_list") as JsonArray ?? new JsonArray())
						if (listed?.ToString() == m_DeviceAccount)
							users.Add(UserOf(new JsonObject(), m_DeviceAccount));
					reply = Ok();
					reply["users"] = users;
					break;
				case "user/me/notifications":
					// The hub keeps no notifications for its accounts.
					reply = m_SignedIn == null ? Error(ERROR_NOT_SIGNED_IN, "not signed in") : Ok();
					if (m_SignedIn != null)
						reply["notifications"] = new JsonArray();
					break;
				default:
					reply = Error(ERROR_PATH, "unknown request " + path);
					break;
			}
			reply["type"] = path;
			return Answer(target, callback, reply);
		}

		/// <summary>The hub's sign-in: the account bound to this device, or a new account that is then bound to it.</summary>
		public int Auth(GameObject target, string callback)
		{
			if (m_DeviceAccount == null)
			{
				m_DeviceAccount = NewId();
				Save();
			}
			return Answer(target, callback, SignIn(m_DeviceAccount));
		}

		public int Logout(GameObject target, string callback)
		{
			m_SignedIn = null;
			return Answer(target, callback, Ok());
		}

		/// <summary>Hands out a new account uid that GuestBind may bind a guest to.</summary>
		public int GuestAcquireUid(GameObject target, string callback)
		{
			string uid = NewId();
			m_Candidates.Add(uid);
			Save();
			JsonObject reply = Ok();
			reply["uid"] = uid;
			return Answer(target, callback, reply);
		}

		public int GuestBind(string guestUid, string candidateUid, GameObject target, string callback)
		{
			if (!m_Guests.Contains(guestUid ?? ""))
				return Answer(target, callback, Error(ERROR_GUEST, "guest " + guestUid + " not found"));
			if (!m_Candidates.Remove(candidateUid ?? ""))
				return Answer(target, callback, Error(ERROR_CANDIDATE, "uid " + candidateUid + " was not acquired"));
			m_Guests.Remove(guestUid);
			m_DeviceAccount = candidateUid;
			Save();
			return Answer(target, callback, SignIn(candidateUid));
		}

		/// <summary>No social network is reachable: lists come back empty.</summary>
		public int SocialRequest(string service, string requestType, string json, GameObject target, string callback)
		{
			JsonObject reply = Ok();
			if (requestType == SocialRequestType.InvitationList)
				reply["users"] = new JsonArray();
			else if (requestType == SocialRequestType.AppInvitation)
				reply["receivers"] = new JsonArray();
			return Answer(target, callback, reply);
		}

		/// <summary>The dialog is closed at once.</summary>
		public int ShowDialog(string path, GameObject target, string callback)
		{
			return Answer(target, callback, Ok());
		}

		private string NewId()
		{
			return (++m_LastId).ToString();
		}

		private JsonObject SignIn(string uid)
		{
			m_SignedIn = uid;
			JsonObject reply = Ok();
			reply["uid"] = uid;
			reply["did"] = DeviceId;
			reply["sessionkey"] = "sk" + uid + "x" + NewId();
			return reply;
		}

		/// <summary>An account as user/me and users answer it.</summary>
		private static JsonObject UserOf(JsonObject into, string uid)
		{
			into["uid"] = uid;
			into["id"] = "user" + uid;
			into["email"] = "user" + uid + "@hub.example";
			into["country"] = "KR";
			return into;
		}

		/// <summary>A field of a request body such as {"guest_uid":100000001}; null when there is none.</summary>
		private static JsonNode Field(string json, string name)
		{
			try
			{
				return JsonNode.Parse(json)?[name];
			}
			catch (JsonException)
			{
				return null;
			}
		}

		private static JsonObject Ok()
		{
			return new JsonObject { ["error_code"] = 0 };
		}

		private static JsonObject Error(int code, string message)
		{
			return new JsonObject { ["error_code"] = code, ["error_msg"] = message };
		}

		private static int Answer(GameObject target, string callback, JsonObject reply)
		{
			string json = reply.ToJsonString();
			PlayerLoop.Post(() =>
			{
				Debug.Log("Hub " + callback + ": " + json);
				if (target != null)
					target.SendMessage(callback, json);
			});
			return 0;
		}
	}
}
