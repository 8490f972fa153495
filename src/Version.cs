using UnityEngine;
using UnityEngine.UI;

public class Version : MonoBehaviour
{
    public Text VersionText;

    // Start is called before the first frame update
    void Start()
    {
        // Shows the player settings version with a V in front.
        VersionText.text = "V"+Application.version;
    }

}
