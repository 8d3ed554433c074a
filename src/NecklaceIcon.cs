/*
 * Shows or hides a necklace when a necklace icon's Toggle changes. The
 * ManagerNecklace.necklaceList entry whose no equals necklaceNo picks two things: the object in
 * managerPlayer.necklaceList to keep active, by its resource name, and the clone in
 * ManagerNecklace.necklaceIconList whose "Image" child is shown, by its icon sprite name. Every
 * other necklace object and mark is turned off. Both steps read the Toggle, which is set in Start.
 */
using Assets.Scripts;
using UnityEngine;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Necklace;
using UnityEngine.UI;

public class NecklaceIcon : MonoBehaviour {

    public int necklaceNo;

    public ManagerPlayer managerPlayer;

    //----------图标toggle--------------
    private Toggle toggle;

    private void Start()
    {
        toggle = transform.GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(OnToggleValueChanged);
    }

    private void OnToggleValueChanged(bool arg0)
    {
        ChangeNecklace(necklaceNo);
        UpdateIconState(necklaceNo);
    }

    /// <summary>
    /// With the toggle on, one necklace at most is left active per matching entry. With it off,
    /// none is.
    /// </summary>
    public void ChangeNecklace(int matchNo)
    {
        for (int i = 0; i < ManagerNecklace.necklaceList.Count; i++)
        {
            if (ManagerNecklace.necklaceList[i].no == matchNo)
            {
                for (int j = 0; j < managerPlayer.necklaceList.Count; j++)
                {
                    // A necklace object is kept only when its name equals resource exactly. A name
                    // that matches nothing leaves all necklaces off.
                    if (ManagerNecklace.necklaceList[i].resource == managerPlayer.necklaceList[j].name)
                    {
                        if (toggle.isOn)
                        {
                            managerPlayer.necklaceList[j].SetActive(true);
                        }
                        else
                        {
                            managerPlayer.necklaceList[j].SetActive(false);
                        }
                    }
                    else
                    {
                        managerPlayer.necklaceList[j].SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The clone showing the entry's icon sprite gets its "Image" child set to the toggle state,
    /// and every other clone's child is turned off.
    /// </summary>
    private void UpdateIconState(int matchNo)
    {
        for (int i = 0; i < ManagerNecklace.necklaceList.Count; i++)
        {
            if (ManagerNecklace.necklaceList[i].no == matchNo)
            {
                for (int j = 0; j < ManagerNecklace.necklaceIconList.Count; j++)
                {
                    // Clones are told apart by sprite name, so an icon whose sprite differs from
                    // the entry's icon string is never marked by this entry.
                    if (ManagerNecklace.necklaceList[i].icon == ManagerNecklace.necklaceIconList[j].GetComponent<Image>().sprite.name)
                    {
                        if (toggle.isOn)
                        {
                            ManagerNecklace.necklaceIconList[j].transform.FindChild("Image").gameObject.SetActive(true);
                        }
                        else
                        {
                            ManagerNecklace.necklaceIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        ManagerNecklace.necklaceIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
