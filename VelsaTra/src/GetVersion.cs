using UnityEngine;
using VelsaTra;
using UnityEngine.UI;

public class GetVersion : MonoBehaviour
{

    Text Mytext;
    public string Suffix = "";
    // Start is called before the first frame update
    void Start()
    {
        Mytext = GetComponent<Text>();
        // Manager.myInstance must already exist before this Start runs.
        Mytext.text = "V " + Manager.myInstance.versionName + Suffix;
    }
}
