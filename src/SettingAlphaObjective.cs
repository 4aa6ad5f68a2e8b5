/*
 * Reapplies color c to the image whenever this object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingAlphaObjective : MonoBehaviour
{
    public Image img;
    public Color c;
    void OnEnable()
    {
        img.color = c;
    }
}
