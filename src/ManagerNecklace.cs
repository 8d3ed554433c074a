/*
 * Fills necklaceIconList with one clone of the panel's template icon for every entry in
 * necklaceList, with no unlock check. Each clone shows the sprite loaded from Icon/<icon>, the
 * entry's name, and carries the entry's no in its NecklaceIcon. That component then uses this
 * class's two lists to switch necklaces and marks.
 */
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.Config.DressConfig;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Necklace;
using Assets.Scripts.PanelMatch.TenKinds;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ManagerNecklace : MonoBehaviour {

    public static List<Necklace> necklaceList = new List<Necklace>();

    public static List<GameObject> necklaceIconList = new List<GameObject>();

    public static GameObject icon;

    public static GameObject iconContainer;

	public static void InstantiateIcon(GameObject necklaceGameObject)
    {
        icon = necklaceGameObject.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = necklaceGameObject.transform.FindChild("ScrollRect/IconContainer").gameObject;

        // An empty necklaceList leaves the container with only the template and adds nothing to
        // necklaceIconList.
        for (int i = 0; i < necklaceList.Count; i++)
        {
            var newIcon = Instantiate(icon);

            newIcon.SetActive(true);

            newIcon.transform.SetParent(iconContainer.transform);

            // The clone is set upright at unit scale locally, since SetParent keeps the world
            // transform by default.
            newIcon.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);

            newIcon.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            var imageIcon = newIcon.GetComponent<Image>();
            var iconPath = "Icon/" + necklaceList[i].icon;
            imageIcon.sprite = Resources.Load(iconPath, typeof(Sprite)) as Sprite;

            var name = newIcon.transform.FindChild("Text").GetComponent<Text>();

            name.text = necklaceList[i].name;

            NecklaceIcon necklaceIcon = newIcon.GetComponent<NecklaceIcon>();

            // NecklaceIcon finds its entry by this no, not by its position in either list.
            necklaceIcon.necklaceNo = necklaceList[i].no;

            necklaceIconList.Add(newIcon);
        }
    }
}
