/*
 * Asset for one collectable item: its sprite, type and score, plus elements and a weight that feed
 * a bottle's colour and water level.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/ItemInfo")]
public class ItemInfo : ScriptableObject
{
    public Sprite itemSptite;
    public ItemType itemType;
    public int score;
    [Header("Elements")]
    [Range(0, 10)]
    public int red;
    [Range(0, 10)]
    public int green;
    [Range(0, 10)]
    public int blue;
    [Range(0, 10)]
    public int weight = 1;
}
