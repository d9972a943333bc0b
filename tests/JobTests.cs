using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One short test for each job of the game, played as a player would.
/// </summary>
public class JobTests
{
    [Fact]
    public void MainMenuSetsUpPreferencesPlaysScreenMovesAndStartsAGame()
    {
        Phone.Start();
        // Right after start, the saved volumes hold their defaults: music 0.3 and sound 1.
        Assert.Equal(0.3f, PlayerPrefsManager.GetMusicState());
        Assert.Equal(1f, PlayerPrefsManager.GetSoundState());

        // Each pair is a message sent to Canvas and the Animator state it must leave, going out to
        // each screen and back to the menu.
        string[][] moves =
        {
            new[] { "Menu_Start_Options", "Start_Menu_Options" }, new[] { "Menu_Options_Start", "Start_Options_Menu" },
            new[] { "Menu_Start_Top100_month", "Start_main_ranking_month" }, new[] { "Menu_Ranking100_month_menu", "Start_ranking_month_menu" },
            new[] { "Menu_Start_Ads", "Screen_start_Ads" }, new[] { "Menu_Ads_Start", "Screen_Ads_Menu" },
            new[] { "Menu_Start_Share", "Start_Menu_Share" }, new[] { "Menu_Share_Start", "Start_Share_Menu" },
            new[] { "Menu_Start_Info", "Start_menu_info" }, new[] { "Menu_Info_Start", "Start_info_menu" }
        };
        foreach (string[] move in moves)
        {
            Phone.Do("send Canvas " + move[0]);
            Assert.Equal(move[1], Phone.Find<Animator>("Canvas").state);
        }

        Phone.Do("send Canvas StartNewGame");
        Assert.Equal("01_game", SceneManager.GetActiveScene().name);
        Assert.NotNull(Phone.Game);
    }

    [Fact]
    public void OptionsSaveSlidersAsTheyMoveAndShowTheChosenDifficulty()
    {
        Phone.Start();
        // Moving the sliders alone stores the values, with no save step, and the music source
        // takes the new volume at once.
        Phone.Do("send Canvas Menu_Start_Options", "set MusicSlider 0.6", "set SoundSlider 0.2");
        Assert.Equal(0.6f, PlayerPrefsManager.GetMusicState());
        Assert.Equal(0.2f, PlayerPrefsManager.GetSoundState());
        Assert.Equal(0.6f, Phone.Find<AudioSource>("MusicManager").volume);

        // The chosen difficulty button is drawn at full alpha and the other at 0.3; Easy stores 2
        // and Normal stores 1.
        Phone.Do("click EasyButton", "wait 0.1");
        Assert.Equal(2, PlayerPrefsManager.GetDifficulty());
        Assert.Equal(1f, Phone.Find<Image>("EasyButton").color.a);
        Assert.Equal(0.3f, Phone.Find<Image>("NormalButton").color.a);

        Phone.Do("click NormalButton", "wait 0.1");
        Assert.Equal(1, PlayerPrefsManager.GetDifficulty());
        Assert.Equal(0.3f, Phone.Find<Image>("EasyButton").color.a);
    }

    [Fact]
    public void OneMusicManagerSurvivesSceneLoadsAndPlaysAtTheSavedVolume()
    {
        Phone.Start();
        MusicManager first = Object.FindObjectOfType<MusicManager>();
        // The music volume is set in the menu, then the game scene is loaded and left again.
        Phone.Do("set MusicSlider 0.6", "send Canvas StartNewGame", "send GameplayManager GoToMenu");

        // Single fails if a load made a second MusicManager, and Same proves that the first one
        // survived both loads.
        Assert.Same(first, Object.FindObjectsOfType<MusicManager>().Single());
        AudioSource source = first.GetComponent<AudioSource>();
        Assert.Equal(0.6f, source.volume);
        Assert.True(source.loop);
        // Splitting on the marker gives one more piece than there are matches, so four pieces mean
        // three tracks were logged.
        Assert.Equal(3, Phone.Log.ToString().Split("[sound] Track").Length - 1);
    }

