/// <summary>
/// Screen aspect ratios from 4:3 to 16:9; RatioUnset, value 0, is the default.
/// </summary>
public enum ScreenRatio
{
	RatioUnset,
	Ratio43,
	Ratio32,
	Ratio1610,
	Ratio169
}
