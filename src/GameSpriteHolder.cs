using UnityEngine;

/// <summary>
/// Asset that holds one sprite, loaded by path through EnvGameResLoad.GetSprite.
/// </summary>
public class GameSpriteHolder : ScriptableObject
{
    public Sprite pSprite;
}
