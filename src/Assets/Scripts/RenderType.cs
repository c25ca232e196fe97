/// <summary>
/// Sort class for RenderSorting: fields go 10000 lower, GUI objects 10000 higher.
/// </summary>
public enum RenderType
{
	Crop_Field,
	Game_Object,
	GUI_Object
}
