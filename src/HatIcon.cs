/*
 * Puts a hat on or takes it off when a hat icon's Toggle changes. The ManagerHat.hatList entry
 * whose no equals hatNo names two things: the object in managerPlayer.hatList to keep active, and
 * the clone in ManagerHat.hatIconList whose "Image" child is shown. All other hats and marks are
 * turned off. toggle is only assigned in Start, so ChangeHat must not be called before Start has
 * run.
 */
using Assets.Scripts;
using UnityEngine;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Hat;
using UnityEngine.UI;

public class HatIcon : MonoBehaviour {

    public int hatNo;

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
        ChangeHat(hatNo);
        UpdateIconState(hatNo);
    }

    /// <summary>
    /// This is public, but on/off still comes from this icon's own Toggle. With the toggle off, the
    /// matching hat and all the others are set inactive, so no hat remains.
    /// </summary>
    public void ChangeHat(int matchNo)
    {
        for (int i = 0; i < ManagerHat.hatList.Count; i++)
        {
            if (ManagerHat.hatList[i].no == matchNo)
            {
                for (int j = 0; j < managerPlayer.hatList.Count; j++)
                {
                    // Object names in managerPlayer.hatList must equal the resource string
                    // exactly. An object with a different name is always switched off.
                    if(ManagerHat.hatList[i].resource == managerPlayer.hatList[j].name)
                    {
                        if (toggle.isOn)
                        {
                            managerPlayer.hatList[j].SetActive(true);
                        }
                        else
                        {
                            managerPlayer.hatList[j].SetActive(false);
                        }
                    }
                    else
                    {
                        managerPlayer.hatList[j].SetActive(false);
                    }
                }
            }
        }
    }

    private void UpdateIconState(int matchNo)
    {
        for (int i = 0; i < ManagerHat.hatList.Count; i++)
        {
            if (ManagerHat.hatList[i].no == matchNo)
            {
                for (int j = 0; j < ManagerHat.hatIconList.Count; j++)
                {
                    // Clones are identified by the sprite each was given when created, not by
                    // hatNo. Two clones sharing one sprite name would both be marked.
                    if (ManagerHat.hatList[i].icon == ManagerHat.hatIconList[j].GetComponent<Image>().sprite.name)
                    {
                        if (toggle.isOn)
                        {
                            ManagerHat.hatIconList[j].transform.FindChild("Image").gameObject.SetActive(true);
                        }
                        else
                        {
                            ManagerHat.hatIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        ManagerHat.hatIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
