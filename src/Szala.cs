/*
 * Rotates this object toward GameplayManager.szalaAngle around z each frame and ends the game once
 * the tilt passes 12 degrees either way. Difficulty sets how fast it turns. It stops moving once
 * the player has lost.
 */
using UnityEngine;

public class Szala : MonoBehaviour {

    private GameplayManager gameplayManager;
    private float moveSpeed;

    private void Awake()
    {
        gameplayManager = FindObjectOfType<GameplayManager>();
    }

    private void Start()
    {
        // Difficulty is at least 1 from GetDifficulty, so the Slerp speed is 0.25 per second or
        // more; difficulty 2 gives 0.5.
        moveSpeed = 0.25f * PlayerPrefsManager.GetDifficulty();
    }

    private void Update()
    {
        if (gameplayManager.IsPlayerLost)
        {
            return;
        }

        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0.0f, 0.0f, gameplayManager.szalaAngle), moveSpeed * Time.deltaTime);

        float rot = transform.localRotation.eulerAngles.z;

        // Euler z is in [0, 360), so angles above 180 are mapped to negatives: 350 becomes -10,
        // within the limit, while 347 becomes -13 and triggers GameOver.
        if(rot > 180f && rot < 360)
        {
            rot = (360 - rot) * (-1);
        }

        if (rot > 12)
        {
            gameplayManager.GameOver();
        }
        else if (rot < -12)
        {
            gameplayManager.GameOver();
        }
    }

}
