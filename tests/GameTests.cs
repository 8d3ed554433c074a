/*
 * Tests the dress-up scene by driving a Shell with text commands such as chapter, toggle, active,
 * click and wait. They then check which scene objects are active, which icons carry a marker, and
 * what PlayerPrefs holds. The constructor builds a fresh Shell over a new temporary prefs file, so
 * every test starts unplayed. Calling Start again mid-test rebuilds the scene over the same file,
 * which acts as a relaunch and shows what the game kept. Parallel runs are disabled because
 * PlayerPrefs.path is static, so concurrent tests would overwrite each other's prefs file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example's scene with its own PlayerPrefs file and plays it by the start's commands.</summary>
public class GameTests
{
    /// <summary>
    /// Path.GetTempFileName creates a new empty file with a unique name, so no test sees keys left
    /// behind by another.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();
    /// <summary>
    /// Collects whatever the shell writes; tests search it for "no tap taken" lines that report
    /// refused clicks.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    Shell shell;

    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own Start.
    /// </summary>
    public GameTests() => Start();

    void Start()
    {
        // The path must be set before the Shell is built, because the panels read the prize keys
        // when built: a key set afterwards shows up only after another Start.
        PlayerPrefs.path = prefs;
        shell = new Shell(output);
    }

    void Run(params string[] commands)
    {
        foreach (var command in commands)
            shell.Execute(command);
    }

    /// <summary>
    /// Uses activeInHierarchy, so an object counts as hidden when it or any parent is inactive; a
    /// path that matches nothing fails with an exception rather than returning false.
    /// </summary>
    bool Shown(string path) => shell.root.transform.FindChild(path).gameObject.activeInHierarchy;

    Transform[] Icons(string kind) => shell.Icons(kind);

    /// <summary>
    /// Numbers are 1-based, so Marked("Hair", 2) reads icon index 1. The selection marker is the
    /// icon's "Image" child, judged by its own active flag.
    /// </summary>
    bool Marked(string kind, int number) => Icons(kind)[number - 1].FindChild("Image").gameObject.activeSelf;

    /// <summary>
    /// The ManagerMonologue on Ui002 holds the star counts from the latest grading and the
    /// monologue lines.
    /// </summary>
    ManagerMonologue Monologue => shell.root.transform.FindChild("Ui002").GetComponent<ManagerMonologue>();

    void Grade(int chapter, params string[] dressing)
    {
        Run("chapter " + chapter);
        Run(dressing);
        // The wait of 1.2 seconds outlasts the result buttons' delay: they are still hidden at 0.5
        // seconds and showing at 1.2.
        Run("click Ui003/Button_grade", "wait 1.2");
    }

    /// <summary>
    /// These four items are the full target set for chapter 1, worth three stars; the handheld
    /// alone is worth one.
    /// </summary>
    void GradeThreeStarsInChapter1() =>
        Grade(1, "toggle Hair 1", "toggle Makeup 1", "toggle Handheld 1", "active Woman/w10001_Coat 1");

    [Fact]
    public void PanelsShowEachItemAndKeepPrizesLockedUntilTheirKeyIsSet()
    {
        Assert.Equal(new[] { "Icon1000101", "Icon1000201", "Icon1000801" },
            Icons("Hair").Select(i => i.GetComponent<Image>().sprite.name));
        Assert.Equal("Short bob", Icons("Hair")[0].FindChild("Text").GetComponent<Text>().text);
        Assert.Equal(new[] { 2, 2, 2, 2 }, new[] { "Makeup", "Hat", "Necklace", "Handheld" }.Select(k => Icons(k).Length));
        // On a first run each prize key is written as 0, which keeps the fourth hair, hat and
        // handheld icons out of the panels.
        Assert.True(new[] { "w10009_Bang", "w10009_Hat", "w10009_Handheld" }.All(k => PlayerPrefs.HasKey(k) && PlayerPrefs.GetInt(k) == 0));

        PlayerPrefs.SetInt("w10009_Hat", 1);
        PlayerPrefs.Save();
        // Rebuilding over the saved key appends the prize hat as the last Hat icon, while Hair
        // stays at three icons because its key is still 0.
        Start();
        Assert.Equal("Icon1000904", Icons("Hat").Last().GetComponent<Image>().sprite.name);
        Assert.Equal(3, Icons("Hair").Length);
    }

    [Fact]
    public void HairIconDressesBangAndBothLayersAndMovesTheMarker()
    {
        Run("toggle Hair 1");
        Assert.True(Shown("Woman/w10001_Bang") && Shown("Woman/w10001_HairBefore") && Shown("Woman/w10001_HairBehind"));
        Assert.False(Shown("Woman/w10008_Bang") || Shown("Woman/w10008_HairBefore") || Shown("Woman/w10008_HairBehind"));
        Assert.True(Marked("Hair", 1));

        Run("toggle Hair 2");
        Assert.True(Shown("Woman/w10002_HairBehind"));
        Assert.False(Shown("Woman/w10001_Bang"));
        Assert.False(Marked("Hair", 1));
        Assert.True(Marked("Hair", 2));

        // Toggling the selected icon a second time deselects it and leaves no hair of that style
        // shown.
        Run("toggle Hair 2");
        Assert.False(Shown("Woman/w10002_Bang") || Shown("Woman/w10002_HairBefore"));
        Assert.False(Marked("Hair", 2));
    }

    [Theory]
    [InlineData("Makeup", "w10001_FaceWings", "w10009_FaceWings")]
    [InlineData("Hat", "w10002_Hat", "w10004_Hat")]
    [InlineData("Necklace", "w10001_Necklace", "w10002_Necklace")]
    [InlineData("Handheld", "w10001_Handheld", "w10002_Handheld")]
    public void IconShowsItsItemAloneAndOffHidesAll(string kind, string first, string second)
    {
        // Turning on the second item of a kind replaces the first, since only one item per kind is
        // worn at a time.
        Run("toggle " + kind + " 1", "toggle " + kind + " 2");
        Assert.False(Shown("Woman/" + first));
        Assert.True(Shown("Woman/" + second));
        Assert.False(Marked(kind, 1));
        Assert.True(Marked(kind, 2));

        Run("toggle " + kind + " 2");
        Assert.False(Shown("Woman/" + second));
        Assert.False(Marked(kind, 2));
    }

    [Fact]
    public void BareHandShowsOnlyWhileNoHandheldIsHeld()
    {
        Run("toggle Handheld 1");
        Assert.False(Shown("Woman/ToyLayer_1/Ontology/Hand"));
        Run("toggle Handheld 1");
        Assert.True(Shown("Woman/ToyLayer_1/Ontology/Hand"));
    }

    /// <summary>
    /// The "New" counts hold only the latest grading's stars. In chapter 2, Hair 2 with Hat 1 gives
    /// 1, adding Handheld 2 gives 2, and the same dress graded again gives 2 again rather than
    /// adding up.
    /// </summary>
    [Fact]
    public void GradingCountsWornTargetItemsIntoTheChaptersBands()
    {
        Grade(1, "toggle Handheld 1");
        Assert.Equal(1, Monologue.chapter1StarCountNew);

        Run("click Ui004/Button/Button_ok");
        GradeThreeStarsInChapter1();
        Assert.Equal(3, Monologue.chapter1StarCountNew);

        Run("click Ui004/Button/Button_ok");
        Grade(2, "toggle Hair 2", "toggle Hat 1");
        Assert.Equal(1, Monologue.chapter2StarCountNew);
        Run("click Ui004/Button/Button_ok");
        Grade(2, "toggle Hair 2", "toggle Hat 1", "toggle Handheld 2");
        Assert.Equal(2, Monologue.chapter2StarCountNew);
        Run("click Ui004/Button/Button_ok");
        Grade(2, "toggle Hair 2", "toggle Hat 1", "toggle Handheld 2");
        Assert.Equal(2, Monologue.chapter2StarCountNew);
    }

    [Fact]
    public void BestStarCountPerChapterIsKept()
    {
        GradeThreeStarsInChapter1();
        Run("click Ui004/Button/Button_ok");
        Grade(1);
        // The latest grading scores 0, yet the stored best of 3 is not lowered.
        Assert.Equal(0, Monologue.chapter1StarCountNew);
        Assert.Equal(3, PlayerPrefs.GetInt("chapter1StarCount"));
    }

    [Fact]
    public void StopEventShowsTheButtonsOfTheStarsAndTheChaptersMap()
    {
        Run("chapter 2", "click Ui003/Button_grade", "wait 0.5");
        Assert.False(Shown("Ui004/Button/Button_no") || Shown("Ui004/Button_1/Button_no"));
        Run("wait 0.7");
        // With no stars, both rows offer only their "no" buttons; the map sprite follows the
        // graded chapter.
        Assert.True(Shown("Ui004/Button/Button_no") && Shown("Ui004/Button_1/Button_no"));
        Assert.False(Shown("Ui004/Button/Button_ok") || Shown("Ui004/Button_1/Button_ok"));
        Assert.Equal("map_1002_1", shell.root.transform.FindChild("Ui004/ImageMap").GetComponent<Image>().sprite.name);

        Run("click Ui004/Button/Button_no");
        Grade(1, "toggle Handheld 1");
        // With one star, the first row switches to its "ok" button, while the prize row stays on
        // "no" because three stars were not reached.
        Assert.True(Shown("Ui004/Button/Button_ok") && Shown("Ui004/Button_1/Button_no"));
        Assert.False(Shown("Ui004/Button/Button_no") || Shown("Ui004/Button_1/Button_ok"));
    }

    [Fact]
    public void ThreeStarsOfferThePrizeUntilItIsClaimed()
    {
        GradeThreeStarsInChapter1();
        Assert.True(Shown("Ui004/Button/Button_ok") && Shown("Ui004/Button_1/Button_ok"));
        Assert.False(Shown("Ui004/Button_1/Button_no"));

        // Marking the prize as claimed (without Save) is enough for the next three-star grading to
        // hide the prize button.
        PlayerPrefs.SetInt("threeStar1", 1);
        Run("click Ui004/Button/Button_ok");
        GradeThreeStarsInChapter1();
        Assert.True(Shown("Ui004/Button/Button_ok"));
        Assert.False(Shown("Ui004/Button_1/Button_ok"));
    }

    [Fact]
    public void RetryBringsTheLayersBackAndTypesTheFirstLineAgain()
    {
        Grade(1);
        Run("click Ui004/Button/Button_no");
        Assert.True(new[] { "Ui003", "BgMonolog", "LayerMonolog", "LayerDialog" }.All(Shown));
        Assert.False(Shown("Ui004/Button/Button_no") || Shown("Ui004/Button_1/Button_no"));

        var text = shell.root.transform.FindChild("LayerMonolog/Image/Text");
        Run("wait 0.2");
        // Assert.StartsWith takes the expected start first, so this checks that the typed text is
        // a prefix of the first monologue line. After 0.2 seconds it is 1 to 5 characters long.
        Assert.StartsWith(text.GetComponent<Text>().text, Monologue.list01[0]);
        Assert.InRange(text.GetComponent<Text>().text.Length, 1, 5);
        Run("wait 5");
        Assert.Equal(Monologue.list01[0], text.GetComponent<Text>().text);
        Assert.True(text.GetComponent<TypewriterEffect>().isFinish);
    }

    [Fact]
    public void ContinueUnselectsEveryIconAndDressesTheDefaultLook()
    {
        Grade(1, "toggle Hair 1", "toggle Handheld 1", "toggle Necklace 2", "active Woman/ToyLayer_1/Ontology/Bra 1");
        Run("click Ui004/Button/Button_ok");
        // Continuing brings back the dressing layers, clears every selection and restores the
        // default hair, pajamas and bare hand.
        Assert.True(new[] { "Ui002", "Ui003", "BgMonolog", "LayerMonolog", "LayerDialog" }.All(Shown));
        Assert.False(Marked("Hair", 1) || Marked("Handheld", 1) || Marked("Necklace", 2));
        Assert.False(Icons("Hair")[0].GetComponent<Toggle>().isOn);
        Assert.True(new[] { "w10008_Bang", "w10008_HairBefore", "w10008_HairBehind", "ToyLayer_1/Ontology/Pajamas", "ToyLayer_1/Ontology/Hand" }
            .All(p => Shown("Woman/" + p)));
        Assert.False(Shown("Woman/w10001_Bang") || Shown("Woman/w10001_Handheld") || Shown("Woman/w10002_Necklace") || Shown("Woman/ToyLayer_1/Ontology/Bra"));
    }

    [Fact]
    public void HintHidesItselfAndLocksRetryAndContinueForASecond()
    {
        Grade(1);
        Run("click Ui004/Button_1/Button_no", "click Ui004/Button/Button_no");
        Assert.False(Shown("Ui004/Button_1/Button_no"));
        Assert.False(Shown("Ui003"));
        // The second click comes while retry is locked after the hint, so the shell refuses it and
        // writes it to the output.
        Assert.Contains("no tap taken: click Ui004/Button/Button_no", output.ToString());

        Run("wait 1", "click Ui004/Button/Button_no");
        Assert.True(Shown("Ui003"));
    }

    [Fact]
    public void PrizeAdUnlocksOnePrizeItemForGood()
    {
        GradeThreeStarsInChapter1();
        Run("click Ui004/Button_1/Button_ok", "click Ui004/Button/Button_ok");
        Assert.False(Shown("Ui004/Button_1/Button_ok"));
        Assert.Contains("no tap taken: click Ui004/Button/Button_ok", output.ToString());
        // Hair, Hat and Handheld start with 3, 2 and 2 icons, so a total of 8 means exactly one
        // prize icon was unlocked.
        Assert.Equal(8, new[] { "Hair", "Hat", "Handheld" }.Sum(k => Icons(k).Length));
        var won = new[] { "w10009_Bang", "w10009_Hat", "w10009_Handheld" }.Single(k => PlayerPrefs.GetInt(k) == 1);
        Assert.Equal(1, PlayerPrefs.GetInt("threeStar1"));

        Run("wait 1", "click Ui004/Button/Button_ok");
        GradeThreeStarsInChapter1();
        Assert.False(Shown("Ui004/Button_1/Button_ok"));

        // After a relaunch the won prize is still unlocked, so the unlock was written to the prefs
        // file and not only held in memory.
        Start();
        Assert.Equal(8, new[] { "Hair", "Hat", "Handheld" }.Sum(k => Icons(k).Length));
        Assert.Equal(1, PlayerPrefs.GetInt(won));
    }
}
