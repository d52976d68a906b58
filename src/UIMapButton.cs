/// <summary>
/// The button that opens and closes the map; its clicks raise onClick as any CInputButton's do.
/// </summary>
public class UIMapButton : CInputButton
{
}
