/*
 * Looks up a path through EnvGameResLoadResource's cache and returns the GameSpriteHolder's
 * pSprite; null or empty paths, other asset types and holders without a sprite give null.
 */
using UnityEngine;
using UnityEngine.U2D;

public class EnvGameResLoad
{
    public static Sprite GetSprite(string path)
    {
        if (string.IsNullOrEmpty(path) == false)
        {
            ScriptableObject scriptable = EnvGameResLoadResource.GetResource(path);
            GameSpriteHolder spriteHolder = scriptable as GameSpriteHolder;
            if (null != spriteHolder)
            {
                if (spriteHolder.pSprite != null)
                {
                    return spriteHolder.pSprite;
                }
            }
        }
        return null;
    }
}
