using System.Collections.Generic;
using Assets.Scripts.Config.DressConfig;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Hat;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Makeup;
using Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Necklace;
using Assets.Scripts.PanelMatch.TenKinds;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on Ui003: loads the item and level tables, builds the five icon panels and clears their
/// selection.
/// </summary>
public class ManagerMatch : MonoBehaviour {

    void Start ()
    {
        ManagerHair.hairList = LoadTable<Hair> ("Table/Hair");
        ManagerMakeup.makeupList = LoadTable<Makeup> ("Table/Makeup");
        ManagerHat.hatList = LoadTable<Hat> ("Table/Hat");
        ManagerNecklace.necklaceList = LoadTable<Necklace> ("Table/Necklace");
        ManagerHandheld.handheldList = LoadTable<Assets.Scripts.PanelMatch.SelectMatch.TenKinds.Handheld.Handheld> ("Table/Handheld");
        LevelTableParse.levelList = LoadTable<Level> ("Table/Level");

        ManagerHair.InstantiateIcon (transform.FindChild ("Hair").gameObject);
        ManagerMakeup.InstantiateIcon (transform.FindChild ("Makeup").gameObject);
        ManagerHat.InstantiateIcon (transform.FindChild ("Hat").gameObject);
        ManagerNecklace.InstantiateIcon (transform.FindChild ("Necklace").gameObject);
        ManagerHandheld.InstantiateIcon (transform.FindChild ("Handheld").gameObject);
    }

    /// <summary>
    /// Reads a JSON array under Resources into a list of its rows.
    /// </summary>
    static List<T> LoadTable<T> (string path)
    {
        var table = Resources.Load (path, typeof(TextAsset)) as TextAsset;
        return JsonMapper.ToObject<List<T>> (table.text);
    }

    /// <summary>
    /// Shows every icon unselected: its toggle off, which also undresses its item, and its
    /// "Image" marker hidden.
    /// </summary>
    public void ClearSelectedState ()
    {
        var iconLists = new List<GameObject>[] { ManagerHair.hairIconList, ManagerMakeup.makeupIconList,
            ManagerHat.hatIconList, ManagerNecklace.necklaceIconList, ManagerHandheld.handheldIconList };
        foreach (var iconList in iconLists)
        {
            foreach (var icon in iconList)
            {
                icon.GetComponent<Toggle> ().isOn = false;
                icon.transform.FindChild ("Image").gameObject.SetActive (false);
            }
        }
    }
}
