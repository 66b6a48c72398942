/*
 * Drives the authentication flow by dispatching server ops for authentication, registration and
 * session validation. Each test checks the stored session, the events raised, the game state
 * reached and the request sent next. Other tests check the fields each request helper puts into
 * its outgoing model. Handlers on the static GameOperations events are attached inside try and
 * removed in finally, so a failing assertion cannot leave them subscribed. A Facebook login is
 * simulated by setting AccessToken.CurrentAccessToken, which is always cleared again in finally.
 */
using System;
using System.Collections.Generic;
using com.adjust.sdk;
using Facebook.Unity;
using TorlaNex.Authentication.Client.Models;
using TorlaNex.MightAndMayhem.Client.Models;
using UnityEngine;
using Xunit;

public class AuthTests : GameTest
{
	/// <summary>
	/// Fixed GUIDs let the assertions tell the session, account and device apart.
	/// </summary>
	static readonly Guid session = new Guid("00000000-0000-0000-0000-00000000c001");
	static readonly Guid account = new Guid("00000000-0000-0000-0000-00000000c002");
	static readonly Guid device = new Guid("00000000-0000-0000-0000-00000000c003");

	static AuthSessionResponseModel Session(Guid sessionGuid)
	{
		return new AuthSessionResponseModel { SessionGuid = sessionGuid, AccountGuid = account, DeviceGuid = device };
	}

	static AuthErrorResponseModel Error(AccountServerResponseCode code, string message = "refused")
	{
		return new AuthErrorResponseModel { ErrorCode = code, ResponseMessage = message };
	}

	static void FacebookLogIn()
	{
		// The social requests read the user ID "fb-user" and the token "fb-token" from this
		// current token.
		AccessToken.CurrentAccessToken = new AccessToken("fb-token", "fb-user");
	}

	#region Server ops

	/// <summary>
	/// AccountAuthenticated raises OnAccountAuthenticated, and the other two ops raise
	/// OnSessionValidated. Each stores the session, account and device, moves to GameMetadataLoad
	/// and requests metadata.
	/// </summary>
	[Theory]
	[InlineData(GameServerOps.AccountAuthenticated, "authenticated")]
	[InlineData(GameServerOps.SessionValidationCompleted, "validated")]
	[InlineData(GameServerOps.DeviceRegistered, "validated")]
	public void SessionOps_StoreTheSessionRaiseTheirEventAndLoadMetadata(GameServerOps op, string expected)
	{
		var raised = new List<string>();
		Action onAuthenticated = () => raised.Add("authenticated"), onValidated = () => raised.Add("validated");
		GameOperations.OnAccountAuthenticated += onAuthenticated;
		GameOperations.OnSessionValidated += onValidated;
		try {
			Receive(op, Session(session));
		}
		finally {
			GameOperations.OnAccountAuthenticated -= onAuthenticated;
			GameOperations.OnSessionValidated -= onValidated;
		}

		// Assert.Single proves that only one of the two events fired.
		Assert.Equal(expected, Assert.Single(raised));
		Assert.Equal(session, AuthManager.authSessionGuid);
		Assert.Equal((account, device), (AuthManager.AuthConfig.AccountGuid, AuthManager.AuthConfig.DeviceGuid));
		Assert.Equal(GameRunningState.GameMetadataLoad, Game.CurrentState);
		SentOne(GameClientOps.RequestGameMetadata);
	}

	[Fact]
	public void AccountRegistered_StoresTheSessionAndLeavesTheRunningGame()
	{
		int raised = 0;
		Action onRegistered = () => raised++;
		// Starting at LoginScreen shows that registration keeps the current state and sends
		// nothing.
		Game.TransitionGameState(GameRunningState.LoginScreen);
		GameOperations.OnAccountRegistered += onRegistered;
		try {
			Receive(GameServerOps.AccountRegistered, Session(session));
		}
		finally {
			GameOperations.OnAccountRegistered -= onRegistered;
		}

		Assert.Equal(1, raised);
		Assert.Equal(session, AuthManager.authSessionGuid);
		Assert.Equal(account, AuthManager.AuthConfig.AccountGuid);
		Assert.Equal(GameRunningState.LoginScreen, Game.CurrentState);
		Assert.Empty(Sent());
	}

