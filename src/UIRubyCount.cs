/*
 * Each frame, writes the ruby count from System_GameData into a label with thousands separators.
 */
using UnityEngine;

public class UIRubyCount : MonoBehaviour
{


    public UILabel myRubyLabel = null;

    void Update()
    {
        myRubyLabel.text = GetThousandCommaText(System_GameData.This()._ruby);
    }

    public string GetThousandCommaText(int data)
    {
        // Example: 1234567 gives "1,234,567" and -1500 gives "(1,500)"; the separator follows the
        // current culture.
        return string.Format("{0:#,##0;(#,##0)}", data);
    }
}