    [Fact]
    public void DropPlacesABlockOfTheFirstPreviewRaisesLevelsAndPushesRows()
    {
        Phone.Start();
        Phone.StartGame();
        // Before any drop, no enabled collider sits at (0, 2), so the tap reaches nothing.
        Assert.False(Host.Tap(new Vector2(0f, 2f)));

        // After a drop, the second preview's sprite must move up into the first.
        string next = Phone.Find<Image>("Preview2").sprite.name;
        Phone.Do("tap 0 1");
        Assert.Equal(0, Phone.BlockAt(0, 1).blockId);
        Assert.Equal(next, Phone.Find<Image>("Preview1").sprite.name);

        // Drops 2 to 10 go to the side given by the sign of szalaAngle; the level stays 1 through
        // ten drops and becomes 2 on the eleventh.
        for (int drop = 2; drop <= 10; drop++)
        {
            Phone.DropOn(Phone.Game.szalaAngle < 0 ? -1 : 1);
        }
        Assert.Equal(1, Phone.Game.Level);
        Phone.DropOn(Phone.Game.szalaAngle < 0 ? -1 : 1);
        Assert.Equal(2, Phone.Game.Level);
        Assert.Contains("LEVEL 2!", Phone.Texts());

        for (int drop = 12; drop < 20; drop++)
        {
            Phone.DropOn(Phone.Game.szalaAngle < 0 ? -1 : 1);
        }
        // After nineteen drops the row counter shows 1. The twentieth drop pushes a new row into
        // row 0, raises the highest row by one and refills the counter to 40.
        Assert.Equal(1f, Phone.Find<Slider>("MovesToNextRow").value);
        int[] rowsBefore = Object.FindObjectsOfType<Block>().Select(b => Mathf.RoundToInt(b.transform.localPosition.y)).ToArray();
        // The first TouchBlock with an enabled collider is a place where a tap can drop a block.
        TouchBlock place = Object.FindObjectsOfType<TouchBlock>().First(p => p.GetComponent<BoxCollider2D>().enabled);
        Host.Tap(place.transform.position);

        Assert.Equal(40f, Phone.Find<Slider>("MovesToNextRow").value);
        // This counts the blocks from before, the one just dropped and the 11 of the new row.
        Assert.Equal(rowsBefore.Length + 1 + 11, Object.FindObjectsOfType<Block>().Length);
        Assert.Equal(11, Enumerable.Range(0, 11).Count(x => Phone.BlockAt(x, 0) != null));
        Assert.Equal(rowsBefore.Max() + 1, Object.FindObjectsOfType<Block>().Max(b => Mathf.RoundToInt(b.transform.localPosition.y)));
    }

    [Fact]
    public void ThreeTouchingBlocksClearForTenPointsEach()
    {
        Phone.Start();
        Phone.StartGame();
        // A score of 30 is three cleared blocks at 10 each; cells (0, 0) and (0, 1) are empty
        // afterwards, while the block at (1, 0) stays.
        Phone.Do("tap 0 1", "wait 0.1", "tap 0 2", "wait 0.1");

        Assert.Equal(30, Phone.Game.Score);
        Assert.Contains("+30", Phone.Texts());
        Assert.Null(Phone.BlockAt(0, 0));
        Assert.Null(Phone.BlockAt(0, 1));
        Assert.Equal(1, Phone.BlockAt(1, 0).blockId);
    }

    [Fact]
    public void TiltingPastTwelveDegreesEndsTheGameWithThePanelAnAdAndTheRankingPlace()
    {
        Phone.Start();
        Phone.StartGame();
        // Dropping only on side 1 tilts the scale until the game is lost; the angle must stay
        // within 15 degrees either way at every step.
        while (!Phone.Game.IsPlayerLost)
        {
            Phone.DropOn(1);
            Assert.InRange(Phone.Game.szalaAngle, -15f, 15f);
        }

        // eulerAngles wraps to the range 0 to 360, so a rotation of -12 degrees reads 348;
        // anything below that is past twelve.
        Assert.True(GameObject.Find("Szala").transform.rotation.eulerAngles.z < 348f);
        // At the loss, every touch place is gone and every block is handed to physics as Dynamic.
        Assert.Empty(Object.FindObjectsOfType<TouchBlock>());
        Assert.All(Object.FindObjectsOfType<Block>(), b => Assert.Equal(RigidbodyType2D.Dynamic, b.GetComponent<Rigidbody2D>().bodyType));
        // The panel must appear between 1.9 and 2.1 seconds after the loss.
        Phone.Do("wait 1.9");
        Assert.Null(GameObject.Find("GameOverPanel"));
        Phone.Do("wait 0.2");

        Assert.NotNull(GameObject.Find("GameOverPanel"));
        Assert.Contains("[ad] interstitial shown", Phone.Log.ToString());
        Assert.Equal("1", Phone.Text("RankingPlace"));
        // Ranking entries come as |name|score# in the server reply, and the player's final score
        // must be among them.
        Assert.Contains("|Player|" + Phone.Game.Score + "#", Phone.Get("db_get_top_month_100.php"));
    }

