/*
 * Each test restarts the app through Phone.Start, which resets the shared statics, so no test
 * depends on another's state. A test then drives the menus or a game with scripted commands, or
 * sets blocks straight onto the scale with Put. It waits game time and checks GameplayManager,
 * PlayerPrefsManager and the scene's texts.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The rules that the jobs rest on, with their branches and error paths.
/// </summary>
public class RuleTests
{
    // Sets a block of a prefab's kind on a cell of the scale, as a drop there would.
    private static void Put(int _prefab, int _x, int _y)
    {
        // The prefab array is a private instance field, so it is read by reflection from the
        // running GameplayManager; an index past its end throws.
        GameObject[] prefabs = (GameObject[])typeof(GameplayManager).GetField("blocks", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Phone.Game);
        Transform szala = GameObject.Find("Szala").transform;
        GameObject block = Object.Instantiate(prefabs[_prefab], szala.position + new Vector3(_x, _y), Quaternion.identity);
        // The percent value grows with the column: x 0 gives -50, x 5 gives 0, x 10 gives 50.
        block.GetComponent<Block>().SetPercentValue((_x - 5) * 10);
        // Parenting after placement keeps the block's world spot while it moves with the scale.
        block.transform.SetParent(szala);
    }

    [Fact]
    public void PreferencesHaveFirstStartDefaultsAndTheBestScoreOnlyRises()
    {
        Phone.Start();
        PlayerPrefsManager.SetMusicState(0.7f);
        // Initializing again must not overwrite a value already stored.
        PlayerPrefsManager.InitializePreferences();
        Assert.Equal(0.7f, PlayerPrefsManager.GetMusicState());

        Assert.Equal(1, PlayerPrefsManager.GetDifficulty());
        // The test expects a difficulty of 0 to leave the stored 1 unchanged.
        PlayerPrefsManager.SetDifficulty(0);
        Assert.Equal(1, PlayerPrefsManager.GetDifficulty());
        Assert.Equal("Player", PlayerPrefsManager.GetPlayerName());

        string id = PlayerPrefsManager.GetPlayerID();
        // The ID is ten letters or digits then one or more digits, and a second call returns the
        // same one.
        Assert.Matches("^[a-zA-Z0-9]{10}[0-9]+$", id);
        Assert.Equal(id, PlayerPrefsManager.GetPlayerID());

        PlayerPrefsManager.SetBestScore(50);
        PlayerPrefsManager.SetBestScore(20);
        Assert.Equal(50, PlayerPrefsManager.GetBestScore());
    }

    [Fact]
    public void TiltIsClampedAndTheGameEndsPastTwelveDegreesToTheLeftWithNoAdOnceAdsAreRemoved()
    {
        Phone.Start();
        PlayerPrefsManager.DisableAds();
        Phone.StartGame();
        // Prefabs are 2 to 6 at x 0 and 8, 9, 10, 2, 3 at x 1, since (y + 5) % 9 + 2 wraps at y 4.
        // The tilt and needle must then read their clamped 15 and 90.
        for (int y = 1; y <= 5; y++)
        {
            Put(y + 1, 0, y);
            Put((y + 5) % 9 + 2, 1, y);
        }
        Phone.Do("wait 0.1");
        Assert.Equal(15f, Phone.Game.szalaAngle);
        Assert.Equal(90f, Phone.Game.wskazowkaAngle);

        // Ten seconds lets the scale settle between 12 and 15 degrees and the loss show with no ad
        // logged.
        Phone.Do("wait 10");
        Assert.True(Phone.Game.IsPlayerLost);
        Assert.InRange(GameObject.Find("Szala").transform.rotation.eulerAngles.z, 12f, 15f);
        Assert.NotNull(GameObject.Find("GameOverPanel"));
        Assert.DoesNotContain("[ad]", Phone.Log.ToString());
    }

    [Fact]
    public void AFullBoardWithNoDropPlaceEndsTheGame()
    {
        Phone.Start();
        Phone.StartGame();
        for (int y = 1; y <= 5; y++)
        {
            // With (x + 2y) % 9 + 2, side neighbours differ by 1 and vertical ones by 2, so no two
            // touching cells share a prefab. The 66 blocks checked are the 55 placed plus 11 more.
            for (int x = 0; x < 11; x++)
            {
                Put((x + 2 * y) % 9 + 2, x, y);
            }
        }
        Phone.Do("wait 0.2");

        Assert.True(Phone.Game.IsPlayerLost);
        Assert.Equal(0f, Phone.Game.szalaAngle);
        Assert.Equal(66, Object.FindObjectsOfType<Block>().Length);
    }

    [Fact]
    public void BlocksAboveAClearedGroupFallAndOnlyATouchingMysteryBlockTurns()
    {
        Phone.Start();
        Phone.StartGame();
        // The test expects (1,1) to be emptied and the block above it to fall to (1,0). Only the
        // block at (0,1), which touches that group, may change its id; x 5 to 7 must end as 12.
        Put(11, 0, 1);
        Put(1, 1, 1);
        Put(1, 1, 2);
        Put(2, 1, 3);
        Put(11, 5, 1);
        Put(11, 6, 1);
        Put(11, 7, 1);
        Phone.Do("wait 0.5");

        Assert.Equal(30, Phone.Game.Score);
        Assert.Equal(2, Phone.BlockAt(1, 0).blockId);
        Assert.Null(Phone.BlockAt(1, 1));
        Assert.InRange(Phone.BlockAt(0, 1).blockId, 0, 1);
        Assert.All(new[] { 5, 6, 7 }, x => Assert.Equal(12, Phone.BlockAt(x, 1).blockId));
    }

    [Fact]
    public void AnEmptiedBoardRefillsWithASuperBonus()
    {
        Phone.Start();
        Phone.StartGame();
        Phone.Do("tap 0 1", "wait 0.1");
        foreach (Block block in Object.FindObjectsOfType<Block>())
        {
            Phone.Game.DestroyBlock(block.gameObject);
        }
        Phone.Do("wait 0.2");

        // Destroying every block must add a bonus, show its text and refill 11 blocks.
        Assert.Equal(550, Phone.Game.Score);
        Assert.Contains("SUPER BONUS!", Phone.Texts());
        Assert.Equal(11, Object.FindObjectsOfType<Block>().Length);
    }

    [Fact]
    public void EasyGivesFivePointsABlockAndTheShownScoreSettlesOnTheRealOne()
    {
        Phone.Start();
        Phone.Do("click EasyButton");
        Phone.StartGame();
        Phone.Do("tap 0 1", "wait 0.1", "tap 0 2", "wait 0.5");

        Assert.Equal(15, Phone.Game.Score);
        Assert.Contains("+15", Phone.Texts());
        Assert.Equal("Score: 15", Phone.Text("Score"));
    }

    [Fact]
    public void AnEmptyNameIsIgnoredAndALongOneIsCutToTwenty()
    {
        Phone.Start();
        Phone.Do("set NameField", "click SaveName");
        Assert.Equal("Player", PlayerPrefsManager.GetPlayerName());
        Assert.Null(GameObject.Find("SavedIcon"));

        // The typed name is 26 characters; the stored one keeps the first 20.
        Phone.Do("set NameField Abcdefghij Klmnopqrstuvwxyz", "click SaveName");
        Assert.Equal("Abcdefghij Klmnopqrs", PlayerPrefsManager.GetPlayerName());
    }

    [Fact]
    public void TopHundredShowsADownloadErrorWithNoConnection()
    {
        // With no server, the proxy points at a port nothing listens on, so the download fails.
        Phone.Start(false);
        Phone.Do("wait 0.1");

        Assert.Equal("Download error.... Check your internet connection!", Phone.Text("Top100"));
        Assert.Null(GameObject.Find("Loading"));
        Assert.Empty(Object.FindObjectsOfType<ItemToPopulate>());
    }
}
