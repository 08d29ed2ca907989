/*
 * Empty marker that StoreWindowManager uses to find store windows.
 */
using UnityEngine;

public class StoreWindow : MonoBehaviour
{

}
