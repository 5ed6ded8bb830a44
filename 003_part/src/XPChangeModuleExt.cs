public class XPChangeModuleExt : XPChangeModule
{
	public XPChangeModuleExt()
	{
	}

	/// <summary>
	/// Both values are replaced in place by their native spread conversions.
	/// </summary>
	public override void GetXYCoordinatesForSpread(ref int nXCoordinates, ref int nYCoordinates)
	{
		nXCoordinates = NativeMethods.ConvertXCoordinateForSpread(nXCoordinates);
		nYCoordinates = NativeMethods.ConvertYCoordinateForSpread(nYCoordinates);
	}
}
