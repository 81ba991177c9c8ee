/*
 * Shows two PlayerPrefs values in text fields on start. Save writes fixed values and flushes them
 * to storage, but the text only updates when Load runs again.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestScript : MonoBehaviour
{
    public Text dataText;
    public Text dataText2;

    private void Start()
    {
        Load();
    }

    public void Load()
    {
        // Missing keys show the defaults, 0 and "N/A".
        dataText.text = string.Format("ID: {0}", PlayerPrefs.GetFloat("ID", 0));
        dataText2.text = string.Format("ID: {0}", PlayerPrefs.GetString("TestData", "N/A"));
    }

    public void Save()
    {
        PlayerPrefs.SetFloat("ID", 5412);
        PlayerPrefs.SetString("TestData", "May laman ako!");
        PlayerPrefs.Save();
    }
}
