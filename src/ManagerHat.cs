/*
 * Creates the hat selection icons from the static hatList and stores the clones in hatIconList for
 * HatIcon to read. For each entry, InstantiateIcon clones the template at
 * ScrollRect/IconContainer/Icon under the given panel. An entry whose resource appears in
 * LevelTableParse.levelList[8].starMatchList needs a nonzero PlayerPrefs value under that name to
 * get a clone. The index of the last such listed entry is kept in prizeIndex, and InstanHat reads
 * it to add that hat's icon separately.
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

public class ManagerHat : MonoBehaviour {

    /// <summary>
    /// Filled elsewhere and read by both this class and HatIcon. Its order decides the icon order
    /// in the container.
    /// </summary>
    public static List<Hat> hatList = new List<Hat>();

    public static List<GameObject> hatIconList = new List<GameObject>();

    public static GameObject icon;

    public static GameObject iconContainer;

    /// <summary>
    /// Holds 0 until a listed hat is found, so InstanHat uses hatList[0] if none is.
    /// </summary>
    private static int prizeIndex = 0;

    public static void InstantiateIcon(GameObject hatGameObject)
    {
        icon = hatGameObject.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = hatGameObject.transform.FindChild("ScrollRect/IconContainer").gameObject;

        for (int i = 0; i < hatList.Count; i++)
        {
            bool isShown = true;
            // A hat not named in this list skips the check below and is always given an icon.
            foreach (var prize in LevelTableParse.levelList[8].starMatchList)
            {
                if (hatList[i].resource == prize)
                {
                    if (PlayerPrefs.HasKey(hatList[i].resource))
                    {
                        if (PlayerPrefs.GetInt(hatList[i].resource) == 0)
                            isShown = false;
                    }
                    else
                    {
                        // Writing 0 for an unseen key and saving straight away keeps the hat
                        // hidden on every later run until that key is changed.
                        isShown = false;
                        PlayerPrefs.SetInt(hatList[i].resource, 0);
                        PlayerPrefs.Save();
                    }
                    prizeIndex = i;
                }
            }
            if (isShown)
            {
                var newIcon = Instantiate(icon);

                newIcon.SetActive(true);

                // The clone goes under the container, and its local rotation and scale are then
                // reset because SetParent keeps the world transform by default.
                newIcon.transform.SetParent(iconContainer.transform);

                newIcon.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);

                newIcon.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

                var imageIcon = newIcon.GetComponent<Image>();
                var iconPath = "Icon/" + hatList[i].icon;
                imageIcon.sprite = Resources.Load(iconPath, typeof(Sprite)) as Sprite;

                var name = newIcon.transform.FindChild("Text").GetComponent<Text>();

                name.text = hatList[i].name;

                HatIcon hatIcon = newIcon.GetComponent<HatIcon>();

                // HatIcon finds the entry by this number. If two hats share a no, clicking either
                // leaves the later entry's hat active.
                hatIcon.hatNo = hatList[i].no;

                hatIconList.Add(newIcon);
            }
        }
    }
    /// <summary>
    /// Adds one icon for hatList[prizeIndex] with a fixed sprite, outside the lock check above.
    /// </summary>
    public static void InstanHat(GameObject hatGameObject)
    {
        // The template and container are found again here, so this method does not depend on
        // InstantiateIcon having run. It does need hatList to hold more than prizeIndex entries.
        icon = hatGameObject.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = hatGameObject.transform.FindChild("ScrollRect/IconContainer").gameObject;
        var newIcon = GameObject.Instantiate(icon);
        newIcon.SetActive(true);
        newIcon.transform.SetParent(iconContainer.transform);
        newIcon.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
        newIcon.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        var imageIcon = newIcon.GetComponent<Image>();
        var iconPath = "Icon/" + "Icon1000904";
        imageIcon.sprite = Resources.Load(iconPath, typeof(Sprite)) as Sprite;
        var name = newIcon.transform.FindChild("Text").GetComponent<Text>();
        name.text = hatList[prizeIndex].name;
        HatIcon hatIcon = newIcon.GetComponent<HatIcon>();
        hatIcon.hatNo = hatList[prizeIndex].no;
        hatIconList.Add(newIcon);
    }
}
