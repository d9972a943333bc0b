/*
 * Marks a spot where the player can place a block. Visibility is set from outside through
 * SetVisible. Update then shows the sprite and enables the collider only while the spot is visible
 * and no block lies within 0.2 units. Tapping it, or calling CreateBlock, asks GameplayManager to
 * spawn a block at this position and rotation with the serialized percentValue.
 */
using UnityEngine;

public class TouchBlock : MonoBehaviour {

    public bool IsVisible { get; private set; }

    private GameplayManager gameplayManager;

    [SerializeField] private LayerMask blockLayerMask;
    [SerializeField] private SpriteRenderer mySprite;
    private BoxCollider2D myBoxCollider;
    private Collider2D col;
    [SerializeField] private int percentValue;

    private void Awake()
    {
        gameplayManager = FindObjectOfType<GameplayManager>();
        myBoxCollider = GetComponent<BoxCollider2D>();
    }

    private void Start()
    {
        
    }

    /// <summary>
    /// Sprite and collider are switched together, so a hidden spot cannot be clicked; OnMouseDown
    /// needs an enabled collider.
    /// </summary>
    private void Update()
    {
        if (IsVisible)
        {
            mySprite.enabled = true;
            myBoxCollider.enabled = true;
        }
        else
        {
            mySprite.enabled = false;
            myBoxCollider.enabled = false;
            return;
        }

        // A block already sitting on this spot hides it even while IsVisible is true, so the same
        // place is not offered twice.
        col = Physics2D.OverlapCircle(transform.position, 0.2f, blockLayerMask);
        
        if (col != null)
        {
            mySprite.enabled = false;
            myBoxCollider.enabled = false;
        }
        else
        {
            mySprite.enabled = true;
            myBoxCollider.enabled = true;
        }

    }

    /// <summary>
    /// Taps are ignored while the game is paused. The only difference from CreateBlock is the false
    /// last argument.
    /// </summary>
    private void OnMouseDown()
    {
        if (gameplayManager.IsGamePaused)
        {
            return;
        }

        gameplayManager.SpawnBlock(transform.position, transform.rotation, percentValue, false);
    }

    public void CreateBlock()
    {
        gameplayManager.SpawnBlock(transform.position, transform.rotation, percentValue, true);
    }

    public void SetVisible(bool _state)
    {
        IsVisible = _state;
    }
}
