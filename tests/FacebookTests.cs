/*
 * Exercises the Facebook login, friend ranking, gifts, invitations, inbox and cloud save against a
 * local game server. ServerFixture starts that server from seed.json once for the test class and
 * stops it on disposal. Connect walks to the Friends page and presses the Facebook button; each
 * test then reads the player's data, the friend rows and the requests recorded in FB.SentRequests.
 * Two tests use Restart to run a command script in a fresh start of the game and assert on its
 * printed tree. The last test also fetches the cloud record over HTTP from the address in
 * WEB_REQUEST_BASE.
 */
using System;
using System.IO;
using System.Linq;
using ElbeLor.GameEngine.Common;
using ElbeLor.Pandora.Core;
using ElbeLor.Pandora.Core.UI;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameFixture;

/// <summary>The shipped game server stand-in, seeded with the friends' scores, for one class of tests.</summary>
public sealed class ServerFixture : IDisposable
{
    /// <summary>
    /// Field initialisation starts the server before any test of the class runs, since xUnit builds
    /// one fixture instance per class through IClassFixture.
    /// </summary>
    readonly GameServer server = StartServer(Path.Combine(AppContext.BaseDirectory, "seed.json"));

    public void Dispose()
    {
        StopServer(server);
    }
}

[Collection("Game")]
public class FacebookTests : IClassFixture<ServerFixture>
{
    static UserData Data { get { return UserDataManager.Instance.GetService(); } }

    static string Row(int rank)
    {
        // Builds the path of the friend-list row at a zero-based position, picked by the bracketed
        // index.
        return "RankScroll/List/FriendListItem[" + rank + "]";
    }

    static void Connect()
    {
        GoToScene(SceneType.MainScene);
        Do("click Footer/Friends/Normal");
        FriendDlg.Instance.BtnFacebookClicked();
        // A second of engine time lets the login and the friend fetch finish.
        Engine.Run(1f);
    }

    [Fact]
    public void ConnectingGivesTheRewardAndRanksMeAmongMyFriends()
    {
        // Clearing the id makes this a first connection, which is what pays the reward.
        Data.facebookId = null;
        Data.level = 5;
        Data.coin = 100;
        Connect();
        Do("click FacebookLoginDlg/BtnConfirm");
        Engine.Run(2f);

        Assert.Equal(100 + GeneralConfig.FbConnectReward, Data.coin);
        Assert.Equal("1000", Data.facebookId);
        string[] ranking = Enumerable.Range(0, 4).Select(i => Text(Row(i) + "/Name")).ToArray();
        // The player's own entry, at Data.level 5, sits third in the list, and the second row
        // shows level 7.
        Assert.Equal(new[] { "Kim Friend", "Alex Friend", "Sam Player", "Robin Friend" }, ranking);
        Assert.Equal("7", Text(Row(1) + "/LevelInfo"));
        // The player's own row has no gift button, and the rank badge shows on the third row but
        // not on the fourth.
        Assert.False(Find(Row(2)).transform.Find("SendGift").gameObject.activeSelf);
        Assert.True(Find(Row(2) + "/RankImage").activeSelf);
        Assert.Null(Engine.Find(Row(3) + "/RankImage"));
    }

    [Fact]
    public void SendingAGiftRequestsItAndTurnsTheRowsButtonOff()
    {
        // Cleared so that no friend counts as already gifted before the click.
        Data.sentGiftFriendIds.Clear();
        Connect();
        Engine.Run(1f);
        Do("click " + Row(1) + "/SendGift");

        Assert.Equal(new[] { "1001" }, FB.SentRequests.Last()["to"].Select(t => (string)t));
        Assert.Contains("1001", Data.sentGiftFriendIds);
        Assert.False(Find(Row(1) + "/SendGift").GetComponent<Button>().interactable);
    }

    [Fact]
    public void AFriendAlreadyGiftedTodayStaysDisabledWhenTheListIsRebuilt()
    {
        Connect();
        Data.sentGiftFriendIds.Add("1002");
        // The list is rebuilt after the id is added, so the disabled button must come from the
        // saved ids rather than from a click.
        FacebookUtilities.Instance.GetAllData();
        Engine.Run(1f);
        // The row is found by name rather than by position.
        string robin = Enumerable.Range(0, 4).Select(Row).First(row => Text(row + "/Name") == "Robin Friend");
        Assert.False(Find(robin + "/SendGift").GetComponent<Button>().interactable);
    }

