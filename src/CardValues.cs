using UnityEngine;

/// <summary>
/// A card's state as CardData.cashed records it for one-step undo.
/// </summary>
public struct CardValues
{
    public bool colliderEnabled;
    public Vector3 position;
    public Vector3 rotation;
    public int value;
    public CardType type;
    public bool active;
    public int cashIndex;
    public bool s_ObjectEnable;
}
