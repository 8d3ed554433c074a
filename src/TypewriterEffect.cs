using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types textValue into text one character at a time while active, then sets isFinish and stops.
/// </summary>
public class TypewriterEffect : MonoBehaviour {

    public bool isActive;

    public string textValue;

    public Text text;

    public bool isFinish;

    // Seconds between two characters.
    float interval = 0.05f;

    float timer;

    int shown;

    void Update ()
    {
        if (!isActive)
            return;
        timer += Time.deltaTime;
        if (timer < interval)
            return;
        timer = 0;
        shown++;
        text.text = textValue.Substring (0, shown);
        if (shown >= textValue.Length)
        {
            shown = 0;
            isFinish = true;
            isActive = false;
        }
    }
}
