/*
 * Creates the scratch card from the scratcher prefab under parent on Awake, hands it the upsell
 * window, registers it with the store view and places it at zDepth.
 */
using UnityEngine;
public class ScratchCardMaker : MonoBehaviour {

    public GameObject parent;
    public GameObject scratcher;
    public GameObject scratchCardUpsellWindow;
    public float zDepth = -1200.0f;

    void Awake () {
        CreateScratcher();
    }
    public void CreateScratcher(){
        GameObject go = scratcher;
        ScratchCard card = NGUITools.AddChild(parent, go).GetComponent<ScratchCard>();
        card.scratcherUpsellWindow = scratchCardUpsellWindow;
        StoreViewUI.GetInstance().scratchCard = card;
        card.transform.localPosition = new Vector3(0, 0, zDepth);
    }
}
