using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Libary for dynamic/scripted creation of NGUI widgets.
/// 
/// Naming convention:
/// - Generated widget top-level gameobjects start with ScriptedXXX
/// - Attachable components that do stuff use the name XXX, as their instances will be gameobject parents 
/// (ex: DGridCollapsibleSection is a component, ScriptedCollapsibleSection is the instance)
/// 
/// </summary>
public class ScriptedUI : MonoBehaviour
{
    private static GameObject _collapsibleSectionPrefab = null;
    
    private static GameObject _DefaultLabelPrefab = null;
    
    private static GameObject _CheckboxPrefab = null;

    private static GameObject _FloatingHudPrefab = null;

    private static Dictionary<string, GameObject> LoadedSpritePrefabs = new Dictionary<string, GameObject>();

    /// <summary>
    /// If a UIParent is not assigned, all generated objects are
    /// parented to this. 
    /// </summary>
    [SerializeField]
	private Transform uiParent;

    /// <summary>
    /// Will apply to all UIs generated with this script.
    /// This is a hack until NGUI fixes the local UI transform
    /// hierarchy scaling issues. For UI instances that are not
    /// parented to a camera, this should be set to zero.
    /// </summary>
    [SerializeField]
    private Vector3 localTransformOffset = Vector3.zero;
    
    /// <summary>
    /// Our collapsible section prefab
    /// </summary>
    private static GameObject CollapsibleSectionPrefab
    {
        get
        {
            if (_collapsibleSectionPrefab == null)
            {
                _collapsibleSectionPrefab =
                    Resources.Load("Prefabs/DebugTweakPanel/scripted/prefabs/ScriptedCollapsibleSection",
                            typeof(GameObject)) as GameObject;
            }

            return _collapsibleSectionPrefab;
        }
    }

    /// <summary>
    /// Our default label prefab
    /// </summary>
    private static GameObject DefaultLabelPrefab
    {
        get
        {
            if (_DefaultLabelPrefab == null)
            {
                _DefaultLabelPrefab =
                    Resources.Load("Prefabs/DebugTweakPanel/scripted/prefabs/ScriptedLabel_Default",
                            typeof(GameObject)) as GameObject;
            }

            return _DefaultLabelPrefab;
        }
    }

    /// <summary>
    /// Our prefab for a checkbox
    /// </summary>
    private static GameObject CheckboxPrefab
    {
        get
        {
            if (_CheckboxPrefab == null)
            {
                _CheckboxPrefab =
                    Resources.Load("Prefabs/DebugTweakPanel/scripted/prefabs/ScriptedCheckbox", typeof(GameObject)
                        ) as GameObject;
            }

            return _CheckboxPrefab;
        }
    }

    /// <summary>
    /// Our prefab for the floating HUD
    /// </summary>
    /// <value>The floating HUD prefab.</value>
    private static GameObject FloatingHudPrefab
    {
        get
        {
            if (_FloatingHudPrefab == null)
            {
                _FloatingHudPrefab =
                    Resources.Load("Prefabs/DebugTweakPanel/scripted/prefabs/ScriptedFloatingHUD", typeof(GameObject)
                        ) as GameObject;
            }

            return _FloatingHudPrefab;
        }
    }

	/// <summary>
	/// Transform that generated objects are parented to; defaults to this object's transform.
	/// </summary>
	protected Transform UIParent
	{
		get
		{
			if (uiParent == null)
			{
				uiParent = transform;
			}
			
			return uiParent;
		}
		set 
		{
			uiParent = value;
		}
	}

