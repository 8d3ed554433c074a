/*
 * Switches the player's hair pieces and the hair icons' marks when one hair icon's Toggle changes.
 * The entry in ManagerHair.hairList whose no equals hairNo is looked up. Its bang, hairBefore and
 * hairBehind names choose which objects in managerPlayer's three hair lists stay active. Its icon
 * name chooses which clone in ManagerHair.hairIconList shows its "Image" child. Both steps read
 * toggle.isOn, and toggle is only assigned in Start, so Start must run before either method is
 * called.
 */
using Assets.Scripts;
using UnityEngine;
using Assets.Scripts.PanelMatch.TenKinds;
using UnityEngine.UI;

public class HairIcon : MonoBehaviour {

    /// <summary>
    /// Set by ManagerHair when the icon is cloned. It is compared with Hair.no and is not used as a
    /// list index.
    /// </summary>
    public int hairNo;

    public ManagerPlayer managerPlayer;

    //----------图标toggle--------------
    private Toggle toggle;

    private void Start()
    {
        // The Toggle must sit on this same GameObject. The callback below ignores its argument and
        // reads toggle.isOn, which holds the same value.
        toggle = transform.GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(OnToggleValueChanged);
    }

    private void OnToggleValueChanged(bool arg0)
    {
        ChangeMatch(hairNo);
        UpdateIconState(hairNo);
    }

    /// <summary>
    /// Every entry whose no matches is applied in turn, so with duplicate numbers the later entry
    /// wins. Example: entries 3 and 5 both have no 7. Entry 3 turns its pieces on, then entry 5
    /// turns its own on and entry 3's off.
    /// </summary>
    public void ChangeMatch(int matchNo)
    {
        for (int i = 0; i < ManagerHair.hairList.Count; i++)
        {
            if (ManagerHair.hairList[i].no == matchNo)
            {
                // Each bang object is turned off unless its name equals the entry's bang string.
                // When the toggle is off, the matching object is turned off as well, so no bang is
                // left shown.
                for (int j = 0; j < managerPlayer.bangList.Count; j++)
                {
                    if (ManagerHair.hairList[i].bang == managerPlayer.bangList[j].name)
                    {
                        if (toggle.isOn)
                        {
                            managerPlayer.bangList[j].SetActive(true);
                        }
                        else
                        {
                            managerPlayer.bangList[j].SetActive(false);
                        }
                    }
                    else
                    {
                        managerPlayer.bangList[j].SetActive(false);
                    }
                }
                // Front hair follows the same rule as the bangs, matched on hairBefore, and back
                // hair below is matched on hairBehind.
                for (int j = 0; j < managerPlayer.hairBeforeList.Count; j++)
                {
                    if (ManagerHair.hairList[i].hairBefore == managerPlayer.hairBeforeList[j].name)
                    {
                        if (toggle.isOn)
                        {
                            managerPlayer.hairBeforeList[j].SetActive(true);
                        }
                        else
                        {
                            managerPlayer.hairBeforeList[j].SetActive(false);
                        }
                    }
                    else
                    {
                        managerPlayer.hairBeforeList[j].SetActive(false);
                    }
                }
                for (int j = 0; j < managerPlayer.hairBehindList.Count; j++)
                {
                    if (ManagerHair.hairList[i].hairBehind == managerPlayer.hairBehindList[j].name)
                    {
                        if (toggle.isOn)
                        {
                            managerPlayer.hairBehindList[j].SetActive(true);
                        }
                        else
                        {
                            managerPlayer.hairBehindList[j].SetActive(false);
                        }
                    }
                    else
                    {
                        managerPlayer.hairBehindList[j].SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns on the "Image" child of the clone whose sprite name equals the entry's icon string,
    /// and turns it off on every other clone. With the toggle off, the matching clone is cleared
    /// too.
    /// </summary>
    private void UpdateIconState(int matchNo)
    {
        for (int i = 0; i < ManagerHair.hairList.Count; i++)
        {
            if (ManagerHair.hairList[i].no == matchNo)
            {
                for (int j = 0; j < ManagerHair.hairIconList.Count; j++)
                {
                    // A clone belongs to an entry only by sprite name. A clone whose sprite was
                    // loaded under some other name is left with its "Image" child off.
                    if (ManagerHair.hairList[i].icon == ManagerHair.hairIconList[j].GetComponent<Image>().sprite.name)
                    {
                        if (toggle.isOn)
                        {
                            ManagerHair.hairIconList[j].transform.FindChild("Image").gameObject.SetActive(true);
                        }
                        else
                        {
                            ManagerHair.hairIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        ManagerHair.hairIconList[j].transform.FindChild("Image").gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
