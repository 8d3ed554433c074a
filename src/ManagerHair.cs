/*
 * Builds the hair selection icons from the static hairList and keeps the clones in hairIconList,
 * which HairIcon reads when a toggle changes. InstantiateIcon clones a template found under the
 * given panel, once for each hair entry. It skips an entry whose bang appears in the starMatchList
 * of LevelTableParse.levelList[8] when the PlayerPrefs value under that bang name is missing or 0.
 * While scanning, it records the index of the last such listed entry, which instanHair later uses
 * to add that entry's icon.
 */
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.Config.DressConfig;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Hat;
using Assets.Scripts.PanelMatch.TenKinds;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ManagerHair : MonoBehaviour {

    /// <summary>
    /// Shared by every HairIcon and read by index here, so it must be filled before
    /// InstantiateIcon. An empty list creates no icons.
    /// </summary>
    public static List<Hair> hairList = new List<Hair>();

    public static List<GameObject> hairIconList = new List<GameObject>();

    public static GameObject icon;

    public static GameObject iconContainer;

    /// <summary>
    /// Stays 0 when no hair entry's bang is in the list, so instanHair then falls back to the first
    /// entry.
    /// </summary>
    private static int prizeIndex = 0;

    // Use this for initialization
    void Start ()
	{
		
	}

    public static void InstantiateIcon(GameObject hairGameObject)
    {
        icon = hairGameObject.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = hairGameObject.transform.FindChild("ScrollRect/IconContainer").gameObject;
        
        for (int i = 0; i < hairList.Count; i++)
        {
            bool isShown = true;
            // Only entries whose bang string appears in this list go through the PlayerPrefs
            // check. All other entries are shown.
            foreach (string prize in LevelTableParse.levelList[8].starMatchList)
            {
                if (hairList[i].bang == prize)
                {
                    if (PlayerPrefs.HasKey(hairList[i].bang))
                    {
                        if (PlayerPrefs.GetInt(hairList[i].bang) == 0)
                            isShown = false;
                    }
                    else
                    {
                        // A missing key is written as 0 and saved at once. Later runs therefore
                        // find the key and keep hiding the icon until some nonzero value is
                        // stored.
                        isShown = false;
                        PlayerPrefs.SetInt(hairList[i].bang, 0);
                        PlayerPrefs.Save();
                    }
                    prizeIndex = i;
                }
            }
            if (isShown)
            {
                var newIcon = Instantiate(icon);

                newIcon.SetActive(true);

                // SetParent keeps the world transform by default, so local rotation and scale are
                // reset afterwards to lay the clone flat at unit size.
                newIcon.transform.SetParent(iconContainer.transform);

                newIcon.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);

                newIcon.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

                var imageIcon = newIcon.GetComponent<Image>();
                var iconPath = "Icon/" + hairList[i].icon;
                // Resources.Load gives null when no sprite exists at Icon/<icon>, and the Image is
                // then left without a sprite.
                imageIcon.sprite = Resources.Load(iconPath, typeof(Sprite)) as Sprite;

                var name = newIcon.transform.FindChild("Text").GetComponent<Text>();

                name.text = hairList[i].name;

                HairIcon hairIcon = newIcon.GetComponent<HairIcon>();

                hairIcon.hairNo = hairList[i].no;

                hairIconList.Add(newIcon);
            }
        }
    }
    /// <summary>
    /// Adds a single icon for the hair at index prizeIndex, which is set by the last
    /// InstantiateIcon run, using a fixed sprite in place of the hair's own icon.
    /// </summary>
    public static void instanHair(GameObject hairGameObject)
    {
        // The template and container are looked up again, so no earlier InstantiateIcon call is
        // needed. However, hairList must hold more than prizeIndex entries.
        icon = hairGameObject.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = hairGameObject.transform.FindChild("ScrollRect/IconContainer").gameObject;
        var newIcon = GameObject.Instantiate(icon);
        newIcon.SetActive(true);
        newIcon.transform.SetParent(iconContainer.transform);
        newIcon.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
        newIcon.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        var imageIcon = newIcon.GetComponent<Image>();
        var iconPath = "Icon/" + "Icon1000901";
        imageIcon.sprite = Resources.Load(iconPath, typeof(Sprite)) as Sprite;
        var name = newIcon.transform.FindChild("Text").GetComponent<Text>();
        name.text = hairList[prizeIndex].name;
        HairIcon hairIcon = newIcon.GetComponent<HairIcon>();
        hairIcon.hairNo = hairList[prizeIndex].no;
        hairIconList.Add(newIcon);
    }
}
