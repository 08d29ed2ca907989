using UnityEngine;

[RequireComponent(typeof (CollapsableSection))]
public class ScriptedCollapsibleSection : ScriptedUI
{
	private CollapsableSection collapsableSection;

	/// <summary>
	/// Our text label for the section
	/// </summary>
	public UILabel SectionLabel;
	
	/// <summary>
	/// All sprite components we apply color to when we set the banner color
	/// </summary>
	[SerializeField]
	protected UISprite[] spritesToColor;

	public CollapsableSection CollapsableSection
	{
		get
		{
			if (null == collapsableSection)
			{
				collapsableSection = GetComponent<CollapsableSection>();
			}
			
			return collapsableSection;
		}
	}
	
	public void SetBannerColor(Color color)
	{
		for (int i = 0; i < spritesToColor.Length; i++)
		{
			spritesToColor[i].color = color;
		}
	}

    protected override void OnUIAdded()
    {
        // Reposition our component content table
        this.CollapsableSection.contentsTable.Reposition();
        base.OnUIAdded();
    }
}
