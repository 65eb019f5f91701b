/*
 * Loads a ScriptableObject from Resources and returns its material when the asset is a
 * GameMaterialHolder; an empty path, missing asset, other asset type or unset material all give
 * null.
 */
using UnityEngine;

public class ShaderMaterialResLoad
{
    public static Material GetMaterial(string path)
    {
        if (!string.IsNullOrEmpty(path))
        {
            ScriptableObject _holder = Resources.Load<ScriptableObject>(path);
            if (null != _holder)
            {
                GameMaterialHolder materialHolder = _holder as GameMaterialHolder;

                if (null != materialHolder)
                {
                    if (materialHolder.pMaterial != null)
                    {
                        return materialHolder.pMaterial;
                    }
                }
            }
        }
        

        return null;
    }
}
