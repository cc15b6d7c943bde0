/*
 * Asset giving the stage rectangle's centre, width and height in world coordinates.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/StageInfo")]
public class StageInfo : ScriptableObject
{
    public Vector2 stagePosition;
    public float stageWidth;
    public float stageHeight;
}
