/*
 * Drives the main menu. Awake initializes stored preferences before anything else in the scene
 * reads them, and finds the Canvas Animator. Each Menu_ method plays one named animator state, in
 * pairs that switch between the start screen and one panel. ShareButton and OpenFB send the player
 * outside the game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    private Animator myAnimator;

    private void Awake()
    {
        PlayerPrefsManager.InitializePreferences();
        this.myAnimator = GameObject.Find("Canvas").GetComponent<Animator>();
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartNewGame()
    {
        SceneManager.LoadScene("01_game");
    }

    /// <summary>
    /// Each method plays one named state directly, with no transition; the state names must exist
    /// on the Canvas Animator.
    /// </summary>
    public void Menu_Start_Options() {   	
       myAnimator.Play("Start_Menu_Options");
    }
     public void Menu_Options_Start(){ 
       myAnimator.Play("Start_Options_Menu");
     }


    public void Menu_Start_Top100_month()
    {
        myAnimator.Play("Start_main_ranking_month");
    }

    public void Menu_Ranking100_month_menu()
    {
        myAnimator.Play("Start_ranking_month_menu");
    }

     public void Menu_Start_Ads()
     {
         myAnimator.Play("Screen_start_Ads");
     }

    public void Menu_Ads_Start()
    {
        myAnimator.Play("Screen_Ads_Menu");
    }

    public void Menu_Start_Share()
    {
        myAnimator.Play("Start_Menu_Share");
    }

    public void Menu_Share_Start()
    {
        myAnimator.Play("Start_Share_Menu");
    }
    public void Menu_Start_Info()
    {
        myAnimator.Play("Start_menu_info");
    }

    public void Menu_Info_Start()
    {
        myAnimator.Play("Start_info_menu");
    }

    /// <summary>
    /// Builds an Android ACTION_SEND intent carrying plain text, with a Polish message when the
    /// language is "pl", wraps it in a chooser titled "Share", and starts it from Unity's current
    /// activity. It uses Android Java classes, so it only works on an Android device.
    /// </summary>
    public void ShareButton()
    {

        string url;
        if(LanguageDetect.GetLanguage() == "pl"){
            url = "Gra Static:\nhttps://play.google.com/store/apps/details?id=pl.welvovel.staticgame";          
        }else{
            url = "Static game:\nhttps://play.google.com/store/apps/details?id=pl.welvovel.staticgame";
        }

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
     
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), url);
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
     
        AndroidJavaObject currentActivity =unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share");
     
        currentActivity.Call ("startActivity", chooser);
    }

    public void OpenFB()
    {
        // Opens the fixed page in the system's default handler.
        Application.OpenURL("https://fb.me/static.free.android.game");
    }
}
