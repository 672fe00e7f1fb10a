using UnityEngine;
using Xunit;

public class SignInTests : Play
{
	const string email = "learner@pelvovia.example", password = "secret";

	// the stand-in of the vendor's service, knowing one account, and pubvar pointed at it
	static VendorServer Service()
	{
		var server = new VendorServer();
		server.Accounts[email] = password;
		pubvar.SetAutoAuthURL = server.Url + "SetAutoAuth.php";
		pubvar.LoginURL = server.Url + "Login.php";
		pubvar.OnLineURL = server.Url + "LoginOnline.php";
		return server;
	}

	// as MainScene starts it once the service has accepted the access code, which set the password
	void LoginToDB(string pwd)
	{
		pubvar.stringOfPwd = pwd;
		// Started on the scene's first behaviour, so the player resumes it every frame.
		Player.Behaviours()[0].StartCoroutine(new myLogin().LoginToDB(email));
	}

	[Fact]
	public void MainScene_RefusesABadCode_OpensHelpAndHomePage_PlaysF10_OpensCopyright()
	{
		using var server = Service();
		Start("MainScene");
		Go("type 123");
		Click(pubvar.StrTable[8]);
		// Gives any post time to return, so a refusal would show here had one been sent.
		System.Threading.Thread.Sleep(300);
		Go("wait 0.5");
		Assert.Contains(pubvar.StrTable[196], screen);   // not the stand-in's refusal: nothing was sent
		Click(pubvar.StrTable[171]);
		Assert.Contains("open " + pubvar.HelpBaseAddr, log.ToString());
		Click(pubvar.StrTable[10]);
		Assert.Contains("open " + pubvar.serverBaseAddr, log.ToString());
		Go("key F10");
		Assert.Contains("play voices/How are you doing today (0.5 s)", log.ToString());
		Click(pubvar.StrTable[9]);
		Assert.Equal("CopyrightScene", Player.scene);
	}

	[Theory]
	[InlineData("1234567890123456789a")]   // not a digit
	[InlineData("1234567890.234567890")]   // a dot passes the digit check, not the code check
	[InlineData("00012345678901234567")]   // zero tag
	[InlineData("12345678901234569999")]   // check digits 9999 read backwards: above any sum mod 4657
	public void AccessCodeCheck_RefusesEachMalformedCode(string code)
	{
		Start("MainScene");
		Go("type " + code);
		Click(pubvar.StrTable[8]);
		Assert.Equal(pubvar.StrTable[196], pubvar.myMsg);
		// The email is set only on a successful login.
		Assert.Equal("", pubvar.stringOfEmail);
	}

	[Fact]
	public void LoginToDB_SignsInCountsTheDeviceAndLoadsTheSelection()
	{
		using var server = Service();
		// One device is already online before this login.
		server.OnLine[email] = 1;
		Start("MainScene");
		LoginToDB(password);
		Until(() => Player.scene == "selecttestScene");
		Assert.Equal(1, pubvar.LoginSuccessFlag);
		Assert.Equal(email, PlayerPrefs.GetString("PlayerEmail"));
		Assert.Equal("", PlayerPrefs.GetString("stringOfPwd"));   // the password is not kept
		// The recorded count is the service's 1 plus this device.
		Assert.Equal(2, server.OnLine[email]);
	}

	[Fact]
	public void LoginToDB_ShowsARefusalAndANetworkError()
	{
		using (var server = Service())
		{
			Start("MainScene");
			LoginToDB("wrong");
			Until(() => screen.Contains(pubvar.StrTable[15]));
		}
		// With the service stopped, the post fails and shows the network error.
		Start("MainScene");   // the service has stopped
		LoginToDB(password);
		Until(() => screen.Contains(pubvar.StrTable[71]));
		Assert.Equal(0, pubvar.LoginSuccessFlag);
	}

	// signed in on two devices, presses Quit on the copyright page
	void SignOut(string pwd)
	{
		pubvar.LoginSuccessFlag = 1;
		// Two devices online. A sign-out leaves the service recording 1.
		pubvar.numOnLine = 2;
		pubvar.stringOfEmail = email;
		pubvar.stringOfPwd = pwd;
		Start("CopyrightScene");
		Click(pubvar.StrTable[33]);
		// Quit while signed in waits for the sign-out instead of ending.
		Assert.False(Player.ended);
	}

	[Fact]
	public void Copyright_BackAndQuitWhenSignedOut_SignsOutWhenSignedIn_StaysSignedInWhenItFails()
	{
		Start("CopyrightScene");
		Click(pubvar.StrTable[0]);
		Assert.Equal("MainScene", Player.scene);
		Start("CopyrightScene");
		Click(pubvar.StrTable[33]);
		Assert.True(Player.ended);

		using (var server = Service())
		{
			server.OnLine[email] = 2;
			SignOut(password);
			Until(() => screen.Contains(pubvar.StrTable[17]));
			Assert.Equal(0, pubvar.LoginSuccessFlag);
			Assert.Equal(1, server.OnLine[email]);
			SignOut("wrong");   // the service refuses
			Until(() => screen.Contains(pubvar.StrTable[138]));
			// A refused sign-out keeps the user signed in.
			Assert.Equal(1, pubvar.LoginSuccessFlag);
		}
		SignOut(password);   // the service has stopped
		Until(() => screen.Contains(pubvar.StrTable[138]));
		Assert.Equal(1, pubvar.LoginSuccessFlag);
	}
}
