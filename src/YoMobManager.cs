using System.Collections.Generic;
using Assets.Scripts.Config.DressConfig;
using UnityEngine;
using YoMob;

/// <summary>
/// The game's bridge to the YoMob ad service. Ad 1 is the hint; ad 2 is the prize, which, once
/// watched, claims the chapter's three-star prize and unlocks one prize item of the last chapter.
/// </summary>
public class YoMobManager : MonoBehaviour {

    public static YoMobManager _instance;

    ManagerMonologue managerMonologue;
    Transform ui003;

    void Awake ()
    {
        _instance = this;
    }

    void Start ()
    {
        managerMonologue = transform.parent.FindChild ("Ui002").GetComponent<ManagerMonologue> ();
        ui003 = transform.parent.FindChild ("Ui003");
    }

    public void PlayAd (int adId)
    {
        AdService.Show (adId, watched =>
        {
            if (watched && adId == 2)
            {
                GivePrize ();
            }
        });
    }

    /// <summary>
    /// Draws one prize item still locked (a hair by bang, a hat or a handheld by resource, named in
    /// levelList[8]), unlocks it and adds its icon to its panel.
    /// </summary>
    void GivePrize ()
    {
        PlayerPrefs.SetInt ("threeStar" + managerMonologue.selectedChapter, 1);

        var prizes = new List<string> ();
        var panels = new List<string> ();
        foreach (string item in LevelTableParse.levelList[8].starMatchList)
        {
            string panel = ManagerHair.hairList.Exists (hair => hair.bang == item) ? "Hair"
                : ManagerHat.hatList.Exists (hat => hat.resource == item) ? "Hat"
                : ManagerHandheld.handheldList.Exists (handheld => handheld.resource == item) ? "Handheld" : null;
            if (panel != null && PlayerPrefs.GetInt (item) == 0)
            {
                prizes.Add (item);
                panels.Add (panel);
            }
        }

        if (prizes.Count > 0)
        {
            int drawn = Random.Range (0, prizes.Count);
            PlayerPrefs.SetInt (prizes[drawn], 1);
            GameObject panel = ui003.FindChild (panels[drawn]).gameObject;
            if (panels[drawn] == "Hair")
                ManagerHair.instanHair (panel);
            else if (panels[drawn] == "Hat")
                ManagerHat.InstanHat (panel);
            else
                ManagerHandheld.InstanHandheld (panel);
        }
        PlayerPrefs.Save ();
    }
}
