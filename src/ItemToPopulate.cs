using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the top-100 list.
/// </summary>
public class ItemToPopulate : MonoBehaviour
{
    public Text place;
    public Text playerName;
    public Text score;
}
