/*
 * Shows one of two guide overlays chosen by a string index. SetData stores the index, ShowIt hides
 * every guide and activates the matching one, and UICallBack closes the panel. SetData must come
 * before ShowIt, and with index "0" the panel hides itself at once.
 */
using UnityEngine;
using System.Collections.Generic;
using KT.UI;
using UnityEngine.UI;

public class MusicGuidePanel : UIBase
{
    private GameObject Guide1;
    private GameObject Guide2;

    private string GuideIndex;

    private List<GameObject> GuideList = new List<GameObject>();

    public MusicGuidePanel()
	{

	}

   

    public override void CreateIt()
    {
        base.CreateIt();

        // Empty until SetData runs; that matches no case, so ShowIt would leave every guide
        // hidden.
        GuideIndex = string.Empty;

        Guide1 = transform.Find("Guide1").gameObject;
        Guide2 = transform.Find("Guide2").gameObject;

        GuideList.Add(Guide1);
        GuideList.Add(Guide2);
    }

    public override void SetData(string index)
    {
        base.SetData(index);
        GuideIndex = index;
    }

    public override void UICallBack(string index)
    {
        base.UICallBack(index);

        // Indices other than 0, 1 and 2 leave the panel open.
        switch (GuideIndex)
        {
            case "0":
                HideIt();
            break;
            case "1":
                
                HideIt();
            break;
            case "2":
                HideIt();
            break;
        }

    }



    public override void ShowIt()
    {
        base.ShowIt();


        foreach (var item in GuideList)
        {
            item.SetActive(false);
        }
        switch (GuideIndex)
        {
            case "0":
                HideIt();
                break;
            case "1":
                Guide1.SetActive(true);
                break;
            case "2":
                Guide2.SetActive(true);
                break;
        }
    }

    public override void HideIt()
    {
        base.HideIt();
    }
}
