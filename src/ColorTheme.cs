/*
 * The named colours of the shared colour theme that a tween can be set to take.
 */
public enum ColorTheme
{
}
