/*
 * Applies a makeup choice when a makeup icon's Toggle changes, then refreshes the icon marks. The
 * ManagerMakeup.makeupList entry whose no equals makeupNo names the object in
 * managerPlayer.makeupList to keep active and the icon sprite whose clone's "Image" child is
 * shown. Every other makeup object and mark is switched off. The Toggle is fetched in Start, which
 * must run before either step.
 */
using Assets.Scripts;
using UnityEngine;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Makeup;
using UnityEngine.UI;

public class MakeupIcon : MonoBehaviour {

    public int makeupNo;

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
        ChangeMakeup(makeupNo);
        UpdateIconState(makeupNo);
    }

    /// <summary>
    /// Other code can call this directly with any number, yet the on or off choice still comes from
    /// this icon's Toggle, not from the argument.
    /// </summary>
    public void ChangeMakeup(int matchNo)
    {
        for (int i = 0; i < ManagerMakeup.makeupList.Count; i++)
        {
            if (ManagerMakeup.makeupList[i].no == matchNo)
            {
                for (int j = 0; j < managerPlayer.makeupList.Count; j++)
                {
                    // The match is exact string equality on the object name. If no object carries
                    // the resource name, every makeup object simply ends up inactive.
                    if (ManagerMakeup.makeupList[i].resource == managerPlayer.makeupList[j].name)
                    {
                        if (toggle.isOn)
                        {
                            managerPlayer.makeupList[j].SetActive(true);
                        }
                        else
                        {
                            managerPlayer.makeupList[j].SetActive(false);
                        }
                    }
                    else
                    {
                        managerPlayer.makeupList[j].SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// If several entries share matchNo, each reruns the inner loop, so the last such entry decides
    /// which clone keeps its mark.
    /// </summary>
    private void UpdateIconState(int matchNo)
    {
        for (int i = 0; i < ManagerMakeup.makeupList.Count; i++)
        {
            if (ManagerMakeup.makeupList[i].no == matchNo)
            {
                for (int j = 0; j < ManagerMakeup.makeupIconList.Count; j++)
                {
                    if (ManagerMakeup.makeupList[i].icon == ManagerMakeup.makeupIconList[j].GetComponent<Image>().sprite.name)
                    {
                        if (toggle.isOn)
                        {
                            ManagerMakeup.makeupIconList[j].transform.FindChild("Image").gameObject.SetActive(true);
                        }
                        else
                        {
                            ManagerMakeup.makeupIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        ManagerMakeup.makeupIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
