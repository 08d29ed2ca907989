/*
 * Empty MonoBehaviour with no fields or methods; attaching it adds no behavior.
 */
using UnityEngine;

public class PurchaseWithCaller : MonoBehaviour
{
}
