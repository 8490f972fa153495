/*
 * Holds a shop item's price, which ChangeImageController reads in Start.
 */
using UnityEngine;

public class ChangeCost : MonoBehaviour
{   public int Cost;
}
