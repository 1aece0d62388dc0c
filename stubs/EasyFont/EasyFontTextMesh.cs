// Stand-in for Easy Font (EasyFontTextMesh, Cesar Rios): a text component that keeps its text, size and colours.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
    private string text = "";
    private float size = 1;

    // The width of the text in world units, as the project's copy of Easy Font measured it.
    public float wordWidth;

    public string Text
    {
        get { return text; }
        set
        {
            text = value ?? "";
            Measure();
        }
    }

    public float Size
    {
        get { return size; }
        set
        {
            size = value;
            Measure();
        }
    }

    public Color FontColorTop { get; set; } = Color.white;
    public Color OutlineColor { get; set; } = Color.black;
    public int SortingLayerOrder { get; set; }

    private void Measure()
    {
        wordWidth = text.Length * size * 0.5f;
    }
}
