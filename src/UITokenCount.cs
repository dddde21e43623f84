/*
 * Each frame, writes the token count from System_GameData into a label with thousands separators.
 */
using UnityEngine;

public class UITokenCount : MonoBehaviour
{

    public UILabel myTokenLabel;

    void Update()
    {
        myTokenLabel.text = GetThousandCommaText(System_GameData.This()._token);
    }

    public string GetThousandCommaText(int data)
    {
        // Example: 25000 gives "25,000" and -25000 gives "(25,000)".
        return string.Format("{0:#,##0;(#,##0)}", data);
    }
}