    [Fact]
    public void HudCountsTheScoreUpShowsTheLevelAndKeepsTheBest()
    {
        Phone.Start();
        Phone.StartGame();
        Phone.Do("tap 0 1", "wait 0.1", "tap 0 2");
        // Host.Frame runs single frames until the score first rises; the display then trails it,
        // showing 10 one frame later and 30 after another 0.1 s.
        while (Phone.Game.Score == 0)
        {
            Host.Frame();
        }

        Host.Frame();
        Assert.Equal("Score: 10", Phone.Text("Score"));
        Phone.Do("wait 0.1");
        Assert.Equal("Score: 30", Phone.Text("Score"));
        Assert.Equal("Level: 1", Phone.Text("LevelDisplay"));
        Assert.Equal(30, PlayerPrefsManager.GetBestScore());

        // Restart clears the shown score but keeps the stored best of 30.
        Phone.Do("send GameplayManager Restart", "wait 0.1");
        Assert.Equal("Score: 0", Phone.Text("Score"));
        Assert.Equal(30, PlayerPrefsManager.GetBestScore());
    }

    [Fact]
    public void PauseResumeRestartMenuAndTheFirstGamesHelp()
    {
        Phone.Start();
        // The help panel is up in the first game, and a tap places no block while it shows.
        Phone.Do("send Canvas StartNewGame", "wait 0.5");
        Assert.NotNull(GameObject.Find("HelpPanel"));
        Phone.Do("tap 0 1");
        Assert.Null(Phone.BlockAt(0, 1));
        Phone.Do("send GameplayManager SetHelpDone");
        Assert.Null(GameObject.Find("HelpPanel"));

        Phone.Do("send GameplayManager ShowPause");
        Assert.NotNull(GameObject.Find("PausePanel"));
        // With timeScale at 0, Host.Frame adds no time, so waits and timers stand still, and the
        // tap below places nothing.
        Assert.Equal(0f, Time.timeScale);
        Phone.Do("tap 0 1");
        Assert.Null(Phone.BlockAt(0, 1));
        Phone.Do("send GameplayManager HidePause", "wait 0.1", "tap 0 1");
        Assert.Null(GameObject.Find("PausePanel"));
        Assert.NotNull(Phone.BlockAt(0, 1));

        // Restarting from pause restores timeScale to 1, shows no help and leaves the tapped cell
        // empty.
        Phone.Do("send GameplayManager ShowPause", "send GameplayManager Restart", "wait 0.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("HelpPanel"));
        Assert.Null(Phone.BlockAt(0, 1));
        Phone.Do("send GameplayManager BackToMenu");
        Assert.Equal("00_main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void NextOpponentIsPolledShownAndAnimatedOutOncePassed()
    {
        Phone.Start();
        // Puts a rival on the server with 20 points before the game, giving an opponent to beat.
        Phone.Get("db_update_score.php?id=ala&name=Ala&score=20");
        Phone.StartGame();
        Phone.Do("wait 1");
        Assert.Equal("1. Ala: 20", Phone.Text("VsText"));
        Assert.Equal("VsAnimationIn", Phone.Find<Animator>("Vs").state);

        // Only an opponent animated out lets the next poll's answer show.
        Phone.Do("tap 0 1", "wait 0.1", "tap 0 2", "wait 1.5");
        // Clearing three blocks for 30 points passes the rival's 20, and the opponent text becomes
        // RECORD!.
        Assert.Equal("RECORD!", Phone.Text("VsText"));
    }

    [Fact]
    public void TopHundredOfTheMonthListsRowsWithThePlayersOwnInRed()
    {
        Phone.Start();
        Phone.Get("db_update_score.php?id=ala&name=Ala&score=20");
        Phone.Do("send Canvas StartNewGame", "send GameplayManager GoToMenu", "wait 0.1");

        ItemToPopulate[] rows = Object.FindObjectsOfType<ItemToPopulate>();
        // Rows are ordered by place, the rival with 20 and then the player with 0; the player's
        // score is red, and the rival's place is not.
        Assert.Equal(new[] { "1", "2" }, rows.Select(r => r.place.text));
        Assert.Equal(new[] { "Ala", "Player" }, rows.Select(r => r.playerName.text));
        Assert.Equal(new[] { "20", "0" }, rows.Select(r => r.score.text));
        Assert.Equal(Color.red.ToString(), rows[1].score.color.ToString());
        Assert.NotEqual(Color.red.ToString(), rows[0].place.color.ToString());
        // The Loading indicator is gone once the list is filled.
        Assert.Null(GameObject.Find("Loading"));
    }

    [Fact]
    public void PlayerNameIsCleanedSavedAndSentToTheRanking()
    {
        Phone.Start();
        // The '!' and '#' are dropped from the typed name; '#' ends an entry in the ranking reply
        // read at the end.
        Phone.Do("set NameField Jan Kowalski!#", "click SaveName", "wait 0.1");

        Assert.Equal("Jan Kowalski", PlayerPrefsManager.GetPlayerName());
        Assert.Equal("Jan Kowalski", Phone.Find<InputField>("NameField").text);
        Assert.NotNull(GameObject.Find("SavedIcon"));
        Assert.Contains("|Jan Kowalski|0#", Phone.Get("db_get_top_month_100.php"));
    }

    [Fact]
    public void RemoveAdsShowsThePriceAndOnlyAPaidPurchaseDisablesAds()
    {
        Phone.Start();
        Assert.Equal(Scenes.RemoveAdsPrice, Phone.Text("AdsPrice"));

        GameObject canvas = GameObject.Find("Canvas");
        // Without PayNextPurchase, the stub store declines: ads stay on and the same Canvas
        // remains, so no scene was reloaded.
        Phone.Do("send Purchaser Buy_kProductIDConsumableRemoveAds");
        Assert.Equal(0, PlayerPrefsManager.GetDisabledAds());
        Assert.Same(canvas, GameObject.Find("Canvas"));

        UnityPurchasing.PayNextPurchase();
        Phone.Do("send Purchaser Buy_kProductIDConsumableRemoveAds");
        Assert.Equal(1, PlayerPrefsManager.GetDisabledAds());
        // A paid purchase stores the flag and replaces the Canvas, which shows the scene was
        // loaded again; the price is back after a short wait.
        Assert.NotSame(canvas, GameObject.Find("Canvas"));
        Phone.Do("wait 0.1");
        Assert.Equal(Scenes.RemoveAdsPrice, Phone.Text("AdsPrice"));

        Phone.Do("send Purchaser RestorePurchases");
        // Restoring purchases is refused on Android and only logged.
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", Phone.Log.ToString());
    }

    [Fact]
    public void EveryLabelIsInPolishWhenTheDeviceLanguageIsPolish()
    {
        Phone.Start(false);
        Phone.Do("wait 0.1");
        // Labels are gathered in the same order for both languages, leaving out empty ones and the
        // store price, which does not change with language.
        string[] english = Phone.Texts().Where(t => t != "" && t != Scenes.RemoveAdsPrice).ToArray();
        Phone.Start(false, "pl");
        Phone.Do("wait 0.1");
        string[] polish = Phone.Texts().Where(t => t != "" && t != Scenes.RemoveAdsPrice).ToArray();

        Assert.Contains("NOWA\nGRA", polish);
        Assert.Equal(english.Length, polish.Length);
        // With the same count and every pair different, no label keeps its English text.
        Assert.All(english.Zip(polish), pair => Assert.NotEqual(pair.First, pair.Second));
        Phone.Do("send Canvas StartNewGame", "wait 0.1");
        Assert.Equal("Poziom: 1", Phone.Text("LevelDisplay"));
        Assert.Equal("JAK GRAĆ?", Phone.Text("HowToPlay"));
    }

    [Fact]
    public void ShareSendsTheStoreLinkInTheDeviceLanguageAndFacebookOpens()
    {
        Phone.Start(_language: "pl");
        // With the device in Polish, the shared text is Polish too, and Facebook is opened by its
        // URL.
        Phone.Do("send Canvas ShareButton", "send Canvas OpenFB");

        Assert.Contains("[share] chooser \"Share\", android.intent.action.SEND, text/plain: Gra Static:\nhttps://play.google.com/store/apps/details?id=pl.welvovel.staticgame", Phone.Log.ToString());
        Assert.Contains("Open URL: https://fb.me/static.free.android.game", Phone.Log.ToString());
    }
}