    [Fact]
    public void NothingIsInvitedWithNoFriendTicked()
    {
        Connect();
        Engine.Run(1f);
        Do("click Connected/Tabs/Invite");
        Assert.True(Find("InviteScroll/List/InviteFriendItem[1]/Select").GetComponent<Toggle>().isOn);
        int sent = FB.SentRequests.Count;
        // The first row starts ticked, so select-all here leaves no friend ticked and sending adds
        // no request.
        Do("click InviteScroll/BtnSelectAll");
        Do("click InviteScroll/BtnSendInvitation");
        Assert.Equal(sent, FB.SentRequests.Count);

        // Ticking only the first row sends one request, to that row's id.
        Do("click InviteScroll/List/InviteFriendItem[1]/Select");
        Do("click InviteScroll/BtnSendInvitation");
        Assert.Equal(new[] { "inv2" }, FB.SentRequests.Last()["to"].Select(t => (string)t));
        // Returns to the ranking tab so that later tests find the friend list.
        Do("click Connected/Tabs/Ranking");
    }

    [Fact]
    public void CollectingAnInboxGiftAddsItsCoinsOnceAcrossRestarts()
    {
        Connect();
        Engine.Run(1f);
        // Set after connecting, so only the gift's coins are counted on top of 100.
        Data.coin = 100;
        Assert.Equal("1", Text("Footer/Inbox/Normal/MessageBg/MessageNum"));
        Do("click Footer/Inbox/Normal");
        Assert.Equal("Alex Friend", Text("InboxDlg/List/InboxItem/Name"));
        Do("click InboxDlg/List/InboxItem/BtnCollect");
        Engine.Run(1f);

        Assert.Equal(100 + GeneralConfig.SendCoinsNum, Data.coin);
        Assert.Null(Engine.Find("Footer/Inbox/Normal/MessageBg"));
        Assert.Null(Engine.Find("InboxDlg/List/InboxItem"));

        // Each line of the script is one command. The tree dump after the restart must show the
        // friend list and the selected Inbox tab with no inbox item, so the collected gift is not
        // offered again.
        string restarted = Restart("wait 2\nclick Footer/Inbox/Normal\nwait 1\ntree\n");
        Assert.Contains("FriendListItem", restarted);
        Assert.Contains("Footer/Inbox/Selected", restarted);
        Assert.DoesNotContain("InboxItem", restarted);
    }

    [Fact]
    public async System.Threading.Tasks.Task TheCloudSaveComesBackAfterTheLocalSaveIsLostAndTheLoginLastsAcrossRestarts()
    {
        Connect();
        Data.coin = 4321;
        UserDataManager.Instance.GetChapterData(PuzzleType.LinkDot, 1).level = 7;
        UserDataManager.Instance.Save();
        // The second of engine time lets the saved data reach the server.
        Engine.Run(1f);

        File.Delete(Path.Combine(SaveDir, "userdata.json"));
        // With the local file gone, loading falls back to the starting coins.
        UserDataManager.Instance.Load();
        Assert.Equal(GeneralConfig.InitialCoinNum, Data.coin);
        // Logging in again brings the cloud copy back over the emptied local data.
        FriendDlg.Instance.BtnFacebookClicked();
        Engine.Run(1f);

        Assert.Equal(4321, Data.coin);
        Assert.Equal(7, UserDataManager.Instance.GetProgress(PuzzleType.LinkDot, 1));

        UserDataManager.Instance.Save();
        int sessions = Data.sessionCount;
        // The script ends with a pause, after which the server's session count must be one above
        // the count taken before the restart.
        string restarted = Restart("wait 2\nclick Footer/Friends/Normal\nwait 1\ntree\npause\nwait 1\n");
        Assert.Contains("FriendListItem/Name \"Kim Friend\"", restarted);
        string cloud = await new System.Net.Http.HttpClient().GetStringAsync(Environment.GetEnvironmentVariable("WEB_REQUEST_BASE") + "/get_data.php?id=1000");
        Assert.Equal(sessions + 1, (int)Newtonsoft.Json.Linq.JObject.Parse(cloud)["sessionCount"]);
    }
}
