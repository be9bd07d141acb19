// Stands in for the MoPub plugin's banner position.
public enum MoPubAdPos { BottomRight }
