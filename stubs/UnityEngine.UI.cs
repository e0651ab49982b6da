// Stand-in for Unity's UI text: setting it prints the object's name and the new text.
namespace UnityEngine.UI;

public class Text : Component {
    public string text {
        get;
        set { System.Console.WriteLine(gameObject.name + ": " + (field = value)); }
    }
}
