namespace DrameTec.ColorPicker
{
	// The enum member names are lower-case and are kept exactly as they are.
	public enum VerticalPositionType
	{
		top,
		middle,
		bottom
	}

	public enum HorizontalPositionType
	{
		left,
		center,
		right
	}

    /// <summary>
    /// Represents the method that handles the ColorPostBack event of a ColorPicker.
    /// </summary>
    public delegate void ColorPostBackEventHandler(object sender, ColorPostBackEventArgs e);
}
