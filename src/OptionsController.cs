/*
 * Binds the options screen to stored preferences. Start loads both sliders from storage before
 * adding the change listeners, so the initial values are not written back. Each later slider
 * change is saved at once. Every frame the music slider is also pushed to the MusicManager, so the
 * volume follows the slider live. The difficulty buttons store 2 for easy and 1 for normal, which
 * GameplayManager divides its weight and scores by.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsController : MonoBehaviour
{
    [SerializeField] public Slider musicSlider = null;
    [SerializeField] public Slider soundSlider = null;

    private MusicManager musicManager;

    [SerializeField] private Button easyModeButton = null;
    [SerializeField] private Button normalModeButton = null;


    // Start is called before the first frame update
    void Start()
    {
        musicManager = FindObjectOfType<MusicManager>();
        musicSlider.value = PlayerPrefsManager.GetMusicState();
        soundSlider.value = PlayerPrefsManager.GetSoundState();
        this.easyModeButton.onClick.AddListener(() => SwitchToEasy());
        this.normalModeButton.onClick.AddListener(() => SwitchToNormal());
        soundSlider.onValueChanged.AddListener(a => SaveSoundVolume());
        musicSlider.onValueChanged.AddListener(a => SaveMusicVolume());
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so it needs a MusicManager in the scene.
        musicManager.ChangeVolume(musicSlider.value);
    }

    private void SaveSoundVolume()
    {
        PlayerPrefsManager.SetSoundState(soundSlider.value);
    }

    private void SaveMusicVolume()
    {
        PlayerPrefsManager.SetMusicState(musicSlider.value);
    }

    private void SwitchToEasy()
    {
        PlayerPrefsManager.SetDifficulty(2);
    }

    private void SwitchToNormal()
    {
        PlayerPrefsManager.SetDifficulty(1);
    }
}