	/// <summary>
	/// An empty session GUID on a success op, or a DeviceRegistrationFailed op, moves the game to
	/// FatalException and leaves no auth data.
	/// </summary>
	[Theory]
	[InlineData(GameServerOps.AccountAuthenticated)]
	[InlineData(GameServerOps.AccountRegistered)]
	[InlineData(GameServerOps.SessionValidationCompleted)]
	[InlineData(GameServerOps.DeviceRegistrationFailed)]
	public void SessionOps_EmptySessionOrFailedDeviceRegistrationIsFatal(GameServerOps op)
	{
		Game.TransitionGameState(GameRunningState.LoginScreen);

		Receive(op, Session(Guid.Empty));

		Assert.Equal(GameRunningState.FatalException, Game.CurrentState);
		Assert.False(AuthManager.HaveAuthData);
	}

	/// <summary>
	/// A blank or null message is replaced by "Login Failed", and other messages pass through
	/// unchanged. Both failure events share one listener, so the single entry shows that only one
	/// event fired.
	/// </summary>
	[Theory]
	[InlineData(GameServerOps.AccountAuthenticationFailed, " ", "Login Failed")]
	[InlineData(GameServerOps.AccountAuthenticationFailed, null, "Login Failed")]
	[InlineData(GameServerOps.AccountAuthenticationFailed, "Wrong password", "Wrong password")]
	[InlineData(GameServerOps.AccountRegistrationFailed, "Name taken", "Name taken")]
	public void FailedOps_TellTheListenerTheCodeAndMessage(GameServerOps op, string message, string shown)
	{
		var heard = new List<(AccountServerResponseCode, string)>();
		Action<AccountServerResponseCode, string> listener = (code, text) => heard.Add((code, text));
		GameOperations.OnAccountAuthenticationFailed += listener;
		GameOperations.OnAccountRegistrationFailed += listener;
		try {
			Receive(op, Error(AccountServerResponseCode.ServerError, message));
		}
		finally {
			GameOperations.OnAccountAuthenticationFailed -= listener;
			GameOperations.OnAccountRegistrationFailed -= listener;
		}

		Assert.Equal((AccountServerResponseCode.ServerError, shown), Assert.Single(heard));
		Assert.Empty(Sent());
	}

	[Fact]
	public void AccountAuthenticationFailed_WithoutListenerRegistersTheDeviceAnew()
	{
		// With no listener attached, an authentication failure clears the stored session, moves to
		// DeviceRegistration and asks to register the device again.
		AuthManager.SetAuthSessionInfo(Session(session));

		Receive(GameServerOps.AccountAuthenticationFailed, Error(AccountServerResponseCode.ServerError));

		Assert.False(AuthManager.HaveAuthData);
		Assert.Equal(GameRunningState.DeviceRegistration, Game.CurrentState);
		SentOne(GameClientOps.RequestDeviceRegistration);
	}

	[Fact]
	public void SessionValidationFailed_LockedAccountShowsTheLockedScreen()
	{
		int raised = 0;
		Action onFailed = () => raised++;
		GameOperations.OnSessionValidationFailed += onFailed;
		try {
			// AccountLocked raises the failure event and opens LockedAccountMenu without sending
			// anything.
			Receive(GameServerOps.SessionValidationFailed, Error(AccountServerResponseCode.AccountLocked));
		}
		finally {
			GameOperations.OnSessionValidationFailed -= onFailed;
		}

		Assert.Equal(1, raised);
		Assert.NotNull(Open<LockedAccountMenu>());
		Assert.Empty(Sent());
	}

