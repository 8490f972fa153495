/*
 * Half a second after start, shifts this grid horizontally so that the child whose Toggle is on
 * sits at the center, measured in whole cell widths.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleInCenter : MonoBehaviour
{
    public Scrollbar scrollBar;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("CaculateCenter",0.5f);
        
    }

    void CaculateCenter()
    {
        int childCount = transform.GetChildCount();
        int center = childCount / 2;

        float cellSizeX = GetComponent<GridLayoutGroup>().cellSize.x;
        RectTransform rect = GetComponent<RectTransform>();
        for (int i = 0; i < childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            // Every child needs a Toggle; if several are on, the last one found sets the position.
            if (child.GetComponent<Toggle>().isOn == true)
            {
                if (childCount % 2 == 1)
                {
                    rect.anchoredPosition = new Vector2(cellSizeX * (center - i), rect.anchoredPosition.y);
                }
                else
                {
                    // With four children, center is 2, so toggle index 1 gives one cell minus half
                    // a cell, a shift of half a cell width.
                    rect.anchoredPosition = new Vector2(cellSizeX * (center - i) - (cellSizeX / 2), rect.anchoredPosition.y);
                }
            }
        }
    }
}
