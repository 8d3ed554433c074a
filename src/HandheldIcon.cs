/*
 * Changes the player's held item when a handheld icon's Toggle changes, then updates the icon
 * marks. The ManagerHandheld.handheldList entry whose no equals handheldNo gives two names: a
 * resource name that picks the active object in managerPlayer.handheldList, and an icon name that
 * picks the marked clone in ManagerHandheld.handheldIconList. After the held items change,
 * managerPlayer.hand is shown only when no held object is left active.
 */
using Assets.Scripts;
using UnityEngine;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Handheld;
using UnityEngine.UI;

public class HandheldIcon : MonoBehaviour {

    public int handheldNo;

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
        ChangeHandheld(handheldNo);
        UpdateIconState(handheldNo);
    }

    public void ChangeHandheld(int matchNo)
    {
        for (int i = 0; i < ManagerHandheld.handheldList.Count; i++)
        {
            if (ManagerHandheld.handheldList[i].no == matchNo)
            {
                // With the toggle on, only the object named by resource stays active. With it off,
                // all held objects end up inactive.
                for (int j = 0; j < managerPlayer.handheldList.Count; j++)
                {
                    if (ManagerHandheld.handheldList[i].resource == managerPlayer.handheldList[j].name)
                    {
                        if (toggle.isOn)
                        {
                            managerPlayer.handheldList[j].SetActive(true);
                        }
                        else
                        {
                            managerPlayer.handheldList[j].SetActive(false);
                        }
                    }
                    else
                    {
                        managerPlayer.handheldList[j].SetActive(false);
                    }
                }
            }
        }

        // This scans every held object, not just the chosen one, so the hand follows whatever the
        // loop above left active. Example: the toggle goes off, all objects are inactive,
        // isHolding stays false, and the hand is shown.
        bool isHolding = false;
        for (int i = 0; i < managerPlayer.handheldList.Count; i++)
        {
            if (managerPlayer.handheldList[i].activeSelf)
            {
                isHolding = true;
            }
        }
        if (isHolding)
        {
            managerPlayer.hand.SetActive(false);
        }
        else
        {
            managerPlayer.hand.SetActive(true);
        }
    }

    private void UpdateIconState(int matchNo)
    {
        for (int i = 0; i < ManagerHandheld.handheldList.Count; i++)
        {
            if (ManagerHandheld.handheldList[i].no == matchNo)
            {
                for (int j = 0; j < ManagerHandheld.handheldIconList.Count; j++)
                {
                    // The clone showing the entry's icon sprite gets its "Image" child on when the
                    // toggle is on. Every other clone's child is turned off.
                    if (ManagerHandheld.handheldList[i].icon == ManagerHandheld.handheldIconList[j].GetComponent<Image>().sprite.name)
                    {
                        if (toggle.isOn)
                        {
                            ManagerHandheld.handheldIconList[j].transform.FindChild("Image").gameObject.SetActive(true);
                        }
                        else
                        {
                            ManagerHandheld.handheldIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        ManagerHandheld.handheldIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
