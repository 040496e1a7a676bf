// Stand-in for the GoKit tweening library: only its default ease type is set.
public enum EaseType
{
	SineInOut
}

public static class Go
{
	public static EaseType defaultEaseType;
}