    /// <summary>
    /// Generate a button.
    /// 
    /// Caveat:  NGUI seems to have trouble when the button label is smaller than the button sprite.
    ///          Try to avoid generating extremely small labels.
    /// </summary>
    /// <returns>The button.</returns>
    /// <param name="labelText">Label text.</param>
    /// <param name="buttonColor">Button color.</param>
    /// <param name="sizeX">Size x.</param>
    /// <param name="sizeY">Size y.</param>
    /// <param name="posX">Position x.</param>
    /// <param name="posY">Position y.</param>
    public GameObject GenerateButton(string labelText, Color buttonColor, float sizeX = 0, float sizeY = 80, float posX = 0, float posY = 0, Transform parentXfm = null, string append = "") {
        
        if (null == parentXfm)
        {
            parentXfm = UIParent;
        }

        var pPrefab = Resources.Load("Prefabs/DebugTweakPanel/scripted/prefabs/DebugButton", typeof(GameObject)) as GameObject;
        GameObject spriteObj = NGUITools.AddChild(parentXfm.gameObject, pPrefab);

        var labels = spriteObj.GetComponentsInChildren(typeof(UILabel), true);
        UILabel label = (UILabel)labels[0];
        label.text = labelText;

        var sprites = spriteObj.GetComponentsInChildren(typeof(UISprite), true);

        var colliders = spriteObj.GetComponentsInChildren(typeof(BoxCollider), true);
        BoxCollider collider = (BoxCollider)colliders[0];

        UISprite default_sprite = (UISprite)sprites[0];
        default_sprite.color = buttonColor;

        NGUITools.SetLayer(spriteObj.gameObject, parentXfm.gameObject.layer);

        // Truncate button width if it exceeds NGUI's max button width
        if (sizeX <= 0)
        {
            sizeX = (label.relativeSize.x * 50);
        }

        if (sizeX > 600)
        {
            sizeX = 600;
            label.lineWidth = 550;
        }
        
        // Attempt to set the button size given our current label length. Could be useful for longer button names
        default_sprite.transform.localScale = new Vector3(sizeX, sizeY, 1);

        collider.size = new Vector2(sizeX, sizeY);

        default_sprite.transform.localPosition = default_sprite.transform.localPosition.SetX(posX).SetY(posY);

        collider.transform.localPosition = collider.transform.localPosition.SetX(posX).SetY(posY);

        spriteObj.gameObject.transform.localPosition += this.localTransformOffset;
        spriteObj.gameObject.name = "ScriptedButton_" + labelText + append;

        this.OnUIAdded();

        return spriteObj;
    }

    /// <summary>
    /// Generate a collapsible section
    /// </summary>
    /// <returns>The collapsible section.</returns>
    public ScriptedCollapsibleSection GenerateCollapsibleSection(Color bannerColor, string sectionName, Transform parentXfm = null)
    {
        if (null == parentXfm)
        {
            parentXfm = UIParent;
        }
        GameObject section = NGUITools.AddChild(parentXfm.gameObject, CollapsibleSectionPrefab);
        section.name = "ScriptedSection_" + sectionName;
        section.transform.localPosition += localTransformOffset;
        NGUITools.SetLayer(section, parentXfm.gameObject.layer );

        ScriptedCollapsibleSection collapsingSection = section.GetComponent<ScriptedCollapsibleSection>();
        collapsingSection.SectionLabel.text = sectionName;
        collapsingSection.SetBannerColor(bannerColor);

        this.OnUIAdded();

        return collapsingSection;
    }

    /// <summary>
    /// Main function call for creating a table.  A grid GameObject is created with a ScriptedTable
    /// component attached to it.
    /// 
    /// Returns: The ScriptedTable whose GameObject all children should be added to.
    /// </summary>
    /// <param name="columns">Number of columns to divide the table.</param>
    /// <param name="direction">Direction to sort the table children.</param>
    /// <param name="cellWidth">cell width.</param>
    /// <param name="cellHeight">cell height.</param>
    /// <param name="sorted">If set to <c>true</c> sorted.</param>
    /// <param name="hideInactive">If set to <c>true</c> hide inactives.</param>
    /// <param name="keepWithinPanel">If set to <c>true</c> keep within panel.</param>
    /// <param name="parentXfm">Parent transform</param>
    public ScriptedTable GenerateTable(int columns, UITable.Direction direction, float cellWidth, float cellHeight,
        bool sorted = false, bool hideInactive = true, bool keepWithinPanel = false, Transform parentXfm = null) {
        if (null == parentXfm)
        {
            parentXfm = UIParent;
        }

        ScriptedGrid grid = NGUITools.AddChild<ScriptedGrid>(parentXfm.gameObject);
        grid.Grid.arrangement = UIGrid.Arrangement.Horizontal;
        grid.Grid.center = UIGrid.Center.Both;
        grid.Grid.maxPerLine = columns;
        grid.StretchableCells = true;
		
		grid.Grid.cellWidth = cellWidth;
        grid.Grid.cellHeight = cellHeight;
		
        grid.Grid.sorted = sorted;
        grid.Grid.hideInactive = hideInactive;

        ScriptedTable table = grid.gameObject.AddComponent<ScriptedTable>();
        table.DGrid = grid;
		
        OnUIAdded();

		return table;
    }

