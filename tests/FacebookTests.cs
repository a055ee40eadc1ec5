/*
 * Tests social sign-in: the main-menu toggle, the level-complete share button and the friends
 * leaderboard. Leaderboard builds that scene by hand and is also registered as the "0 Friends"
 * scene, so SignIn can reload it for a new player before sending CallFBLogin.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FacebookTests : SceneTest
{
	[Fact]
	public void TheMainMenuButtonSignsInAndOutAndShowsTheMatchingImage()
	{
		GameObject leftover = Obj("DoNotDestroyebleLevelSelectorMessanger");
		FacebookButtonMainMenu button = Add<FacebookButtonMainMenu>("Facebook Button");
		button.instanceFacebookController = Add<FacebookController>("Facebook");
		button.instanceShowWebImage = Add<ShowWebImage>("Web Image");
		button.instanceShowWebImage.logInImage = Obj("Signed In", false);
		button.instanceShowWebImage.logOutImage = Obj("Signed Out");
		Engine.Frame();
		// The level selector's leftover messenger object is expected to be destroyed during the
		// first frame.
		Assert.True(leftover == null);
		button.SendMessage("OnClick");
		Assert.True(FB.IsLoggedIn && button.instanceShowWebImage.logInImage.activeSelf && !button.instanceShowWebImage.logOutImage.activeSelf);
		button.SendMessage("OnClick");
		Assert.True(!FB.IsLoggedIn && !button.instanceShowWebImage.logInImage.activeSelf && button.instanceShowWebImage.logOutImage.activeSelf);
	}

	[Fact]
	public void TheShareButtonSignsInThenPostsTheLevelsFeedOnTheNextFrame()
	{
		PlayerPrefs.SetInt("05 Level", 900);
		LevelCompleteController screen = ResultTests.LevelComplete("05 Level");
		FacebookButtonLevelComplete share = screen.fbButton.gameObject.AddComponent<FacebookButtonLevelComplete>();
		share.instanceFacebookController = screen.instanceFacebookController;
		Engine.Frame();
		// The first click only signs in; nothing is posted until the second click and the frame
		// after it.
		share.SendMessage("OnClick");
		Assert.True(FB.IsLoggedIn);
		Assert.Empty(FB.feeds);
		share.SendMessage("OnClick");
		Engine.Frame();
		Assert.Equal(screen.instanceFacebookController.FeedLinkDescription, Assert.Single(FB.feeds));
		Assert.Contains("900 Points", FB.feeds[0]);
	}

	/// <summary>
	/// The four label and photo fields are all components on the one prefab; the invite objects are
	/// expected to be removed once a player is signed in.
	/// </summary>
	static DataControllerFB Leaderboard()
	{
		Add<Model>("Model");
		Add<FacebookController>("Facebook");
		DataControllerFB data = Add<DataControllerFB>("Friends");
		data.friendBlockPrefab = Prefab("Friend Block");
		FriendBlockController block = data.friendBlockPrefab.AddComponent<FriendBlockController>();
		block.placeLabel = data.friendBlockPrefab.AddComponent<UILabel>();
		block.nameLabel = data.friendBlockPrefab.AddComponent<UILabel>();
		block.scoreLabel = data.friendBlockPrefab.AddComponent<UILabel>();
		block.photo = data.friendBlockPrefab.AddComponent<UITexture>();
		data.instanceUIGrid = Add<UIGrid>("Grid");
		data.grid = data.instanceUIGrid.gameObject;
		data.inviteButtonFB = Obj("Invite");
		data.inviteButtonText = Obj("Invite Text");
		data.inviteText = data.inviteButtonText.AddComponent<UILabel>();
		return data;
	}

	static void SignIn(string player, int totalScore)
	{
		FB.Logout();
		FB.player = player;
		PlayerPrefs.SetInt("Total Score", totalScore);
		Application.LoadLevel("0 Friends");
		Engine.Frame();
		GameObject.Find("Facebook").SendMessage("CallFBLogin");
	}

	[Fact]
	public void FriendsScoresArePostedThenListedHighestFirst()
	{
		// Registering the builder lets each LoadLevel("0 Friends") inside SignIn rebuild the same
		// objects.
		Engine.scenes["0 Friends"] = () => Leaderboard();
		DataControllerFB data = Leaderboard();
		Engine.Frame();
		Assert.Equal("Login", data.inviteText.text);
		SignIn("Ann", 300);
		// 2.1 s lets Ann's score be stored; one frame after Bob signs in, his 500 is stored but
		// the grid is still empty, and only another 2.1 s fills it.
		Engine.Run(2.1f);
		SignIn("Bob", 500);
		Engine.Frame();
		Assert.Equal(500, FB.scores["Bob"]);
		Assert.Equal(0, GameObject.Find("Grid").transform.childCount);
		Engine.Run(2.1f);

		GameObject grid = GameObject.Find("Grid");
		// Blocks are named by place and player, so "1 Bob" and "2 Ann" prove the sort by score,
		// 500 above 300, with the first block higher on screen.
		FriendBlockController[] blocks = new[] { "1 Bob", "2 Ann" }.Select(Find<FriendBlockController>).ToArray();
		Assert.Equal(2, grid.transform.childCount);
		Assert.Equal(new[] { "1", "Bob", "500" }, new[] { blocks[0].placeLabel.text, blocks[0].nameLabel.text, blocks[0].scoreLabel.text });
		Assert.Equal(new[] { "2", "Ann", "300" }, new[] { blocks[1].placeLabel.text, blocks[1].nameLabel.text, blocks[1].scoreLabel.text });
		Assert.True(blocks[0].transform.localPosition.y > blocks[1].transform.localPosition.y);
		Assert.NotNull(blocks[1].photo.mainTexture);
		Assert.True(GameObject.Find("Invite") == null && GameObject.Find("Invite Text") == null);
	}

	[Fact]
	public void ComingFromTheBestResultOnlyReadsTheScores()
	{
		FB.scores["Ann"] = 300;
		DataControllerFB data = Leaderboard();
		Model model = Find<Model>("Model");
		// With fromBestResult set, sign-in only reads: the flag is cleared, no new score is stored
		// (Ann's stays the only one) and one block is listed.
		model.fromBestResult = true;
		Engine.Frame();
		GameObject.Find("Facebook").SendMessage("CallFBLogin");
		Engine.Run(0.1f);
		Assert.False(model.fromBestResult);
		Assert.Equal(new[] { "Ann" }, FB.scores.Keys);
		Assert.Equal(1, data.grid.transform.childCount);
	}
}
