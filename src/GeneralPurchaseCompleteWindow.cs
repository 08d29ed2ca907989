using UnityEngine;

/// <summary>
/// Add this class to GeneralPurchaseComplete panel.
/// </summary>
public class GeneralPurchaseCompleteWindow : MonoBehaviour
{
}
