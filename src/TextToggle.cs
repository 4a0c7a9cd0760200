/*
 * Shows one of two strings in a Text to match a sibling Toggle's state. The text is set once in
 * Awake and again on every later change.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextToggle : MonoBehaviour
{
    public string TextOn;
    public string TextOff;
    public Text Text;
    Toggle TargetToggle;

    private void Awake()
    {
        TargetToggle = GetComponent<Toggle>();
        TargetToggle.onValueChanged.AddListener(onValueChanged);
        onValueChanged(TargetToggle.isOn);
    }

    private void onValueChanged(bool value)
    {
        Text.text = value ? TextOn : TextOff;
    }
}
