/*
 * Checks each frame whether any block lies within 0.4 units of this object and sets the parent
 * TouchBlock visible only then. This makes placement spots appear next to existing blocks. Once
 * the player has lost, the spot is always hidden.
 */
using UnityEngine;

public class TouchPlaceChecker : MonoBehaviour {

    private GameplayManager gameplayManager;

    [SerializeField] private LayerMask blockLayerMask;

    private void Awake()
    {
        gameplayManager = FindObjectOfType<GameplayManager>();
    }

    private void Update()
    {
        if (gameplayManager.IsPlayerLost)
        {
            GetComponentInParent<TouchBlock>().SetVisible(false);
            return;
        }

        // This radius is wider than TouchBlock's own 0.2 check, so a neighbouring block can reveal
        // the spot while a block right on top of it still hides it.
        if (Physics2D.OverlapCircle(transform.position, 0.4f, blockLayerMask))
        {
            GetComponentInParent<TouchBlock>().SetVisible(true);
        }
        else
        {
            GetComponentInParent<TouchBlock>().SetVisible(false);
        }
    }
}
