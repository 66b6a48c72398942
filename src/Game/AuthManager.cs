using System;
using TorlaNex.Authentication.Client.Models;
using UnityEngine;

/// <summary>
/// The identity of this install as the server knows it: the account and device guids are kept in
/// PlayerPrefs across runs, the session guid lives for this run only.
/// </summary>
public static class AuthManager
{
	/// <summary>
	/// Identifies this game to the authentication server; the same for every install.
	/// </summary>
	public static readonly Guid ApplicationGuid = new Guid("5d0c7a3e-8b41-4f6a-9e2d-3c1b7f60a914");

	const string AccountGuidKey = "auth_account_guid";
	const string DeviceGuidKey = "auth_device_guid";

	public static Guid deviceGuid;
	public static Guid accountGuid;
	public static Guid authSessionGuid;

	/// <summary>
	/// The auth data stored in PlayerPrefs.
	/// </summary>
	public static AuthConfigData AuthConfig
	{
		get {
			return new AuthConfigData {
				AccountGuid = ReadGuid(AccountGuidKey),
				DeviceGuid = ReadGuid(DeviceGuidKey)
			};
		}
	}

	public static bool HaveAuthData
	{
		get {
			var config = AuthConfig;
			return config.AccountGuid != Guid.Empty && config.DeviceGuid != Guid.Empty;
		}
	}

	/// <summary>
	/// Stores the session of a successful authentication, registration or validation. The
	/// account and device guids are kept across runs.
	/// </summary>
	public static void SetAuthSessionInfo(AuthSessionResponseModel model)
	{
		authSessionGuid = model.SessionGuid;
		if (model.AccountGuid != Guid.Empty) {
			accountGuid = model.AccountGuid;
		}
		if (model.DeviceGuid != Guid.Empty) {
			deviceGuid = model.DeviceGuid;
		}
		PlayerPrefs.SetString(AccountGuidKey, accountGuid.ToString());
		PlayerPrefs.SetString(DeviceGuidKey, deviceGuid.ToString());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// With stored auth data the device authenticates, otherwise it is registered first.
	/// </summary>
	public static void StartPlayerAuthentication()
	{
		if (HaveAuthData) {
			var config = AuthConfig;
			accountGuid = config.AccountGuid;
			deviceGuid = config.DeviceGuid;
			GameOperations.RequestAuthenticateDevice();
		}
		else {
			Game.TransitionGameState(GameRunningState.DeviceRegistration);
		}
	}

	/// <summary>
	/// Forgets the stored device and account, so the next start registers a new device.
	/// </summary>
	public static void WipeDevData()
	{
		accountGuid = Guid.Empty;
		deviceGuid = Guid.Empty;
		authSessionGuid = Guid.Empty;
		PlayerPrefs.SetString(AccountGuidKey, string.Empty);
		PlayerPrefs.SetString(DeviceGuidKey, string.Empty);
		PlayerPrefs.Save();
	}

	static Guid ReadGuid(string key)
	{
		Guid value;
		if (PlayerPrefs.HasKey(key) && Guid.TryParse(PlayerPrefs.GetString(key), out value)) {
			return value;
		}
		return Guid.Empty;
	}
}

/// <summary>
/// The auth data kept across runs.
/// </summary>
public class AuthConfigData
{
	public Guid AccountGuid;
	public Guid DeviceGuid;
}
