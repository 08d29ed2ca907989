using UnityEngine;

//NOTE! Set the TWEENING of the panel (containing all scalable items) to be ON ENABLE/DISABLE. Otherwise Tween will not call the function.
public class ScalePurchaseOnShow : MonoBehaviour
{
}
