using UnityEngine;


// connects a class to an existing creator. 
public class FeatureReferencer : MonoBehaviour {

    [HideInInspector]
    public string featureName = string.Empty;

    void OnEnable() {
        HandleFeatureNameChange();
    }
    public virtual void HandleFeatureNameChange()
    {
    }
}
