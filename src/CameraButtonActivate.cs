/*
 * Clicking either activates the operator's object or asks the operator to restore the other
 * cameras.
 */
using UnityEngine;

public class CameraButtonActivate : MonoBehaviour
{
    public CameraOperator cameraOperator;
    public bool state;

    void OnClick()
    {
        if (cameraOperator != null)
        {
            // Activating runs CameraOperator.OnEnable, which calls TurnOn unless ignoreOnEnable is
            // set.
            if (state)
            {
                NGUITools.SetActive(cameraOperator.gameObject, true);
            }
            else
            {
                cameraOperator.TurnOff();
            }
        }
    }
}