	/// <summary>
	/// Covers three cases: a stored session with an error model, no session with an error model,
	/// and a stored session with no payload at all. With a stored session the client authenticates
	/// again with its account and device and stays in Startup. Without one it sends nothing and
	/// goes to LoginScreen.
	/// </summary>
	[Theory]
	[InlineData(true, false)]
	[InlineData(false, false)]
	[InlineData(true, true)]
	public void SessionValidationFailed_InvalidSessionAuthenticatesTheStoredDeviceElseGoesToLogin(bool stored, bool noData)
	{
		int raised = 0;
		Action onFailed = () => raised++;
		if (stored) {
			AuthManager.SetAuthSessionInfo(Session(session));
		}
		Game.TransitionGameState(GameRunningState.Startup);
		GameOperations.OnSessionValidationFailed += onFailed;
		try {
			// The op is built by hand so that data can be null, covering a failure that carries no
			// error model.
			var data = noData ? null : GameOperations.SerializeOp(Error(AccountServerResponseCode.InvalidSession));
			GameOperationsManager.Dispatch(new ServerOperationItemModel { op = GameServerOps.SessionValidationFailed, data = data });
		}
		finally {
			GameOperations.OnSessionValidationFailed -= onFailed;
		}

		Assert.Equal(1, raised);
		if (stored) {
			var request = Data<AuthenticateUserRequestModel>(SentOne(GameClientOps.RequestUserAuthentication));
			Assert.Equal((account, device), (request.AccountGuid, request.DeviceGuid));
			Assert.Equal(GameRunningState.Startup, Game.CurrentState);
		}
		else {
			Assert.Empty(Sent());
			Assert.Equal(GameRunningState.LoginScreen, Game.CurrentState);
		}
	}

	#endregion

	#region Requests

	[Fact]
	public void RequestRegisterDevice_SendsANewDeviceWithItsDescription()
	{
		// Expected to go out at realtime priority, with a freshly made non-empty device GUID and a
		// description that contains the device model.
		GameOperations.RequestRegisterDevice();

		var op = SentOne(GameClientOps.RequestDeviceRegistration);
		var request = Data<DeviceRegistrationRequestModel>(op);
		Assert.Equal(GameOpPriorities.realtime, op.priority);
		Assert.Equal((AuthManager.ApplicationGuid, Game.DeviceTypeID), (request.ApplicationGuid, request.DeviceTypeID));
		Assert.NotEqual(Guid.Empty, request.DeviceGuid);
		Assert.Contains(" [Model] " + SystemInfo.deviceModel, request.DeviceInfo);
	}

	[Fact]
	public void RequestAuthenticateDeviceAndUser_SendTheStoredDeviceOrTheLogin()
	{
		AuthManager.SetAuthSessionInfo(Session(session));

		// Device authentication sends the stored account and device and no email. Login
		// authentication sends the email and password with an empty account GUID, but still with
		// the stored device.
		GameOperations.RequestAuthenticateDevice();
		GameOperations.RequestAuthenticateUser("player@example.org", "secret");

		var ops = Sent();
		Assert.All(ops, o => Assert.Equal(GameClientOps.RequestUserAuthentication, o.op));
		Assert.Equal(2, ops.Count);
		var byDevice = Data<AuthenticateUserRequestModel>(ops[0]);
		var byLogin = Data<AuthenticateUserRequestModel>(ops[1]);
		Assert.Equal((AuthManager.ApplicationGuid, account, device, (string)null), (byDevice.ApplicationGuid, byDevice.AccountGuid, byDevice.DeviceGuid, byDevice.Email));
		Assert.Equal(("player@example.org", "secret", Guid.Empty, device), (byLogin.Email, byLogin.Password, byLogin.AccountGuid, byLogin.DeviceGuid));
	}

	[Fact]
	public void RequestValidateSession_SendsTheCurrentSession()
	{
		AuthManager.SetAuthSessionInfo(Session(session));

		// The GUID argument is not what is sent. The request carries the stored session instead.
		GameOperations.RequestValidateSession(Guid.NewGuid());

		Assert.Equal(session, Data<ValidateSessionRequestModel>(SentOne(GameClientOps.authValidate)).SessionGuid);
	}

