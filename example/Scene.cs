// The host's part: the scene as the engine would load it, with the names the scripts look up.
using System;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>Drops the running scene, builds the game's scene under one parent and runs its first frame.</summary>
    public static GameObject Load()
    {
        // Clears the objects and timers of any earlier load first, so they stop running alongside
        // the new scene.
        Engine.Reset();
        var root = new GameObject("Canvas");

        var player = Child(root, "Woman").AddComponent<ManagerPlayer>();
        foreach (var part in new[] { "Hand", "Pajamas", "Bra", "Underwear" })
            Child(root, "Woman/ToyLayer_1/Ontology/" + part).SetActive(part == "Hand" || part == "Pajamas");
        // The order here fixes each kind's index i below; the first three are the hair layers.
        var lists = new (string kind, List<GameObject> list)[]
        {
            ("Bang", player.bangList), ("HairBefore", player.hairBeforeList), ("HairBehind", player.hairBehindList),
            ("FaceWings", player.makeupList), ("Coat", player.coatList), ("Shirt", player.shirtList),
            ("Bottoms", player.bottomsList), ("Socks", player.socksList), ("Shoes", player.shoesList),
            ("Hat", player.hatList), ("Necklace", player.necklaceList), ("Handheld", player.handheldList),
        };
        for (int chapter = 1; chapter <= 9; chapter++)
            for (int i = 0; i < lists.Length; i++)
            {
                // Nine of each kind; the woman starts in her default hair, w10008.
                var item = Child(root, "Woman/w1000" + chapter + "_" + lists[i].kind);
                // Each list gets nine objects in chapter order, so chapter c sits at index c - 1;
                // only chapter 8's Bang, HairBefore and HairBehind start shown.
                item.SetActive(chapter == 8 && i < 3);
                lists[i].list.Add(item);
            }

        var monologue = Child(root, "Ui002").AddComponent<ManagerMonologue>();
        // Fills the public fields list01 to list09 by name, two lines each; a field missing under
        // that name gives null from GetField and throws here.
        for (int chapter = 1; chapter <= 9; chapter++)
            typeof(ManagerMonologue).GetField("list0" + chapter).SetValue(monologue, new List<string>
            {
                "Chapter " + chapter + ": a new day, a new look.",
                "Chapter " + chapter + ": pick what suits the day.",
            });

        var ui003 = Child(root, "Ui003");
        // ManagerMatch's Start, loading tables and building panels, runs in the first frame at the
        // end of Load.
        ui003.AddComponent<ManagerMatch>();
        var iconScripts = new Dictionary<string, Type>
        {
            { "Hair", typeof(HairIcon) }, { "Makeup", typeof(MakeupIcon) }, { "Hat", typeof(HatIcon) },
            { "Necklace", typeof(NecklaceIcon) }, { "Handheld", typeof(HandheldIcon) },
        };
        foreach (var panel in iconScripts)
        {
            // Each of the five panels gets one icon as template, hidden so Program.Icons leaves it
            // out.
            var icon = Child(root, "Ui003/" + panel.Key + "/ScrollRect/IconContainer/Icon", typeof(RectTransform), typeof(Toggle), typeof(Image));
            icon.SetActive(false);
            // AddComponent returns the new script, whose public managerPlayer field is set by
            // reflection to the woman's ManagerPlayer.
            panel.Value.GetField("managerPlayer").SetValue(icon.AddComponent(panel.Value), player);
            Child(icon, "Text", typeof(Text));
            Child(icon, "Image", typeof(Image)).SetActive(false);
        }

        var ui004 = Child(root, "Ui004");
        var grade = ui004.AddComponent<ControllerGrade>();
        var skeleton = new SkeletonData();
        for (int stars = 0; stars <= 3; stars++)
        {
            var animation = new Spine.Animation("start" + stars);
            animation.Events.Add(new Spine.Event(1, new EventData("stop")));
            skeleton.Animations.Add(animation);
        }
        // The skeleton data must be in place before AnimationState is first read, since that
        // builds the state from it once.
        Child(root, "Ui004/Button/Start", typeof(SkeletonGraphic)).GetComponent<SkeletonGraphic>().skeletonData = skeleton;
        foreach (var path in new[] { "Button/Button_no", "Button/Button_ok", "Button_1/Button_no", "Button_1/Button_ok" })
            Child(ui004, path, typeof(Button)).SetActive(false);
        Child(ui004, "ImageMap", typeof(Image));

        foreach (var name in new[] { "BgMonolog", "LayerMonolog", "LayerDialog" })
            Child(root, name);
        Child(root, "LayerMonolog/Image/Text", typeof(Text), typeof(TypewriterEffect));
        Child(root, "Begin", typeof(ControllerStart));
        Child(root, "YoMobManager", typeof(YoMobManager));

        // The grade button, wired as the scene wires it.
        var gradeButton = Child(root, "Ui003/Button_grade", typeof(Button)).GetComponent<Button>();
        foreach (var name in new[] { "Ui002", "Ui003", "BgMonolog", "LayerMonolog", "LayerDialog" })
        {
            var layer = root.transform.FindChild(name).gameObject;
            // Each lambda captures its own layer, as a foreach variable is new each pass, so each
            // listener hides a different layer.
            gradeButton.onClick.AddListener(() => layer.SetActive(false));
        }
        gradeButton.onClick.AddListener(grade.HideButton);
        gradeButton.onClick.AddListener(grade.SetMap);
        gradeButton.onClick.AddListener(player.StartGrade);

        // One frame: Awake and Start for the active scripts, then one Update each, before the
        // shell takes commands.
        Engine.Run(0);
        return root;
    }

    /// <summary>The object at the path under parent, made (with these components) where absent.</summary>
    static GameObject Child(GameObject parent, string path, params Type[] components)
    {
        var at = parent.transform;
        var parts = path.Split('/');
        for (int i = 0; i < parts.Length; i++)
        {
            var next = at.FindChild(parts[i]);
            if (next == null)
            {
                var made = i == parts.Length - 1 ? new GameObject(parts[i], components) : new GameObject(parts[i]);
                made.transform.SetParent(at);
                next = made.transform;
            }
            at = next;
        }
        return at.gameObject;
    }
}
