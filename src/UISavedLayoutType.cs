/*
 * The screen layouts whose settings the UISavedLayout components keep.
 */
public enum UISavedLayoutType
{
	Landscape,
	Portrait
}
