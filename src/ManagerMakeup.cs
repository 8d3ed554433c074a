/*
 * Fills makeupIconList with one clone of the panel's template icon per entry in makeupList, with
 * no PlayerPrefs or reward check. Each clone gets the entry's sprite from Resources/Icon, its name
 * text and its no, and MakeupIcon later uses that list to match clones by sprite name.
 */
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.Config.DressConfig;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Makeup;
using Assets.Scripts.PanelMatch.TenKinds;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ManagerMakeup : MonoBehaviour {

    public static List<Makeup> makeupList = new List<Makeup>();

    public static List<GameObject> makeupIconList = new List<GameObject>();

    public static GameObject icon;

    public static GameObject iconContainer;

	public static void InstantiateIcon(GameObject makeupGameObject)
    {
        icon = makeupGameObject.transform.FindChild("ScrollRect/IconContainer/Icon").gameObject;
        iconContainer = makeupGameObject.transform.FindChild("ScrollRect/IconContainer").gameObject;

        // With no lock check, every makeup entry gets exactly one icon, in list order.
        for (int i = 0; i < makeupList.Count; i++)
        {
            var newIcon = Instantiate(icon);

            newIcon.SetActive(true);

            newIcon.transform.SetParent(iconContainer.transform);

            // Rotation and scale are reset after SetParent, which keeps world values by default,
            // so the clone sits upright at unit scale.
            newIcon.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);

            newIcon.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            var imageIcon = newIcon.GetComponent<Image>();
            var iconPath = "Icon/" + makeupList[i].icon;
            imageIcon.sprite = Resources.Load(iconPath, typeof(Sprite)) as Sprite;

            var name = newIcon.transform.FindChild("Text").GetComponent<Text>();

            name.text = makeupList[i].name;

            MakeupIcon makeupIcon = newIcon.GetComponent<MakeupIcon>();

            makeupIcon.makeupNo = makeupList[i].no;

            // Only appended to, so repeated calls add duplicate icons to this shared list.
            makeupIconList.Add(newIcon);
        }
    }
}
