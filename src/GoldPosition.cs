using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Keeps the coin icon to the left of a centered gold text while its length changes.
/// </summary>
public class GoldPosition : MonoBehaviour
{   public Text GoldText;
    //大小
    float goldTextWidth;
    float singleWordLength;
    int goldTextlength;
    float halfGoldImageWidth;
    // Start is called before the first frame update
    void Start()
    {   //先计算出单个字宽
        goldTextWidth = GoldText.rectTransform.sizeDelta.x;
        // Treats the text box as 7 characters wide; each character is one seventh of its width.
        singleWordLength =goldTextWidth/7;
        halfGoldImageWidth = gameObject.GetComponent<RectTransform>().sizeDelta.x*gameObject.GetComponent<RectTransform>().localScale.x/2;
    }

    // Update is called once per frame
    void Update()
    {   
        goldTextlength = GoldText.text.Length;
        // Example: width 140 and 3 characters gives 20*1.5 = 30, plus half the icon width, as the
        // left offset.
        transform.localPosition = new Vector3 (-(singleWordLength*(goldTextlength/2f)+halfGoldImageWidth),transform.localPosition.y,transform.localPosition.z);
    }
}
