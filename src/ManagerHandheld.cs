/*
 * Builds the handheld selection icons from the static handheldList into handheldIconList, the list
 * HandheldIcon walks to set marks. InstantiateIcon clones the panel's template icon for each
 * entry. An entry whose resource name appears in LevelTableParse.levelList[8].starMatchList is
 * shown only if PlayerPrefs holds a nonzero value under that name. InstanHandheld then appends one
 * extra icon for the entry recorded in prizeIndex, so it is normally called after InstantiateIcon
 * has scanned the list.
 */
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.Config.DressConfig;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Handheld;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Hat;
using Assets.Scripts.PanelMatch.TenKinds;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ManagerHandheld : MonoBehaviour {

    /// <summary>
    /// The type is written in full here, so this list always refers to the Handheld type in the
    /// SelectMatch.TenKinds.Handheld namespace.
    /// </summary>
    public static List<Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Handheld.Handheld> handheldList = new List<Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Handheld.Handheld>();

    public static List<GameObject> handheldIconList = new List<GameObject>();

    public static GameObject icon;

    public static GameObject iconContainer;

    /// <summary>
    /// Defaults to 0, so InstanHandheld falls back to handheldList[0] when InstantiateIcon has not
    /// run or found no listed entry.
    /// </summary>
    private static int prizeIndex = 0;

    public static void InstantiateIcon(GameObject handheldGameObject)
    {
        icon = handheldGameObject.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = handheldGameObject.transform.FindChild("ScrollRect/IconContainer").gameObject;

        for (int i = 0; i < handheldList.Count; i++)
        {
            bool isShown = true;
            // Membership is tested with the resource name, and that same string serves as the
            // PlayerPrefs key.
            foreach (var prize in LevelTableParse.levelList[8].starMatchList)
            {
                if (handheldList[i].resource == prize)
                {
                    if (PlayerPrefs.HasKey(handheldList[i].resource))
                    {
                        // Any nonzero stored value lets the icon through, and only 0 hides it.
                        // Example: the key holds 1, so isShown stays true and a clone is made.
                        if (PlayerPrefs.GetInt(handheldList[i].resource) == 0)
                            isShown = false;
                    }
                    else
                    {
                        isShown = false;
                        PlayerPrefs.SetInt(handheldList[i].resource, 0);
                        PlayerPrefs.Save();
                    }                    
                    // Updated for every reward match, so with several reward items prizeIndex ends
                    // on the last one.
                    prizeIndex = i;
                }
            }
            if (isShown)
            {
                var newIcon = Instantiate(icon);

                newIcon.SetActive(true);

                // Clones are appended in handheldList order, so shown icons keep the list's order
                // inside the container.
                newIcon.transform.SetParent(iconContainer.transform);

                newIcon.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);

                newIcon.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

                var imageIcon = newIcon.GetComponent<Image>();
                var iconPath = "Icon/" + handheldList[i].icon;
                imageIcon.sprite = Resources.Load(iconPath, typeof(Sprite)) as Sprite;

                var name = newIcon.transform.FindChild("Text").GetComponent<Text>();

                name.text = handheldList[i].name;

                HandheldIcon handheldIcon = newIcon.GetComponent<HandheldIcon>();

                handheldIcon.handheldNo = handheldList[i].no;

                // Clones are added in creation order. Nothing here clears the list, so each
                // further call appends another set.
                handheldIconList.Add(newIcon);
            }
        }
    }
    /// <summary>
    /// Appends one icon for handheldList[prizeIndex] with a fixed sprite. Its sprite name may
    /// differ from that item's icon, in which case UpdateIconState never marks it.
    /// </summary>
    public static void InstanHandheld(GameObject handheldGameObject)
    {
        icon = handheldGameObject.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = handheldGameObject.transform.FindChild("ScrollRect/IconContainer").gameObject;
        // This clone is added after any icons from InstantiateIcon, so it lands at the end of both
        // the container and handheldIconList.
        var newIcon = GameObject.Instantiate(icon);
        newIcon.SetActive(true);
        newIcon.transform.SetParent(iconContainer.transform);
        newIcon.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
        newIcon.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        var imageIcon = newIcon.GetComponent<Image>();
        var iconPath = "Icon/" + "Icon1000908";
        imageIcon.sprite = Resources.Load(iconPath, typeof(Sprite)) as Sprite;
        var name = newIcon.transform.FindChild("Text").GetComponent<Text>();
        name.text = handheldList[prizeIndex].name;
        HandheldIcon handheldIcon = newIcon.GetComponent<HandheldIcon>();
        handheldIcon.handheldNo = handheldList[prizeIndex].no;
        handheldIconList.Add(newIcon);
    }
}