	/// <summary>
	///  Main function call for creating a grid. The grid GameObject will be created named accordingly.
	///  <param name="arrangement">How to align children.</param>
	///  <param name="center">Alignment for each row's set of children.</param>
	///  <param name="cellsPerLine">Number of cells to wrap the children.</param>
	///  <param name="cellWidth">Width of each cell.</param>
	///  <param name="cellHeight">Height of each cell.</param>
	///  <param name="sorted">If set to true the children will be sorted by name.</param>
	///  <param name="hideInactive">If set to true children that are inactive will be hidden.</param>
	///  <param name="parentXfm">Transform of gameobject to parent this object to.</param>
	///  <returns>A ScriptedGrid with a UIGrid child.</returns> 
	/// </summary>
    public ScriptedGrid GenerateGrid (UIGrid.Arrangement arrangement, UIGrid.Center center, int cellsPerLine, 
        float cellWidth, float cellHeight, bool sorted = false, bool hideInactive = true, Transform parentXfm = null) {
        if (null == parentXfm)
        {
            parentXfm = UIParent;
        }

        ScriptedGrid grid = NGUITools.AddChild<ScriptedGrid>(parentXfm.gameObject);
        grid.Grid.arrangement = arrangement;
        grid.Grid.center = center;
        grid.Grid.maxPerLine = cellsPerLine;
        grid.Grid.cellWidth = cellWidth;
        grid.Grid.cellHeight = cellHeight;
        grid.Grid.sorted = sorted;
        grid.Grid.hideInactive = hideInactive;

        OnUIAdded();

        return grid;
    }

    public ScriptedLabel GenerateLabel(string text, int maxWidth = 0, int maxLines = 0, Transform parentXfm = null)
    {
        if (maxWidth == 0 || maxWidth > 600)
        {
            maxWidth = 600;
        }
		
        if(null == parentXfm)
        {
            parentXfm = UIParent;
        }
		
        GameObject newLabel = NGUITools.AddChild(parentXfm.gameObject, DefaultLabelPrefab);
        newLabel.name = "ScriptedLabel_" + text.Replace(" ", "_");
        newLabel.transform.localPosition += localTransformOffset;

        ScriptedLabel l = newLabel.GetComponent<ScriptedLabel>();

        l.Label.text = text;
        l.Label.lineWidth = maxWidth;
        l.Label.maxLineCount = maxLines;
        
        OnUIAdded();
	  
        return l;
    }

    /// <summary>
    /// Generates a checkbox
    /// </summary>
    /// <returns>The checkbox.</returns>
    /// <param name="isChecked">Whether checkbox starts checked.</param>
    /// <param name="optionCanBeNone">Allow the ability to uncheck a checkbox if isChecked==true</param>
    /// <param name="setRadioRoot">Set to true if this box will be one of a group of checkboxes</param>
    public ScriptedCheckbox GenerateCheckbox(bool isChecked = false, 
        bool optionCanBeNone = true, bool setRadioRoot = false, Transform parentXfm = null) {
		if(null == parentXfm)
		{
	        parentXfm = UIParent;
		}
        GameObject checkbox = NGUITools.AddChild(parentXfm.gameObject, CheckboxPrefab);

        checkbox.transform.localPosition += localTransformOffset;

        var scriptedcheckbox = checkbox.GetComponent<ScriptedCheckbox>();

        scriptedcheckbox.Checkbox.startsChecked = isChecked;
        if (setRadioRoot)
        {
            scriptedcheckbox.Checkbox.radioButtonRoot = parentXfm;
        }
        scriptedcheckbox.Checkbox.optionCanBeNone = optionCanBeNone;
        this.OnUIAdded();
        return scriptedcheckbox;
    }

