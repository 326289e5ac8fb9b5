// Stand-in for Unity's InputField: the text it holds never exceeds a set characterLimit.
namespace UnityEngine.UI;

public class InputField : Component
{
    string value = "";
    int limit;

    public int characterLimit { get => limit; set { limit = value; text = this.value; } }
    public string text { get => value; set => this.value = limit > 0 && value.Length > limit ? value.Substring(0, limit) : value; }
}
