public static class SceneDef
{
	// build index: 0 intro, 1 networkCheck (the log-in scene)
	public enum Scene
	{
		Login = 1,
	}
}
