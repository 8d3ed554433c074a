using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chapter's monologue and its stars: the selected chapter, each chapter's lines (filled in
/// the scene) and the star count of its last grading.
/// </summary>
public class ManagerMonologue : MonoBehaviour {

    public int selectedChapter;

    public List<string> list01 = new List<string>();
    public List<string> list02 = new List<string>();
    public List<string> list03 = new List<string>();
    public List<string> list04 = new List<string>();
    public List<string> list05 = new List<string>();
    public List<string> list06 = new List<string>();
    public List<string> list07 = new List<string>();
    public List<string> list08 = new List<string>();
    public List<string> list09 = new List<string>();

    public int chapter1StarCountNew;
    public int chapter2StarCountNew;
    public int chapter3StarCountNew;
    public int chapter4StarCountNew;
    public int chapter5StarCountNew;
    public int chapter6StarCountNew;
    public int chapter7StarCountNew;
    public int chapter8StarCountNew;
    public int chapter9StarCountNew;

    /// <summary>
    /// Keeps each chapter's best star count in PlayerPrefs ("chapterNStarCount").
    /// </summary>
    public void SetStarState ()
    {
        int[] newCounts = { chapter1StarCountNew, chapter2StarCountNew, chapter3StarCountNew, chapter4StarCountNew,
            chapter5StarCountNew, chapter6StarCountNew, chapter7StarCountNew, chapter8StarCountNew, chapter9StarCountNew };
        for (int i = 0; i < newCounts.Length; i++)
        {
            string key = "chapter" + (i + 1) + "StarCount";
            if (newCounts[i] > PlayerPrefs.GetInt (key))
            {
                PlayerPrefs.SetInt (key, newCounts[i]);
                PlayerPrefs.Save ();
            }
        }
    }
}
