/*
 * On init, looks up baked lightmap data by the road mesh's name and applies each matching child
 * renderer's scale and offset, pinning every match to lightmap index 0.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Globalization;

public class EnvRoadBase : EnvNodeBase
{
    Dictionary<string, LightMapList> m_dicLightMapData;
    public Transform roadMesh;

    public override void InitIt()
    {
        base.InitIt();

        if (roadMesh != null)
        {
            // The shared table is fetched once and cached for later inits.
            if (m_dicLightMapData == null)
                m_dicLightMapData = EnvAssistResource.LightMap;

            LightMapList lightMap;
            // A missing entry leaves lightMap null, so the road keeps its current lightmap
            // settings.
            m_dicLightMapData.TryGetValue(roadMesh.name, out lightMap);

            if (lightMap != null)
            {
                for (int i = 0; i < roadMesh.childCount; i++)
                {
                    MeshRenderer m = roadMesh.GetChild(i).GetComponent<MeshRenderer>();

                    if (m != null && lightMap.GetLightMapData().ContainsKey(m.name))
                    {
                        LightMapData data = lightMap.GetLightMapData()[m.name];

                        m.lightmapIndex = 0;
                        m.lightmapScaleOffset = StringToVector4(data.lightMapOffset);
                    }
                }
            }
        }
    }

    Vector4 StringToVector4(string _pos)
    {
        // Expects four '|'-separated floats: "1|1|0.5|0" gives (1, 1, 0.5, 0), and fewer parts
        // throw.
        string[] strPos = _pos.Split('|');
        return new Vector4(float.Parse(strPos[0], CultureInfo.InvariantCulture), float.Parse(strPos[1], CultureInfo.InvariantCulture), float.Parse(strPos[2], CultureInfo.InvariantCulture), float.Parse(strPos[3], CultureInfo.InvariantCulture));
    }
}