    /// <summary>
    /// Generates the scripted floating HUD.
    /// </summary>
    /// <returns>The scripted floating HUD.</returns>
    /// <param name="HudName">Setup the HUD name.</param>
    public ScriptedFloatingHud GenerateScriptedFloatingHud(string HudName = "Scripted HUD", Transform parentXfm = null)
    {
		if(null == parentXfm)
		{
	        parentXfm = UIParent;
		}
        GameObject floatingHud = NGUITools.AddChild(parentXfm.gameObject, FloatingHudPrefab);
        floatingHud.name = "ScriptedFloatingHUD_"+HudName;
        floatingHud.transform.localPosition += localTransformOffset;

        ScriptedFloatingHud scriptedFloatingHud = floatingHud.GetComponent<ScriptedFloatingHud>();
        scriptedFloatingHud.windowTitle.text = HudName;
        return scriptedFloatingHud;
    }

    /// <summary>
    /// Generates a sprite that is only used for spacing (no visual representation)
    /// </summary>
    /// <returns>The space.</returns>
    /// <param name="width">Width of space</param>
    /// <param name="height">Height of space</param>
    public ScriptedSprite GenerateSpace(float width, float height, Transform parentXfm = null)
    {
        Transform newParent = parentXfm;
        return GenerateSprite(width, height, 1.0f, 1.0f, 1.0f, 0, "Box_Blue", true, "Common_UI", newParent);
    }

    /// <summary>
    /// Generate a square box sprite.
    /// If either width or height is 0, the sprite will be made pixel perfect at the size of the
    /// sprite baked to the atlas, otherwise the sprite will be scaled to the size specified.
    /// </summary>
    /// <returns>The box.</returns>
    /// <param name="sizeX">Width.</param>
    /// <param name="sizeY">Height.</param>
    public ScriptedSprite GenerateSprite(float sizeX = 0, float sizeY = 0, float R = 1f, float G = 1f, float B = 1f, float A = 1f,
        string spriteName = "Box_Blue", bool isSliced = true, string atlasName = "Common_UI", Transform parentXfm = null) {
        string assetName = "prefabs/DebugTweakPanel/scripted/prefabs/ScriptedSprite_" + atlasName;
        
        GameObject pPrefab = null;

        // Check if we have loaded this prefab before
        if (LoadedSpritePrefabs.ContainsKey(assetName))
        {
            pPrefab = LoadedSpritePrefabs[assetName];
        }
        else // Cache this prefab
        {
            pPrefab = Resources.Load(assetName, typeof(GameObject)) as GameObject;
            LoadedSpritePrefabs.Add(assetName, pPrefab);
        }

		if(null == parentXfm)
		{
	        parentXfm = UIParent;
		}

        GameObject spriteObj = NGUITools.AddChild(parentXfm.gameObject, pPrefab);
        spriteObj.name = "ScriptedSprite_" + spriteName + "_" + atlasName;
        spriteObj.transform.localPosition += localTransformOffset;

        ScriptedSprite scriptedSprite = spriteObj.GetComponent<ScriptedSprite>();
        scriptedSprite.SpriteComponent.spriteName = spriteName;
        scriptedSprite.SpriteComponent.type = isSliced ? UISprite.Type.Sliced : UISprite.Type.Simple;
        if(sizeX == 0 || sizeY == 0)
        {
            // Set to the unscaled sprite size, pixel perfect.
            scriptedSprite.SpriteComponent.MakePixelPerfect();
        }
        else
        {
            // Else, set to the manual size specified.
            scriptedSprite.SpriteComponent.transform.localScale = new Vector3(sizeX, sizeY, 1.0f);
        }

        scriptedSprite.SpriteComponent.color = new Color(R, G, B, A);

        return scriptedSprite;
    }
    
    protected virtual void OnUIAdded()
    {
        // Just a child hook for when we're done instantiating
    }
}
