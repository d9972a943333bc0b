// The host's part: builds the scenes "00_main" and "01_game" and the Resources prefab
// "Prefabs/GameOverPanel" from the game's real classes, filled and wired as the Inspector would.
// Art and sound are blank placeholders: named sprites and clips with nothing in them.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Blocks go on layer 8 and drop places on layer 9; the places' masks are 1 &lt;&lt;
    /// BlockLayer, so they look only for blocks.
    /// </summary>
    public const int BlockLayer = 8;
    public const int DropLayer = 9;
    /// <summary>
    /// These size both the grid of drop places built in BuildGame and the board that Program.Show
    /// prints.
    /// </summary>
    public const int Columns = 11;
    public const int Rows = 6;
    public const string RemoveAdsPrice = "4,99 zł";

    public static void Register()
    {
        // The scenes are handed over as builder methods, while the game-over panel is built at
        // once here and handed over as a finished object.
        Host.AddScene("00_main", BuildMenu);
        Host.AddScene("01_game", BuildGame);
        Host.AddResource("Prefabs/GameOverPanel", BuildGameOverPanel());
        UnityPurchasing.catalogue[Purchaser.kProductIDConsumableRemoveAds] = RemoveAdsPrice;
    }

    // Fills a field as the Inspector would, private [SerializeField] ones included.
    public static T With<T>(this T _component, string _field, object _value) where T : Component
    {
        // A name that matches no field makes GetField return null and this line throw; private
        // fields declared on a base class are not found with these flags.
        _component.GetType().GetField(_field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(_component, _value);
        return _component;
    }

    private static GameObject Make(string _name, Transform _parent = null, float _x = 0f, float _y = 0f)
    {
        GameObject go = new GameObject(_name);
        // The parent is set before localPosition, so the given coordinates are relative to the
        // parent.
        go.transform.SetParent(_parent);
        go.transform.localPosition = new Vector2(_x, _y);
        return go;
    }

    private static Text Label<T>(Transform _parent, string _name = null) where T : MonoBehaviour, new()
    {
        // The object takes the class's name unless one is given, and the returned Text sits on the
        // same object as T.
        GameObject go = Make(_name ?? typeof(T).Name, _parent);
        go.AddComponent<T>();
        return go.AddComponent<Text>();
    }

    private static T Named<T>(string _name) where T : Object, new()
    {
        // Assets are made with new and a name only, and the name is all that Program's output
        // prints of them.
        T asset = new T();
        asset.name = _name;
        return asset;
    }

    private static void BuildMenu()
    {
        Transform canvas = Make("Canvas").transform;
        canvas.gameObject.AddComponent<Animator>();
        canvas.gameObject.AddComponent<MainMenuManager>();

        GameObject music = Make("MusicManager");
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicManager>().levelMusicChangeArray = new[] { Named<AudioClip>("Track1"), Named<AudioClip>("Track2"), Named<AudioClip>("Track3") };
        Make("Purchaser").AddComponent<Purchaser>();
        Make("Admob").AddComponent<Admob>();

        Slider musicSlider = Make("MusicSlider", canvas).AddComponent<Slider>();
        Slider soundSlider = Make("SoundSlider", canvas).AddComponent<Slider>();
        GameObject easy = Make("EasyButton", canvas);
        easy.AddComponent<Image>();
        easy.AddComponent<EasyButtonManager>();
        GameObject normal = Make("NormalButton", canvas);
        normal.AddComponent<Image>();
        normal.AddComponent<NormalButtonManager>();
        // The sliders and mode buttons are wired into OptionsController's fields by name; each
        // Button is added to the object already holding that mode's Image and manager.
        Make("Options", canvas).AddComponent<OptionsController>().With("musicSlider", musicSlider).With("soundSlider", soundSlider)
            .With("easyModeButton", easy.AddComponent<Button>()).With("normalModeButton", normal.AddComponent<Button>());

        GameObject row = Make("RankingRow");
        // The ranking row is built off the canvas with its three Text children wired in, then made
        // an asset and given to topMonth100Ranking as itemToPopulate.
        row.AddComponent<ItemToPopulate>().With("place", Make("Place", row.transform).AddComponent<Text>())
            .With("playerName", Make("Name", row.transform).AddComponent<Text>()).With("score", Make("Score", row.transform).AddComponent<Text>());
        Host.MakeAsset(row);
        GameObject top100 = Make("Top100", canvas);
        top100.AddComponent<Text>();
        // Loading is a canvas child whose name ends in Loading, so Program.Show lists it while it
        // exists.
        top100.AddComponent<topMonth100Ranking>().With("itemToPopulate", row).With("loadingAnimation", Make("Loading", canvas));

        GameObject nameField = Make("NameField", canvas);
        nameField.AddComponent<InputField>();
        GameObject save = Make("SaveName", nameField.transform);
        save.AddComponent<Button>();
        save.AddComponent<SaveNameButton>().With("savedIco", Make("SavedIcon", nameField.transform));
        // RankingPlace's Text gets whatever place the ranking server answers when GetRankingScores
        // starts.
        Make("RankingPlace", canvas).AddComponent<Text>().gameObject.AddComponent<GetRankingScores>();
        Make("AdsPrice", canvas).AddComponent<Text>().gameObject.AddComponent<DisplayAdsPrice>();

        Label<NewGame>(canvas, "NewGameLabel");
        // Named OptionsLabel because the default, the class name, would equal the Options object
        // made above, and GameObject.Find could then reach either.
        Label<Options>(canvas, "OptionsLabel");
        Label<BestPlayers>(canvas);
        Label<InviteFriends>(canvas);
        Label<Support>(canvas);
        Label<RemoveAds>(canvas);
        Label<RemoveAdsText>(canvas);
        Label<Music>(canvas);
        Label<Sfx>(canvas);
        Label<Back>(canvas);
        Label<ShareTitle>(canvas);
        Label<ShareTekst1>(canvas);
        Label<ShareTekst2>(canvas);
        Label<InviteTitle>(canvas);
        Label<SoundWarning>(canvas);
        Label<TopPlayersThisMonth>(canvas);
        Label<RankingDescSevenDays>(canvas);
        Label<InputFieldDescr>(canvas);
        Label<WatchAddDesc>(canvas);
        Label<Win>(canvas);
    }

    private static void BuildGame()
    {
        Transform canvas = Make("Canvas").transform;
        Make("Admob").AddComponent<Admob>();

        // Both panels' names end in Panel, so Program.Show lists them; their labels are made as
        // their children.
        GameObject pausePanel = Make("PausePanel", canvas);
        Label<Resume>(pausePanel.transform);
        Label<Restart>(pausePanel.transform);
        Label<Home>(pausePanel.transform);
        GameObject helpPanel = Make("HelpPanel", canvas);
        Label<HowToPlay>(helpPanel.transform);
        Label<Touch>(helpPanel.transform);
        Label<BeCarefull>(helpPanel.transform);
        Label<GotIt>(helpPanel.transform);

        Sprite[] faces = Enumerable.Range(0, 12).Select(i => Named<Sprite>("Face" + i)).ToArray();
        // Prefab i gets blockId i and face i for i 0 to 10; the twelfth, i 11, gets blockId 12
        // with Face11, so no block has id 11.
        GameObject[] blocks = Enumerable.Range(0, 12).Select(i => BuildBlock(i < 11 ? i : 12, faces[i])).ToArray();
        // Puff and BonusText are made assets after being built; BonusText keeps its Text in a
        // child named Text.
        GameObject puff = Host.MakeAsset(Make("Puff"));
        GameObject bonusText = Make("BonusText");
        bonusText.AddComponent<BonusTextManager>();
        Make("Text", bonusText.transform).AddComponent<Text>();
        Host.MakeAsset(bonusText);

        GameObject gameplay = Make("GameplayManager");
        Transform szala = Make("Szala").transform;
        szala.gameObject.AddComponent<Szala>();
        Transform[] firstRow = new Transform[Columns];
        for (int row = 0; row < Rows; row++)
        {
            for (int column = 0; column < Columns; column++)
            {
                // Places sit at their column and row in Szala's local space, so a cell's rounded
                // local position is its grid index, which Program.Show relies on.
                GameObject place = Make("Place" + column + "_" + row, szala, column, row);
                place.layer = DropLayer;
                place.AddComponent<BoxCollider2D>();
                // percentValue is (column - 5) * 10: -50 at column 0, 0 at the middle column 5, 50
                // at column 10; column 8 gives 30.
                place.AddComponent<TouchBlock>().With("blockLayerMask", (LayerMask)(1 << BlockLayer))
                    .With("mySprite", place.AddComponent<SpriteRenderer>()).With("percentValue", (column - 5) * 10);
                // Each place's Checker child sits one unit below it, on the cell underneath, and
                // looks on the block layer.
                Make("Checker", place.transform, 0f, -1f).AddComponent<TouchPlaceChecker>().With("blockLayerMask", (LayerMask)(1 << BlockLayer));
                if (row == 0)
                {
                    firstRow[column] = place.transform;
                }
            }
        }

        // Added after the panels, prefabs, grid and previews exist, because every field it is
        // given refers to them.
        gameplay.AddComponent<GameplayManager>().With("pausePanel", pausePanel).With("helpPanel", helpPanel).With("blocks", blocks)
            .With("firstBlockImage", Make("Preview1", canvas).AddComponent<Image>())
            .With("secondBlockImage", Make("Preview2", canvas).AddComponent<Image>())
            .With("thirdBlockImage", Make("Preview3", canvas).AddComponent<Image>())
            .With("blockFaces", faces).With("firstRow", firstRow).With("puffAnimation", puff).With("bonusText", bonusText)
            .With("matchSounds", new[] { Named<AudioClip>("Match1"), Named<AudioClip>("Match2") })
            .With("nextLevelSound", Named<AudioClip>("NextLevel"))
            .With("MovesToNextRowSlider", Make("MovesToNextRow", canvas).AddComponent<Slider>());

        Make("Score", canvas).AddComponent<Text>().gameObject.AddComponent<ScoreDisplay>();
        Make("LevelDisplay", canvas).AddComponent<Text>().gameObject.AddComponent<LevelDisplay>();
        Label<Level>(canvas, "LevelLabel");

        GameObject vs = Make("Vs", canvas);
        Animator animator = vs.AddComponent<Animator>();
        // Playing VsAnimationIn or VsAnimationOut sends ChangeBoolToNotHidden or
        // ChangeBoolToHidden to the Vs object, whose VsScoreManager is added next.
        animator.events["VsAnimationIn"] = "ChangeBoolToNotHidden";
        animator.events["VsAnimationOut"] = "ChangeBoolToHidden";
        vs.AddComponent<VsScoreManager>();
        Make("VsText", vs.transform).AddComponent<Text>();
    }

    private static GameObject BuildBlock(int _blockId, Sprite _face)
    {
        GameObject block = Host.MakeAsset(Make("Block"));
        // Each block prefab is on BlockLayer, the layer the places' masks look for, with a
        // kinematic body and its face as sprite.
        block.layer = BlockLayer;
        block.AddComponent<Block>().blockId = _blockId;
        block.AddComponent<BoxCollider2D>();
        block.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        block.AddComponent<SpriteRenderer>().sprite = _face;
        return block;
    }

    private static GameObject BuildGameOverPanel()
    {
        // Built as a free object, not inside a scene; Register keeps it as the resource
        // Prefabs/GameOverPanel.
        GameObject panel = Make("GameOverPanel");
        Label<GameOver>(panel.transform);
        Label<GameOverScoreSevenDays>(panel.transform);
        Make("RankingPlace", panel.transform).AddComponent<Text>().gameObject.AddComponent<GetRankingScores>();
        // The Restart label is a child of the restart button, while Home sits directly on the
        // panel.
        GameObject restart = Make("RestartButton", panel.transform);
        restart.AddComponent<Button>();
        restart.AddComponent<RestartButton>();
        Label<Restart>(restart.transform);
        Label<Home>(panel.transform);
        return panel;
    }
}
