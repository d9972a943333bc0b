using UnityEngine;

/// <summary>
/// One block on the scale's grid. It rests on a whole local cell and falls, cell by cell, while the
/// cell below its resting place is empty; only a settled block is ready to be matched.
/// </summary>
public class Block : MonoBehaviour
{
    public int blockId;
    public bool isReady;
    public bool isMoving;

    private float fallSpeed = 10f;
    private Vector2 restPosition;

    public int PercentValue { get; private set; }

    private void Start()
    {
        ResetMovementPosition();
    }

    private void Update()
    {
        while (this.restPosition.y > 0 && IsCellEmpty(this.restPosition.x, this.restPosition.y - 1f))
        {
            this.restPosition.y -= 1f;
        }

        float y = Mathf.MoveTowards(transform.localPosition.y, this.restPosition.y, this.fallSpeed * Time.deltaTime);
        transform.localPosition = new Vector2(this.restPosition.x, y);

        this.isMoving = y != this.restPosition.y;
        this.isReady = !this.isMoving;
    }

    private bool IsCellEmpty(float _x, float _y)
    {
        foreach (Block item in FindObjectsOfType<Block>())
        {
            if (item != this && item.restPosition.x == _x && item.restPosition.y == _y)
            {
                return false;
            }
        }

        return true;
    }

    public void SetPercentValue(int _percentValue)
    {
        this.PercentValue = _percentValue;
    }

    /// <summary>
    /// Makes the block's current place the one it rests on, after it was moved from outside.
    /// </summary>
    public void ResetMovementPosition()
    {
        this.restPosition = transform.localPosition;
    }
}
