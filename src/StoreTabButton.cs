/*
 * Switches one store tab: it binds a currency, shows that currency's sprite, and on activation
 * updates the store's duplicate stat view to the same currency before showing or hiding the tab's
 * content root. SetTabContents must be called before ActivateTab, because ActivateTab toggles the
 * stored transform.
 */
using UnityEngine;

[RequireComponent(typeof(UICheckbox))]
public class StoreTabButton : MonoBehaviour
{

    public StoreItemButton preferedPackage;
    public StoreItemButton[] storeItems;
    public Consumable tabCurrency;
    private Transform tab;
    private UICheckbox checkbox;
    [SerializeField] private VariableGameBasedSprite sprite;
    public void Awake()
    {
        checkbox = GetComponent<UICheckbox>();
        // All tab buttons that share a parent act as one radio group, so checking one tab unchecks
        // the others.
        checkbox.radioButtonRoot = transform.parent;
    }

   
    public void SetSprite(Consumable consumable)
    {
        tabCurrency = consumable;
        // Any currency that is not handled below keeps the credits sprite.
        VariableGameBasedSprite.VariableSpriteType variableSpriteType = VariableGameBasedSprite.VariableSpriteType.credits;
        switch (tabCurrency)
        {
            case Consumable.credits:
                variableSpriteType = VariableGameBasedSprite.VariableSpriteType.credits;
                break;

            case Consumable.keys:
                variableSpriteType = VariableGameBasedSprite.VariableSpriteType.keys;
                break;

            case Consumable.powerups:
                variableSpriteType = VariableGameBasedSprite.VariableSpriteType.powerups;
                break;

            case Consumable.eggs:
                variableSpriteType = VariableGameBasedSprite.VariableSpriteType.eggs;
                break;

        }
        sprite.ChangeSprite(variableSpriteType, 1);
    }


    public void SetTabContents(Transform tabRoot)
    {
        tab = tabRoot;
    }


    public void ActivateTab(bool state)
    {
        if (state)
        {
            //Update the currencyType displayed to move with each selected tab
            MonoSingleton<StoreViewUI>.Instance.svRep.StatViewDuplicate.enabled = false;
            switch (tabCurrency)
            {
                case Consumable.credits:
                    MonoSingleton<StoreViewUI>.Instance.svRep.StatViewDuplicate.currency = VariableGameBasedSprite.VariableSpriteType.credits;
                    break;

                case Consumable.powerups:
                    MonoSingleton<StoreViewUI>.Instance.svRep.StatViewDuplicate.currency = VariableGameBasedSprite.VariableSpriteType.powerups;
                    break;

                case Consumable.keys:
                    MonoSingleton<StoreViewUI>.Instance.svRep.StatViewDuplicate.currency = VariableGameBasedSprite.VariableSpriteType.keys;
                    break;

                case Consumable.eggs:
                    MonoSingleton<StoreViewUI>.Instance.svRep.StatViewDuplicate.currency = VariableGameBasedSprite.VariableSpriteType.eggs;
                    break;
            }
            MonoSingleton<StoreViewUI>.Instance.svRep.StatViewDuplicate.enabled = true;
        }

        // The checkbox state and the content root's visibility are kept in step for both true and
        // false.
        checkbox.isChecked = state;
        NGUITools.SetActive(tab.gameObject, state);
    }
}
