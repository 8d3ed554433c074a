/*
 * Runs the result panel shown after a chapter's match: it plays a Spine star animation for the
 * score, and when that animation fires its "stop" event it pops in a different set of buttons for
 * zero, one-or-two, or three stars. Start caches every child and sibling object once, so all other
 * methods depend on it having run first. The selected chapter is read from the ManagerMonologue on
 * the sibling "Ui002". That chapter number picks the map sprite, the monologue line shown on
 * retry, the star-count field written back, and the PlayerPrefs key that decides whether a lottery
 * button appears. The Tip and Lottery buttons start ads through YoMobManager and briefly switch
 * off the main buttons while doing so.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class ControllerGrade : MonoBehaviour {

    /// <summary>
    /// Spine UI skeleton under "Button/Start" that plays the "start0".."start3" clips and raises
    /// the "stop" event the button handlers wait for.
    /// </summary>
    SkeletonGraphic skeletonGraphic;

    /// <summary>
    /// GobuttonNo/buttonNo and GobuttonOk/buttonOk point at the same two children; the GameObjects
    /// are toggled for visibility and the Button components for clickability.
    /// </summary>
    GameObject GobuttonNo;
    GameObject GobuttonOk;
    Button buttonNo;
    Button buttonOk;
    Button tipBtn;
    Button lotteryBtn;
    GameObject ui003;
    GameObject bgMonolog;
    GameObject layerMonolog;
    GameObject layerDialog;
    ManagerMonologue managerMonologue;
    Text txtMonolog;
    TypewriterEffect typewriterEffect;

    GameObject ui002;
    ManagerMatch managerMatch;
    ManagerPlayer managerPlayer;

    Image imageMap;
    /// <summary>
    /// Holds only the last path built in SetMap.
    /// </summary>
    string mapPath;

    ControllerStart controllerStart;

    // Use this for initialization
    void Start () {
        // Paths are relative to this object ("Button/...", "Button_1/...", "ImageMap") or to its
        // parent (the sibling panels); a missing child makes the chained call throw here.
        skeletonGraphic = transform.FindChild("Button/Start").GetComponent<SkeletonGraphic>();

        GobuttonNo = transform.FindChild("Button/Button_no").gameObject;
        GobuttonOk = transform.FindChild("Button/Button_ok").gameObject;
        buttonNo = transform.FindChild("Button/Button_no").GetComponent<Button>();
        // "No" leads back to the monologue for a retry, and "Ok" leads back to the
        // catalog/selection panels.
        buttonNo.onClick.AddListener(delegate { ReturnMonolog(); });
        buttonOk = transform.FindChild("Button/Button_ok").GetComponent<Button>();
        buttonOk.onClick.AddListener(delegate { ReturnCatalog(); });

        tipBtn = transform.FindChild("Button_1/Button_no").GetComponent<Button>();
        tipBtn.onClick.AddListener(delegate { OnClickTipBtn(); });

        lotteryBtn = transform.FindChild("Button_1/Button_ok").GetComponent<Button>();
        lotteryBtn.onClick.AddListener(delegate { OnClickLotteryBtn(); });

        ui003 = transform.parent.FindChild("Ui003").gameObject;
        bgMonolog = transform.parent.FindChild("BgMonolog").gameObject;
        layerMonolog = transform.parent.FindChild("LayerMonolog").gameObject;
        layerDialog = transform.parent.FindChild("LayerDialog").gameObject;
        txtMonolog = transform.parent.FindChild("LayerMonolog/Image/Text").GetComponent<Text>();

        // Ui002 supplies both the ManagerMonologue component here and the ui002 GameObject below.
        managerMonologue = transform.parent.FindChild("Ui002").GetComponent<ManagerMonologue>();
        typewriterEffect = transform.parent.FindChild("LayerMonolog/Image/Text").GetComponent<TypewriterEffect>();

        ui002 = transform.parent.FindChild("Ui002").gameObject;
        managerMatch = transform.parent.FindChild("Ui003").GetComponent<ManagerMatch>();
        managerPlayer = transform.parent.FindChild("Woman").GetComponent<ManagerPlayer>();

        imageMap = transform.FindChild("ImageMap").GetComponent<Image>();

        controllerStart = transform.parent.FindChild("Begin").GetComponent<ControllerStart>();
    }

    void OnClickTipBtn()
    {
        // The tip button hides itself so it can only be used once per result screen, until a star
        // handler shows it again.
        tipBtn.gameObject.SetActive(false);
        buttonNo.enabled = false;
        buttonOk.enabled = false;
        // Invoke looks up EnableBtn by its string name after one second, so renaming that method
        // silently stops the buttons from coming back.
        Invoke("EnableBtn",1);
        YoMobManager._instance.PlayAd(1);
    }

    /// <summary>
    /// Switching the Button components back on makes them clickable again; their GameObjects stay
    /// visible throughout.
    /// </summary>
    void EnableBtn()
    {
        buttonNo.enabled = true;
        buttonOk.enabled = true;
    }

    void OnClickLotteryBtn()
    {
        lotteryBtn.gameObject.SetActive(false);
        // Only Ok is switched off here, but EnableBtn still re-enables both buttons after one
        // second.
        buttonOk.enabled = false;
        Invoke("EnableBtn", 1);
        YoMobManager._instance.PlayAd(2);
    }

    /// <summary>
    /// Hides all four result buttons at once, the same reset ReturnMonolog does first.
    /// </summary>
    public void HideButton()
    {
        GobuttonNo.SetActive(false);
        GobuttonOk.SetActive(false);
        tipBtn.gameObject.SetActive(false);
        lotteryBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Maps chapter N (1..9) to "Map/map_100N_1", so chapter 4 loads "Map/map_1004_1". Any other
    /// chapter leaves the current sprite untouched. If the resource is missing, the sprite is set
    /// to null.
    /// </summary>
    public void SetMap()
    {
        if (managerMonologue.selectedChapter == 1)
        {
            mapPath = "Map/map_1001_1";
            imageMap.sprite = Resources.Load(mapPath, typeof(Sprite)) as Sprite;
        }
        else if (managerMonologue.selectedChapter == 2)
        {
            mapPath = "Map/map_1002_1";
            imageMap.sprite = Resources.Load(mapPath, typeof(Sprite)) as Sprite;
        }
        else if (managerMonologue.selectedChapter == 3)
        {
            mapPath = "Map/map_1003_1";
            imageMap.sprite = Resources.Load(mapPath, typeof(Sprite)) as Sprite;
        }
        else if (managerMonologue.selectedChapter == 4)
        {
            mapPath = "Map/map_1004_1";
            imageMap.sprite = Resources.Load(mapPath, typeof(Sprite)) as Sprite;
        }
        else if (managerMonologue.selectedChapter == 5)
        {
            mapPath = "Map/map_1005_1";
            imageMap.sprite = Resources.Load(mapPath, typeof(Sprite)) as Sprite;
        }
        else if (managerMonologue.selectedChapter == 6)
        {
            mapPath = "Map/map_1006_1";
            imageMap.sprite = Resources.Load(mapPath, typeof(Sprite)) as Sprite;
        }
        else if (managerMonologue.selectedChapter == 7)
        {
            mapPath = "Map/map_1007_1";
            imageMap.sprite = Resources.Load(mapPath, typeof(Sprite)) as Sprite;
        }
        else if (managerMonologue.selectedChapter == 8)
        {
            mapPath = "Map/map_1008_1";
            imageMap.sprite = Resources.Load(mapPath, typeof(Sprite)) as Sprite;
        }
        else if (managerMonologue.selectedChapter == 9)
        {
            mapPath = "Map/map_1009_1";
            imageMap.sprite = Resources.Load(mapPath, typeof(Sprite)) as Sprite;
        }
    }

    /// <summary>
    /// Unlike ReturnMonolog, this reopens Ui002 as well and leaves the result buttons as they are;
    /// it then clears the match selection and resets the player's match state.
    /// </summary>
    void ReturnCatalog()
    {
        ui003.SetActive(true);
        bgMonolog.SetActive(true);
        layerMonolog.SetActive(true);
        layerDialog.SetActive(true);
        ui002.SetActive(true);

        managerMatch.ClearSelectedState();
        managerPlayer.ResetMatch();
    }

    void ReturnMonolog()
    {
        // Hides the result buttons first so they cannot be pressed again while the monologue is
        // back on screen.
        GobuttonNo.SetActive(false);
        GobuttonOk.SetActive(false);
        tipBtn.gameObject.SetActive(false);
        lotteryBtn.gameObject.SetActive(false);

        
        ui003.SetActive(true);
        bgMonolog.SetActive(true);
        layerMonolog.SetActive(true);
        layerDialog.SetActive(true);


        // Shows the first line of the chapter's monologue list, so chapter 3 shows list03[0]. For
        // a chapter outside 1..9 the text keeps its old value, and an empty list throws.
        if (managerMonologue.selectedChapter == 1)
        {
            txtMonolog.text = managerMonologue.list01[0];
        }
        else if (managerMonologue.selectedChapter == 2)
        {
            txtMonolog.text = managerMonologue.list02[0];
        }
        else if (managerMonologue.selectedChapter == 3)
        {
            txtMonolog.text = managerMonologue.list03[0];
        }
        else if (managerMonologue.selectedChapter == 4)
        {
            txtMonolog.text = managerMonologue.list04[0];
        }
        else if (managerMonologue.selectedChapter == 5)
        {
            txtMonolog.text = managerMonologue.list05[0];
        }
        else if (managerMonologue.selectedChapter == 6)
        {
            txtMonolog.text = managerMonologue.list06[0];
        }
        else if (managerMonologue.selectedChapter == 7)
        {
            txtMonolog.text = managerMonologue.list07[0];
        }
        else if (managerMonologue.selectedChapter == 8)
        {
            txtMonolog.text = managerMonologue.list08[0];
        }
        else if (managerMonologue.selectedChapter == 9)
        {
            txtMonolog.text = managerMonologue.list09[0];
        }

        // The text must be set before these lines, because textValue copies the full line for the
        // typewriter. Clearing isFinish lets the effect replay from the start.
        typewriterEffect.isActive = true;
        typewriterEffect.textValue = txtMonolog.text;
        typewriterEffect.text = txtMonolog;
        typewriterEffect.isFinish = false;
    }

    /// <summary>
    /// starCount 0..3 selects clip "start"+starCount and the handler for that result. Any other
    /// value plays nothing, yet it is still written by UpdateStarState.
    /// </summary>
    public void PlayStarAnim(int starCount)
    {
        if (starCount == 0)
        {
            var track = skeletonGraphic.AnimationState.SetAnimation(0, "start0", false);
            // Each call subscribes on the new TrackEntry that SetAnimation returns, so the handler
            // is tied to this one playback rather than to the whole AnimationState.
            track.Event += TrackEntry_ZeroStarEvent;
        }
        else if (starCount == 1)
        {
            var track = skeletonGraphic.AnimationState.SetAnimation(0, "start1", false);
            track.Event += TrackEntry_OneOrTwoStarEvent;
        }
        else if (starCount == 2)
        {
            var track = skeletonGraphic.AnimationState.SetAnimation(0, "start2", false);
            track.Event += TrackEntry_OneOrTwoStarEvent;
        }
        else if (starCount == 3)
        {
            var track = skeletonGraphic.AnimationState.SetAnimation(0, "start3", false);
            track.Event += TrackEntry_ThreeStarEvent;
        }

        // The score is stored right away, before the animation reaches its "stop" event.
        UpdateStarState(starCount);
    }

    void TrackEntry_ZeroStarEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Ignores every Spine event except "stop"; only then are the buttons revealed.
        if (e.Data.Name == "stop")
        {
            GobuttonNo.SetActive(true);

            // With zero stars only "No" (retry) and the tip button are offered.
            GobuttonOk.SetActive(false);

            // Buttons pop in from 10% to full size in 0.15 s with an OutBack overshoot.
            // SetUpdate(true) makes this tween run on unscaled time, while the tip tween below
            // runs on scaled time.
            GobuttonNo.transform.localScale = new Vector3(0.1f, 0.1f, 1);
            GobuttonNo.transform.DOScale(new Vector3(1, 1, 1), 0.15f).SetUpdate(true).SetEase(Ease.OutBack);

            tipBtn.gameObject.SetActive(true);
            lotteryBtn.gameObject.SetActive(false);

            tipBtn.transform.localScale = new Vector3(0.1f, 0.1f, 1);
            tipBtn.transform.DOScale(new Vector3(1, 1, 1), 0.15f).SetEase(Ease.OutBack);
        }
    }

    /// <summary>
    /// One and two stars share this handler: "Ok" plus the tip button, no lottery.
    /// </summary>
    void TrackEntry_OneOrTwoStarEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.Data.Name == "stop")
        {
            GobuttonNo.SetActive(false);

            GobuttonOk.SetActive(true);

            GobuttonOk.transform.localScale = new Vector3(0.1f, 0.1f, 1);
            GobuttonOk.transform.DOScale(new Vector3(1, 1, 1), 0.15f).SetUpdate(true).SetEase(Ease.OutBack);

            tipBtn.gameObject.SetActive(true);
            lotteryBtn.gameObject.SetActive(false);

            tipBtn.transform.localScale = new Vector3(0.1f, 0.1f, 1);
            tipBtn.transform.DOScale(new Vector3(1, 1, 1), 0.15f).SetEase(Ease.OutBack);
        }
    }

    /// <summary>
    /// Three stars offer "Ok" only, with the tip button hidden; the lottery button depends on a
    /// per-chapter flag.
    /// </summary>
    void TrackEntry_ThreeStarEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.Data.Name == "stop")
        {
            GobuttonNo.SetActive(false);

            GobuttonOk.SetActive(true);

            GobuttonOk.transform.localScale = new Vector3(0.1f, 0.1f, 1);
            GobuttonOk.transform.DOScale(new Vector3(1, 1, 1), 0.15f).SetUpdate(true).SetEase(Ease.OutBack);

            tipBtn.gameObject.SetActive(false);

            bool isLottery = false;
            // For chapters 1..8 the lottery shows unless PlayerPrefs key "threeStarN" exists and
            // equals 1. Chapter 9 or any other value goes to default and shows no lottery.
            switch (managerMonologue.selectedChapter)
            {
                case 1:
                    if (PlayerPrefs.HasKey("threeStar1") && PlayerPrefs.GetInt("threeStar1") == 1)
                    {

                    }
                    else
                    {
                        isLottery = true;
                        // Writing 0 creates the key without meeting the check above, so only a
                        // stored 1 suppresses the button.
                        PlayerPrefs.SetInt("threeStar1", 0);
                        PlayerPrefs.Save();
                    }
                    break;
                case 2:
                    if (PlayerPrefs.HasKey("threeStar2") && PlayerPrefs.GetInt("threeStar2") == 1)
                    {

                    }
                    else
                    {
                        isLottery = true;
                        PlayerPrefs.SetInt("threeStar2", 0);
                        PlayerPrefs.Save();
                    }
                    break;
                case 3:
                    if (PlayerPrefs.HasKey("threeStar3") && PlayerPrefs.GetInt("threeStar3") == 1)
                    {

                    }
                    else
                    {
                        isLottery = true;
                        PlayerPrefs.SetInt("threeStar3", 0);
                        PlayerPrefs.Save();
                    }
                    break;
                case 4:
                    if (PlayerPrefs.HasKey("threeStar4") && PlayerPrefs.GetInt("threeStar4") == 1)
                    {

                    }
                    else
                    {
                        isLottery = true;
                        PlayerPrefs.SetInt("threeStar4", 0);
                        PlayerPrefs.Save();
                    }
                    break;
                case 5:
                    if (PlayerPrefs.HasKey("threeStar5") && PlayerPrefs.GetInt("threeStar5") == 1)
                    {

                    }
                    else
                    {
                        isLottery = true;
                        PlayerPrefs.SetInt("threeStar5", 0);
                        PlayerPrefs.Save();
                    }
                    break;
                case 6:
                    if (PlayerPrefs.HasKey("threeStar6") && PlayerPrefs.GetInt("threeStar6") == 1)
                    {

                    }
                    else
                    {
                        isLottery = true;
                        PlayerPrefs.SetInt("threeStar6", 0);
                        PlayerPrefs.Save();
                    }
                    break;
                case 7:
                    if (PlayerPrefs.HasKey("threeStar7") && PlayerPrefs.GetInt("threeStar7") == 1)
                    {

                    }
                    else
                    {
                        isLottery = true;
                        PlayerPrefs.SetInt("threeStar7", 0);
                        PlayerPrefs.Save();
                    }
                    break;
                case 8:
                    if (PlayerPrefs.HasKey("threeStar8") && PlayerPrefs.GetInt("threeStar8") == 1)
                    {

                    }
                    else
                    {
                        isLottery = true;
                        PlayerPrefs.SetInt("threeStar8", 0);
                        PlayerPrefs.Save();
                    }
                    break;
                default:
                    break;
            }

            // The lottery pop-in has no SetUpdate(true), so unlike the "Ok" tween it follows
            // Time.timeScale.
            if (isLottery)
            {
                lotteryBtn.gameObject.SetActive(true);

                lotteryBtn.transform.localScale = new Vector3(0.1f, 0.1f, 1);
                lotteryBtn.transform.DOScale(new Vector3(1, 1, 1), 0.15f).SetEase(Ease.OutBack);
            }

        }
    }
    /// <summary>
    /// Writes starCount into the chapterNStarCountNew field for the selected chapter (1..9; other
    /// values write nothing) and then always calls SetStarState to apply it.
    /// </summary>
    void UpdateStarState(int starCount)
    {
        if (managerMonologue.selectedChapter == 1)
        {
            managerMonologue.chapter1StarCountNew = starCount;
        }
        else if (managerMonologue.selectedChapter == 2)
        {
            managerMonologue.chapter2StarCountNew = starCount;
        }
        else if (managerMonologue.selectedChapter == 3)
        {
            managerMonologue.chapter3StarCountNew = starCount;
        }
        else if (managerMonologue.selectedChapter == 4)
        {
            managerMonologue.chapter4StarCountNew = starCount;
        }
        else if (managerMonologue.selectedChapter == 5)
        {
            managerMonologue.chapter5StarCountNew = starCount;
        }
        else if (managerMonologue.selectedChapter == 6)
        {
            managerMonologue.chapter6StarCountNew = starCount;
        }
        else if (managerMonologue.selectedChapter == 7)
        {
            managerMonologue.chapter7StarCountNew = starCount;
        }
        else if (managerMonologue.selectedChapter == 8)
        {
            managerMonologue.chapter8StarCountNew = starCount;
        }
        else if (managerMonologue.selectedChapter == 9)
        {
            managerMonologue.chapter9StarCountNew = starCount;
        }

        managerMonologue.SetStarState();
    }
}
