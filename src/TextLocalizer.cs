/*
 * Sets a sibling Text component once at Start to the localized string for textId, skipping objects
 * that have no Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLocalizer : MonoBehaviour
{
    public string textId = "TEST";

    // Use this for initialization
    void Start()
    {
        var t = this.GetComponent<Text>();
        if (t != null)
        {
            t.text = Localizer.GetText(textId);

        }
    }
}
