/*
 * Fills the numbered placeholders of a localized UILabel with values from UIDataBinding, one per
 * entry in keys, in order. Enabling the component and each OnLocalize call both rerun the binding.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[RequireComponent(typeof(UILocalize))]
[RequireComponent(typeof(UILabel))]
public class LocalizeDataBind : MonoBehaviour {

    [SerializeField]
    private DefaultDataType[] keys;


    private UILabel localizedLabel { get { return GetComponent<UILabel>(); } }

    private List<string> ParamResults = new List<string>();

    void OnEnable()
    {
        StartCoroutine(WaitAndDataBind());
    }

    void OnLocalize(Localization loc)
    {
        StartCoroutine(WaitAndDataBind());
    }

    IEnumerator WaitAndDataBind()
    {
        // Formatting waits until the end of the frame and then uses whatever text the label holds
        // at that point.
        yield return new WaitForEndOfFrame();
        CollectParamResults();
        string textToInjectData = localizedLabel.text;
        localizedLabel.text = string.Format(textToInjectData, ParamResults.ToArray());
    }

    void CollectParamResults()
    {
        ParamResults.Clear();
        foreach (DefaultDataType t in keys)
        {
            ParamResults.Add(UIDataBinding.BindData(t));
        }
    }
}
