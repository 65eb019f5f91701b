using UnityEngine;

/// <summary>
/// Asset that holds one material, loaded by path through ShaderMaterialResLoad.GetMaterial.
/// </summary>
public class GameMaterialHolder : ScriptableObject
{
    public Material pMaterial;
}
