/*
 * Makes the attached Button restart the game. Awake looks up the Button and GameplayManager before
 * Start adds the click listener that calls Restart.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestartButton : MonoBehaviour
{
    private GameplayManager gameplayManager;

    private Button button;

    private void Awake()
    {
        button = GetComponent<Button>();
        gameplayManager = FindObjectOfType<GameplayManager>();
    }

    private void Start()
    {
        button.onClick.AddListener(() => RestartGame());
    }

    private void RestartGame()
    {
        gameplayManager.Restart();
    }
}