	[Fact]
	public void RequestRegisterUser_SendsTheLoginWithTheSession()
	{
		AuthManager.SetAuthSessionInfo(Session(session));

		// Registration carries the stored account and session, and the current language as the
		// display-name language.
		GameOperations.RequestRegisterUser("player@example.org", "Player", "secret");

		var request = Data<RegisterUserRequestModel>(SentOne(GameClientOps.RequestUserRegistration));
		Assert.Equal(("player@example.org", "Player", "secret"), (request.Email, request.DisplayName, request.Password));
		Assert.Equal((account, session, Localization.CurrentLanguage), (request.AccountGuid, request.SessionGuid, request.DisplayNameLanguageId));
	}

	[Fact]
	public void FacebookRequests_SendTheFacebookTokenWhenLoggedIn()
	{
		AuthManager.SetAuthSessionInfo(Session(session));
		FacebookLogIn();
		try {
			// Each call goes out under its own op: RequestUserAuthentication, authRegister or
			// RequestBindSocialTokenWithAccount. All three carry the token's user ID and token
			// string. The bind request takes its display name from the fixture account.
			GameOperations.RequestAuthenticateSocialUser(SocialNetworkProviders.Facebook);
			GameOperations.RequestRegisterSocialUser(SocialNetworkProviders.Facebook, "Player");
			GameOperations.BindSocialAccountRequest(SocialNetworkProviders.Facebook);
		}
		finally {
			AccessToken.CurrentAccessToken = null;
		}

		var ops = Sent();
		var login = Data<AuthenticateUserRequestModel>(Assert.Single(ops, o => o.op == GameClientOps.RequestUserAuthentication));
		Assert.Equal(("fb-user", "fb-token", SocialNetworkProviders.Facebook, device), (login.SocialAccountID, login.SocialNetworkToken, login.SocialProvider, login.DeviceGuid));
		var register = Data<RegisterUserRequestModel>(Assert.Single(ops, o => o.op == GameClientOps.authRegister));
		Assert.Equal(("fb-user", "fb-token", "Player", account, session), (register.SocialAccountID, register.SocialToken, register.DisplayName, register.AccountGuid, register.SessionGuid));
		var bind = Data<BindSocialTokenRequest>(Assert.Single(ops, o => o.op == GameClientOps.RequestBindSocialTokenWithAccount));
		Assert.Equal(("fb-user", "fb-token", "Tester", account), (bind.SocialAccountID, bind.SocialToken, bind.DisplayName, bind.AccountGuid));
	}

	/// <summary>
	/// Nothing is sent when there is no token, or when the provider is None even though a token
	/// exists.
	/// </summary>
	[Theory]
	[InlineData(false, SocialNetworkProviders.Facebook)]
	[InlineData(true, SocialNetworkProviders.None)]
	public void FacebookRequests_SendNothingWithoutAFacebookLogin(bool loggedIn, SocialNetworkProviders provider)
	{
		if (loggedIn) {
			FacebookLogIn();
		}
		try {
			GameOperations.RequestAuthenticateSocialUser(provider);
			GameOperations.RequestRegisterSocialUser(provider, "Player");
			GameOperations.BindSocialAccountRequest(provider);
		}
		finally {
			AccessToken.CurrentAccessToken = null;
		}

		Assert.Empty(Sent());
	}

	[Fact]
	public void AdjustAttributionUpdated_SendsTheAttributionWithTheAccountId()
	{
		// Each attribution field is copied into the matching model field. The model also gets the
		// test account's ID 1001 and goes out at realtime priority.
		GameOperations.AdjustAttributionUpdated(new AdjustAttribution { adgroup = "g", adid = "i", campaign = "c", clickLabel = "l", creative = "r", network = "n", trackerName = "tn", trackerToken = "tt" });

		var op = SentOne(GameClientOps.ActivateCampaign);
		var model = Data<AdjustAttributionModel>(op);
		Assert.Equal(GameOpPriorities.realtime, op.priority);
		Assert.Equal(("g", "i", "c", "l", "r", "n", "tn", "tt"), (model.AdGroup, model.AdId, model.Campaign, model.ClickLabel, model.Creative, model.Network, model.TrackerName, model.TrackerToken));
		Assert.Equal(1001, model.UserId);
	}

	#endregion
}
