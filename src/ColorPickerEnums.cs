namespace DrameTec.ColorPicker
{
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
    /// The enum member names are lower-case and are kept exactly as they are.
    /// </summary>
    public delegate void ColorPostBackEventHandler(object sender, ColorPostBackEventArgs e);
}
